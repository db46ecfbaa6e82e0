/*
 * Wraps a native barcode-scanner library, reached through P/Invoke, in one class that holds a
 * single scanner handle and the last status code. Open stores the handle returned by the native
 * open call. Most public methods first check IsOpened and fail when it is false; all of them
 * except GetWaveFilePath also store SC_ERR_NOHANDLEGRABBER in that case. When the check passes,
 * they forward the handle and arguments to the matching native entry point and keep its status
 * code. Bool-returning methods report success as status 0, so callers read the code through
 * GetLastError, while the uint and int ones return the code itself. Close releases a registered
 * client handle before closing the scanner, and the finalizer calls Close and then frees the
 * library reference taken in the constructor.
 */
using System;
using System.Runtime.InteropServices;

namespace Cydevik.Barcode
{
	/// <summary>
	/// Each instance owns at most one native scanner handle at a time, and all of its methods share
	/// that handle and the stored status field.
	/// </summary>
	public class Barcode
	{
		/// <summary>
		/// Explicit offsets 0, 4, 8 and 12 place four 32-bit ints back to back in 16 bytes. This is
		/// the shape passed by ref to the stream init and start calls, so the native side works on
		/// the caller's struct in place.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public struct RECT
		{
			[FieldOffset(0)]
			public int left;
			[FieldOffset(4)]
			public int top;
			[FieldOffset(8)]
			public int right;
			[FieldOffset(12)]
			public int bottom;
		}	
		/// <summary>
		/// Imports from bbappapi.dll: all except BBBarcodeOpen and BBBarcodeSetVolume take the
		/// scanner handle first, as an int. GetWaveFilePath, XmlFileSave, GetTriggerState and
		/// GetVirtualWedge return bool, which marshals by default as a 4-byte Win32 BOOL. The rest
		/// return a uint, which is a status code except for BBBarcodeOpen.
		/// </summary>
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeGetWaveFilePath")]
		unsafe extern static bool _BBBarcodeGetWaveFilePath(int barcodeHandle, System.Text.StringBuilder waveFilePath, int waveFileLength);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSymbologyAllDisable")]
		unsafe extern static uint _BBBarcodeSymbologyAllDisable(int barcodeHandle);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSymbologyAllEnable")]
		unsafe extern static uint _BBBarcodeSymbologyAllEnable(int barcodeHandle);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeImagerGetExposureSettings")]
		unsafe extern static uint _BBBarcodeImagerGetExposureSettings(int barcodeHandle, ref ExposureSettings exposure);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeImagerSetExposureSettings")]
		unsafe extern static uint _BBBarcodeImagerSetExposureSettings(int barcodeHandle, ExposureSettings exposure);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeImagerSetDecodeMode")]
		unsafe extern static uint _BBBarcodeImagerSetDecodeMode(int barcodeHandle, byte decodeMode);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeImagerSetScanningLightMode")]
		unsafe extern static uint _BBBarcodeImagerSetScanningLightMode(int barcodeHandle, byte lightMode);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeOpen")]
		unsafe extern static uint _BBBarcodeOpen(bool enableTrigger);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeClose")]
		unsafe extern static uint _BBBarcodeClose(int barcodeHandle);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeGetDecodeData")]
		unsafe extern static uint _BBBarcodeGetDecodeData(int barcodeHandle, System.Text.StringBuilder buffer, int bufSize, ref int readSize);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeGetDecodeDataNType")]
		unsafe extern static uint _BBBarcodeGetDecodeDataNType(int barcodeHandle, System.Text.StringBuilder buffer, ref byte type, int bufSize, ref int readSize);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeGetParameter")]
		unsafe extern static uint _BBBarcodeGetParameter(int barcodeHandle, byte paramCode, [In, Out] ref byte paramValue);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetParameter")]
		unsafe extern static uint _BBBarcodeSetParameter(int barcodeHandle, byte paramCode, byte paramValue, bool permanent);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeGetParameterEx")]
		unsafe extern static uint _BBBarcodeGetParameterEx(int barcodeHandle, byte paramCode, byte extraParamCode, [In, Out] ref byte paramValue);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetParameterEx")]
		unsafe extern static uint _BBBarcodeSetParameterEx(int barcodeHandle, byte paramCode, byte extraParamCode, byte paramValue, bool permanent);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetClientHandle")]
		unsafe extern static uint _BBBarcodeSetClientHandle(int barcodeHandle, IntPtr handle);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeReleaseClientHandle")]
		unsafe extern static uint _BBBarcodeReleaseClientHandle(int barcodeHandle);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetDefault")]
		unsafe extern static uint _BBBarcodeSetDefault(int barcodeHandle);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetBeep")]
		unsafe extern static uint _BBBarcodeSetBeep(int barcodeHandle, int duration, bool high, int numOfBeep);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetLED")]
		unsafe extern static uint _BBBarcodeSetLED(int barcodeHandle, bool on);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeScanEnable")]
		unsafe extern static uint _BBBarcodeScanEnable(int barcodeHandle, bool enable);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetPowerMode")]
		unsafe extern static uint _BBBarcodeSetPowerMode(int barcodeHandle, bool mode);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetPreamble")]
		unsafe extern static uint _BBBarcodeSetPreamble(int barcodeHandle, string preamble);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetPostamble")]
		unsafe extern static uint _BBBarcodeSetPostamble(int barcodeHandle, string postamble);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetPrefix")]
		unsafe extern static uint _BBBarcodeSetPrefix(int barcodeHandle, string prefix);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetSuffix")]
		unsafe extern static uint _BBBarcodeSetSuffix(int barcodeHandle, string suffix);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetOutputMode")]
		unsafe extern static uint _BBBarcodeSetOutputMode(int barcodeHandle, bool useClipBoard);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetVolume")]
		unsafe extern static uint _BBBarcodeSetVolume(int volume);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeImagerLeaveLightsOn")]
		unsafe extern static uint _BBBarcodeImagerLeaveLightsOn(int barcodeHandle, bool useVirtualWedge);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetVirtualWedge")]
		unsafe extern static uint _BBBarcodeSetVirtualWedge(int barcodeHandle, bool useVirtualWedge);

		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeImagerGetImagerInfo")]
		unsafe extern static uint _BBBarcodeImagerGetImagerInfo(int hBarcode, ref ushort pnCols, ref ushort pnRows, ref ushort pnBits);
		/// <summary>
		/// imgRect is passed by ref, so any change the native call makes to the rectangle is
		/// visible to the caller afterwards.
		/// </summary>
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeImagerStreamInit")]
		unsafe extern static uint _BBBarcodeImagerStreamInit(int hBarcode,ushort nSkip,ref RECT imgRect,bool bFlip);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeImagerStreamStart")]
		unsafe extern static uint _BBBarcodeImagerStreamStart(int hBarcode, ref RECT imgRect);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeImagerStreamStop")]
		unsafe extern static uint _BBBarcodeImagerStreamStop (int barcodeHandle);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeImagerStreamCapture")]
		unsafe extern static uint _BBBarcodeImagerStreamCapture(int BarcodeHandle, string strFileName, int nWidth, int nHeight, bool bAutoSave);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeXmlFileSave")]
		unsafe extern static bool _BBBarcodeXmlFileSave(int barcodeHandle);
		/// <summary>
		/// The raw forms take byte[]. A byte array is blittable, so it is pinned and written in
		/// place rather than converted to text as in the StringBuilder forms.
		/// </summary>
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeGetDecodeDataNTypeRaw")]
		unsafe extern static uint _BBBarcodeGetDecodeDataNTypeRaw(int barcodeHandle, byte[] buffer, ref byte type, int bufSize, ref int readSize);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeGetDecodeDataRaw")]
		unsafe extern static uint _BBBarcodeGetDecodeDataRaw(int barcodeHandle, byte[] buffer, int bufSize, ref int readSize);


		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetTrigger")]
		unsafe extern static uint _BBBarcodeSetTrigger(int barcodeHandle, bool isContinuousMode);
		/// <summary>
		/// Returns the trigger state directly as bool, with no status code.
		/// </summary>
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeGetTriggerState")]
		unsafe extern static bool _BBBarcodeGetTriggerState(int barcodeHandle);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeUpdateSetting")]
		unsafe extern static uint _BBBarcodeUpdateSetting(int barcodeHandle);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetDecodeMode")]
		unsafe extern static uint _BBBarcodeSetDecodeMode(int barcodeHandle, byte mode);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeGetDecodeMode")]
		unsafe extern static uint _BBBarcodeGetDecodeMode(int barcodeHandle, [In, Out] ref byte mode);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetTimeoutBetweenSameSymbol")]
		unsafe extern static uint _BBBarcodeSetTimeoutBetweenSameSymbol(int barcodeHandle, int millisecond);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetDecodeOnTime")]
		unsafe extern static uint _BBBarcodeSetDecodeOnTime(int barcodeHandle, int decisecond);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetPushingTriggerMode")]
		unsafe extern static uint _BBBarcodeSetPushingTriggerMode(int barcodeHandle, byte pushingtriggermode);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeGetVirtualWedge")]
		unsafe extern static bool _BBBarcodeGetVirtualWedge(int barcodeHandle);
		
		
		/// <summary>
		/// coredll.dll holds the Windows CE system calls used here for window lookup, messaging and
		/// library loading.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint = "FindWindow", SetLastError = true)]
		private static extern IntPtr _FindWindow(string strClassName, string strWindowName);

