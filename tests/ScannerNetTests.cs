/*
 * Tests the ScannerNet scanner wrapper against a device layer steered through the static Device
 * helper and environment variables. Each test gets a new instance: the constructor subscribes to
 * ScannerDataEvent, opens the scanner and applies default options, and Dispose cancels reads,
 * drops hot key 1, closes the scanner and clears the label. Scans are seen through the shared
 * event and `last`.
 */
using System;
using System.Text;
using System.Threading;
using ScannerNet;
using Xunit;

public class ScannerNetTests : IDisposable
{
    const uint TriggerKey = 0xC1;
    readonly Scanner scanner = new Scanner();
    /// <summary>
    /// Manual reset: once a scan sets it, it stays signalled until Reset, so every later Waits
    /// would pass at once.
    /// </summary>
    readonly ManualResetEvent scanned = new ManualResetEvent(false);
    ScannerDataArgs last;

    public ScannerNetTests()
    {
        // Set before Open. The checks that expect no scan wait 700, which is more than this value.
        Environment.SetEnvironmentVariable("STUB_SCAN_DELAY", "300");
        // The args are stored before signalling, so a woken test always reads the new
        // ScannerDataArgs.
        scanner.ScannerDataEvent += (sender, e) => { last = e; scanned.Set(); };
        Assert.True(scanner.Open());
        DECODER_PARAMS option = new DECODER_PARAMS();
        // An all-default DECODER_PARAMS, so every test starts from the same decoder options,
        // whatever an earlier test set.
        scanner.SetOption(ref option);
    }

    public void Dispose()
    {
        // Cancel comes before Close so no read is left pending; clearing the label means the next
        // test starts with nothing to scan.
        scanner.ReadCancel();
        scanner.UnRegHotKey(1);
        scanner.Close();
        Device.Label(null, null);
    }

    [Fact]
    public void ReadRaisesTheLabelOnlyWhenThereIsOne()
    {
        Device.Label(null, null);
        Assert.True(scanner.Read());
        // With no label, Read still returns true, but no event arrives within 700.
        Assert.False(Device.Waits(scanned, 700));

        Device.Label("4006381333931", "EAN13");
        Assert.True(scanner.Read());
        Assert.True(Device.Waits(scanned));
        Assert.Equal("4006381333931", last.ScanData);
        Assert.Equal("EAN13", last.ScanType);
        Assert.True(scanner.Close());
        Assert.False(scanner.Read());
    }

    [Fact]
    public void ReadCancelStopsAPendingReadAndGetScanDataKeepsTheLast()
    {
        Device.Label("CODE-1", "CODE128");
        scanner.Read();
        Assert.True(Device.Waits(scanned));
        scanned.Reset();
        Device.Label("CODE-2", "CODE39");
        scanner.Read();
        // The second read is cancelled before it finishes, so CODE-2 is never raised and
        // GetScanData still holds CODE-1 and CODE128 from the first scan.
        Assert.True(scanner.ReadCancel());
        Assert.False(Device.Waits(scanned, 700));
        StringBuilder type = new StringBuilder(32), data = new StringBuilder(2711);
        Assert.True(scanner.GetScanData(type, data));
        Assert.Equal("CODE-1", data.ToString());
        Assert.Equal("CODE128", type.ToString());
    }

    [Fact]
    public void TheTriggerKeyReadsWhileHeld()
    {
        Device.Label("KEY", "UPCA");
        Assert.True(scanner.RegHotKey(1, TriggerKey, false));
        // Device.Key reports 1 while a hot key is registered for TriggerKey, and 0 after
        // UnRegHotKey.
        Assert.Equal(1, Device.Key(TriggerKey, true));
        // Released at once with the third argument false: letting go ends the read, so no event
        // arrives.
        Device.Key(TriggerKey, false);
        Assert.False(Device.Waits(scanned, 700));

        Device.Key(TriggerKey, true);
        Assert.True(Device.Waits(scanned));
        Device.Key(TriggerKey, false);

        scanned.Reset();
        scanner.UnRegHotKey(1);
        // Re-registered with true, a press and an immediate release still yield a scan.
        Assert.True(scanner.RegHotKey(1, TriggerKey, true));
        Device.Key(TriggerKey, true);
        Device.Key(TriggerKey, false);
        Assert.True(Device.Waits(scanned));
        Assert.True(scanner.UnRegHotKey(1));
        Assert.Equal(0, Device.Key(TriggerKey, true));
    }

