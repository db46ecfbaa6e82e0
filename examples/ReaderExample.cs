/*
 * Holds three independent examples. Run007 initialises the reader engine, asks for one barcode and
 * prints its text and code or the error code, then deinitialises. Run008 writes three SE4500 user
 * preferences and reads them back. Run003 reads and changes Code 39 length limits through
 * DecoderParamsBasic on a Reader handle.
 */
using System;
using Bravitor.Barcode;
using NativeDll;
using Api = Reader.ReaderEngineAPI;

/// <summary>007: reads the label (STUB_BARCODE) with a timeout; 008: writes and reads one engine
/// setting; 003: reads a decoder's lengths on a scanner handle and changes the minimum.</summary>
static class ReaderExample
{
    public static void Run007(string[] args)
    {
        Api.InitReader();
        int code = 0;
        string text = null;
        // A return of 0 is taken as a successful read; any other value goes to the error branch.
        if (Api.ReadBarcodeData(ref code, ref text, 1024, 2000) == 0)
            Console.WriteLine("Read " + text + " (code " + code + ")");
        else
            Console.WriteLine("Nothing read (error " + Api.GetErrorCode() + ")");
        Api.DeInitReader();
    }

    public static void Run008(string[] args)
    {
        // Only the laser on time comes from the first argument, 30 when none is given; the other
        // two values are fixed.
        int laserOnTime = args.Length > 0 ? int.Parse(args[0]) : 30, sameBarcodeTimeout = 1000, triggerMode = 0;
        _engine2D_4500.UserPreferences_2D_SE4500(Api.WRITE_PARAM, ref laserOnTime, ref sameBarcodeTimeout, ref triggerMode);
        // Zeroing the value before the read means a printed 30 after writing 30 came back from
        // READ_PARAM rather than being left over from the write.
        laserOnTime = 0;
        _engine2D_4500.UserPreferences_2D_SE4500(Api.READ_PARAM, ref laserOnTime, ref sameBarcodeTimeout, ref triggerMode);
        Console.WriteLine("Laser on time " + laserOnTime + ", same-barcode timeout " + sameBarcodeTimeout);
    }

    public static void Run003(string[] args)
    {
        // The scanner handle number is the first argument, or 1 when none is given.
        Bravitor.Barcode.Reader scanner = new Bravitor.Barcode.Reader(args.Length > 0 ? int.Parse(args[0]) : 1);
        DecoderParamsBasic code39 = new DecoderParamsBasic(scanner, DecoderTypes.CODE39, "Code 39");
        Console.WriteLine(code39.Text + ": lengths " + code39.MinimumLength + ".." + code39.MaximumLength);
        code39.MinimumLength = 6;
        // A fresh DecoderParamsBasic is built so the printed minimum is read anew after the change
        // rather than taken from code39; the maximum still comes from code39.
        Console.WriteLine(code39.Text + ": lengths " + new DecoderParamsBasic(scanner, DecoderTypes.CODE39, "Code 39").MinimumLength + ".." + code39.MaximumLength);
    }
}