		[DllImport("coredll.dll", EntryPoint = "SendMessage", SetLastError = true)]
		private static extern IntPtr _SendMessage(IntPtr hWnd, uint Msg, uint wParam, ulong lParam);

		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeGetNotifyMessage")]
		unsafe extern static uint _BBBarcodeGetNotifyMessage (int barcodeHandle, ref Int32 unWinMsg);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetNotifyMessage")]
		unsafe extern static uint _BBBarcodeSetNotifyMessage (int barcodeHandle, int unWinMsg);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeImagerSetInverseMode")]
		unsafe extern static uint _BBBarcodeImagerSetInverseMode(int barcodeHandle, bool bInverseMode);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeGetVolumeMode")]
		unsafe extern static uint _BBBarcodeGetVolumeMode (int barcodeHandle, ref VolumeMode nVolume);
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeSetVolumeMode")]
		unsafe extern static uint _BBBarcodeSetVolumeMode (int barcodeHandle, VolumeMode nVolume);

		/// <summary>
		/// LoadLibrary and FreeLibrary take and drop a reference on bbappapi.dll for this object's
		/// lifetime, on top of the load P/Invoke performs on the first call.
		/// </summary>
		[DllImport("CoreDll.dll")]
		private static extern IntPtr LoadLibrary(String dllName);
		[DllImport("CoreDll.dll")]
		private static extern bool FreeLibrary(IntPtr hModule);

		/// <summary>
		/// Module handle from LoadLibrary in the constructor. It is IntPtr.Zero if loading failed
		/// and is freed only in the finalizer.
		/// </summary>
		private IntPtr m_ptrDllHandle = IntPtr.Zero;


		/// <summary>
		/// Numbered 0 through 7. These are uint, so passing one to an int parameter needs an
		/// explicit cast.
		/// </summary>
		public const uint DUR_SHORT = 0;
		public const uint DUR_LONG = 1;
		public const uint DUR_FASTWARBLE = 2;
		public const uint DUR_SLOWWARBLE = 3;
		public const uint DUR_MIX1 = 4;
		public const uint DUR_MIX2 = 5;
		public const uint DUR_MIX3 = 6;
		public const uint DUR_MIX4 = 7;

