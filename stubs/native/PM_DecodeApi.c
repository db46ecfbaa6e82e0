/*
 * Stand-in for the decode engine PM_DecodeApi.dll (DecodeApi.net): the ten entry points of CDecodeApi.
 * DecodeApiSet/Get keep every index they are given: numbers, UTF-16 strings of up to 260
 * characters with their length (prefix, postfix, beep files) and structures of the size given.
 * The module type (SE4500), its name and versions and the engine configuration (752 x 480, 8 bits)
 * are the stand-in's own identity. Each symbology (BAR_TYPE's numbering, named after it) keeps its
 * properties; symbologies start enabled. A trigger (DECODEAPI_CONFIG_TRIGGER_ON set to 1 while
 * decoding is enabled) reads the label under the scanner, STUB_BARCODE, of type STUB_BARCODE_TYPE
 * (a BAR_TYPE value), wraps it in the enabled prefix and postfix, and sends WM_DECODE_DONE to the
 * result target with DCD_RESULT_NO_ERROR in LParam; with no label (or its symbology disabled) the
 * result is empty and LParam holds DCD_RESULT_NO_READ. Messages go only while the result type is
 * DCD_RESULT_USERMSG. A stream read or a capture fills the caller's buffer with a grey image of the
 * engine's size and sends WM_IMAGE. Calls return 1 on success, 0 on failure.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t wchar;
extern intptr_t SendMessage(intptr_t hwnd, uint32_t msg, int32_t wParam, int32_t lParam);

#define MAX_PATH 260
#define WM_DECODE_DONE (0x0400 + 0x7777)
#define WM_IMAGE (0x0400 + 0x7778)
#define SYMBOLOGIES 0x42
#define ROWS 480
#define COLS 752

enum { INFO = 2, CONFIG = 3, IMAGE = 4 };
enum { OEM_INIT = 1, DEFAULT_ALL, DECODE_ENABLE, RESULT_TARGET, RESULT_TYPE, RESULT_SYM_ID_ENABLE, RESULT,
       PREFIX_ENABLE, PREFIX, POSTFIX_ENABLE, POSTFIX, TRIGGER_ON = 0x0F, TRIGGER_ENABLE = 0x10,
       ENGINE_CONFIG = 0x1A, BEEP_SUCCESS_FILE = 0x1E, BEEP_FAIL_FILE = 0x1F };
enum { STREAM_INIT = 1, STREAM_START, STREAM_READ, STREAM_STOP, CAPTURE = 6 };
enum { PROP_ENABLE = 2, PROP_NAME = 4, PROP_MIN_MAX_ENABLE, PROP_MIN_MAX, PROP_SYMID = 9,
       PROP_LOCAL_COUNT, PROP_LOCAL_NAME, PROP_LOCAL_ENABLE, PROP_REDUNDANCY };

typedef struct {
    wchar value[MAX_PATH], symName[MAX_PATH], symId;
    uint32_t symType;
    wchar letter, modifier;
    uint32_t length;
    wchar valueEx[MAX_PATH * 15];
    uint32_t timeMs;
} DECODE_RESULT;

typedef struct { uint32_t index; wchar text[MAX_PATH]; uint32_t number; } SYM_PROP;
typedef struct { uint8_t *fileHeader; uint32_t fileHeaderSize; uint8_t *infoHeader; uint32_t infoHeaderSize;
                 uint8_t *rgbQuad; uint32_t rgbQuadSize; uint8_t *imageData; uint32_t imageDataSize; } BMP_FORMAT;

typedef struct { uint32_t number, length, size; wchar text[MAX_PATH]; uint8_t data[2080]; } Slot;

static const char *names[SYMBOLOGIES] = { "NIL", "AIRLINE_2OF5_13_DIGIT", "AIRLINE_2OF5_15_DIGIT", "AZTEC",
    "AUSTRALIAN_POSTAL", "BOOKLAND_EAN", "BPO", "CANPOST", "CHINAPOST", "CHINESE_2OF5", "CODABAR", "CODABLOCK",
    "CODE11", "CODE128", "CODE16K", "CODE32", "CODE39", "CODE49", "CODE93", "COMPOSITE", "COUPON_CODE",
    "DATAMATRIX", "DISCRETE_2OF5", "DUTCH_POSTAL", "EAN128", "EAN13", "EAN8", "GS1_DATABAR_14",
    "GS1_DATABAR_EXPANDED", "GS1_DATABAR_LIMITED", "HONGKONG_2OF5", "IATA_2OF5", "IDTAG", "INTERLEAVED_2OF5",
    "ISBT128", "JAPANESE_POSTAL", "KOREAN_POSTAL", "MATRIX_2OF5", "MAXICODE", "MESA", "MICRO_PDF417",
    "MICRO_QR", "MSI", "NEC_2OF5", "OCR", "PDF417", "PLESSEY", "POSICODE", "POST_US4", "QR", "STRAIGHT_2OF5",
    "STANDARD_2OF5", "TELEPEN", "TLCODE39", "TRIOPTIC", "UK_POSTAL", "UPCA", "UPCE", "UPCE1", "US_PLANET",
    "US_POSTNET", "USPS_4CB", "RSS", "LABEL", "HANXIN", "GRIDMATRIX" };
static const char *localNames[] = { "Check digit", "Transmit check digit" };

static int initialised, streaming;
static Slot slots[8][64];
static struct { uint32_t enable, minMax, minMaxEnable, symId, redundancy, local; } symbols[SYMBOLOGIES];
static DECODE_RESULT result;

static Slot *slot(uint32_t index)
{
    uint32_t major = index >> 16, minor = index & 0xFFFF;
    return initialised && major < 8 && minor < 64 ? &slots[major][minor] : 0;
}

static void wide(wchar *out, const char *text, uint32_t *length)
{
    uint32_t n = 0;
    for (; text[n] && n < MAX_PATH - 1; n++)
        out[n] = (unsigned char)text[n];
    out[n] = 0;
    if (length)
        *length = n;
}

static void defaults(void)
{
    uint32_t target = slots[CONFIG][RESULT_TARGET].number, type = slots[CONFIG][RESULT_TYPE].number;
    memset(slots[CONFIG], 0, sizeof slots[CONFIG]);
    slots[CONFIG][DECODE_ENABLE].number = slots[CONFIG][TRIGGER_ENABLE].number = 1;
    slots[CONFIG][RESULT_TARGET].number = target;
    slots[CONFIG][RESULT_TYPE].number = type;
    for (int i = 0; i < SYMBOLOGIES; i++) {
        memset(&symbols[i], 0, sizeof symbols[i]);
        symbols[i].enable = symbols[i].minMaxEnable = 1;
        symbols[i].minMax = 1 << 16 | 55;
        symbols[i].symId = 'A' + i % 26;
    }
}

int32_t DecodeApiInit(void)
{
    initialised = 1;
    defaults();
    return 1;
}

int32_t DecodeApiDeinit(void)
{
    int32_t was = initialised;
    initialised = streaming = 0;
    return was;
}

static void deliver(uint32_t message, int32_t code)
{
    if (slots[CONFIG][RESULT_TYPE].number == 0 && slots[CONFIG][RESULT_TARGET].number)
        SendMessage(slots[CONFIG][RESULT_TARGET].number, message, 0, code);
}

static void append(wchar *out, uint32_t *n, const wchar *text)
{
    for (; *text && *n < MAX_PATH * 15 - 1; text++)
        out[(*n)++] = *text;
    out[*n] = 0;
}

static void trigger(void)
{
    const char *label = getenv("STUB_BARCODE"), *type = getenv("STUB_BARCODE_TYPE");
    uint32_t symbology = type ? (uint32_t)atoi(type) : 0, n = 0;
    memset(&result, 0, sizeof result);
    if (!label || symbology >= SYMBOLOGIES || !symbols[symbology].enable) {
        deliver(WM_DECODE_DONE, 1);
        return;
    }
    wchar body[MAX_PATH];
    wide(body, label, 0);
    if (slots[CONFIG][PREFIX_ENABLE].number)
        append(result.valueEx, &n, slots[CONFIG][PREFIX].text);
    append(result.valueEx, &n, body);
    if (slots[CONFIG][POSTFIX_ENABLE].number)
        append(result.valueEx, &n, slots[CONFIG][POSTFIX].text);
    memcpy(result.value, result.valueEx, (MAX_PATH - 1) * sizeof(wchar));
    wide(result.symName, names[symbology], 0);
    result.symId = (wchar)symbols[symbology].symId;
    result.symType = symbology;
    result.length = n;
    deliver(WM_DECODE_DONE, 0);
}

uint32_t DecodeApiSet(uint32_t index, const void *buffer, uint32_t size, uint32_t number)
{
    Slot *s = slot(index);
    if (!s)
        return 0;
    if (index >> 16 == IMAGE) {
        if ((index & 0xFFFF) == STREAM_START || (index & 0xFFFF) == STREAM_STOP)
            streaming = (index & 0xFFFF) == STREAM_START;
    } else if (index == (CONFIG << 16 | DEFAULT_ALL)) {
        defaults();
        return 1;
    }
    uint32_t minor = index & 0xFFFF;
    if (index >> 16 == CONFIG && (minor == PREFIX || minor == POSTFIX || minor == BEEP_SUCCESS_FILE || minor == BEEP_FAIL_FILE)) {
        const wchar *text = buffer;
        for (s->length = 0; text && s->length < MAX_PATH - 1 && text[s->length]; s->length++)
            s->text[s->length] = text[s->length];
        s->text[s->length] = 0;
    } else if (buffer && size) {
        s->size = size < sizeof s->data ? size : sizeof s->data;
        memcpy(s->data, buffer, s->size);
    } else
        s->number = number;
    if (index == (CONFIG << 16 | TRIGGER_ON) && number == 1 && slots[CONFIG][DECODE_ENABLE].number) {
        trigger();
        s->number = 0;
    }
    return 1;
}

static uint32_t image(uint8_t *buffer, uint32_t *size)
{
    if (!buffer)
        return 0;
    memset(buffer, 0x80, ROWS * COLS);
    if (size)
        *size = ROWS * COLS;
    deliver(WM_IMAGE, 0);
    return 1;
}

uint32_t DecodeApiGet(uint32_t index, void *buffer, uint32_t size, uint32_t number, uint32_t *pNumber)
{
    Slot *s = slot(index);
    if (!s)
        return 0;
    uint32_t minor = index & 0xFFFF;
    if (index >> 16 == INFO) {
        static const char *texts[] = { 0, 0, "PM_DecodeApi stand-in", "stand-in 1.0", "stand-in driver 1.0", 0, "1.0.8" };
        if (minor == 1 || minor == 5)
            *pNumber = minor == 1 ? 8 : 1;
        else if (minor < 7 && texts[minor] && buffer)
            wide(buffer, texts[minor], pNumber);
        else
            return 0;
        return 1;
    }
    if (index >> 16 == IMAGE && (minor == CAPTURE || (minor == STREAM_READ && streaming)))
        return image(buffer, pNumber);
    if (index >> 16 == IMAGE && minor == STREAM_READ)
        return 0;
    if (index == (CONFIG << 16 | RESULT)) {
        if (!buffer || size < sizeof result)
            return 0;
        memcpy(buffer, &result, sizeof result);
        return 1;
    }
    if (index == (CONFIG << 16 | ENGINE_CONFIG)) {
        uint32_t config[17] = { 1, 1, 48, 8, 0, 0x0100, COLS / 2, ROWS / 2, 1, 8, ROWS, COLS, 8, 0, 0, 0, 8 };
        if (!buffer || size < sizeof config)
            return 0;
        memcpy(buffer, config, sizeof config);
        return 1;
    }
    if (index >> 16 == CONFIG && (minor == PREFIX || minor == POSTFIX || minor == BEEP_SUCCESS_FILE || minor == BEEP_FAIL_FILE)) {
        if (!buffer)
            return 0;
        memcpy(buffer, s->text, (s->length + 1) * sizeof(wchar));
        if (pNumber)
            *pNumber = s->length;
    } else if (buffer && size) {
        memcpy(buffer, s->data, size < s->size ? size : s->size);
    } else if (pNumber)
        *pNumber = s->number;
    return 1;
}

uint32_t aDecodeSetSymProp(uint32_t sym, uint32_t prop, const void *p, uint32_t n)
{
    if (!initialised || sym == 0 || sym >= SYMBOLOGIES)
        return 0;
    switch (prop) {
    case PROP_ENABLE: symbols[sym].enable = n != 0; return 1;
    case PROP_MIN_MAX: symbols[sym].minMax = n; return 1;
    case PROP_MIN_MAX_ENABLE: symbols[sym].minMaxEnable = n; return 1;
    case PROP_SYMID: symbols[sym].symId = n; return 1;
    case PROP_REDUNDANCY: symbols[sym].redundancy = n; return 1;
    case PROP_LOCAL_ENABLE:
        if ((n & 0x7FFFFFFF) >= 2)
            return 0;
        if (n & 0x80000000)
            symbols[sym].local &= ~(1u << (n & 1));
        else
            symbols[sym].local |= 1u << n;
        return 1;
    }
    return 0;
}

uint32_t aDecodeGetSymProp(uint32_t sym, uint32_t prop, void *p, uint32_t n, uint32_t *pn)
{
    if (!initialised || sym == 0 || sym >= SYMBOLOGIES)
        return 0;
    uint32_t value;
    switch (prop) {
    case PROP_NAME: if (!p) return 0; wide(p, names[sym], pn); return 1;
    case PROP_LOCAL_NAME: if (!p || n >= 2) return 0; wide(p, localNames[n], pn); return 1;
    case PROP_ENABLE: value = symbols[sym].enable; break;
    case PROP_MIN_MAX: value = symbols[sym].minMax; break;
    case PROP_MIN_MAX_ENABLE: value = symbols[sym].minMaxEnable; break;
    case PROP_SYMID: value = symbols[sym].symId; break;
    case PROP_REDUNDANCY: value = symbols[sym].redundancy; break;
    case PROP_LOCAL_COUNT: value = 2; break;
    case PROP_LOCAL_ENABLE: if (n >= 2) return 0; value = symbols[sym].local >> n & 1; break;
    default: return 0;
    }
    if (pn)
        *pn = value;
    return 1;
}

/* Each entry's index holds the symbology in bits 8-15 and the property in bits 0-7. */
uint32_t aDecodeSetSymProps(SYM_PROP *table, int n, uint32_t keepGoing)
{
    uint32_t ok = 1;
    for (int i = 0; i < n && (ok || keepGoing); i++)
        ok &= aDecodeSetSymProp(table[i].index >> 8 & 0xFF, table[i].index & 0xFF, table[i].text, table[i].number);
    return ok;
}

