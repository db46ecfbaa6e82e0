/*
 * Stand-in for the terminal's bbappapi.dll (also spelled BBAppApi.dll): the barcode reader calls
 * of 001 (BBBarcode*) and the sound and screen calls of 006 (BBSound*, BBLCDSetToggleScreen).
 * BBBarcodeOpen gives a handle; every other reader call on a handle that is not open fails with
 * SC_ERR_NOHANDLEGRABBER. Settings and parameters are kept per reader and read back where the API
 * has a getter; symbologies start enabled. BBBarcodeXmlFileSave keeps a reader's settings for
 * every reader opened later (and logs "settings saved" through StubLog). The reader works as set:
 * a trigger (BBBarcodeSetTrigger
 * on) with scanning enabled reads the label under the scanner, STUB_BARCODE, whose symbology is
 * STUB_BARCODE_TYPE (001's symbology byte, decimal); a disabled symbology or no label reads
 * nothing, and leaves no data from an earlier read. The data it gives is preamble + prefix +
 * label + suffix + postamble; the client window set by BBBarcodeSetClientHandle is then sent
 * the notify message (WM_USER + 0x2BE unless set).
 * The imager's size and the revision texts are the stand-in's own identity; a stream capture
 * writes a grey 24-bit BMP of the size asked. BBSoundInit fails for a file that does not exist or
 * is not a WAV file; a played sound and a toggled screen are logged through StubLog.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t BOOL;
typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { int32_t value[15]; } ExposureSettings;

extern intptr_t SendMessage(intptr_t hwnd, uint32_t msg, int32_t wParam, int32_t lParam);
extern void StubLog(const char *format, ...);

#define SC_SUCCESS 0
#define SC_ERR_NORMAL 1
#define SC_ERR_NOBUFFER 15
#define SC_ERR_TOOBIGSIZE 17
#define SC_ERR_NOHANDLEGRABBER 19
#define READERS 4

typedef struct {
    int open, streaming;
    intptr_t client;
    int32_t notify;
    uint8_t param[256], paramEx[256][256];
    char preamble[64], postamble[64], prefix[64], suffix[64];
    BOOL clipboard, wedge, scanEnabled, led, powerMode, inverse, lightsOn, trigger;
    uint8_t decodeMode, imagerDecodeMode, lightMode, pushingTrigger;
    int32_t timeoutSameSymbol, decodeOnTime, volumeMode, beep[3];
    ExposureSettings exposure;
    RECT rect;
    char data[4096];
    int dataLength;
    uint8_t type;
} Reader;

static Reader readers[READERS], saved;
static int hasSaved;
static int volume = 3;

static Reader *reader(int handle)
{
    return handle > 0 && handle <= READERS && readers[handle - 1].open ? &readers[handle - 1] : 0;
}

#define READER(h) Reader *r = reader(h); if (!r) return SC_ERR_NOHANDLEGRABBER

static void defaults(Reader *r)
{
    intptr_t client = r->client;
    memset(r, 0, sizeof *r);
    r->open = 1;
    r->client = client;
    r->notify = 0x0400 + 0x2BE;
    r->scanEnabled = 1;
    r->decodeMode = 1;
    r->timeoutSameSymbol = 1000;
    memset(r->param, 1, sizeof r->param);
}

uint32_t BBBarcodeOpen(BOOL enableTrigger)
{
    for (int i = 0; i < READERS; i++)
        if (!readers[i].open) {
            readers[i].client = 0;
            if (hasSaved)
                readers[i] = saved;
            else
                defaults(&readers[i]);
            return i + 1;
        }
    return 0;
}

uint32_t BBBarcodeClose(int h) { READER(h); r->open = 0; return SC_SUCCESS; }
uint32_t BBBarcodeSetDefault(int h) { READER(h); defaults(r); return SC_SUCCESS; }
uint32_t BBBarcodeSetClientHandle(int h, intptr_t hwnd) { READER(h); r->client = hwnd; return SC_SUCCESS; }
uint32_t BBBarcodeReleaseClientHandle(int h) { READER(h); r->client = 0; return SC_SUCCESS; }
uint32_t BBBarcodeGetNotifyMessage(int h, int32_t *msg) { READER(h); *msg = r->notify; return SC_SUCCESS; }
uint32_t BBBarcodeSetNotifyMessage(int h, int32_t msg) { READER(h); r->notify = msg; return SC_SUCCESS; }

uint32_t BBBarcodeGetParameter(int h, uint8_t code, uint8_t *value) { READER(h); *value = r->param[code]; return SC_SUCCESS; }
uint32_t BBBarcodeSetParameter(int h, uint8_t code, uint8_t value, BOOL permanent) { READER(h); r->param[code] = value; return SC_SUCCESS; }
uint32_t BBBarcodeGetParameterEx(int h, uint8_t code, uint8_t extra, uint8_t *value) { READER(h); *value = r->paramEx[code][extra]; return SC_SUCCESS; }
uint32_t BBBarcodeSetParameterEx(int h, uint8_t code, uint8_t extra, uint8_t value, BOOL permanent) { READER(h); r->paramEx[code][extra] = value; return SC_SUCCESS; }

/* The symbologies are the codes 17 (UPC-A) to 68 (ID tag). */
uint32_t BBBarcodeSymbologyAllEnable(int h) { READER(h); memset(r->param + 17, 1, 52); return SC_SUCCESS; }
uint32_t BBBarcodeSymbologyAllDisable(int h) { READER(h); memset(r->param + 17, 0, 52); return SC_SUCCESS; }