		/*          Barcode Symbologies             */
		public const byte NOTAPPLICABLE = 0X00;
		/// <summary>
		/// Symbology ids run consecutively from 0x11 (17) to 0x44 (68), and the trailing comments
		/// give each decimal form; NOTAPPLICABLE is 0, outside that run.
		/// </summary>
		public const byte UPC_A = 0X11; // 17
		public const byte UPC_E = 0X12; // 18
		public const byte UPC_E1 = 0X13; // 19
		public const byte EAN8 = 0X14; // 20
		public const byte EAN13 = 0X15; // 21
		public const byte SUPPLEMENTCODE = 0X16; // 22
		public const byte UCC_COUPON_EXTENDED = 0X17; // 23
		public const byte CODE39 = 0X18; // 24
		public const byte CODE93 = 0X19; // 25
		public const byte CODE128 = 0X1A; // 26
		public const byte INTERLEAVED2OF5 = 0X1B; // 27
		public const byte INDUSTRIAL2OF5 = 0X1C; // 28
		public const byte CODABAR = 0X1D; // 29
		public const byte KOREAN_POST = 0X1E; // 30
		public const byte CODE11 = 0X1F; // 31
		public const byte MSI = 0X20; // 32
		public const byte CHINESE_POST = 0X21; // 33
		public const byte RSS = 0X22; // 34
		public const byte PDF417 = 0X23; // 35
		public const byte ISBT128 = 0X24; // 36
		public const byte IATA25 = 0X25; // 37
		public const byte TELEPEN = 0X26; // 38
		public const byte MATRIX2OF5 = 0X27; // 39
		public const byte COMPOSITE = 0X28; // 40
		public const byte DATAMATRIX = 0X29; // 41
		public const byte MAXICODE = 0X2A; // 42
		public const byte AZTECCODE = 0X2B; // 43
		public const byte MICROPDF = 0X2C; // 44
		public const byte QRCODE = 0X2D; // 45
		public const byte TRIOPTICCODE = 0X2E; // 46
		public const byte PLESSEY = 0X2F; // 47
		public const byte CODE32 = 0X30; // 48
		public const byte POSICODE = 0X31; // 49
		public const byte JAPANESE_POST = 0X32; // 50
		public const byte AUSTRALIAN_POST = 0X33; // 51
		public const byte BRITISH_POST = 0X34; // 52
		public const byte CANADIAN_POST = 0X35; // 53
		public const byte NETHERLANDS_POST = 0X36; // 54
		public const byte POSTNET = 0X37; // 55
		public const byte OCR = 0X38; // 56
		public const byte AZTEC_MESA = 0X39; // 57
		public const byte CODE49 = 0X3A; // 58
		public const byte CODABLOCK = 0X3B; // 59
		public const byte PLANET = 0X3C; // 60
		public const byte TLC39 = 0X3D; // 61
		public const byte STRAIGHT2OF5 = 0X3E; // 62
		public const byte CODE16K = 0X3F; // 63
		public const byte DISCRETE2OF5 = 0X40; // 64
		public const byte UK_PLESSEY = 0X41; // 65
		public const byte AZTEC_RUNES = 0X42; // 66
		public const byte USPS4CB = 0X43; // 67
		public const byte IDTAG = 0X44; // 68


		// API Return codes
		public const uint SC_SUCCESS = 0;
		/// <summary>
		/// Status values compared against the results of the native calls and held in
		/// m_unLastError. Only SC_ERR_NOHANDLEGRABBER (19) is also produced inside this class, by
		/// the open checks.
		/// </summary>
		public const uint SC_ERR_NORMAL = 1;
		public const uint SC_ERR_SERIALPORT = 2;
		public const uint SC_ERR_POWERMODE = 3;
		public const uint SC_ERR_SCANENABLE = 4;
		public const uint SC_ERR_SCANDISABLE = 5;
		public const uint SC_ERR_STARTDECODE = 6;
		public const uint SC_ERR_STOPDECODE = 7;
		public const uint SC_ERR_PARAMREQUEST = 8;
		public const uint SC_ERR_PARAMSEND = 9;
		public const uint SC_ERR_PARAMDEFAULTS = 10;
		public const uint SC_ERR_LED = 11;
		public const uint SC_ERR_BEEP = 12;
		public const uint SC_ERR_SENDPACKET = 13;
		public const uint SC_ERR_AIM = 14;
		public const uint SC_ERR_NOBUFFER = 15;
		public const uint SC_ERR_SCANCLOSE = 16;
		public const uint SC_ERR_TOOBIGSIZE = 17;
		public const uint SC_ERR_NOPARAMVALUE = 18;
		public const uint SC_ERR_NOHANDLEGRABBER = 19;

