/*
 * Stand-in for the terminal's Scanner.dll (ScannerNet): the 42 SCAN_* entry points.
 * It keeps the options, symbologies and per-symbology parameters it is given and gives them back.
 * SCAN_Read on an open scanner starts a read that, after STUB_SCAN_DELAY ms (default 100), reads
 * the label under the scanner: STUB_BARCODE (its text) and STUB_BARCODE_TYPE (the type text that
 * SCAN_GetScanData reports); it keeps them for SCAN_GetScanData and broadcasts WM_SCAN_DATA to the
 * message windows, since the API takes no window handle. With no STUB_BARCODE nothing is read.
 * SCAN_ReadCancel stops a pending read; in continuous mode (bContinueMode) the read repeats until
 * cancelled. The engine and device type and the version text are the stand-in's own identity.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>
#include <unistd.h>

typedef int32_t BOOL;
#define WM_SCAN_DATA 0x811E
#define HWND_BROADCAST 0xFFFF
extern intptr_t SendMessage(intptr_t hwnd, uint32_t msg, int32_t wParam, int32_t lParam);

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int opened, reading, generation;
static char scanData[2711], scanType[32];

/* The option block's layout: five BOOLs, then nSound, nTimeOut, nSecurityLevel. */
static int32_t option[8];
static BOOL symbology[14];

#define KEEP(NAME, BYTES) \
    static uint8_t NAME##_kept[BYTES]; \
    BOOL SCAN_Set##NAME(const void *p) { memcpy(NAME##_kept, p, BYTES); return 1; } \
    BOOL SCAN_Get##NAME(void *p) { memcpy(p, NAME##_kept, BYTES); return 1; }
KEEP(UPCA, 20) KEEP(UPCE, 16) KEEP(EAN13, 16) KEEP(EAN8, 12) KEEP(CODE39, 24) KEEP(CODE128, 272)
KEEP(CODE93, 12) KEEP(CODE11, 20) KEEP(CODE25, 44) KEEP(CODABAR, 16) KEEP(KOREAPOST, 4)
KEEP(MSI, 20) KEEP(GS1, 12) KEEP(TELEPEN, 8)

BOOL SCAN_SetOption(const int32_t *p) { memcpy(option, p, sizeof option); return 1; }
BOOL SCAN_GetOption(int32_t *p) { memcpy(p, option, sizeof option); return 1; }
BOOL SCAN_SetSymbology(const BOOL *p) { memcpy(symbology, p, sizeof symbology); return 1; }
BOOL SCAN_GetSymbology(BOOL *p) { memcpy(p, symbology, sizeof symbology); return 1; }

/* Default: UPC-A, UPC-E, EAN-13, EAN-8, Code 39 and Code 128 on, the rest off. */
BOOL SCAN_SetSymbologyDefault(void)
{
    for (int i = 0; i < 14; i++)
        symbology[i] = i < 6;
    return 1;
}

BOOL SCAN_SetSymbologyAll(void)
{
    for (int i = 0; i < 14; i++)
        symbology[i] = 1;
    return 1;
}

BOOL SCAN_Open(void) { opened = 1; return 1; }

BOOL SCAN_Close(void)
{
    pthread_mutex_lock(&lock);
    BOOL was = opened;
    opened = reading = 0;
    pthread_mutex_unlock(&lock);
    return was;
}

static void *readLabel(void *arg)
{
    int mine = (int)(intptr_t)arg;
    const char *delay = getenv("STUB_SCAN_DELAY");
    for (;;) {
        usleep(1000 * (delay ? atoi(delay) : 100));
        const char *label = getenv("STUB_BARCODE"), *type = getenv("STUB_BARCODE_TYPE");
        pthread_mutex_lock(&lock);
        int go = reading && generation == mine && label;
        if (go) {
            snprintf(scanData, sizeof scanData, "%s", label);
            snprintf(scanType, sizeof scanType, "%s", type ? type : "");
            reading = option[2];
        }
        pthread_mutex_unlock(&lock);
        if (!go)
            return 0;
        SendMessage(HWND_BROADCAST, WM_SCAN_DATA, 0, 0);
        if (!option[2])
            return 0;
    }
}

BOOL SCAN_Read(void)
{
    pthread_t thread;
    pthread_mutex_lock(&lock);
    BOOL ok = opened;
    if (ok) {
        reading = 1;
        ok = pthread_create(&thread, 0, readLabel, (void *)(intptr_t)++generation) == 0;
        if (ok)
            pthread_detach(thread);
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

BOOL SCAN_ReadCancel(void)
{
    pthread_mutex_lock(&lock);
    reading = 0;
    pthread_mutex_unlock(&lock);
    return 1;
}

BOOL SCAN_GetScanData(char *type, char *data)
{
    pthread_mutex_lock(&lock);
    strcpy(type, scanType);
    strcpy(data, scanData);
    pthread_mutex_unlock(&lock);
    return 1;
}

int32_t SCAN_GetEngineType(void) { return 5; /* UNKNOWN */ }
int32_t SCAN_GetDeviceType(void) { return 0; }

BOOL SCAN_GetVersionInfo(char *version)
{
    strcpy(version, "Scanner.dll stand-in 1.0");
    return 1;
}
