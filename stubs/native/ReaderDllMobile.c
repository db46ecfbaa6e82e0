/*
 * Stand-in for the reader DLL ReaderDllMobile.dll: the reader calls of 007 (through 008's
 * _ReaderEngineAPI) and the 45 settings calls of 008.
 * The reader's type (ID_MOD_2D_SE4500), its handle and its versions are the stand-in's own
 * identity; it has an active flag. Calls before InitReader fail with -1.
 * ReadBarcodeData reads the label under the scanner, STUB_BARCODE, with its code STUB_BARCODE_TYPE
 * (a number), and returns its bytes and length; with no label it fails with -2 after the timeout
 * given (milliseconds). GetDecodeData/GetOutputRecord give the last label, or -200 while keyboard
 * emulation is set on by DataOutputSettings(Ex).
 * Every settings call reads (rw 'r', 114) or writes (rw 'w', 119) its values as 007's READ_PARAM
 * and WRITE_PARAM say, keeping what was written; another rw fails with -1. Unwritten values read 0.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef int32_t BOOL;
#define READ 114
#define WRITE 119
extern void StubLog(const char *format, ...);

static int initialised, active = 1, codeType, length;
static intptr_t handle;
static char data[4096];

/* ----- settings: each call keeps its values under its name ----- */
#define MAX_VALUES 20
static struct { const char *name; intptr_t value[MAX_VALUES]; uint8_t bytes[2][32]; } kept[64];

static int slot(const char *name)
{
    int i = 0;
    while (i < 63 && kept[i].name && strcmp(kept[i].name, name))
        i++;
    kept[i].name = name;
    return i;
}

static intptr_t *values(const char *name)
{
    return kept[slot(name)].value;
}

static int keep(const char *name, int rw, int **p, int n)
{
    if (rw != READ && rw != WRITE)
        return -1;
    intptr_t *v = values(name);
    for (int i = 0; i < n; i++)
        if (rw == WRITE)
            v[i] = *p[i];
        else
            *p[i] = (int)v[i];
    return 0;
}

/* Buffers of up to 32 bytes with their length (prefix, suffix, login key). */
static void keepBytes(const char *name, int rw, int which, uint8_t *buffer, int size)
{
    uint8_t *b = kept[slot(name)].bytes[which];
    if (size > 32)
        size = 32;
    if (rw == WRITE)
        memcpy(b, buffer, size);
    else if (buffer)
        memcpy(buffer, b, size);
}

