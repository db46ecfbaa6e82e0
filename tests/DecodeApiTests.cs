/*
 * Exercises the decode engine wrapper through raw pointers: the engine opens when the object is
 * built, setters take values or pinned strings and return non-zero on success, and getters write
 * their results through pointers. A trigger raises OnScanned with the data, result, symbology and
 * error before aDecodeSetTriggerOn returns, since each test asserts right after the call. Dispose
 * closes the engine and clears the label set through Device.Label. Text comes back as a
 * NUL-terminated string in a MAX_PATH buffer, together with its length.
 */
using System;
using System.Runtime.InteropServices;
using DecodeApi.net;
using Xunit;

public unsafe class DecodeApiTests : IDisposable
{
    readonly CDecodeApi engine = new CDecodeApi();

    public void Dispose()
    {
        engine.Close();
        Device.Label(null, null);
    }

    static string Text(char* buffer)
    {
        // new string(char*) reads up to the first NUL, so each getter must terminate its text.
        return new string(buffer);
    }

    [Fact]
    public void OpensRegistersItsWindowAndCloses()
    {
        Assert.True(engine.bDecodeApi);
        uint type = 99;
        IntPtr target = IntPtr.Zero;
        // A non-zero return means the query worked; after Close the same query returns 0.
        Assert.NotEqual(0u, engine.aDecodeGetResultType(&type));
        Assert.Equal((uint)DecodeResultType.DecodeResultTypeMessage, type);
        engine.aDecodeGetResultTarget(&target);
        Assert.NotEqual(0, target.ToInt32());
        engine.Close();
        Assert.Equal(0u, engine.aDecodeGetResultType(&type));
    }

    [Fact]
    public void ATriggerRaisesOnScannedWithTheLabelOrTheFailure()
    {
        string data = null;
        uint result = 99, barType = 0;
        int err = -1;
        // The handler copies all four arguments so that each later trigger can be checked.
        engine.OnScanned += (d, n, t, e) => { data = d; result = n; barType = t; err = e; };
        // The symbology is given as the decimal text of the enum value.
        Device.Label("9781234567897", ((uint)CDecodeApi.BAR_TYPE.DCD_SYM_EAN13).ToString());
        engine.aDecodeSetTriggerOn(1);
        Assert.Equal("9781234567897", data);
        Assert.Equal(DecodeResult.Success, result);
        Assert.Equal((uint)CDecodeApi.BAR_TYPE.DCD_SYM_EAN13, barType);
        Assert.Equal(0, err);
        // m_decodeResult keeps the last read: its symbol name and a length of 13 characters.
        Assert.Equal("EAN13", engine.m_decodeResult.wcsSymName);
        Assert.Equal(13u, engine.m_decodeResult.dwDecodeLength);

        Device.Label(null, null);
        engine.aDecodeSetTriggerOn(1);
        // With no label the handler still runs, with empty data and DCD_RESULT_NO_READ as the
        // error.
        Assert.Equal("", data);
        Assert.Equal((int)RESULT.DCD_RESULT_NO_READ, err);

        // Once decoding is off the handler isn't raised at all, so data stays null.
        engine.aDecodeSetDecodeEnable(0);
        data = null;
        engine.aDecodeSetTriggerOn(1);
        Assert.Null(data);
    }

