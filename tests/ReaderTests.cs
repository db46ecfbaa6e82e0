/*
 * Tests the reader wrapper calls against device behaviour set through environment variables by
 * Device. Each test starts with InitReader returning 0 and ends with DeInitReader and a cleared
 * label, so no barcode carries over into the next test. Settings calls take a read or write flag
 * and ref arguments, and writing then reading must return the stored values. DataOutput wraps one
 * such call, packing the prefix into a zero-filled 14-byte buffer and unpacking it afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Bravitor.Barcode;
using NativeDll;
using Reader;
using Xunit;
using Api = Reader.ReaderEngineAPI;

public class ReaderTests : IDisposable
{
    public ReaderTests()
    {
        Assert.Equal(0, Api.InitReader());
    }

    public void Dispose()
    {
        Api.DeInitReader();
        Device.Label(null, null);
    }

    /// <summary>
    /// Only the keyboard flag and the prefix vary, and the other four values are fixed. On a read
    /// every slot is overwritten with the stored value: reading with keyboard 9 returns
    /// {0,1,13,0,1} after a write of 0.
    /// </summary>
    static int[] DataOutput(int rw, int keyboard, ref string prefix)
    {
        int[] v = { keyboard, 1, 13, 0, 1 };
        byte[] pre = new byte[14], suf = new byte[14];
        // The prefix must fit in 14 ASCII bytes, or GetBytes throws.
        Encoding.ASCII.GetBytes(prefix, 0, prefix.Length, pre, 0);
        Assert.Equal(0, _other.DataOutputSettings(rw, ref v[0], ref v[1], ref v[2], ref v[3], ref v[4], pre, 14, suf, 14));
        // Trailing zero bytes are trimmed, so a stored "PRE" comes back as just "PRE".
        prefix = Encoding.ASCII.GetString(pre).TrimEnd('\0');
        return v;
    }

    [Fact]
    public void InitAndDeinitAndTheErrorCode()
    {
        string version = null;
        Assert.Equal(0, Api.GetDllVer(ref version));
        Api.DeInitReader();
        // After DeInitReader, calls return 1 and the error code is -1; InitReader brings both back
        // to 0.
        Assert.Equal(1, Api.GetDllVer(ref version));
        Assert.Equal(-1, Api.GetErrorCode());
        Assert.Equal(0, Api.InitReader());
        Assert.Equal(0, Api.GetDllVer(ref version));
        Assert.Equal(0, Api.GetErrorCode());
    }

    [Fact]
    public void ReadBarcodeDataGivesTheLabelOrTimesOut()
    {
        Device.Label("ABC-123", "13");
        int code = 0;
        string text = null;
        // 256 is the text buffer size and 500 the timeout in ms; the code comes from the label
        // type "13".
        Assert.Equal(0, Api.ReadBarcodeData(ref code, ref text, 256, 500));
        Assert.Equal("ABC-123", text);
        Assert.Equal(13, code);

        Device.Label(null, null);
        Stopwatch watch = Stopwatch.StartNew();
        // With no label the call returns 1 only after at least the timeout, and the error code
        // becomes -2.
        Assert.Equal(1, Api.ReadBarcodeData(ref code, ref text, 256, 300));
        Assert.True(watch.ElapsedMilliseconds >= 300);
        Assert.Equal(-2, Api.GetErrorCode());
    }

    [Fact]
    public void TheLastReadAndKeyboardEmulation()
    {
        Device.Label("LAST-READ", "8");
        int code = 0;
        string text = null;
        Api.ReadBarcodeData(ref code, ref text, 256, 100);
        string data = null;
        // The result is the length of "LAST-READ", 9; a 4-character buffer is too small and gives
        // 0.
        Assert.Equal(9, Api.GetDecodeData(ref data, 256));
        Assert.Equal("LAST-READ", data);
        Assert.Equal(9, Api.GetOutputRecord(Api.ID_MOD_2D_SE4500, ref data, 256));
        Assert.Equal(8, Api.GetDecodeType());
        Assert.Equal(0, Api.GetDecodeData(ref data, 4));

        string prefix = "";
        // With keyboard emulation on, the last read can't be fetched and the call returns that
        // error code. Emulation is switched back off before the test ends.
        DataOutput(Api.WRITE_PARAM, 1, ref prefix);
        Assert.Equal(Api.E_KEYBOARDEMULATION_IS_OPEN, Api.GetDecodeData(ref data, 256));
        Assert.Equal(Api.E_KEYBOARDEMULATION_IS_OPEN, Api.GetErrorCode());
        DataOutput(Api.WRITE_PARAM, 0, ref prefix);
    }

    [Fact]
    public void VersionsAndReaderType()
    {
        string version = null, decoder = null, net = null;
        Api.GetDllVer(ref version);
        Assert.Equal("stub 1.0.0", version);
        Assert.Equal(0, Api.GetDecoderVersion(Api.ID_MOD_2D_SE4500, ref decoder));
        Assert.Equal("stub decoder 1.0", decoder);
        Assert.Equal(0, Api.GetNETDLLVersion(ref net));
        Assert.Equal("0.0.0.6", net);
        Assert.Equal(Api.ID_MOD_2D_SE4500, Api.GetBcReaderType());
    }

    [Fact]
    public void ActiveReaderHandleResetAndBeeper()
    {
        Assert.Equal(0, Api.SetActiveBcReader(false));
        Assert.False(Api.GetActiveBcReader());
        Assert.Equal(0, Api.SetActiveBcReader(true));
        Assert.True(Api.GetActiveBcReader());

        IntPtr handle = IntPtr.Zero;
        Assert.Equal(0, Api.GetReaderHandle(ref handle));
        Assert.NotEqual(IntPtr.Zero, handle);
        IntPtr other = new IntPtr(7);
        // Freeing a handle that was never issued returns 1; freeing the real one returns 0 and
        // zeroes it through ref.
        Assert.Equal(1, Api.FreeReaderHandle(ref other));
        Assert.Equal(0, Api.FreeReaderHandle(ref handle));
        Assert.Equal(IntPtr.Zero, handle);

        int a = 5, b = 6, c = 1;
        _engine2D_4500.UserPreferences_2D_SE4500(Api.WRITE_PARAM, ref a, ref b, ref c);
        // The reset clears the engine preferences written just before, so they read back as all
        // zero.
        Assert.Equal(0, Api.ResetReaderToDefault(2));
        _engine2D_4500.UserPreferences_2D_SE4500(Api.READ_PARAM, ref a, ref b, ref c);
        Assert.Equal(0, a + b + c);

        // Points the device log at a fresh temp file, to which Beeper writes a single line.
        string log = Device.Log();
        Assert.Equal(0, Api.Beeper(1, "\\Windows\\beep.wav"));
        Assert.Equal("beeper 1 \\Windows\\beep.wav", File.ReadAllText(log).Trim());
    }

    [Fact]
    public void EngineSettingsAreWrittenAndReadBack()
    {
        int a = 30, b = 1000, c = 2;
        Assert.Equal(0, _engine2D_4500.UserPreferences_2D_SE4500(Api.WRITE_PARAM, ref a, ref b, ref c));
        a = b = c = -1;
        Assert.Equal(0, _engine2D_4500.UserPreferences_2D_SE4500(Api.READ_PARAM, ref a, ref b, ref c));
        Assert.Equal(new[] { 30, 1000, 2 }, new[] { a, b, c });
        // A flag that is neither read nor write returns -1.
        Assert.Equal(-1, _engine2D_4500.UserPreferences_2D_SE4500(0, ref a, ref b, ref c));

        int[] w = { 1, 1, 0, 1, 0, 4, 40, 2, 48 }, r = new int[9];
        _engine2D_4500.Code39_2D_SE4500(Api.WRITE_PARAM, ref w[0], ref w[1], ref w[2], ref w[3], ref w[4], ref w[5], ref w[6], ref w[7], ref w[8]);
        _engine2D_4500.Code39_2D_SE4500(Api.READ_PARAM, ref r[0], ref r[1], ref r[2], ref r[3], ref r[4], ref r[5], ref r[6], ref r[7], ref r[8]);
        Assert.Equal(w, r);

        int[] one = { 2, 1, 1, 0, 3 }, back = new int[5];
        _engine1D_SM1.Codabar_1D_SM1(Api.WRITE_PARAM, ref one[0], ref one[1], ref one[2], ref one[3], ref one[4]);
        _engine1D_SM1.Codabar_1D_SM1(Api.READ_PARAM, ref back[0], ref back[1], ref back[2], ref back[3], ref back[4]);
        Assert.Equal(one, back);

        int beep = 3, vibrate = 1, time = 200, led = 10;
        _other.NotificationSettings(Api.WRITE_PARAM, ref beep, ref vibrate, ref time, ref led);
        beep = vibrate = time = led = 0;
        _other.NotificationSettings(Api.READ_PARAM, ref beep, ref vibrate, ref time, ref led);
        Assert.Equal(new[] { 3, 1, 200, 10 }, new[] { beep, vibrate, time, led });

        string prefix = "PRE";
        DataOutput(Api.WRITE_PARAM, 0, ref prefix);
        prefix = "";
        Assert.Equal(new[] { 0, 1, 13, 0, 1 }, DataOutput(Api.READ_PARAM, 9, ref prefix));
        Assert.Equal("PRE", prefix);

        int[] rfid = { 1, 0, 4, 16, 1, 500, 1 };
        // The key bytes only have to come back unchanged.
        byte[] key = { 0xA0, 0xA1, 0xA2, 0xA3, 0xA4, 0xA5 }, keyBack = new byte[6];
        _other.RfidSettings(Api.WRITE_PARAM, ref rfid[0], ref rfid[1], ref rfid[2], ref rfid[3], ref rfid[4], ref rfid[5], key, 6, ref rfid[6]);
        int[] rfidBack = new int[7];
        _other.RfidSettings(Api.READ_PARAM, ref rfidBack[0], ref rfidBack[1], ref rfidBack[2], ref rfidBack[3], ref rfidBack[4], ref rfidBack[5], keyBack, 6, ref rfidBack[6]);
        Assert.Equal(rfid, rfidBack);
        Assert.Equal(key, keyBack);
    }

    [Fact]
    public void DecoderParametersAreReadAndChangedPerScanner()
    {
        Bravitor.Barcode.Reader scanner = new Bravitor.Barcode.Reader(41);
        DecoderParamsBasic code39 = new DecoderParamsBasic(scanner, DecoderTypes.CODE39, "Code 39");
        Assert.True(code39.IsSupported);
        Assert.Equal("Code 39", code39.Text);
        Assert.Equal(4, code39.MinimumLength);
        Assert.Equal(48, code39.MaximumLength);
        code39.MinimumLength = 6;
        code39.MaximumLength = 20;

        // Changes are kept per scanner and decoder: a new object for the same pair sees 6 and 20,
        // while another decoder or another scanner number still reports the default 4, and scanner
        // 0 is unsupported.
        DecoderParamsBasic again = new DecoderParamsBasic(scanner, DecoderTypes.CODE39, "Code 39");
        Assert.Equal(6, again.MinimumLength);
        Assert.Equal(20, again.MaximumLength);
        Assert.Equal(4, new DecoderParamsBasic(scanner, DecoderTypes.CODE128, "Code 128").MinimumLength);
        Assert.Equal(4, new DecoderParamsBasic(new Bravitor.Barcode.Reader(42), DecoderTypes.CODE39, "Code 39").MinimumLength);
        Assert.False(new DecoderParamsBasic(new Bravitor.Barcode.Reader(0), DecoderTypes.CODE39, "Code 39").IsSupported);
    }
}
