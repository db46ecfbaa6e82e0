using System;
using Allevex.CalsaTix.Core;

/// <summary>013: splits scanned codes by barcode templates kept in a settings folder.</summary>
static class CalsaTixCoreExample
{
    public static void Run(string[] args)
    {
        Setup setup = new Setup(System.IO.Path.GetTempPath());
        setup.SetBCTemplateFromString("22|3|7|8|9|10|12|Весовой=");
        foreach (string code in args)
        {
            BarcodeTemplate part = new BarcodeTemplate(code, setup.BarcodeTemplates);
            Console.WriteLine(code + ": code " + part.Barcode + ", type " + part.BCType);
        }
    }
}