uint32_t aDecodeGetSymProps(SYM_PROP *table, int n, uint32_t keepGoing)
{
    uint32_t ok = 1;
    for (int i = 0; i < n && (ok || keepGoing); i++)
        ok &= aDecodeGetSymProp(table[i].index >> 8 & 0xFF, table[i].index & 0xFF, table[i].text, 0, &table[i].number);
    return ok;
}

/* One block: file header, info header, a grey palette and the pixels of an 8-bit w x h image. */
void *aDecodeImageCreateDib(BMP_FORMAT *format, int w, int h)
{
    uint32_t row = (w + 3) & ~3, pixels = row * h;
    uint8_t *block = calloc(1, 14 + 40 + 1024 + pixels);
    if (!block)
        return 0;
    format->fileHeader = block; format->fileHeaderSize = 14;
    format->infoHeader = block + 14; format->infoHeaderSize = 40;
    format->rgbQuad = block + 54; format->rgbQuadSize = 1024;
    format->imageData = block + 1078; format->imageDataSize = pixels;
    uint32_t file[] = { 1078 + pixels, 0, 1078 }, info[] = { 40, w, h, 1 | 8 << 16, 0, pixels, 2835, 2835, 256, 0 };
    block[0] = 'B'; block[1] = 'M';
    memcpy(block + 2, file, sizeof file);
    memcpy(block + 14, info, sizeof info);
    for (int i = 0; i < 256; i++)
        block[54 + 4 * i] = block[55 + 4 * i] = block[56 + 4 * i] = i;
    return block;
}

uint32_t aDecodeImageDestroyDib(uint32_t index, void *dib, void *unused, uint32_t n, uint32_t *pn)
{
    free(dib);
    return 1;
}
