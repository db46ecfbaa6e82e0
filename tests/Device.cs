using System;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>What the outside world gives the device stand-ins: the label under the scanner, key presses.</summary>
static class Device
{
    [DllImport("coredll.dll")]
    static extern int StubKey(uint vk, int down);

    public static void Label(string data, string type)
    {
        Environment.SetEnvironmentVariable("STUB_BARCODE", data);
        Environment.SetEnvironmentVariable("STUB_BARCODE_TYPE", type);
    }

    /// <summary>Starts a fresh log of what the stand-ins do to the world (sounds, motor, screen).</summary>
    public static string Log()
    {
        string path = System.IO.Path.GetTempFileName();
        Environment.SetEnvironmentVariable("STUB_DEVICE_LOG", path);
        return path;
    }

    public static int Key(uint vk, bool down)
    {
        return StubKey(vk, down ? 1 : 0);
    }

    /// <summary>Waits a little for a signal that a stand-in gives from its own thread.</summary>
    public static bool Waits(ManualResetEvent signal, int ms = 2000)
    {
        return signal.WaitOne(ms);
    }
}
