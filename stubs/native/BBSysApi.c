/*
 * Stand-in for the terminal's BBSysApi.dll (also spelled BBSysapi.DLL) of 006: the LCD's dimming
 * level (kept as set; BBLCDOpen gives a handle) and the vibration motor (kept, and logged through
 * StubLog as "motor on" / "motor off").
 */
#include <stdint.h>

extern void StubLog(const char *format, ...);

static uint32_t level = 7;
static int opened, motor;

intptr_t BBLCDOpen(uint32_t reserved) { return ++opened; }
uint32_t BBLCDClose(intptr_t lcd) { return lcd > 0 ? 0 : 1; }

uint32_t BBLCDGetDimm(intptr_t lcd, uint32_t *value)
{
    if (lcd <= 0)
        return 1;
    *value = level;
    return 0;
}

uint32_t BBLCDSetDimm(intptr_t lcd, uint32_t value)
{
    if (lcd <= 0)
        return 1;
    level = value;
    return 0;
}

uint32_t BBCDMAMotor(int32_t on)
{
    motor = on != 0;
    StubLog("motor %s", motor ? "on" : "off");
    return 0;
}