#define TEXT(NAME, FIELD) \
    uint32_t BBBarcodeSet##NAME(int h, const char *text) \
    { READER(h); snprintf(r->FIELD, sizeof r->FIELD, "%s", text ? text : ""); return SC_SUCCESS; }
TEXT(Preamble, preamble) TEXT(Postamble, postamble) TEXT(Prefix, prefix) TEXT(Suffix, suffix)

#define FLAG(NAME, FIELD, TYPE) \
    uint32_t NAME(int h, TYPE value) { READER(h); r->FIELD = value; return SC_SUCCESS; }
FLAG(BBBarcodeSetOutputMode, clipboard, BOOL) FLAG(BBBarcodeSetVirtualWedge, wedge, BOOL)
FLAG(BBBarcodeScanEnable, scanEnabled, BOOL) FLAG(BBBarcodeSetLED, led, BOOL)
FLAG(BBBarcodeSetPowerMode, powerMode, BOOL) FLAG(BBBarcodeImagerSetInverseMode, inverse, BOOL)
FLAG(BBBarcodeImagerLeaveLightsOn, lightsOn, BOOL) FLAG(BBBarcodeSetDecodeMode, decodeMode, uint8_t)
FLAG(BBBarcodeImagerSetDecodeMode, imagerDecodeMode, uint8_t) FLAG(BBBarcodeImagerSetScanningLightMode, lightMode, uint8_t)
FLAG(BBBarcodeSetPushingTriggerMode, pushingTrigger, uint8_t) FLAG(BBBarcodeSetTimeoutBetweenSameSymbol, timeoutSameSymbol, int32_t)
FLAG(BBBarcodeSetDecodeOnTime, decodeOnTime, int32_t) FLAG(BBBarcodeSetVolumeMode, volumeMode, int32_t)
FLAG(BBBarcodeImagerSetExposureSettings, exposure, ExposureSettings)

uint32_t BBBarcodeGetDecodeMode(int h, uint8_t *mode) { READER(h); *mode = r->decodeMode; return SC_SUCCESS; }
uint32_t BBBarcodeGetVolumeMode(int h, int32_t *mode) { READER(h); *mode = r->volumeMode; return SC_SUCCESS; }
uint32_t BBBarcodeImagerGetExposureSettings(int h, ExposureSettings *exposure) { READER(h); *exposure = r->exposure; return SC_SUCCESS; }
BOOL BBBarcodeGetVirtualWedge(int h) { Reader *r = reader(h); return r && r->wedge; }
BOOL BBBarcodeGetTriggerState(int h) { Reader *r = reader(h); return r && r->trigger; }
BOOL BBBarcodeXmlFileSave(int h)
{
    Reader *r = reader(h);
    if (!r)
        return 0;
    saved = *r;
    saved.client = 0;
    saved.dataLength = 0;
    hasSaved = 1;
    StubLog("settings saved");
    return 1;
}
uint32_t BBBarcodeUpdateSetting(int h) { READER(h); return SC_SUCCESS; }
uint32_t BBBarcodeSetVolume(int level) { volume = level; return SC_SUCCESS; }

uint32_t BBBarcodeSetBeep(int h, int duration, BOOL high, int count)
{
    READER(h);
    r->beep[0] = duration; r->beep[1] = high; r->beep[2] = count;
    StubLog("beep %d %s x%d", duration, high ? "high" : "low", count);
    return SC_SUCCESS;
}

uint32_t BBBarcodeSetTrigger(int h, BOOL on)
{
    READER(h);
    r->trigger = on;
    if (on)
        r->dataLength = 0;
    const char *label = getenv("STUB_BARCODE"), *type = getenv("STUB_BARCODE_TYPE");
    uint8_t symbology = type ? (uint8_t)atoi(type) : 0;
    if (!on || !r->scanEnabled || !label || (symbology >= 17 && !r->param[symbology]))
        return SC_SUCCESS;
    r->dataLength = snprintf(r->data, sizeof r->data, "%s%s%s%s%s", r->preamble, r->prefix, label, r->suffix, r->postamble);
    r->type = symbology;
    if (r->client)
        SendMessage(r->client, r->notify, 0, 0);
    return SC_SUCCESS;
}