		/* OPCode */
		public const byte OPT_SYMBOLOGY           = 0x00; /*ONLY FOR SUPPORTING OLD VERSION DECODER LIBRARY FILE(DECODER.DLL)*/
		/// <summary>
		/// Each option code is a literal byte, consecutive from 0x01 to 0x35, matching the byte
		/// paramCode parameter of the parameter getters and setters.
		/// </summary>
		public const byte OPT_ABC_CODE_ONLY          = 0x1;
		public const byte OPT_BOOKLAND               = 0x2;
		public const byte OPT_CHECK_DIGIT            = 0x3;
		public const byte OPT_CHECK_DIGIT_ALGORITHM  = 0x4;
		public const byte OPT_CLSI_EDITING           = 0x5;
		public const byte OPT_COMPOSITE_ON_UCC_EAN   = 0x6;
		public const byte OPT_CONVERT_A_TO_X         = 0x7;
		public const byte OPT_CONVERT_CODE39_TO_CODE32 = 0x8;
		public const byte OPT_CONVERT_EAN_8_TO_EAN_13  = 0x9;
		public const byte OPT_CONVERT_INTERLEAVED2OF5_TO_EAN_13 = 0xA;
		public const byte OPT_CONVERT_RSS_TO_UPC_EAN        = 0xB;
		public const byte OPT_CONVERT_UPC_E_TO_UPC_A        = 0xC;
		public const byte OPT_CONVERT_UPC_E1_TO_UPC_A       = 0xD;
		public const byte OPT_CX_CODE_ONLY          = 0xE;
		public const byte OPT_EXPAND_VERSION_E      = 0xF;
		public const byte OPT_FONT                  = 0x10;
		public const byte OPT_FULL_ASCII            = 0x11;
		public const byte OPT_GROUP_G               = 0x12;
		public const byte OPT_GROUP_H               = 0x13;
		public const byte OPT_IGNORE_LINK_FLAG      = 0x14;
		public const byte OPT_INSERT_SPACE          = 0x15;
		public const byte OPT_INTER_CHARACTER_GAP_CHECK = 0x16;
		public const byte OPT_LEADING_ZERO           = 0x17;
		public const byte OPT_LENGTH_MIN             = 0x18;
		public const byte OPT_LENGTH_MAX             = 0x19;
		public const byte OPT_LIMITED                = 0x1A;
		public const byte OPT_MESA_CODE39            = 0x1B;
		public const byte OPT_MESA_CODE93            = 0x1C;
		public const byte OPT_MESA_CODE128           = 0x1D;
		public const byte OPT_MESA_EAN13             = 0x1E;
		public const byte OPT_MESA_INTERLEAVED2OF5   = 0x1F;
		public const byte OPT_MESA_UPC_A             = 0x20;
		public const byte OPT_NOTIS_EDITING          = 0x21;
		public const byte OPT_OLDSTYLE               = 0x22;
		public const byte OPT_OUTPUT_MODE            = 0x23;
		public const byte OPT_SUPPLEMENTCODE2        = 0x24;
		public const byte OPT_SUPPLEMENTCODE5        = 0x25;
		public const byte OPT_SUPPLEMENTCODE_SEPARATOR = 0x26;
		public const byte OPT_TEMPLATE               = 0x27;
		public const byte OPT_TRANSMIT_APPLICATION_IDENTIFIER = 0x28;
		public const byte OPT_TRANSMIT_CHECK_DIGIT            = 0x29;
		public const byte OPT_TRANSMIT_DASH                   = 0x2A;
		public const byte OPT_TRANSMIT_ISBN                   = 0x2B;
		public const byte OPT_TRANSMIT_ISSN                   = 0x2C;
		public const byte OPT_TRANSMIT_ISMN                   = 0x2D;
		public const byte OPT_TRANSMIT_LEADING_A              = 0x2E;
		public const byte OPT_TRANSMIT_NUMERIC_SYSTEM_DIGIT   = 0x2F;
		public const byte OPT_TRANSMIT_S_CODE_AS_INTERLEAVED2OF5 = 0x30;
		public const byte OPT_TRANSMIT_START_STOP                = 0x31;
		public const byte OPT_TRIOPTIC_CODE39                    = 0x32;
		public const byte OPT_UCCEAN_128                         = 0x33;
		public const byte OPT_UPCEAN_SECURITY_LEVEL              = 0x34;
		public const byte OPT_APPEND                             = 0x35;

		/* DATA */
		//Barcode mode
		public const byte BB_BARCODE_MODE_TRIGGER = 0x00; // the laser is on wait for a trigger
		public const byte BB_BARCODE_MODE_CONTINUOUS = 0x01; // the laser is continuously on allowing a user to scan multiple labels (one at a time)
		public const byte BB_BARCODE_MODE_MULTIPLE = 0x02; // the laser is on wait for a trigger, a user can hold down the trigger and scan multiple barcodes
		//LED
		public const byte BB_BARCODE_SET_DISABLE = 0x00;
		public const byte BB_BARCODE_SET_ENABLE = 0x01;
		//Scanner Type
		public const byte DECODE_STANDARD = 0x01;
		/// <summary>
		/// Decode types occupy distinct bits, with values 1, 2 and 4.
		/// </summary>
		public const byte DECODE_ADVANCED_LINEAR = 0x02;
		public const byte DECODE_QUICK_OMNI = 0x04;
		//Scan Mode
		public const byte SCAN_OFF = 0x00;
		/// <summary>
		/// SCAN_ON (3) equals SCAN_ILLUM_ON (1) OR SCAN_AIMER_ON (2), with both bits set, while
		/// SCAN_OFF clears both.
		/// </summary>
		public const byte SCAN_ILLUM_ON = 0x01;
		public const byte SCAN_AIMER_ON = 0x02;
		public const byte SCAN_ON = 0x03;

		/// <summary>
		/// Byte-backed, so a value reaches the native revision call as a single byte from 0 to 2.
		/// </summary>
		public enum Revision : byte
		{
			API = 0,
			DECODER = 1,
			DRIVER = 2,
		}

		/// <summary>
		/// Named alias for SC_SUCCESS only. A uint status cast to ReturnValues can be compared with
		/// SUCCESS, while any other code stays an unnamed enum value.
		/// </summary>
		public enum ReturnValues : uint
		{
			SUCCESS = SC_SUCCESS,
		}

		
		
		/// <summary>
		/// The standard Windows close message, sent by CloseBarcodeApp.
		/// </summary>
		const uint WM_CLOSE = 0x0010; // 16

