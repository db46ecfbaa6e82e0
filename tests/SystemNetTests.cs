/*
 * Checks the SystemNet terminal wrapper one setting at a time: each test writes a value and reads
 * it back through the matching getter, using a new SystemNet per test. Battery and identity values
 * come from the host (/sys/class/power_supply, /etc/machine-id) unless STUB_ environment variables
 * override them, so those tests branch on what the host offers.
 */
using System;
using System.IO;
using System.Linq;
using SystemNet;
using Xunit;

public class SystemNetTests
{
    readonly SystemNet.SystemNet terminal = new SystemNet.SystemNet();

    [Fact]
    public void Backlight()
    {
        Assert.True(terminal.BacklightOn(true));
        terminal.SetBacklightlevel(7);
        Assert.Equal(7, terminal.GetBacklightlevel());
        Assert.True(terminal.SetBackLightTimeOut(0, true, 30));
        // Slot 1 is set with the enable flag false, so it reads back 0 rather than 60; slot 0,
        // enabled, reads back 30.
        Assert.True(terminal.SetBackLightTimeOut(1, false, 60));
        Assert.Equal(30, terminal.GetBackLightTimeOut(0));
        Assert.Equal(0, terminal.GetBackLightTimeOut(1));
    }

    [Fact]
    public void KeypadLockAndVibrator()
    {
        Assert.True(terminal.KeypadLock(true));
        Assert.True(terminal.KeypadLock(false));
        Assert.True(terminal.Vibrate(true));
        Assert.True(terminal.Vibrate(false));
    }

    [Fact]
    public void Power()
    {
        Assert.True(terminal.SetPowerTimeOut(0, 120));
        Assert.True(terminal.SetPowerTimeOut(1, 600));
        Assert.Equal(120, terminal.GetPowerTimeOut(0));
        Assert.Equal(600, terminal.GetPowerTimeOut(1));
        // Slot 9 is rejected with false; only slots 0 and 1 are used here.
        Assert.False(terminal.SetPowerTimeOut(9, 1));
        terminal.SetSleepMode();
        // SetSleepMode and Reboot only have to return without throwing.
        terminal.Reboot();
        Assert.True(terminal.Cleanboot(false));
    }

    [Fact]
    public void Volume()
    {
        terminal.SetVolumeLevel(4);
        Assert.Equal(4, terminal.GetVolumeLevel());
        terminal.VolumeMute();
        // Mute reads back as volume 0.
        Assert.Equal(0, terminal.GetVolumeLevel());
        terminal.SetPhoneVolumeLevel(2);
        Assert.Equal(2, terminal.GetPhoneVolumeLevel());
    }

    [Fact]
    public void CpuClock()
    {
        IntPtr clock;
        Assert.True(terminal.SetCpuClock(624));
        // GetCpuClock returns 1 and writes the clock into the IntPtr as a number, so ToInt32 gives
        // 624 directly rather than an address.
        Assert.Equal(1, terminal.GetCpuClock(out clock));
        Assert.Equal(624, clock.ToInt32());
    }

    [Fact]
    public void Radios()
    {
        Assert.True(terminal.SetWlan(true));
        Assert.True(terminal.GetWlan());
        terminal.SetWlan(false);
        Assert.False(terminal.GetWlan());
        Assert.True(terminal.SetBluetooth(true));
        Assert.True(terminal.GetBluetooth());
    }

    [Fact]
    public void Battery()
    {
        // A host counts as having a battery if some power_supply entry has a type file starting
        // with "Battery"; then any real level from 0 to 100 is accepted and the stub variables are
        // not checked.
        bool hasBattery = Directory.Exists("/sys/class/power_supply") && Directory.GetDirectories("/sys/class/power_supply")
            .Any(d => File.Exists(d + "/type") && File.ReadAllText(d + "/type").StartsWith("Battery"));
        Environment.SetEnvironmentVariable("STUB_BATTERY_PERCENT", "64");
        Environment.SetEnvironmentVariable("STUB_BATTERY_CHARGING", "1");
        int percent = terminal.GetBatteryLifePercent();
        Assert.True(hasBattery ? percent >= 0 && percent <= 100 : percent == 64);
        if (!hasBattery)
            Assert.True(terminal.GetBatteryState());
        Environment.SetEnvironmentVariable("STUB_BATTERY_PERCENT", null);
        Environment.SetEnvironmentVariable("STUB_BATTERY_CHARGING", null);
        if (!hasBattery)
        {
            // With no battery and the variables cleared, the level reads 255 and the state reads
            // false.
            Assert.Equal(255, terminal.GetBatteryLifePercent());
            Assert.False(terminal.GetBatteryState());
        }
    }

    [Fact]
    public void Identity()
    {
        string machine = File.ReadAllText("/etc/machine-id").Trim();
        // The serial is the first 12 characters of the machine id, and the GUID with its hyphens
        // removed is the whole id; STUB_SERIAL overrides the serial.
        Assert.Equal(machine.Substring(0, 12), terminal.GetSerialNumber());
        Assert.Equal(machine, terminal.GetGuid().Replace("-", ""));
        Environment.SetEnvironmentVariable("STUB_SERIAL", "SN-0042");
        Assert.Equal("SN-0042", terminal.GetSerialNumber());
        Environment.SetEnvironmentVariable("STUB_SERIAL", null);
        Assert.Equal((int)DEVICE_INFO.DEVICE_M3SKY, terminal.GetDeviceInfo());
        Assert.Equal("OS : stand-in terminal", terminal.GetOSVersionInfo());
        Assert.Equal("M3System.dll stand-in 1.0\r\nNetDLL Ver : 1.1.3 (20131004)", terminal.GetVersionInfo());
        Assert.Equal(terminal.GetVersionInfo(), terminal.m_strVersion);
    }

    [Fact]
    public void GSensor()
    {
        // Struct equality compares every field, so all four must survive the round trip.
        GSensor_PARAMS set = new GSensor_PARAMS { GsensorEnable = 1, DisplayRotate = true, MotionSleepOn = true, SuspendMenuCheck = true }, got;
        Assert.True(terminal.SetGSensorValue(ref set));
        Assert.True(terminal.GetGSensorValue(out got));
        Assert.Equal(set, got);
    }
}