#define P(i) int *p##i
#define SETTING(name, n) \
    int name(int rw, P(0), P(1), P(2), P(3), P(4), P(5), P(6), P(7), P(8), P(9), P(10), P(11), P(12), P(13), P(14), P(15), P(16), P(17)) \
    { int *p[] = { p0, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12, p13, p14, p15, p16, p17 }; return keep(#name, rw, p, n); }

SETTING(UserPreferences_2D_SE4500, 3) SETTING(SymbologySecurityLevel_2D_SE4500, 3) SETTING(MiscellaneousOption_2D_SE4500, 2)
SETTING(Upc_2D_SE4500, 14) SETTING(EanJan_2D_SE4500, 9) SETTING(Code39_2D_SE4500, 9) SETTING(Code93_2D_SE4500, 3)
SETTING(Interleaved2Of5_2D_SE4500, 6) SETTING(Industrial2Of5_2D_SE4500, 3) SETTING(Matrix2Of5_2D_SE4500, 6)
SETTING(Chinese2Of5_2D_SE4500, 1) SETTING(Korean3Of5_2D_SE4500, 1) SETTING(Inverse1D_2D_SE4500, 1) SETTING(Codabar_2D_SE4500, 5)
SETTING(Msi_2D_SE4500, 6) SETTING(GS1_DataBar_2D_SE4500, 4) SETTING(Code128_2D_SE4500, 5) SETTING(Code11_2D_SE4500, 5)
SETTING(PostalCode_2D_SE4500, 8) SETTING(Composite_2D_SE4500, 6) SETTING(Symbologies_2D_SE4500, 12) SETTING(SeparatorEan128, 2)
SETTING(ImageOptions_2D_4500, 18) SETTING(DisplayMode_2D, 1) SETTING(PicklistMode_2D_SE4500, 1) SETTING(DisplayMode_2D_SE4500, 1)
SETTING(ImageOptions_2D_SE4500, 18) SETTING(EanJan_2D_SE4500_Ex, 10) SETTING(UserPreferences_1D_SM1, 4) SETTING(Upc_1D_SM1, 13)
SETTING(EanJan_1D_SM1, 6) SETTING(Code39_1D_SM1, 8) SETTING(Code93_1D_SM1, 3) SETTING(Interleaved2Of5_1D_SM1, 5)
SETTING(Industrial2Of5_1D_SM1, 3) SETTING(Codabar_1D_SM1, 5) SETTING(Msi_1D_SM1, 6) SETTING(GS1_DataBar_1D_SM1, 3)
SETTING(Code128_1D_SM1, 3) SETTING(EanJan_1D_SM1_Ex, 10) SETTING(NotificationSettings, 4)

int UserPreferences_Extend(int rw, intptr_t *param)
{
    if (rw != READ && rw != WRITE)
        return -1;
    intptr_t *v = values("UserPreferences_Extend");
    if (rw == WRITE)
        *v = *param;
    else
        *param = *v;
    return 0;
}

int DataOutputSettingsEx(int rw, P(0), P(1), P(2), P(3), P(4), uint8_t *prefix, int prefixLength, uint8_t *suffix, int suffixLength, P(5))
{
    int *p[] = { p0, p1, p2, p3, p4, p5 };
    int result = keep("DataOutputSettings", rw, p, p5 ? 6 : 5);
    if (result == 0) {
        keepBytes("DataOutputSettings", rw, 0, prefix, prefixLength);
        keepBytes("DataOutputSettings", rw, 1, suffix, suffixLength);
    }
    return result;
}

int DataOutputSettings(int rw, P(0), P(1), P(2), P(3), P(4), uint8_t *prefix, int prefixLength, uint8_t *suffix, int suffixLength)
{
    return DataOutputSettingsEx(rw, p0, p1, p2, p3, p4, prefix, prefixLength, suffix, suffixLength, 0);
}

int RfidSettings(int rw, P(0), P(1), P(2), P(3), P(4), P(5), uint8_t *key, int keyLength, P(6))
{
    int *p[] = { p0, p1, p2, p3, p4, p5, p6 };
    int result = keep("RfidSettings", rw, p, 7);
    if (result == 0)
        keepBytes("RfidSettings", rw, 0, key, keyLength);
    return result;
}

/* ----- the reader ----- */
int InitReader(void) { initialised = 1; handle = 0x5EAD; return 0; }
void DeInitReader(void) { initialised = 0; }

int GetDllVer(char *version, int size)
{
    if (!initialised)
        return -1;
    snprintf(version, size, "stub 1.0.0");
    return 0;
}

int GetDecoderVersion_1D955(char *version)
{
    if (!initialised)
        return -1;
    strcpy(version, "stub decoder 1.0");
    return 0;
}

int GetBcReaderType(void) { return initialised ? 3 : -1; }
BOOL GetActiveBcReader(void) { return initialised && active; }

int SetActiveBcReader(BOOL on)
{
    if (!initialised)
        return -1;
    active = on;
    return 0;
}

int GetReaderHandle(intptr_t *h)
{
    if (!initialised)
        return -1;
    *h = handle;
    return 0;
}

int FreeReaderHandle(intptr_t *h)
{
    if (!initialised || *h != handle)
        return -1;
    *h = 0;
    return 0;
}

int GetDecodeType(void) { return initialised ? codeType : -1; }

int ResetReaderToDefault(void)
{
    if (!initialised)
        return -1;
    memset(kept, 0, sizeof kept);
    return 0;
}

int Beeper(int mode, const char *path)
{
    if (!initialised)
        return -1;
    StubLog("beeper %d %s", mode, path ? path : "");
    return 0;
}

int ReadBarcodeData(int *type, char *buffer, int size, int timeout)
{
    if (!initialised)
        return -1;
    const char *label = getenv("STUB_BARCODE"), *code = getenv("STUB_BARCODE_TYPE");
    if (!label) {
        usleep(timeout * 1000);
        return -2;
    }
    length = snprintf(data, sizeof data, "%s", label);
    codeType = code ? atoi(code) : 0;
    *type = codeType;
    memcpy(buffer, data, length < size ? length : size);
    return length < size ? length : size;
}

int GetOutputRecord(int target, char *buffer, int size)
{
    if (!initialised)
        return -1;
    if (values("DataOutputSettings")[0])
        return -200;
    if (!length || size < length)
        return 0;
    memcpy(buffer, data, length);
    return length;
}

int GetDecodeData(char *buffer, int size) { return GetOutputRecord(0, buffer, size); }
