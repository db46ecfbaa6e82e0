/*
 * Drives the barcode reader wrapper through opening, triggering, reading decoded labels, symbology
 * parameters, output framing, imager settings and version queries. xUnit builds a new instance for
 * each test, so every test gets a reader that is opened and reset to defaults, and Dispose closes
 * it and clears the label set through Device.Label so none carries into the next test. Results
 * come in mixed forms: some calls return bool, some return 0 on success as int or uint, and
 * failures leave a code in GetLastError.
 */
using System;
using System.IO;
using System.Text;
using Cydevik.Barcode;
using Xunit;

public class CydevikBarcodeTests : IDisposable
{
    readonly Barcode reader = new Barcode();

    public CydevikBarcodeTests()
    {
        // These are asserted during setup, so a reader that can't open or reset fails every test
        // here.
        Assert.True(reader.Open(true));
        Assert.True(reader.SetDefault());
    }

    public void Dispose()
    {
        reader.Close();
        Device.Label(null, null);
    }

    [Fact]
    public void OpensAndClosesAndRefusesCallsWhenClosed()
    {
        // Once the reader is closed, every call fails with SC_ERR_NOHANDLEGRABBER, through
        // GetLastError for the bool methods and directly as the return value for
        // SymbologyAllEnable.
        Assert.True(reader.IsOpened());
        Assert.True(reader.Close());
        Assert.False(reader.IsOpened());
        byte value = 0;
        Assert.False(reader.GetParameter(Barcode.EAN13, ref value));
        Assert.Equal(Barcode.SC_ERR_NOHANDLEGRABBER, reader.GetLastError());
        Assert.False(reader.SetTrigger(true));
        Assert.Equal(Barcode.SC_ERR_NOHANDLEGRABBER, reader.SymbologyAllEnable());
        Assert.False(reader.GetRevision(Barcode.Revision.API, new StringBuilder()));
        Assert.Equal(Barcode.SC_ERR_NOHANDLEGRABBER, reader.GetLastError());
    }

    [Fact]
    public void TriggerReadsTheLabelWithItsType()
    {
        // No label has been set yet, so a trigger yields nothing to read.
        reader.SetTrigger(true);
        StringBuilder text = new StringBuilder(64);
        int size = 0;
        Assert.False(reader.GetDecodeData(text, 64, ref size));

        // The symbology is passed as the decimal text of the reader's own constant.
        Device.Label("4006381333931", Barcode.EAN13.ToString());
        Assert.True(reader.SetTrigger(true));
        Assert.True(reader.GetTriggerState());
        Assert.True(reader.GetDecodeData(text, 64, ref size));
        Assert.Equal("4006381333931", text.ToString());
        byte type = 0;
        Assert.True(reader.GetDecodeDataNType(text, ref type, 64, ref size));
        Assert.Equal(Barcode.EAN13, type);
        byte[] raw = new byte[64];
        // The raw calls return 0 on success and report the byte count in size, 13 here.
        Assert.Equal(0, reader.GetDecodeDataNTypeRaw(raw, ref type, 64, ref size));
        Assert.Equal("4006381333931", Encoding.ASCII.GetString(raw, 0, size));
        Assert.Equal(0, reader.GetDecodeDataRaw(raw, 64, ref size));
        // A 5-byte limit is below those 13 bytes, so SC_ERR_TOOBIGSIZE comes back as the result.
        Assert.Equal((int)Barcode.SC_ERR_TOOBIGSIZE, reader.GetDecodeDataRaw(raw, 5, ref size));
    }

    [Fact]
    public void ParametersAreKeptAndDisabledSymbologiesAreNotRead()
    {
        byte value = 0;
        // Value 0 switches CODE39 off, so the CODE39 label below is not decoded even though its
        // length limit was raised to 40.
        Assert.True(reader.SetParameter(Barcode.CODE39, 0, false));
        Assert.True(reader.GetParameter(Barcode.CODE39, ref value));
        Assert.Equal(0, value);
        Assert.True(reader.SetParameterEx(Barcode.CODE39, Barcode.OPT_LENGTH_MAX, 40, true));
        Assert.True(reader.GetParameterEx(Barcode.CODE39, Barcode.OPT_LENGTH_MAX, ref value));
        Assert.Equal(40, value);

        Device.Label("CODE39TEXT", Barcode.CODE39.ToString());
        reader.SetTrigger(true);
        StringBuilder text = new StringBuilder(64);
        int size = 0;
        Assert.False(reader.GetDecodeData(text, 64, ref size));

        // Enabling all symbologies sets each one to 1, after which the same label decodes;
        // SetDefault restores EAN8 after the blanket disable.
        Assert.Equal(0u, reader.SymbologyAllEnable());
        reader.GetParameter(Barcode.QRCODE, ref value);
        Assert.Equal(1, value);
        reader.SetTrigger(true);
        Assert.True(reader.GetDecodeData(text, 64, ref size));
        Assert.Equal(0u, reader.SymbologyAllDisable());
        reader.GetParameter(Barcode.EAN8, ref value);
        Assert.Equal(0, value);
        Assert.True(reader.SetDefault());
        reader.GetParameter(Barcode.EAN8, ref value);
        Assert.Equal(1, value);
    }