static uint32_t decoded(int h, void *buffer, uint8_t *type, int size, int32_t *readSize)
{
    READER(h);
    if (!r->dataLength)
        return SC_ERR_NOBUFFER;
    if (size < r->dataLength)
        return SC_ERR_TOOBIGSIZE;
    memcpy(buffer, r->data, r->dataLength);
    if (size > r->dataLength)
        ((char *)buffer)[r->dataLength] = 0;
    if (type)
        *type = r->type;
    *readSize = r->dataLength;
    return SC_SUCCESS;
}

uint32_t BBBarcodeGetDecodeData(int h, char *b, int size, int32_t *n) { return decoded(h, b, 0, size, n); }
uint32_t BBBarcodeGetDecodeDataNType(int h, char *b, uint8_t *t, int size, int32_t *n) { return decoded(h, b, t, size, n); }
uint32_t BBBarcodeGetDecodeDataRaw(int h, uint8_t *b, int size, int32_t *n) { return decoded(h, b, 0, size, n); }
uint32_t BBBarcodeGetDecodeDataNTypeRaw(int h, uint8_t *b, uint8_t *t, int size, int32_t *n) { return decoded(h, b, t, size, n); }

BOOL BBBarcodeGetWaveFilePath(int h, char *path, int length)
{
    const char *wave = "\\ProgramStore\\data\\barcode.wav";
    if (!reader(h) || length <= (int)strlen(wave))
        return 0;
    strcpy(path, wave);
    return 1;
}

uint32_t BBBarcodeGetRevision(int h, uint8_t which, char *text)
{
    static const char *revisions[] = { "API stub 1.0", "DEC stub 1.0", "DRV stub 1.0" };
    READER(h);
    if (which > 2)
        return SC_ERR_NORMAL;
    strcpy(text, revisions[which]);
    return SC_SUCCESS;
}

uint32_t BBBarcodeImagerGetImagerInfo(int h, uint16_t *cols, uint16_t *rows, uint16_t *bits)
{
    READER(h);
    *cols = 752; *rows = 480; *bits = 8;
    return SC_SUCCESS;
}

uint32_t BBBarcodeImagerStreamInit(int h, uint16_t skip, RECT *rect, BOOL flip) { READER(h); r->rect = *rect; return SC_SUCCESS; }
uint32_t BBBarcodeImagerStreamStart(int h, RECT *rect) { READER(h); r->rect = *rect; r->streaming = 1; return SC_SUCCESS; }
uint32_t BBBarcodeImagerStreamStop(int h) { READER(h); r->streaming = 0; return SC_SUCCESS; }

/* Device paths use backslashes; here they are the machine's slashes. */
static void unixPath(char *out, const char *path, size_t size)
{
    snprintf(out, size, "%s", path ? path : "");
    for (char *c = out; *c; c++)
        if (*c == '\\')
            *c = '/';
}

uint32_t BBBarcodeImagerStreamCapture(int h, const char *file, int width, int height, BOOL autoSave)
{
    READER(h);
    if (!r->streaming || width <= 0 || height <= 0)
        return SC_ERR_NORMAL;
    if (!autoSave)
        return SC_SUCCESS;
    char path[1024];
    unixPath(path, file, sizeof path);
    FILE *f = fopen(path, "wb");
    if (!f)
        return SC_ERR_NORMAL;
    int row = (width * 3 + 3) & ~3;
    uint32_t fields[] = { 54 + row * height, 0, 54, 40, width, height, 1 | (24 << 16), 0, row * height, 2835, 2835, 0, 0 };
    uint8_t header[54] = { 'B', 'M' };
    for (int i = 0; i < 13; i++)
        for (int b = 0; b < 4; b++)
            header[2 + 4 * i + b] = (uint8_t)(fields[i] >> (8 * b));
    fwrite(header, 1, 54, f);
    uint8_t *line = malloc(row);
    memset(line, 0x80, row);
    for (int y = 0; y < height; y++)
        fwrite(line, 1, row, f);
    free(line);
    fclose(f);
    return SC_SUCCESS;
}

static char sound[1024];
static uint32_t soundId;

uint32_t BBSoundInit(const char *file, uint32_t param)
{
    char path[1024], head[12];
    unixPath(path, file, sizeof path);
    FILE *f = fopen(path, "rb");
    int wav = f && fread(head, 1, 12, f) == 12 && !memcmp(head, "RIFF", 4) && !memcmp(head + 8, "WAVE", 4);
    if (f)
        fclose(f);
    if (!wav)
        return SC_ERR_NORMAL;
    strcpy(sound, path);
    return SC_SUCCESS;
}

uint32_t BBSoundPlay(uint32_t *id)
{
    if (!sound[0])
        return SC_ERR_NORMAL;
    StubLog("sound %s", sound);
    *id = ++soundId;
    return SC_SUCCESS;
}

uint32_t BBSoundStop(uint32_t id) { return id && id <= soundId ? SC_SUCCESS : SC_ERR_NORMAL; }
uint32_t BBSoundDestroy(void) { sound[0] = 0; return SC_SUCCESS; }

static int screenOff;

void BBLCDSetToggleScreen(void)
{
    screenOff = !screenOff;
    StubLog("screen %s", screenOff ? "off" : "on");
}
