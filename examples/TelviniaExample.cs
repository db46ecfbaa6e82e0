/*
 * Run opens a Barcode2D reader with sound off, hooks its scan event to print data and type, sets
 * Trigger and closes it. It then parses one GGA sentence, the first argument or a default, with
 * GPSData and prints the position as given, in WGS84 degrees to six decimals and with its
 * satellite count. RunPrinter prints an emphasized line and a centred JAN13 barcode, waits for
 * printing to end and prints the paper path.
 */
using System;
using Pelbevik.TELVINIA;

/// <summary>006: the barcode reader's scan event for the label (STUB_BARCODE), and one GPS sentence;
/// RunPrinter prints a line and a barcode on the printer's paper.</summary>
static class TelviniaExample
{
    public static void Run(string[] args)
    {
        Barcode2D reader = new Barcode2D();
        reader.SoundPlayUse = false;
        reader.BacodeScan += (sender, e) => Console.WriteLine("Scanned " + e.ScanData + " (" + e.ScanType + ")");
        // Trigger and Close run only when Open succeeds; the GPS part below runs either way.
        if (reader.Open(true))
        {
            reader.Trigger = true;
            reader.Close();
        }

        GPSData gps = new GPSData();
        // In an NMEA GGA sentence 3723.2475,N is 37 degrees 23.2475 minutes north, 37 + 23.2475/60
        // = 37.387458 degrees, and 08 is the satellite field.
        string sentence = args.Length > 0 ? args[0] : "$GPGGA,123519,3723.2475,N,12158.3416,W,1,08,0.9,545.4,M,46.9,M,,*59";
        gps.GGA_Parse(sentence);
        Console.WriteLine("GPS " + gps.strLatitude + " " + gps.Latdir + ", " + gps.strLongitude + " " + gps.Longdir
            + " = " + gps.dblLatitudeWGS84.ToString("F6") + ", " + gps.dblLongitudeWGS84.ToString("F6") + "; " + gps.SatelliteCount + " satellites");
        }

    public static void RunPrinter(string[] args)
    {
        Printer printer = new Printer();
        if (!printer.Open(0))
            return;
        printer.PrintTextLine(args.Length > 0 ? args[0] : "Total: 12.50", Printer.Options.EMPHASIZE);
        printer.PrintBarcode("4006381333931", 60, Printer.BarcodeWidth.Normal, Printer.BarcodeType.JAN13, Printer.BarcodeAlign.Center);
        printer.WaitUntilPrintEnd();
        printer.Close();
        // Paper is a static path; in the Cydevik printer class shown here it is
        // STUB_PRINTER_PAPER, or printer-paper.txt in the temporary folder when that is unset.
        Console.WriteLine("Printed on " + Cydevik.Printer.Printer.Paper);
    }
}
