using System;
using DecodeApi.net;

/// <summary>002: opens the engine, triggers a read of the label (STUB_BARCODE) and prints OnScanned.</summary>
static class DecodeApiExample
{
    public static void Run(string[] args)
    {
        CDecodeApi engine = new CDecodeApi();
        Console.WriteLine("Engine open: " + engine.bDecodeApi);
        engine.OnScanned += (data, result, type, err) =>
            Console.WriteLine("Scanned '" + data + "', " + (CDecodeApi.BAR_TYPE)type + ", result " + result + ", code " + err);
        engine.aDecodeSetTriggerOn(1);
        engine.Close();
    }
}