    [Fact]
    public void ReaderSettingsShapeWhatItReads()
    {
        // These four strings wrap the data from the outside in as preamble, prefix, data, suffix
        // and postamble, which gives <[123]> for 123.
        Assert.Equal(0, reader.SetPreamble("<"));
        Assert.Equal(0, reader.SetPrefix("["));
        Assert.Equal(0, reader.SetSuffix("]"));
        Assert.Equal(0, reader.SetPostamble(">"));
        Assert.Equal(0, reader.SetOutputMode(true));
        Assert.Equal(0u, reader.SetVirtualWedge(true));
        Assert.True(reader.GetVirtualWedge());
        Assert.True(reader.SetDecodeMode(Barcode.BB_BARCODE_MODE_MULTIPLE));
        byte mode = 0;
        Assert.True(reader.GetDecodeMode(ref mode));
        Assert.Equal(Barcode.BB_BARCODE_MODE_MULTIPLE, mode);
        Assert.True(reader.SetTimeoutBetweenSameSymbol(500));
        Assert.True(reader.SetDecodeOnTime(30));
        Assert.True(reader.SetPushingTriggerMode(1));
        Assert.True(reader.SetLED(true));
        Assert.Equal(0, reader.SetVolume(4));
        Assert.True(reader.SetVolumeMode(VolumeMode.VOL_BARCODE));
        VolumeMode volumeMode = VolumeMode.VOL_SYSTEM;
        Assert.True(reader.GetVolumeMode(ref volumeMode));
        Assert.Equal(VolumeMode.VOL_BARCODE, volumeMode);
        Assert.Equal(0, reader.UpdateSetting());
        Assert.True(reader.XmlFileSave());

        // The beep is checked through the text line it adds to the log file named by Device.Log.
        string log = Device.Log();
        Assert.True(reader.SetBeep((int)Barcode.DUR_LONG, true, 2));
        Assert.Equal("beep 1 high x2", File.ReadAllText(log).Trim());

        Device.Label("123", Barcode.CODE128.ToString());
        reader.SetTrigger(true);
        StringBuilder text = new StringBuilder(64);
        int size = 0;
        reader.GetDecodeData(text, 64, ref size);
        Assert.Equal("<[123]>", text.ToString());

        // With scanning off, a trigger leaves no buffered data, which is reported as
        // SC_ERR_NOBUFFER.
        Assert.True(reader.ScanEnable(false));
        Device.Label("456", Barcode.CODE128.ToString());
        reader.SetTrigger(true);
        Assert.False(reader.GetDecodeData(text, 64, ref size));
        Assert.Equal(Barcode.SC_ERR_NOBUFFER, reader.GetLastError());
    }

    [Fact]
    public void ImagerSettingsAndStream()
    {
        Barcode.ExposureSettings exposure = new Barcode.ExposureSettings { Exposure = 320, MaxExposure = 800, Gain = 3, MaxGain = 8, FixedFrameRate = 15 };
        Assert.Equal(0u, reader.ImagerSetExposureSettings(exposure));
        Barcode.ExposureSettings readBack = new Barcode.ExposureSettings();
        Assert.Equal(0u, reader.ImagerGetExposureSettings(ref readBack));
        // Structure equality compares every field, so any value lost on the way back fails the
        // assert.
        Assert.Equal(exposure, readBack);
        Assert.Equal(0u, reader.ImagerSetDecodeMode(Barcode.DECODE_QUICK_OMNI));
        Assert.Equal(0u, reader.ImagerSetScanningLightMode(Barcode.SCAN_AIMER_ON));
        Assert.True(reader.SetInverseMode(true));
        Assert.True(reader.ImagerLeaveLightsOn(true));
        ushort cols = 0, rows = 0, bits = 0;
        Assert.Equal(0, reader.ImagerGetImagerInfo(ref cols, ref rows, ref bits));
        Assert.Equal(752, cols);

        // Only right and bottom are set, so the rectangle spans 320×240 from the origin.
        Barcode.RECT rect = new Barcode.RECT { right = 320, bottom = 240 };
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmp");
        Assert.Equal(0, reader.ImagerStreamInit(1, ref rect, false));
        // Capturing before ImagerStreamStart fails; after it, the file holds a 320×240 bitmap.
        Assert.NotEqual(0, reader.ImagerStreamCapture(file, 320, 240, true));
        Assert.Equal(0, reader.ImagerStreamStart(ref rect));
        Assert.Equal(0, reader.ImagerStreamCapture(file, 320, 240, true));
        using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(file))
            Assert.Equal(new System.Drawing.Size(320, 240), picture.Size);
        Assert.Equal(0, reader.ImagerStreamStop());
    }

    [Fact]
    public void RevisionsWaveFileAndBarcodeApp()
    {
        // The same StringBuilder is reused, and each call replaces its contents rather than
        // appending to them.
        StringBuilder revision = new StringBuilder();
        Assert.True(reader.GetRevision(Barcode.Revision.API, revision));
        Assert.Equal("API stub 1.0", revision.ToString());
        Assert.True(reader.GetRevision(Barcode.Revision.DECODER, revision));
        Assert.Equal("DEC stub 1.0", revision.ToString());
        Assert.True(reader.GetRevision(Barcode.Revision.DRIVER, revision));
        Assert.Equal("DRV stub 1.0", revision.ToString());
        StringBuilder wave = new StringBuilder(260);
        Assert.True(reader.GetWaveFilePath(wave, 260));
        Assert.EndsWith("barcode.wav", wave.ToString());
        // A 4-character buffer is too short for the path, so the call returns false.
        Assert.False(reader.GetWaveFilePath(new StringBuilder(4), 4));
        reader.CloseBarcodeApp();
    }
}
