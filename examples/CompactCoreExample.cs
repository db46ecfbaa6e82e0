using System;
using Allevex.Compact.Core;

/// <summary>011: logs in to an FTP server (host port user password) and lists its folder.</summary>
static class CompactCoreExample
{
    public static void Run(string[] args)
    {
        FTP.Connect(args[0], int.Parse(args[1]), args[2], args[3], 2);
        Console.WriteLine("Connected: " + FTP.Connected);
        foreach (string line in FTP.GetFullFileList())
            Console.WriteLine(line);
        FTP.Disconnect();
    }
}
