/*
 * Stand-in for the terminal's M3System.dll (M3SystemNet): the 32 SYSTEM_* entry points.
 * A plain terminal that keeps what it is given and gives it back: backlight (on, level, time-out
 * per power type; a time-out that is not checked reads 0), keypad lock, vibrator, volume levels
 * (mute sets the level to 0), CPU clock, Wi-Fi and Bluetooth, power time-outs, G-sensor settings.
 * Sleep, reboot and clean boot say on standard error what the terminal would do.
 * The battery is this machine's (/sys/class/power_supply), else STUB_BATTERY_PERCENT and
 * STUB_BATTERY_CHARGING (1: on external power); unknown: 255 percent.
 * The serial number and GUID come from STUB_SERIAL and STUB_GUID, else from /etc/machine-id.
 * The device model and the version texts are the stand-in's own identity.
 */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t BOOL;
#define POWER_TYPES 4

static BOOL backlight = 1, keypadLocked, vibrating, wlan, bluetooth;
static int backlightLevel = 5, volume = 3, phoneVolume = 3, cpuClock;
static int backlightTimeOut[POWER_TYPES], backlightChecked[POWER_TYPES], powerTimeOut[POWER_TYPES];
static int32_t gsensor[10];

BOOL SYSTEM_BacklightOn(BOOL on) { backlight = on; return 1; }
BOOL SYSTEM_KeypadLock(BOOL on) { keypadLocked = on; return 1; }
BOOL SYSTEM_Vibrate(BOOL on) { vibrating = on; return 1; }
void SYSTEM_SetSleepMode(void) { fprintf(stderr, "M3System stand-in: the terminal would sleep now\n"); }
void SYSTEM_Reboot(void) { fprintf(stderr, "M3System stand-in: the terminal would reboot now\n"); }

BOOL SYSTEM_Cleanboot(BOOL on)
{
    if (on)
        fprintf(stderr, "M3System stand-in: the terminal would clean-boot now\n");
    return 1;
}

void SYSTEM_VolumeMute(void) { volume = 0; }
void SYSTEM_SetVolumeLevel(int level) { volume = level; }
int SYSTEM_GetVolumeLevel(void) { return volume; }
void SYSTEM_SetPhoneVolumeLevel(int level) { phoneVolume = level; }
int SYSTEM_GetPhoneVolumeLevel(void) { return phoneVolume; }
void SYSTEM_SetBacklightlevel(int level) { backlightLevel = level; }
int SYSTEM_GetBacklightlevel(void) { return backlightLevel; }

BOOL SYSTEM_SetPowerTimeOut(int type, int timeOut)
{
    if (type < 0 || type >= POWER_TYPES)
        return 0;
    powerTimeOut[type] = timeOut;
    return 1;
}

int SYSTEM_GetPowerTimeOut(int type) { return type >= 0 && type < POWER_TYPES ? powerTimeOut[type] : 0; }

BOOL SYSTEM_SetBackLightTimeOut(int type, BOOL check, int timeOut)
{
    if (type < 0 || type >= POWER_TYPES)
        return 0;
    backlightChecked[type] = check;
    backlightTimeOut[type] = timeOut;
    return 1;
}

int SYSTEM_GetBackLightTimeOut(int type)
{
    return type >= 0 && type < POWER_TYPES && backlightChecked[type] ? backlightTimeOut[type] : 0;
}

BOOL SYSTEM_SetCpuClock(int clock) { cpuClock = clock; return 1; }
int SYSTEM_GetCpuClock(intptr_t *clock) { *clock = cpuClock; return 1; }
BOOL SYSTEM_SetWlan(BOOL on) { wlan = on; return 1; }
BOOL SYSTEM_GetWlan(void) { return wlan; }
BOOL SYSTEM_SetBluetooth(BOOL on) { bluetooth = on; return 1; }
BOOL SYSTEM_GetBluetooth(void) { return bluetooth; }
BOOL SYSTEM_SetGSensorValue(const int32_t *p) { memcpy(gsensor, p, sizeof gsensor); return 1; }
BOOL SYSTEM_GetGSensorValue(int32_t *p) { memcpy(p, gsensor, sizeof gsensor); return 1; }

/* Reads the first line of /sys/class/power_supply/<a supply of that type>/<file>. */
static int supply(const char *type, const char *file, char *out, int size)
{
    DIR *dir = opendir("/sys/class/power_supply");
    struct dirent *e;
    char path[512], text[64];
    int found = 0;
    while (dir && !found && (e = readdir(dir))) {
        snprintf(path, sizeof path, "/sys/class/power_supply/%s/type", e->d_name);
        FILE *f = fopen(path, "r");
        if (!f)
            continue;
        found = fgets(text, sizeof text, f) && strncmp(text, type, strlen(type)) == 0;
        fclose(f);
        if (found) {
            snprintf(path, sizeof path, "/sys/class/power_supply/%s/%s", e->d_name, file);
            f = fopen(path, "r");
            found = f && fgets(out, size, f);
            if (f)
                fclose(f);
        }
    }
    if (dir)
        closedir(dir);
    return found;
}

BOOL SYSTEM_GetBatteryState(void)
{
    char text[64];
    if (supply("Battery", "status", text, sizeof text))
        return strncmp(text, "Discharging", 11) != 0;
    const char *charging = getenv("STUB_BATTERY_CHARGING");
    return charging && atoi(charging);
}

int SYSTEM_GetBatteryLifePercent(void)
{
    char text[64];
    if (supply("Battery", "capacity", text, sizeof text))
        return atoi(text);
    const char *percent = getenv("STUB_BATTERY_PERCENT");
    return percent ? atoi(percent) : 255;
}

static void machineId(char *out)
{
    FILE *f = fopen("/etc/machine-id", "r");
    out[0] = 0;
    if (f) {
        if (!fscanf(f, "%32s", out))
            out[0] = 0;
        fclose(f);
    }
}

BOOL SYSTEM_GetSerialNumber(char *serial)
{
    char id[33];
    const char *value = getenv("STUB_SERIAL");
    machineId(id);
    if (value)
        strcpy(serial, value);
    else
        sprintf(serial, "%.12s", id);
    return serial[0] != 0;
}

BOOL SYSTEM_GetGUID(char *guid)
{
    char id[33];
    const char *value = getenv("STUB_GUID");
    machineId(id);
    if (value)
        strcpy(guid, value);
    else if (strlen(id) == 32)
        sprintf(guid, "%.8s-%.4s-%.4s-%.4s-%.12s", id, id + 8, id + 12, id + 16, id + 20);
    else
        guid[0] = 0;
    return guid[0] != 0;
}

int SYSTEM_GetDeviceInfo(void) { return 0; }

BOOL SYSTEM_GetOSVersionInfo(char *text)
{
    strcpy(text, "OS : stand-in terminal");
    return 1;
}

BOOL SYSTEM_GetVersionInfo(char *text)
{
    strcpy(text, "M3System.dll stand-in 1.0");
    return 1;
}
