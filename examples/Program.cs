/*
 * Dispatches on the first command-line argument, a part code such as "001" or "006-printer", to
 * one example method and hands it the remaining arguments. ReaderExample serves three codes and
 * TelviniaExample two.
 */
using System;
using System.Linq;

/// <summary>Runs the example of the part named by the first argument with the other arguments.</summary>
static class Program
{
    static void Main(string[] args)
    {
        // Skip(1) on an empty array gives an empty array, so rest is empty rather than failing
        // when no part is named.
        string[] rest = args.Skip(1).ToArray();
        // With no arguments the empty string is switched on; it matches no case and lands on the
        // usage line, as does any unknown code.
        switch (args.Length > 0 ? args[0] : "")
        {
            case "001": CydevikBarcodeExample.Run(rest); break;
            case "002": DecodeApiExample.Run(rest); break;
            case "003": ReaderExample.Run003(rest); break;
            case "004": TerminalInfoExample.Run(rest); break;
            case "005": SystemNetExample.Run(rest); break;
            case "006": TelviniaExample.Run(rest); break;
            case "007": ReaderExample.Run007(rest); break;
            case "008": ReaderExample.Run008(rest); break;
            case "006-printer": TelviniaExample.RunPrinter(rest); break;
            case "010": ScannerNetExample.Run(rest); break;
            case "011": CompactCoreExample.Run(rest); break;
            case "012": CompactFormsExample.Run(rest); break;
            case "013": CalsaTixCoreExample.Run(rest); break;
            case "014": CalsaTixFormsExample.Run(rest); break;
            default: Console.WriteLine("usage: Examples.exe PART [arguments]"); break;
        }
    }
}