    [Fact]
    public void NumberSettingsReadBack()
    {
        // All 26 setters are listed in the same order as the getters below, and setter i receives
        // i + 2, from 2 to 27, so every stored value differs from the others and from plain 0 or 1
        // flags.
        Func<uint, uint>[] sets = {
            engine.aDecodeSetTerminator, engine.aDecodeSetTriggerMode, engine.aDecodeSetTriggerInterval, engine.aDecodeSetTriggerTimeout,
            engine.aDecodeSetLedEnable, engine.aDecodeSetBeepEnable, engine.aDecodeSetVibratorEnable, engine.aDecodeSetVibratorSuccessInterval,
            engine.aDecodeSetVibratorFailInterval, engine.aDecodeSetClockMode24Mhz, engine.aDecodeSetCenterWindowEnable, engine.aDecodeSetDecodeMode,
            engine.aDecodeSetDecodeDelay, engine.aDecodeImageSetLightMode, engine.aDecodeSetAimOn, engine.aDecodeSetIllumOn,
            engine.aDecodeSetInverse1DMode, engine.aDecodeSetLinearSecurityLevel, engine.aDecodeSetBidirectionalMode, engine.aDecodeSetPowerSaveMode,
            engine.aDecodeSetPowerSaveTimeOut, engine.aDecodeSetResultSymIdEnable, engine.aDecodeSetPrefixEnable, engine.aDecodeSetPostfixEnable,
            engine.aDecodeSetTriggerEnable, engine.aDecodeSetScanImageMode };
        for (uint i = 0; i < sets.Length; i++)
            Assert.NotEqual(0u, sets[i](i + 2));
        // v is reused: each getter overwrites it before it is copied into got.
        uint v;
        uint[] got = new uint[sets.Length];
        engine.aDecodeGetTerminator(&v); got[0] = v; engine.aDecodeGetTriggerMode(&v); got[1] = v;
        engine.aDecodeGetTriggerInterval(&v); got[2] = v; engine.aDecodeGetTriggerTimeout(&v); got[3] = v;
        engine.aDecodeGetLedEnable(&v); got[4] = v; engine.aDecodeGetBeepEnable(&v); got[5] = v;
        engine.aDecodeGetVibratorEnable(&v); got[6] = v; engine.aDecodeGetVibratorSuccessInterval(&v); got[7] = v;
        engine.aDecodeGetVibratorFailInterval(&v); got[8] = v; engine.aDecodeGetClockMode24Mhz(&v); got[9] = v;
        engine.aDecodeGetCenterWindowEnable(&v); got[10] = v; engine.aDecodeGetDecodeMode(&v); got[11] = v;
        engine.aDecodeGetDecodeDelay(&v); got[12] = v; engine.aDecodeImageGetLightMode(&v); got[13] = v;
        engine.aDecodeGetAimOn(&v); got[14] = v; engine.aDecodeGetIllumOn(&v); got[15] = v;
        engine.aDecodeGetInverse1DMode(&v); got[16] = v; engine.aDecodeGetLinearSecurityLevel(&v); got[17] = v;
        engine.aDecodeGetBidirectionalMode(&v); got[18] = v; engine.aDecodeGetPowerSaveMode(&v); got[19] = v;
        engine.aDecodeGetPowerSaveTimeOut(&v); got[20] = v; engine.aDecodeGetResultSymIdEnable(&v); got[21] = v;
        engine.aDecodeGetPrefixEnable(&v); got[22] = v; engine.aDecodeGetPostfixEnable(&v); got[23] = v;
        engine.aDecodeGetTriggerEnable(&v); got[24] = v; engine.aDecodeGetScanImageMode(&v); got[25] = v;
        for (uint i = 0; i < sets.Length; i++)
            Assert.Equal(i + 2, got[i]);

        Assert.True(engine.aDecodeIsValidTriggerMode((uint)TRIGGERMODE.DCD_TRIGGER_MODE_CONTINUOUS));
        Assert.False(engine.aDecodeIsValidTriggerMode(3));
        // Resetting all settings brings the terminator back to 0 and turns decoding back on.
        Assert.NotEqual(0u, engine.aDecodeSetDefaultAll());
        engine.aDecodeGetTerminator(&v);
        Assert.Equal(0u, v);
        engine.aDecodeGetDecodeEnable(&v);
        Assert.Equal(1u, v);
        Assert.NotEqual(0u, engine.aDecodeOemInit());
    }