    [Fact]
    public void InContinuousModeEachPressToggles()
    {
        // With the third flag true, one press keeps raising scans until the next press.
        DECODER_PARAMS option = new DECODER_PARAMS(false, false, true, false, false, 0, 5, 1);
        scanner.SetOption(ref option);
        Device.Label("AGAIN", "EAN8");
        scanner.RegHotKey(1, TriggerKey, false);
        Device.Key(TriggerKey, true);
        Device.Key(TriggerKey, false);
        Assert.True(Device.Waits(scanned));
        scanned.Reset();
        Assert.True(Device.Waits(scanned));
        Device.Key(TriggerKey, true);
        // The second press stops the loop; the sleep and Reset drop any scan already in flight
        // before checking that none follow.
        Thread.Sleep(200);
        scanned.Reset();
        Assert.False(Device.Waits(scanned, 700));
    }

    [Fact]
    public void SettingsAreReadBack()
    {
        DECODER_PARAMS option = new DECODER_PARAMS(true, false, false, true, true, 2, 9, 3), optionBack;
        Assert.True(scanner.SetOption(ref option));
        Assert.True(scanner.GetOption(out optionBack));
        Assert.Equal(option, optionBack);

        DECODER symbology;
        Assert.True(scanner.SetSymbologyAll());
        scanner.GetSymbology(out symbology);
        Assert.True(symbology.bTELEPEN && symbology.bUPCA);
        scanner.SetSymbologyDefault();
        scanner.GetSymbology(out symbology);
        Assert.True(symbology.bEAN13);
        Assert.False(symbology.bTELEPEN);
        symbology.bMSI = true;
        scanner.SetSymbology(ref symbology);
        DECODER symbologyBack;
        scanner.GetSymbology(out symbologyBack);
        Assert.Equal(symbology, symbologyBack);

        CODE39_PARAMS code39 = new CODE39_PARAMS { bEnable = true, nFormat = (int)SCAN_CODE39_FORMAT.CODE39_FULLASCII, nMinLen = 4, nMaxLen = 30 }, code39Back;
        Assert.True(scanner.SetCODE39(ref code39));
        scanner.GetCODE39(out code39Back);
        Assert.Equal(code39, code39Back);

        CODE128_PARAMS code128 = new CODE128_PARAMS(true, false, "FNC1-AS-TEXT-29", 5, 48), code128Back;
        Assert.True(scanner.SetCODE128(ref code128));
        scanner.GetCODE128(out code128Back);
        Assert.Equal(code128, code128Back);

        CODE25_PARAMS code25 = new CODE25_PARAMS { bITF14 = true, bXCD = true, nMaxLen = 14 }, code25Back;
        scanner.SetCODE25(ref code25);
        scanner.GetCODE25(out code25Back);
        Assert.Equal(code25, code25Back);

        TELEPEN_PARAMS telepen = new TELEPEN_PARAMS { bNumeric = true }, telepenBack;
        scanner.SetTELEPEN(ref telepen);
        scanner.GetTELEPEN(out telepenBack);
        Assert.Equal(telepen, telepenBack);
    }

    [Fact]
    public void ReportsEngineDeviceAndVersion()
    {
        Assert.Equal(SCAN_ENGINE_TYPE.UNKNOWN, scanner.GetEngineType());
        Assert.Equal(SCAN_DEVICE_TYPE.DEVICE_M3SKY, scanner.GetDeviceType());
        string version = scanner.GetVersionInfo();
        Assert.Equal("Scanner.dll stand-in 1.0\r\nNetDLL : 1.0.2(1002)(20130306)", version);
        // GetVersionInfo also stores the string it returns in the public m_strVersion field.
        Assert.Equal(version, scanner.m_strVersion);
    }
}