		/// <summary>
		/// Status of the most recent wrapper call that records one. It is set from each native
		/// result, or to 19 by the open checks. Open, Close and GetWaveFilePath never set it. It is
		/// also left unchanged by the bool-returning native calls once the check passes, and by the
		/// raw readers when they throw.
		/// </summary>
		private uint m_unLastError;
		/// <summary>
		/// Native scanner handle, where 0 means closed, and IsOpened reads only this field. Open
		/// stores the native open result here, and Close resets it to 0 after a zero close status
		/// or a swallowed exception.
		/// </summary>
		private Int32 m_nBarcodeHandle;
		/// <summary>
		/// True while a client handle is registered through SetClientHandle. It lets Set and
		/// Release skip repeat native calls and tells Close whether to release first.
		/// </summary>
		private bool m_bHandleIsUsing;

		/// <summary>
		/// Resets the handle and the registration flag; m_unLastError is not touched and starts at
		/// its default of 0, which is SC_SUCCESS.
		/// </summary>
		private void InitThis()
		{
			m_nBarcodeHandle = 0;
			m_bHandleIsUsing = false;
		}

		/// <summary>
		/// Fifteen Int32 fields at offsets 0 through 56 in steps of 4, 60 bytes in all. Reordering
		/// or re-offsetting a field would change which value lands at each position the native
		/// exposure calls read and write.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public struct ExposureSettings
		{
			[FieldOffset(0)]
			public Int32 Exposure;
			[FieldOffset(4)]
			public Int32 MaxExposure;
			[FieldOffset(8)]
			public Int32 Gain;
			[FieldOffset(12)]
			public Int32 MaxGain;
			[FieldOffset(16)]
			public Int32 TargetWhite;
			[FieldOffset(20)]
			public Int32 TargetWhiteWindow;
			[FieldOffset(24)]
			public Int32 ImageMustConform;
			[FieldOffset(28)]
			public Int32 NumUpdates;
			[FieldOffset(32)]
			public Int32 FrameRate;
			[FieldOffset(36)]
			public Int32 SpecExclusion;
			[FieldOffset(40)]
			public Int32 SpecSaturation;
			[FieldOffset(44)]
			public Int32 SpecLimit;
			[FieldOffset(48)]
			public Int32 FixedExposure;
			[FieldOffset(52)]
			public Int32 FixedGain;
			[FieldOffset(56)]
			public Int32 FixedFrameRate;
		};

		/// <summary>
		/// LoadLibrary reports failure by returning IntPtr.Zero rather than throwing. The empty
		/// catch absorbs exceptions from the call itself, such as coredll.dll being unavailable, so
		/// construction always reaches InitThis.
		/// </summary>
		public Barcode()
		{
			try
			{
				m_ptrDllHandle = LoadLibrary("bbappapi.dll");
			}
			catch{}
			InitThis();
		}

		/// <summary>
		/// Runs on the finalizer thread when the object is collected. Close comes first, so a
		/// registered client handle is released and the scanner closed while this object's library
		/// reference is still held. FreeLibrary then drops that reference; with IntPtr.Zero it
		/// simply fails without throwing.
		/// </summary>
		~Barcode()
		{
			Close();
			try
			{
				FreeLibrary(m_ptrDllHandle);
			}
			catch{}
		}

		/// <summary>
		/// Status recorded by the last wrapper call that set one. Compare it with the SC_*
		/// constants; for example, it reads 19 after a guarded method is called before Open.
		/// </summary>
		public uint GetLastError()
		{
			return m_unLastError;
		}

		/// <summary>
		/// Overwrites the stored status and returns it. A caller can clear it to SC_SUCCESS before
		/// a call that may leave it untouched, such as XmlFileSave.
		/// </summary>
		public uint SetLastError( uint unErrorCode )
		{
			m_unLastError = unErrorCode;
			return m_unLastError;
		}

		/// <summary>
		/// Returns false when closed without recording 19, unlike the other guarded wrappers. When
		/// open, the native bool is returned as is and no status is stored.
		/// </summary>
		public bool GetWaveFilePath(System.Text.StringBuilder path, int pathLength)
		{
			if(!IsOpened())
				return false;

			return _BBBarcodeGetWaveFilePath(m_nBarcodeHandle, path, pathLength);
		}