    [Fact]
    public void TextSettingsRoundTripWithTheirLengths()
    {
        // One MAX_PATH buffer on the stack serves every text getter; fixed pins the literals so
        // their addresses can be passed.
        char* buffer = stackalloc char[CDecodeApi.MAX_PATH];
        uint length;
        fixed (char* prefix = "PRE-", postfix = "-POST", ok = "\\Windows\\ok.wav", fail = "\\Windows\\fail.wav")
        {
            engine.aDecodeSetPrefix(prefix);
            engine.aDecodeSetPostfix(postfix);
            engine.aDecodeSetBeepSuccessFile(ok);
            engine.aDecodeSetBeepFailFile(fail);
        }
        engine.aDecodeGetPrefix(buffer, &length);
        Assert.Equal("PRE-", Text(buffer));
        // Lengths count characters without the terminating NUL: PRE- gives 4 and \Windows\ok.wav
        // gives 15.
        Assert.Equal(4u, length);
        engine.aDecodeGetPostfix(buffer, &length);
        Assert.Equal("-POST", Text(buffer));
        engine.aDecodeGetBeepSuccessFile(buffer, &length);
        Assert.Equal("\\Windows\\ok.wav", Text(buffer));
        Assert.Equal(15u, length);
        engine.aDecodeGetBeepFailFile(buffer, &length);
        Assert.Equal("\\Windows\\fail.wav", Text(buffer));

        string data = null;
        engine.OnScanned += (d, n, t, e) => data = d;
        engine.aDecodeSetPrefixEnable(1);
        engine.aDecodeSetPostfixEnable(1);
        Device.Label("ABC", ((uint)CDecodeApi.BAR_TYPE.DCD_SYM_CODE128).ToString());
        engine.aDecodeSetTriggerOn(1);
        // With both enabled, the stored prefix and postfix surround the decoded data.
        Assert.Equal("PRE-ABC-POST", data);
    }

