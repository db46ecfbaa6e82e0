/*
 * Creates a TerminalInfo object and prints its DEVICEID, UUID and HWENTROPY values, one per line,
 * with labels padded so the values line up.
 */
using System;
using Bravitor.ResourceCoordination;

/// <summary>004: prints the terminal's identifiers.</summary>
static class TerminalInfoExample
{
    public static void Run(string[] args)
    {
        TerminalInfo info = new TerminalInfo();
        Console.WriteLine("DEVICEID  " + info.DEVICEID);
        Console.WriteLine("UUID      " + info.UUID);
        Console.WriteLine("HWENTROPY " + info.HWENTROPY);
    }
}