		/// <summary>
		/// Returns the status itself rather than a bool: 0 on success, 19 when closed, otherwise
		/// the native code.
		/// </summary>
		public uint SetPowerMode( bool bContinuousPower )
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return m_unLastError;
			}
			m_unLastError = _BBBarcodeSetPowerMode(m_nBarcodeHandle, bContinuousPower);
			return m_unLastError;
		}

		/// <summary>
		/// Same uint-status pattern as SetPowerMode; SymbologyAllEnable below mirrors it.
		/// </summary>
		public uint SymbologyAllDisable()
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return m_unLastError;
			}
			m_unLastError = _BBBarcodeSymbologyAllDisable( m_nBarcodeHandle );
			return m_unLastError;
		}

		public uint SymbologyAllEnable()
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return m_unLastError;
			}
			m_unLastError = _BBBarcodeSymbologyAllEnable( m_nBarcodeHandle );
			return m_unLastError;
		}

		/// <summary>
		/// exposure goes on by ref, so after a successful call the caller's struct holds the values
		/// the native call wrote; when closed, it is returned untouched.
		/// </summary>
		public uint ImagerGetExposureSettings( ref ExposureSettings exposure )
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return m_unLastError;
			}
			m_unLastError = _BBBarcodeImagerGetExposureSettings( m_nBarcodeHandle, ref exposure );
			return m_unLastError;
		}

		/// <summary>
		/// The whole 60-byte struct is sent, so any field the caller left at 0 is sent as 0.
		/// Reading the current settings first with ImagerGetExposureSettings and changing only the
		/// wanted fields keeps the rest intact.
		/// </summary>
		public uint ImagerSetExposureSettings( ExposureSettings exposure )
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return m_unLastError;
			}
			m_unLastError = _BBBarcodeImagerSetExposureSettings( m_nBarcodeHandle, exposure );
			return m_unLastError;
		}

		public uint ImagerSetDecodeMode( byte byDecodeMode )
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return m_unLastError;
			}
			m_unLastError = _BBBarcodeImagerSetDecodeMode( m_nBarcodeHandle, byDecodeMode );
			return m_unLastError;
		}

		public uint ImagerSetScanningLightMode( byte byLightMode )
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return m_unLastError;
			}
			m_unLastError = _BBBarcodeImagerSetScanningLightMode( m_nBarcodeHandle, byLightMode );
			return m_unLastError;
		}

		/// <summary>
		/// Goes straight to the native call with the stored handle, which is 0 before Open. The
		/// status is stored and returned cast to int, so SC_SUCCESS arrives as 0.
		/// </summary>
		public int ImagerGetImagerInfo(ref ushort pnCols, ref ushort pnRows, ref ushort pnBits)
		{
			m_unLastError = _BBBarcodeImagerGetImagerInfo(m_nBarcodeHandle, ref pnCols, ref pnRows, ref pnBits);
			return (int)m_unLastError;
		}

		/// <summary>
		/// imgRect is passed by ref, and the status is kept in m_unLastError as well as returned.
		/// </summary>
		public int ImagerStreamStart(ref RECT imgRect)
		{
			m_unLastError = _BBBarcodeImagerStreamStart(m_nBarcodeHandle, ref imgRect);
			return (int)m_unLastError;
		}

		public int ImagerStreamStop()
		{
			m_unLastError = _BBBarcodeImagerStreamStop(m_nBarcodeHandle);
			return (int)m_unLastError;
		}

		/// <summary>
		/// nSkip and bFlip are forwarded unchanged, and imgRect goes by ref so the native side sees
		/// the caller's struct.
		/// </summary>
		public int ImagerStreamInit(ushort nSkip,ref RECT imgRect,bool bFlip)
		{	
			m_unLastError = _BBBarcodeImagerStreamInit(m_nBarcodeHandle, nSkip, ref imgRect, bFlip);
			return (int)m_unLastError;
		}
		
		/// <summary>
		/// File name, width, height and the auto-save flag are forwarded unchanged, with no open
		/// check; the status is returned as int.
		/// </summary>
		public int ImagerStreamCapture(string strFileName, int nWidth, int nHeight, bool bAutoSave)
		{
			m_unLastError = _BBBarcodeImagerStreamCapture(m_nBarcodeHandle, strFileName, nWidth, nHeight, bAutoSave);
			return (int)m_unLastError;
		}

		/// <summary>
		/// Any exception from the native call, such as a missing DLL or entry point, becomes -1. No
		/// status from 0 to 19 cast to int can produce that value, and m_unLastError keeps its
		/// previous value in that case.
		/// </summary>
		public int GetDecodeDataNTypeRaw(byte[] buffer, ref byte type, int bufSize, ref int readSize)
		{
			try
			{
				m_unLastError = _BBBarcodeGetDecodeDataNTypeRaw(m_nBarcodeHandle, buffer, ref type, bufSize, ref readSize);
				return (int)m_unLastError;
			}
			catch
			{
				return -1;
			}
		}

		/// <summary>
		/// Same as GetDecodeDataNTypeRaw without the type byte: -1 on exception, otherwise the
		/// native status as int.
		/// </summary>
		public int GetDecodeDataRaw(byte[] buffer, int bufSize, ref int readSize)
		{
			try
			{
				m_unLastError = _BBBarcodeGetDecodeDataRaw(m_nBarcodeHandle, buffer, bufSize, ref readSize);
				return (int)m_unLastError;
			}
			catch
			{
				return -1;
			}
		}

		/// <summary>
		/// True only for status 0; the code itself stays in m_unLastError, which is 19 if the
		/// object is closed.
		/// </summary>
		public Boolean ImagerLeaveLightsOn(Boolean useVirtualWedge)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeImagerLeaveLightsOn(m_nBarcodeHandle, useVirtualWedge);
			return (0==m_unLastError);
		}

		/// <summary>
		/// Open state rests only on the handle being nonzero, so a native open that returned 0
		/// leaves the object closed.
		/// </summary>
		public bool IsOpened()
		{
			return !(0 == m_nBarcodeHandle);
		}

		/// <summary>
		/// paramValue is in/out: its incoming value reaches the native call and the result comes
		/// back in it. On a closed object it is left as passed.
		/// </summary>
		public bool GetParameter(byte paramCode, [In, Out] ref byte paramValue)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeGetParameter(m_nBarcodeHandle, paramCode, ref paramValue);
			return (0==m_unLastError);
		}

		/// <summary>
		/// Like GetParameter, with an extra byte code forwarded alongside paramCode.
		/// </summary>
		public bool GetParameterEx(byte paramCode, byte extraParamCode, [In, Out] ref byte paramValue)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeGetParameterEx(m_nBarcodeHandle, paramCode, extraParamCode, ref paramValue);
			return (0==m_unLastError);
		}

		/// <summary>
		/// permanent is forwarded as given; this wrapper only maps status 0 to true.
		/// </summary>
		public bool SetParameter(byte paramCode, byte paramValue, bool permanent)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeSetParameter(m_nBarcodeHandle, paramCode, paramValue, permanent);
			return (0==m_unLastError);
		}

		public bool SetParameterEx(byte paramCode, byte extraParamCode, byte paramValue, bool permanent)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeSetParameterEx(m_nBarcodeHandle, paramCode, extraParamCode, paramValue, permanent);
			return (0==m_unLastError);
		}

		/// <summary>
		/// Resets settings through the native library only; this class's own fields, such as the
		/// client-handle flag, are not changed.
		/// </summary>
		public bool SetDefault()
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeSetDefault(m_nBarcodeHandle);
			return (0==m_unLastError);
		}

		/// <summary>
		/// enable is forwarded as is; returns false on a closed object or a nonzero status.
		/// </summary>
		public bool ScanEnable(bool enable)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeScanEnable(m_nBarcodeHandle, enable);
			return (0==m_unLastError);
		}

		public bool SetLED(bool on)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeSetLED(m_nBarcodeHandle, on);
			return (0==m_unLastError);
		}

		/// <summary>
		/// The preamble, postamble, prefix, suffix and output-mode setters share one shape: no open
		/// check, the argument is forwarded with the stored handle, and the status is returned as
		/// int.
		/// </summary>
		public int SetPreamble(string preamble)
		{
			m_unLastError = _BBBarcodeSetPreamble(m_nBarcodeHandle, preamble);
			return (int)m_unLastError;
		}

		public int SetPostamble(string postamble)
		{
			m_unLastError = _BBBarcodeSetPostamble(m_nBarcodeHandle, postamble);
			return (int)m_unLastError;
		}

		public int SetPrefix(string prefix)
		{
			m_unLastError = _BBBarcodeSetPrefix(m_nBarcodeHandle, prefix);
			return (int)m_unLastError;
		}

		public int SetSuffix(string suffix)
		{
			m_unLastError = _BBBarcodeSetSuffix(m_nBarcodeHandle, suffix);
			return (int)m_unLastError;
		}

		public int SetOutputMode(bool bClipboard)
		{
			m_unLastError = _BBBarcodeSetOutputMode(m_nBarcodeHandle, bClipboard);
			return (int)m_unLastError;
		}

		/*
		 buzzer Volume (Value Range)
		 Option 0 : 0 (Silence)
		 Option 1 : Audible (ex : 1~5)
		 */
		public int SetVolume(int volume)
		{
			// Only the volume is passed, so the stored handle plays no part and the call works
			// whether or not Open has succeeded.
			m_unLastError = _BBBarcodeSetVolume(volume);
			return (int)m_unLastError;
		}

		/// <summary>
		/// Forwards the stored handle with no open check and returns the status as int.
		/// </summary>
		public int UpdateSetting()
		{
			m_unLastError = _BBBarcodeUpdateSetting(m_nBarcodeHandle);
			return (int)m_unLastError;
		}

		/// <summary>
		/// No range checks here; duration, high and numOfBeep reach the native call as given.
		/// </summary>
		public bool SetBeep(int duration, bool high, int numOfBeep)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeSetBeep(m_nBarcodeHandle, duration, high, numOfBeep);
			return (0==m_unLastError);
		}

		/// <summary>
		/// Registers only once: if a handle is already registered, it returns true without passing
		/// the new clientHandle, so to switch handles call ReleaseClientHandle first. The flag is
		/// set only after status 0, so a failed registration can be retried.
		/// </summary>
		public bool SetClientHandle( IntPtr clientHandle )
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			if(m_bHandleIsUsing)
				return true;
			
			m_unLastError = _BBBarcodeSetClientHandle(m_nBarcodeHandle, clientHandle);
			if( m_unLastError != 0 )
				return false;

			m_bHandleIsUsing = true;
			return true;
		}

		/// <summary>
		/// buf should have capacity for bufSize characters, because the marshaller sizes the native
		/// buffer from the builder. readSize comes back through ref.
		/// </summary>
		public bool GetDecodeData(System.Text.StringBuilder buf, int bufSize, ref int readSize)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeGetDecodeData(m_nBarcodeHandle, buf, bufSize, ref readSize);

			return (0==m_unLastError);
		}

		/// <summary>
		/// Same as GetDecodeData, with the type byte also returned by ref.
		/// </summary>
		public bool GetDecodeDataNType(System.Text.StringBuilder buf, ref byte type, int bufSize, ref int readSize)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeGetDecodeDataNType(m_nBarcodeHandle, buf, ref type, bufSize, ref readSize);

			return (0==m_unLastError);
		}

		/// <summary>
		/// Mirror of SetClientHandle: there is no native call when nothing is registered. The flag
		/// is cleared only after status 0, so after a failure Close will attempt the release again.
		/// </summary>
		public bool ReleaseClientHandle()
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			if(!m_bHandleIsUsing)
				return true;

			m_unLastError = _BBBarcodeReleaseClientHandle(m_nBarcodeHandle);
			if( m_unLastError != 0 )
				return false;

			m_bHandleIsUsing = false;
			return true;
		}

		/// <summary>
		/// Returns the status itself, 19 when closed, like the other uint wrappers.
		/// </summary>
		public uint SetVirtualWedge( bool useVirtualWedge )
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return m_unLastError;
			}

			m_unLastError = _BBBarcodeSetVirtualWedge(m_nBarcodeHandle, useVirtualWedge);
			return m_unLastError;
		}

		/// <summary>
		/// After the open check, the native bool is returned directly and m_unLastError is not
		/// updated, so a false here leaves the previous status in place.
		/// </summary>
		public bool XmlFileSave()
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			return _BBBarcodeXmlFileSave(m_nBarcodeHandle);
		}

		/// <summary>
		/// isContinuousMode is forwarded as a bool; returns true only on status 0.
		/// </summary>
		public bool SetTrigger(bool isContinuousMode)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeSetTrigger(m_nBarcodeHandle, isContinuousMode);
			return (0==m_unLastError);
		}

		/// <summary>
		/// A closed object returns false, the same value the native call can return. Check
		/// IsOpened, or GetLastError for 19, to tell the two apart.
		/// </summary>
		public bool GetTriggerState()
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			return _BBBarcodeGetTriggerState(m_nBarcodeHandle);
		}

		/// <summary>
		/// Same shape as GetTriggerState: when closed, false here is indistinguishable from a
		/// native false.
		/// </summary>
		public bool GetVirtualWedge()
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			return _BBBarcodeGetVirtualWedge(m_nBarcodeHandle);
		}

		/// <summary>
		/// mode is a raw byte forwarded unchecked; the BB_BARCODE_MODE_* constants are bytes 0 to
		/// 2.
		/// </summary>
		public bool SetDecodeMode(byte mode)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeSetDecodeMode(m_nBarcodeHandle, mode);
			return (0==m_unLastError);
		}

		/// <summary>
		/// mode is in/out, like GetParameter's value, and is left as passed when the object is
		/// closed.
		/// </summary>
		public bool GetDecodeMode([In, Out] ref byte mode)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeGetDecodeMode(m_nBarcodeHandle, ref mode);
			return (0==m_unLastError);
		}

		/// <summary>
		/// The value is passed through unconverted and without range checks.
		/// </summary>
		public bool SetTimeoutBetweenSameSymbol(int millisecond)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeSetTimeoutBetweenSameSymbol(m_nBarcodeHandle, millisecond);
			return (0==m_unLastError);
		}

		/// <summary>
		/// The value is passed unconverted, so 30 is sent as 30, not scaled to another unit.
		/// </summary>
		public bool SetDecodeOnTime(int decisecond)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeSetDecodeOnTime(m_nBarcodeHandle, decisecond);
			return (0==m_unLastError);
		}

		/// <summary>
		/// The byte is forwarded unchecked; returns true only on status 0.
		/// </summary>
		public bool SetPushingTriggerMode(byte pushingtriggermode)
		{
			if (!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = 
				_BBBarcodeSetPushingTriggerMode(m_nBarcodeHandle, pushingtriggermode);
			return (0 == m_unLastError);
		}

		/// <summary>
		/// Looks up a top-level window by its title alone, with a null class name, and sends
		/// WM_CLOSE with both parameters 0. SendMessage waits until that window's procedure has
		/// handled the message, and no open scanner handle is needed.
		/// </summary>
		public void CloseBarcodeApp()
		{
			IntPtr win = Barcode._FindWindow(null, "BarcodeApp");
			Barcode._SendMessage(win, WM_CLOSE, 0x00, 0x00);
		}
		
		/// <summary>
		/// On success, nWinMsg receives the message number through ref; when closed, it is left as
		/// passed.
		/// </summary>
		public bool GetNotifyMessage (ref Int32 nWinMsg)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeGetNotifyMessage(m_nBarcodeHandle, ref nWinMsg);
			return (0==m_unLastError);
		}

		/// <summary>
		/// Forwards the message number unchanged and returns true only on status 0.
		/// </summary>
		public bool SetNotifyMessage (Int32 nWinMsg)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeSetNotifyMessage(m_nBarcodeHandle, nWinMsg);
			return (0==m_unLastError);
		}

		public bool SetInverseMode(bool bInverseMode)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeImagerSetInverseMode(m_nBarcodeHandle, bInverseMode);
			return (0==m_unLastError);
		}

		/// <summary>
		/// volumeMode, passed by ref, is written by the native call; on a closed object it keeps
		/// the caller's value.
		/// </summary>
		public bool GetVolumeMode (ref VolumeMode volumeMode)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeGetVolumeMode(m_nBarcodeHandle, ref volumeMode);
			return (0==m_unLastError);
		}

		public bool SetVolumeMode (VolumeMode volumeMode)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeSetVolumeMode(m_nBarcodeHandle, volumeMode);
			return (0==m_unLastError);
		}

		/// <summary>
		/// An already-open object returns true without calling the native open, so enableTrigger is
		/// ignored until Close. The native result is stored as the handle even when it is 0, which
		/// simply leaves IsOpened false. m_unLastError is not set on either path.
		/// </summary>
		public bool Open(bool enableTrigger)
		{
			if(IsOpened())
				return true;

			m_nBarcodeHandle = (Int32)_BBBarcodeOpen(enableTrigger);

			if(!IsOpened())
				return false;
			return true;
		}

		/// <summary>
		/// An already-closed object returns true. A registered client handle is released first, and
		/// that result is ignored. A nonzero native close status returns false and keeps the
		/// handle, so IsOpened stays true and Close can be retried. An exception from the native
		/// call is swallowed, and the handle is still reset to 0.
		/// </summary>
		public bool Close()
		{
			if(!IsOpened())
				return true;

			if(m_bHandleIsUsing)
				ReleaseClientHandle();

			try
			{
				if(_BBBarcodeClose(m_nBarcodeHandle) != 0)
					return false;
			}
			catch{}

			m_nBarcodeHandle = 0;

			return true;
		}

		/// <summary>
		/// strRevision receives the text for the revision kind selected by byRevisionType, which
		/// ranges from 0 to 2.
		/// </summary>
		public bool GetRevision(Revision byRevisionType, System.Text.StringBuilder strRevision)
		{
			if(!IsOpened())
			{
				m_unLastError = SC_ERR_NOHANDLEGRABBER;
				return false;
			}
			m_unLastError = _BBBarcodeGetRevision(m_nBarcodeHandle, byRevisionType, strRevision);
			return (0==m_unLastError);
		}

		/// <summary>
		/// Declared after its caller; member order inside a C# class does not affect lookup.
		/// </summary>
		[DllImport("bbappapi.dll", EntryPoint="BBBarcodeGetRevision")]
		unsafe extern static uint _BBBarcodeGetRevision(int barcodeHandle, Revision byRevisionType,
			System.Text.StringBuilder strRevision);
	}
}