    /// <summary>
    /// Marshals value into unmanaged memory and calls the setter, then overwrites the block with
    /// default(T), so a getter that writes nothing would return the default and fail the
    /// comparison. The block is freed in finally even when an assert throws.
    /// </summary>
    static T RoundTrip<T>(Func<IntPtr, uint> set, Func<IntPtr, uint> get, T value)
    {
        IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T)));
        try
        {
            Marshal.StructureToPtr(value, p, false);
            Assert.NotEqual(0u, set(p));
            Marshal.StructureToPtr(default(T), p, false);
            Assert.NotEqual(0u, get(p));
            return (T)Marshal.PtrToStructure(p, typeof(T));
        }
        finally
        {
            Marshal.FreeHGlobal(p);
        }
    }

    [Fact]
    public void StructureSettingsRoundTripAndEngineConfig()
    {
        CDecodeApi.EXPOSURE_SETTINGS exposure = new CDecodeApi.EXPOSURE_SETTINGS { dwMaxExposure = 400, dwMaxGain = 3, dwTargetWhite = 120, dwTargetWhiteWindow = 20 };
        // Each struct is compared field by field through the default structure equality, which
        // includes the strings of OCR_PROP.
        Assert.Equal(exposure, RoundTrip(engine.aDecodeSetExposureSettings, engine.aDecodeGetExposureSettings, exposure));
        CDecodeApi.RECT rect = new CDecodeApi.RECT { left = 10, top = 20, right = 300, bottom = 200 };
        Assert.Equal(rect, RoundTrip(engine.aDecodeSetCenterWindowRect, engine.aDecodeGetCenterWindowRect, rect));
        CDecodeApi.OCR_PROP ocr = new CDecodeApi.OCR_PROP { wcsTemplate = "ddddd", wcsGroupG = "ABC", wcsGroupH = "XYZ", wcsCheckChar = "0" };
        Assert.Equal(ocr, RoundTrip(engine.aDecodeSetOCRTemplates, engine.aDecodeGetOCRTemplates, ocr));

        IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CDecodeApi.ENGINE_CONFIG)));
        Assert.NotEqual(0u, engine.aDecodeGetEngineConfig(p));
        CDecodeApi.ENGINE_CONFIG config = (CDecodeApi.ENGINE_CONFIG)Marshal.PtrToStructure(p, typeof(CDecodeApi.ENGINE_CONFIG));
        // The block is freed once PtrToStructure has produced the managed structure.
        Marshal.FreeHGlobal(p);
        // Rows, columns and bits per pixel must agree with the IMAGEVALUE constants that size the
        // image buffers below.
        Assert.Equal((uint)IMAGEVALUE.IMAGE_HEIGHT, config.dwImagerRows);
        Assert.Equal((uint)IMAGEVALUE.IMAGE_WIDTH, config.dwImagerCols);
        Assert.Equal(8u, config.dwBitsPerPixel);
    }

    [Fact]
    public void DeviceInformation()
    {
        uint v;
        engine.aDecodeGetModuleType(&v);
        Assert.Equal((uint)MODULE_TYPE.DCD_MODULE_TYPE_SE4500, v);
        engine.aDecodeGetSupport2D(&v);
        Assert.Equal(1u, v);
        char* buffer = stackalloc char[CDecodeApi.MAX_PATH];
        Assert.NotEqual(0u, engine.aDecodeGetModuleName(buffer, &v));
        Assert.Equal("PM_DecodeApi stand-in", Text(buffer));
        // 21 is the name's character count, without the NUL.
        Assert.Equal(21u, v);
        engine.aDecodeGetModuleVersion(buffer, &v);
        Assert.Equal("stand-in 1.0", Text(buffer));
        engine.aDecodeGetDriverVersion(buffer, &v);
        Assert.Equal("stand-in driver 1.0", Text(buffer));
        engine.aDecodeGetAPIVersion(buffer, &v);
        Assert.Equal("1.0.8", Text(buffer));
        // 16 × 1024 × 1024 is 1 << 24 and 2048 is 8 << 8, so the packed value 0x01000800 holds 1,
        // 0 and 8 in its top three bytes, matching the 1.0.8 string.
        Assert.Equal(16u * 1024 * 1024 + 2048, engine.aDecodeApiGetVersion());
    }

    [Fact]
    public void SymbologyProperties()
    {
        uint qr = (uint)CDecodeApi.BAR_TYPE.DCD_SYM_QR, v;
        Assert.NotEqual(0u, engine.aDecodeSymSetEnable(qr, 0));
        engine.aDecodeSymGetEnable(qr, &v);
        Assert.Equal(0u, v);
        Device.Label("QRDATA", qr.ToString());
        int err = -1;
        engine.OnScanned += (d, n, t, e) => err = e;
        engine.aDecodeSetTriggerOn(1);
        // With QR switched off, a QR label gives DCD_RESULT_NO_READ.
        Assert.Equal((int)RESULT.DCD_RESULT_NO_READ, err);

        Assert.Equal(1u, engine.aDecodeSymSetEnableAll(1));
        engine.aDecodeSymGetEnable(qr, &v);
        Assert.Equal(1u, v);
        // Enabling DCD_SYM_LAST is refused with a return of 0.
        Assert.Equal(0u, engine.aDecodeSymSetEnable((uint)CDecodeApi.BAR_TYPE.DCD_SYM_LAST, 1));

        char* name = stackalloc char[CDecodeApi.MAX_PATH];
        engine.aDecodeSymGetName(qr, name);
        Assert.Equal("QR", Text(name));
        engine.aDecodeSymSetMinMax(qr, 4, 80);
        engine.aDecodeSymGetMinMaxEnable(qr, &v);
        Assert.Equal(1u, v);
        // The static aDecodeGetSymProp returns 0 for DCD_PROP_NIL.
        Assert.Equal(0u, CDecodeApi.aDecodeGetSymProp(qr, (uint)CDecodeApi.PROP_TYPE.DCD_PROP_NIL, IntPtr.Zero, 0, &v));
        CDecodeApi.aDecodeGetSymProp(qr, (uint)CDecodeApi.PROP_TYPE.DCD_PROP_MIN_MAX, IntPtr.Zero, 0, &v);
        // Minimum and maximum come back packed as min << 16 plus max: 4 << 16 is 262144, and
        // adding 80 gives 262224.
        Assert.Equal((4u << 16) + 80, v);
        engine.aDecodeSymSetSymId(qr, 'Q');
        engine.aDecodeSymGetSymId(qr, &v);
        Assert.Equal((uint)'Q', v);
        engine.aDecodeSymGetLocalPropCount(qr, &v);
        // QR has two local properties; index 1 is read by name and toggled both ways to show that
        // the flag really changes.
        Assert.Equal(2u, v);
        engine.aDecodeSymGetLocalPropName(qr, 1, name);
        Assert.Equal("Transmit check digit", Text(name));
        engine.aDecodeSymSetLocalPropEnable(qr, 1, 1);
        engine.aDecodeSymGetLocalPropEnable(qr, 1, &v);
        Assert.Equal(1u, v);
        engine.aDecodeSymSetLocalPropEnable(qr, 1, 0);
        engine.aDecodeSymGetLocalPropEnable(qr, 1, &v);
        Assert.Equal(0u, v);
        engine.aDecodeSymSetRedundancy(qr, 3);
        engine.aDecodeSymSGetRedundancy(qr, &v);
        Assert.Equal(3u, v);
    }

    [Fact]
    public void ImagesFillTheBufferAndRaiseOnImage()
    {
        int images = 0;
        // OnImage counts each delivered frame: one stream read and one capture, 2 in all.
        engine.OnImage += (n, e) => images++;
        byte[] buffer = new byte[(int)IMAGEVALUE.IMAGE_SIZE];
        uint size = 0;
        fixed (byte* p = buffer)
        {
            Assert.NotEqual(0u, engine.aDecodeImageStreamInit());
            // Reading before the stream starts, and again after it stops, returns 0; only a
            // started stream fills the whole IMAGE_SIZE buffer.
            Assert.Equal(0u, engine.aDecodeImageStreamRead(p, &size));
            Assert.NotEqual(0u, engine.aDecodeImageStreamStart());
            Assert.NotEqual(0u, engine.aDecodeImageStreamRead(p, &size));
            Assert.Equal((uint)IMAGEVALUE.IMAGE_SIZE, size);
            Assert.NotEqual(0u, engine.aDecodeImageStreamStop());
            Assert.Equal(0u, engine.aDecodeImageStreamRead(p, &size));
            size = 0;
            // A capture works without a running stream and fills the buffer again.
            Assert.NotEqual(0u, engine.aDecodeImageCapture(p, &size));
        }
        Assert.Equal((uint)IMAGEVALUE.IMAGE_SIZE, size);
        Assert.Equal(0x80, buffer[buffer.Length - 1]);
        Assert.Equal(2, images);

        CDecodeApi.BMP_FORMAT format;
        IntPtr dib = engine.aDecodeImageCreateDibBMPFORMAT(&format, 376, 240);
        Assert.NotEqual(IntPtr.Zero, dib);
        // The three header parts add up to BMP_HEADER_SIZE, and the pixel data takes one byte per
        // pixel: 376 × 240 = 90240.
        Assert.Equal((uint)IMAGEVALUE.BMP_HEADER_SIZE, format.uBitmapFileHeaderSize + format.uBitmapInfoHeaderSize + format.uRgbQuadSize);
        Assert.Equal(376u * 240, format.uImageDataSize);
        Assert.NotEqual(0u, engine.aDecodeImageDestroyDibBMPFORMAT(0, dib, IntPtr.Zero, 0, null));
    }
}
