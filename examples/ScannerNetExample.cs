/*
 * Opens a scanner, prints its version, asks for one read and waits up to 3000 ms. The
 * ScannerDataEvent handler prints the data and type and sets the ManualResetEvent that the wait is
 * blocked on. Close runs whether or not the event came.
 */
using System;
using System.Threading;
using ScannerNet;

/// <summary>010: reads the label under the scanner (STUB_BARCODE) and prints the event.</summary>
static class ScannerNetExample
{
    public static void Run(string[] args)
    {
        Scanner scanner = new Scanner();
        ManualResetEvent scanned = new ManualResetEvent(false);
        scanner.ScannerDataEvent += (sender, e) =>
        {
            Console.WriteLine("Scanned " + e.ScanData + " (" + e.ScanType + ")");
            scanned.Set();
        };
        scanner.Open();
        Console.WriteLine(scanner.GetVersionInfo());
        scanner.Read();
        // WaitOne returns false when the 3000 ms pass without Set, which gives the "Nothing read"
        // line.
        if (!scanned.WaitOne(3000))
            Console.WriteLine("Nothing read");
        scanner.Close();
    }
}
