/*
 * Opens a Cydevik barcode reader, prints its API revision, sets the trigger, asks once for decoded
 * data with its symbology type and closes the reader. If Open returns false, nothing else runs.
 */
using System;
using System.Text;
using Cydevik.Barcode;

/// <summary>001: opens the reader, pulls the trigger over the label (STUB_BARCODE) and prints it.</summary>
static class CydevikBarcodeExample
{
    public static void Run(string[] args)
    {
        Barcode reader = new Barcode();
        if (!reader.Open(true))
            return;
        StringBuilder revision = new StringBuilder();
        reader.GetRevision(Barcode.Revision.API, revision);
        Console.WriteLine("API " + revision);
        reader.SetTrigger(true);
        // The 256-character builder is the data buffer and its Capacity is passed as the limit;
        // type and size start at zero and go by ref for the call to set.
        StringBuilder data = new StringBuilder(256);
        byte type = 0;
        int size = 0;
        if (reader.GetDecodeDataNType(data, ref type, data.Capacity, ref size))
            Console.WriteLine("Read " + data + " (symbology " + (Symbology)type + ")");
        else
            Console.WriteLine("Nothing read (error " + reader.GetLastError() + ")");
        reader.Close();
    }
}
