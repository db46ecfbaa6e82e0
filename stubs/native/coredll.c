/*
 * Stand-in for Windows CE's coredll.dll (also spelled CoreDll.dll): the calls the parts make.
 * It keeps the table of windows: each Microsoft.WindowsCE.Forms.MessageWindow registers its
 * window procedure here (StubCreateWindow) and gets a small positive handle. SendMessage and
 * PostMessage call the window procedure at once (HWND_BROADCAST: every window); FindWindow finds
 * a window by name or gives 0. RegisterHotKey records the key; StubKey(vk, down) presses or
 * releases a hardware key and sends WM_HOTKEY to the window that registered it.
 * LoadLibrary/FreeLibrary load a stand-in beside this one (X.dll as libX.so).
 * StubLog appends what a device stand-in does to the world (a sound played, the motor turned on)
 * as a line to the file named by STUB_DEVICE_LOG, where examples and tests can read it.
 * MultiByteToWideChar converts ANSI (Latin-1) bytes to UTF-16 with Windows' meaning: exactly the
 * bytes given, a NUL among them included; it returns the characters written.
 * The GDI calls Printer.cs makes: LocalAlloc/LocalFree (zeroed memory), CreateCompatibleDC,
 * CreateDIBSection (real memory of the biSizeImage the header asks for, freed by DeleteObject),
 * SelectObject, DeleteDC, ReleaseDC; BitBlt copies no pixels: reading them out of Mono's GDI+ is
 * more than a stand-in does, so a DIB keeps what it was given (zeros).
 * KernelIoControl answers IOCTL_HAL_GET_DEVICEID, _UUID and _HWENTROPY with the bytes of
 * STUB_DEVICEID, STUB_UUID or STUB_HWENTROPY (hex text), else of this machine's /etc/machine-id;
 * an output buffer smaller than the whole identifier fails, as the HAL does.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <pthread.h>

typedef intptr_t (*WNDPROC)(intptr_t hwnd, int32_t msg, intptr_t wParam, intptr_t lParam);

#define MAX_WINDOWS 256
#define MAX_HOTKEYS 64
#define HWND_BROADCAST 0xFFFF
#define WM_HOTKEY 0x0312
#define MOD_KEYUP 0x1000

static struct { WNDPROC proc; char name[64]; } windows[MAX_WINDOWS];
static struct { intptr_t hwnd; int32_t id; uint32_t mod, vk; } hotkeys[MAX_HOTKEYS];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

intptr_t StubCreateWindow(WNDPROC proc, const char *name)
{
    intptr_t hwnd = 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_WINDOWS && !hwnd; i++)
        if (!windows[i].proc) {
            windows[i].proc = proc;
            snprintf(windows[i].name, sizeof windows[i].name, "%s", name ? name : "");
            hwnd = i + 1;
        }
    pthread_mutex_unlock(&lock);
    return hwnd;
}

void StubDestroyWindow(intptr_t hwnd)
{
    pthread_mutex_lock(&lock);
    if (hwnd > 0 && hwnd <= MAX_WINDOWS)
        windows[hwnd - 1].proc = 0;
    for (int i = 0; i < MAX_HOTKEYS; i++)
        if (hotkeys[i].hwnd == hwnd)
            hotkeys[i].hwnd = 0;
    pthread_mutex_unlock(&lock);
}

static WNDPROC window(intptr_t hwnd)
{
    pthread_mutex_lock(&lock);
    WNDPROC proc = hwnd > 0 && hwnd <= MAX_WINDOWS ? windows[hwnd - 1].proc : 0;
    pthread_mutex_unlock(&lock);
    return proc;
}

/* Called by the parts (32-bit message arguments) and by the other stand-ins. */
intptr_t SendMessage(intptr_t hwnd, uint32_t msg, int32_t wParam, int32_t lParam)
{
    if ((hwnd & 0xFFFF) == HWND_BROADCAST) {
        for (intptr_t h = 1; h <= MAX_WINDOWS; h++) {
            WNDPROC proc = window(h);
            if (proc)
                proc(h, msg, wParam, lParam);
        }
        return 0;
    }
    WNDPROC proc = window(hwnd);
    return proc ? proc(hwnd, msg, wParam, lParam) : 0;
}

int32_t PostMessage(intptr_t hwnd, uint32_t msg, int32_t wParam, int32_t lParam)
{
    if ((hwnd & 0xFFFF) != HWND_BROADCAST && !window(hwnd))
        return 0;
    SendMessage(hwnd, msg, wParam, lParam);
    return 1;
}

intptr_t FindWindow(const char *className, const char *name)
{
    for (intptr_t h = 1; h <= MAX_WINDOWS; h++)
        if (window(h) && name && name[0] && strcmp(windows[h - 1].name, name) == 0)
            return h;
    return 0;
}

uint32_t RegisterHotKey(intptr_t hwnd, int32_t id, uint32_t mod, uint32_t vk)
{
    if (!window(hwnd))
        return 0;
    pthread_mutex_lock(&lock);
    int done = 0;
    for (int i = 0; i < MAX_HOTKEYS && !done; i++)
        if (!hotkeys[i].hwnd || (hotkeys[i].hwnd == hwnd && hotkeys[i].id == id)) {
            hotkeys[i].hwnd = hwnd; hotkeys[i].id = id; hotkeys[i].mod = mod; hotkeys[i].vk = vk;
            done = 1;
        }
    pthread_mutex_unlock(&lock);
    return done;
}

