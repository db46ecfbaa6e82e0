/*
 * Prints a terminal's version info, serial number, GUID, battery percent, charging state and
 * backlight level from one SystemNet object. It then sets the level to the first argument, or 9,
 * and reads it back, so the two printed levels can be compared.
 */
using System;

/// <summary>005: prints the terminal's identity, battery and backlight level, then changes the level.</summary>
static class SystemNetExample
{
    public static void Run(string[] args)
    {
        SystemNet.SystemNet terminal = new SystemNet.SystemNet();
        Console.WriteLine(terminal.GetVersionInfo());
        Console.WriteLine("Serial " + terminal.GetSerialNumber() + ", GUID " + terminal.GetGuid());
        Console.WriteLine("Battery " + terminal.GetBatteryLifePercent() + "%, charging " + terminal.GetBatteryState());
        Console.WriteLine("Backlight level " + terminal.GetBacklightlevel());
        // int.Parse throws FormatException on a non-numeric argument, before the level is changed.
        terminal.SetBacklightlevel(args.Length > 0 ? int.Parse(args[0]) : 9);
        Console.WriteLine("Backlight level now " + terminal.GetBacklightlevel());
    }
}