uint32_t UnregisterHotKey(intptr_t hwnd, int32_t id)
{
    uint32_t found = 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_HOTKEYS; i++)
        if (hotkeys[i].hwnd == hwnd && hotkeys[i].id == id) {
            hotkeys[i].hwnd = 0;
            found = 1;
        }
    pthread_mutex_unlock(&lock);
    return found;
}

/* Presses (down != 0) or releases the hardware key vk; a release is reported only to
 * registrations made with MOD_KEYUP, as on the device. Returns how many windows were told. */
int32_t StubKey(uint32_t vk, int32_t down)
{
    int told = 0;
    for (int i = 0; i < MAX_HOTKEYS; i++) {
        pthread_mutex_lock(&lock);
        intptr_t hwnd = hotkeys[i].hwnd;
        int32_t id = hotkeys[i].id;
        uint32_t mod = hotkeys[i].mod;
        pthread_mutex_unlock(&lock);
        if (!hwnd || hotkeys[i].vk != vk || (!down && !(mod & MOD_KEYUP)))
            continue;
        uint32_t lo = down ? (mod & ~MOD_KEYUP) : mod;
        SendMessage(hwnd, WM_HOTKEY, id, (int32_t)((vk << 16) | (lo & 0xFFFF)));
        told++;
    }
    return told;
}

/* Fills out with the bytes of the hex text in the variable, else of /etc/machine-id; -1 where
 * they do not fit in size. */
static int identity(const char *variable, uint8_t *out, int size)
{
    char text[513] = "";
    const char *value = getenv(variable);
    if (value)
        snprintf(text, sizeof text, "%s", value);
    else {
        FILE *f = fopen("/etc/machine-id", "r");
        if (!f)
            return -1;
        if (!fgets(text, sizeof text, f))
            text[0] = 0;
        fclose(f);
    }
    int n = 0;
    for (unsigned byte; sscanf(text + 2 * n, "%2x", &byte) == 1; n++)
        if (n < size)
            out[n] = (uint8_t)byte;
    return n > size ? -1 : n;
}

int32_t KernelIoControl(uint32_t code, void *in, int32_t inSize, uint8_t *out, int32_t outSize, int32_t *returned)
{
    const char *variable;
    switch (code) {
    case 0x01010054: variable = "STUB_DEVICEID"; break;
    case 0x01010034: variable = "STUB_UUID"; break;
    case 0x010100F8: variable = "STUB_HWENTROPY"; break;
    default: return 0;
    }
    int n = identity(variable, out, outSize);
    if (n <= 0)
        return 0;
    *returned = n;
    return 1;
}

void StubLog(const char *format, ...)
{
    const char *path = getenv("STUB_DEVICE_LOG");
    FILE *f = path ? fopen(path, "a") : 0;
    if (!f)
        return;
    va_list args;
    va_start(args, format);
    vfprintf(f, format, args);
    va_end(args);
    fputc('\n', f);
    fclose(f);
}

void *LoadLibrary(const char *name)
{
    Dl_info self;
    char path[1024], base[256];
    snprintf(base, sizeof base, "%s", name);
    char *dot = strrchr(base, '.');
    if (dot && strcasecmp(dot, ".dll") == 0)
        *dot = 0;
    if (!dladdr((void *)LoadLibrary, &self))
        return 0;
    snprintf(path, sizeof path, "%s", self.dli_fname);
    char *slash = strrchr(path, '/');
    snprintf(slash ? slash + 1 : path, sizeof path - (slash ? slash + 1 - path : 0), "lib%s.so", base);
    return dlopen(path, RTLD_NOW);
}

int32_t FreeLibrary(void *module)
{
    return module && dlclose(module) == 0;
}

int32_t MultiByteToWideChar(uint32_t codePage, uint32_t flags, const uint8_t *in, int32_t inLength, uint16_t *out, int32_t outLength)
{
    if (inLength < 0)
        inLength = (int32_t)strlen((const char *)in) + 1;
    if (outLength == 0)
        return inLength;
    if (outLength < inLength)
        return 0;
    for (int32_t i = 0; i < inLength; i++)
        out[i] = in[i];
    return inLength;
}

void *LocalAlloc(uint32_t flags, uint32_t size) { return calloc(1, size ? size : 1); }
void *LocalFree(void *memory) { free(memory); return 0; }

#define DCS 64
static intptr_t selected[DCS];
static void *dibs[DCS];

intptr_t CreateCompatibleDC(intptr_t dc)
{
    for (int i = 1; i < DCS; i++)
        if (selected[i] == 0) {
            selected[i] = -1;
            return i;
        }
    return 0;
}

void DeleteDC(intptr_t dc) { if (dc > 0 && dc < DCS) selected[dc] = 0; }
void ReleaseDC(intptr_t dc) { }

void *CreateDIBSection(intptr_t dc, const uint32_t *header, uint32_t usage, void **bits, intptr_t section, uint32_t offset)
{
    for (int i = 0; i < DCS; i++)
        if (!dibs[i]) {
            dibs[i] = calloc(1, header[5] ? header[5] : 1);
            *bits = dibs[i];
            return dibs[i];
        }
    return 0;
}

intptr_t SelectObject(intptr_t dc, intptr_t object)
{
    if (dc <= 0 || dc >= DCS)
        return 0;
    intptr_t previous = selected[dc] == -1 ? 0 : selected[dc];
    selected[dc] = object;
    return previous;
}

int32_t BitBlt(intptr_t to, int x, int y, int w, int h, intptr_t from, int fx, int fy, uint32_t rop) { return 1; }

void DeleteObject(void *object)
{
    for (int i = 0; i < DCS; i++)
        if (object && dibs[i] == object) {
            free(dibs[i]);
            dibs[i] = 0;
        }
}
