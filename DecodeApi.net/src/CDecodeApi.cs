/*
 * Wraps the native barcode library PM_DecodeApi.dll as a .NET component for Windows CE. Most
 * public methods forward to one of two native calls, DecodeApiSet or DecodeApiGet, and pick the
 * setting with a 32-bit index whose upper half names a group and whose lower half names an item;
 * the rest forward to the per-symbology calls aDecodeSetSymProp and aDecodeGetSymProp. The
 * constructor opens the library and, when a nonzero module type is reported, asks for results to
 * arrive as window messages at a private CScanMsgWnd. That window's WndProc stores the message's
 * LParam in err and calls CallScanMsgEventHandle or CallImageMsgEventHandle, which read the result
 * back and raise OnScanned or OnImage. Close turns that routing off and shuts the library down.
 * The structs mirror native memory layouts and are passed by pointer, with Marshal.SizeOf as the
 * size argument.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;
using System.ComponentModel;

#pragma warning disable 1591
namespace DecodeApi.net
{
    /// <summary>
    /// One instance owns one native session and one message window. Results reach managed code
    /// through that window, so the events are raised on the thread that constructed the instance,
    /// and only as that thread's message loop dispatches the library's messages.
    /// </summary>
    public class CDecodeApi : System.ComponentModel.Component
    {
        #region Usage defines

        /// <summary>
        /// Length in characters of every fixed string buffer in the structs below, and the size
        /// argument sent with caller string buffers to the native calls. DECODE_RESULT's extended
        /// value uses 15 times this, 3900 chars.
        /// </summary>
        public const int MAX_PATH = 260;
        /// <summary>
        /// The masks split an index. For DECODEAPI_CONFIG_PREFIX, 0x00030009 &amp; 0x7FFF0000 =
        /// 0x00030000, which is group 3 (DECODEAPI_MAJORI_CONFIG) after a 16-bit shift, and
        /// 0x00030009 &amp; 0x0000FFFF = 9 (DECODEAPI_CONFIGI_PREFIX). Bit 0x80000000 lies outside
        /// both masks; it is the bit held in DECODEAPI_CONTROL_SET further down.
        /// </summary>
        public const uint DECODEAPI_MAJORI_MASK = 0x7FFF0000;
        public const uint DECODEAPI_MINORI_MASK = 0x0000FFFF;
        /// <summary>
        /// These two masks split the low 16 bits into a high byte and a low byte. No method in this
        /// class applies them.
        /// </summary>
        public const uint DECODEAPI_SYMI_MASK = 0x0000FF00;
        public const uint DECODEAPI_PROPI_MASK = 0x000000FF;

        /// <summary>
        /// Group numbers. Shifted left by 16 they give the group bases DECODEAPI_ERROR, _INFO,
        /// _CONFIG, _IMAGE and _SYMPROP. DECODEAPI_MAJORI_LAST is one past the final group.
        /// </summary>
        public const uint DECODEAPI_MAJORI_ERROR = 0x00000001;
        public const uint DECODEAPI_MAJORI_INFO = 0x00000002;
        public const uint DECODEAPI_MAJORI_CONFIG = 0x00000003;
        public const uint DECODEAPI_MAJORI_IMAGE = 0x00000004;
        public const uint DECODEAPI_MAJORI_SYMPROP = 0x00000005;
        public const uint DECODEAPI_MAJORI_LAST = 0x00000006;

        /// <summary>
        /// The error group's base and its item numbers. Each group's _LAST item is one past its
        /// final item, and every group below follows this pattern.
        /// </summary>
        public const uint DECODEAPI_ERROR = 0x00010000;
        public const uint DECODEAPI_ERRORI_LAST_ERRNO = 0x00000001;
        public const uint DECODEAPI_ERRORI_MESSAGE = 0x00000002;
        public const uint DECODEAPI_ERRORI_LAST = 0x00000003;

        /// <summary>
        /// A full index is base | item, so 0x00010000 | 0x00000001 gives 0x00010001.
        /// </summary>
        public const uint DECODEAPI_ERROR_LAST_ERRNO = 0x00010001;
        public const uint DECODEAPI_ERROR_MESSAGE = 0x00010002;

        public const uint DECODEAPI_INFO = 0x00020000;
        /// <summary>
        /// Item 0 of the info group has no full index defined in this class.
        /// </summary>
        public const uint DECODEAPI_INFOI_COUNT = 0x00000000;
        public const uint DECODEAPI_INFOI_MODULE_TYPE = 0x00000001;
        public const uint DECODEAPI_INFOI_MODULE_NAME = 0x00000002;
        public const uint DECODEAPI_INFOI_MODULE_VERSION = 0x00000003;
        public const uint DECODEAPI_INFOI_DRIVER_VERSION = 0x00000004;
        public const uint DECODEAPI_INFOI_SUPPORT_2D = 0x00000005;
        public const uint DECODEAPI_INFOI_API_VERSION = 0x00000006;
        public const uint DECODEAPI_INFOI_LAST = 0x00000007;

        /// <summary>
        /// Read-only queries. The wrappers below pass these indexes only to DecodeApiGet.
        /// </summary>
        public const uint DECODEAPI_INFO_MODULE_TYPE = 0x00020001;
        public const uint DECODEAPI_INFO_MODULE_NAME = 0x00020002;
        public const uint DECODEAPI_INFO_MODULE_VERSION = 0x00020003;
        public const uint DECODEAPI_INFO_DRIVER_VERSION = 0x00020004;
        public const uint DECODEAPI_INFO_SUPPORT_2D = 0x00020005;
        public const uint DECODEAPI_INFO_API_VERSION = 0x00020006;

        /// <summary>
        /// The two config lists must stay in step. Each DECODEAPI_CONFIG_x equals 0x00030000 plus
        /// its DECODEAPI_CONFIGI_x; for example, CENTERWINDOWRECT item 0x30 gives 0x00030030.
        /// </summary>
        public const uint DECODEAPI_CONFIG = 0x00030000;
        public const uint DECODEAPI_CONFIGI_OEM_INIT = 0x00000001;
        public const uint DECODEAPI_CONFIGI_DEFAULT_ALL = 0x00000002;
        public const uint DECODEAPI_CONFIGI_DECODE_ENABLE = 0x00000003;
        public const uint DECODEAPI_CONFIGI_RESULT_TARGET = 0x00000004;
        public const uint DECODEAPI_CONFIGI_RESULT_TYPE = 0x00000005;
        public const uint DECODEAPI_CONFIGI_RESULT_SYM_ID_ENABLE = 0x00000006;
        public const uint DECODEAPI_CONFIGI_RESULT = 0x00000007;
        public const uint DECODEAPI_CONFIGI_PREFIX_ENABLE = 0x00000008;
        public const uint DECODEAPI_CONFIGI_PREFIX = 0x00000009;
        public const uint DECODEAPI_CONFIGI_POSTFIX_ENABLE = 0x0000000A;
        public const uint DECODEAPI_CONFIGI_POSTFIX = 0x0000000B;
        public const uint DECODEAPI_CONFIGI_TERMINATOR = 0x0000000C;
        public const uint DECODEAPI_CONFIGI_TRIGGER_MODE = 0x0000000D;
        public const uint DECODEAPI_CONFIGI_TRIGGER_INTERVAL = 0x0000000E;
        public const uint DECODEAPI_CONFIGI_TRIGGER_ON = 0x0000000F;
        public const uint DECODEAPI_CONFIGI_TRIGGER_ENABLE = 0x00000010;
        public const uint DECODEAPI_CONFIGI_TRIGGER_TIMEOUT = 0x00000011;
        public const uint DECODEAPI_CONFIGI_LINEAR_SECURITY_LEVEL = 0x00000012;
        public const uint DECODEAPI_CONFIGI_BIDIRECTIONAL_MODE = 0x00000013;
        public const uint DECODEAPI_CONFIGI_CENTER_WINDOW_ENABLE = 0x00000014;
        public const uint DECODEAPI_CONFIGI_DECODE_MODE = 0x00000015;
        public const uint DECODEAPI_CONFIGI_DECODE_DELAY = 0x00000016;
        public const uint DECODEAPI_CONFIGI_LIGHT_MODE = 0x00000017;
        public const uint DECODEAPI_CONFIGI_AIM_ON = 0x00000018;
        public const uint DECODEAPI_CONFIGI_ILLUM_ON = 0x00000019;
        public const uint DECODEAPI_CONFIGI_ENGINE_CONFIG = 0x0000001A;
        public const uint DECODEAPI_CONFIGI_LED_ENABLE = 0x0000001B;
        public const uint DECODEAPI_CONFIGI_BEEP_ENABLE = 0x0000001C;
        public const uint DECODEAPI_CONFIGI_BEEP_SCALE = 0x0000001D;
        public const uint DECODEAPI_CONFIGI_BEEP_SUCCESS_FILE = 0x0000001E;
        public const uint DECODEAPI_CONFIGI_BEEP_FAIL_FILE = 0x0000001F;
        public const uint DECODEAPI_CONFIGI_VIBRATOR_ENABLE = 0x00000020;
        public const uint DECODEAPI_CONFIGI_VIBRATOR_SUCCESS_INTERVAL = 0x00000021;
        public const uint DECODEAPI_CONFIGI_VIBRATOR_FAIL_INTERVAL = 0x00000022;
        public const uint DECODEAPI_CONFIGI_REDUNDANCY_LEVEL = 0x00000023;
        public const uint DECODEAPI_CONFIGI_SECURITY_LEVEL = 0x00000024;
        public const uint DECODEAPI_CONFIGI_BIDIRECTIONAL_REDUNDENCY = 0x00000025;
        public const uint DECODEAPI_CONFIGI_STITCHING_ENABLE = 0x00000026;
        public const uint DECODEAPI_CONFIGI_STITCHING_LEVEL = 0x00000027;
        public const uint DECODEAPI_CONFIGI_ALLOW_NON_PROPORTIONAL = 0x00000028;
        public const uint DECODEAPI_CONFIGI_ROUNDING_UNCERTAINTY_LEVEL = 0x00000029;
        public const uint DECODEAPI_CONFIGI_CLOCK_MODE_24MHZ = 0x0000002A;
        public const uint DECODEAPI_CONFIGI_EXPOSURE_SETTINGS = 0x0000002B;
        public const uint DECODEAPI_CONFIGI_OCR_SETTINGS = 0x0000002C;
        public const uint DECODEAPI_CONFIGI_INVERSE1DMODE = 0x0000002D;
        public const uint DECODEAPI_CONFIGI_POWERSAVEMODE = 0x0000002E;
        public const uint DECODEAPI_CONFIGI_POWERSAVETIMEOUT = 0x0000002F;
        public const uint DECODEAPI_CONFIGI_CENTERWINDOWRECT = 0x00000030;
        public const uint DECODEAPI_CONFIGI_LAST = 0x00000031;

        public const uint DECODEAPI_CONFIG_OEM_INIT = 0x00030001;
        public const uint DECODEAPI_CONFIG_DEFAULT_ALL = 0x00030002;
        public const uint DECODEAPI_CONFIG_DECODE_ENABLE = 0x00030003;
        public const uint DECODEAPI_CONFIG_RESULT_TARGET = 0x00030004;
        /// <summary>
        /// These two lines are listed out of order, but their values still match items 6 and 5.
        /// Only the value reaches the library, not the position in the list.
        /// </summary>
        public const uint DECODEAPI_CONFIG_RESULT_SYM_ID_ENABLE = 0x00030006;
        public const uint DECODEAPI_CONFIG_RESULT_TYPE = 0x00030005;
        public const uint DECODEAPI_CONFIG_RESULT = 0x00030007;
        public const uint DECODEAPI_CONFIG_PREFIX_ENABLE = 0x00030008;
        public const uint DECODEAPI_CONFIG_PREFIX = 0x00030009;
        public const uint DECODEAPI_CONFIG_POSTFIX_ENABLE = 0x0003000A;
        public const uint DECODEAPI_CONFIG_POSTFIX = 0x0003000B;
        public const uint DECODEAPI_CONFIG_TERMINATOR = 0x0003000C;
        public const uint DECODEAPI_CONFIG_TRIGGER_MODE = 0x0003000D;
        public const uint DECODEAPI_CONFIG_TRIGGER_INTERVAL = 0x0003000E;
        public const uint DECODEAPI_CONFIG_TRIGGER_ON = 0x0003000F;
        public const uint DECODEAPI_CONFIG_TRIGGER_ENABLE = 0x00030010;
        public const uint DECODEAPI_CONFIG_TRIGGER_TIMEOUT = 0x00030011;
        public const uint DECODEAPI_CONFIG_LINEAR_SECURITY_LEVEL = 0x00030012;
        public const uint DECODEAPI_CONFIG_BIDIRECTIONAL_MODE = 0x00030013;
        public const uint DECODEAPI_CONFIG_CENTER_WINDOW_ENABLE = 0x00030014;
        public const uint DECODEAPI_CONFIG_DECODE_MODE = 0x00030015;
        public const uint DECODEAPI_CONFIG_DECODE_DELAY = 0x00030016;
        public const uint DECODEAPI_CONFIG_LIGHT_MODE = 0x00030017;
        public const uint DECODEAPI_CONFIG_AIM_ON = 0x00030018;
        public const uint DECODEAPI_CONFIG_ILLUM_ON = 0x00030019;
        public const uint DECODEAPI_CONFIG_ENGINE_CONFIG = 0x0003001A;
        public const uint DECODEAPI_CONFIG_LED_ENABLE = 0x0003001B;
        public const uint DECODEAPI_CONFIG_BEEP_ENABLE = 0x0003001C;
        public const uint DECODEAPI_CONFIG_BEEP_SCALE = 0x0003001D;
        public const uint DECODEAPI_CONFIG_BEEP_SUCCESS_FILE = 0x0003001E;
        public const uint DECODEAPI_CONFIG_BEEP_FAIL_FILE = 0x0003001F;
        public const uint DECODEAPI_CONFIG_VIBRATOR_ENABLE = 0x00030020;
        public const uint DECODEAPI_CONFIG_VIBRATOR_SUCCESS_INTERVAL = 0x00030021;
        public const uint DECODEAPI_CONFIG_VIBRATOR_FAIL_INTERVAL = 0x00030022;
        public const uint DECODEAPI_CONFIG_REDUNDANCY_LEVEL = 0x00030023;
        public const uint DECODEAPI_CONFIG_SECURITY_LEVEL = 0x00030024;
        public const uint DECODEAPI_CONFIG_BIDIRECTIONAL_REDUNDENCY = 0x00030025;
        public const uint DECODEAPI_CONFIG_STITCHING_ENABLE = 0x00030026;
        public const uint DECODEAPI_CONFIG_STITCHING_LEVEL = 0x00030027;
        public const uint DECODEAPI_CONFIG_ALLOW_NON_PROPORTIONAL = 0x00030028;
        public const uint DECODEAPI_CONFIG_ROUNDING_UNCERTAINTY_LEVEL = 0x00030029;
        public const uint DECODEAPI_CONFIG_CLOCK_MODE_24MHZ = 0x0003002A;
        public const uint DECODEAPI_CONFIG_EXPOSURE_SETTINGS = 0x0003002B;
        public const uint DECODEAPI_CONFIG_OCR_SETTINGS = 0x0003002C;
        public const uint DECODEAPI_CONFIG_INVERSE1DMODE = 0x0003002D;
        public const uint DECODEAPI_CONFIG_POWERSAVEMODE = 0x0003002E;
        public const uint DECODEAPI_CONFIG_POWERSAVETIMEOUT = 0x0003002F;
        public const uint DECODEAPI_CONFIG_CENTERWINDOWRECT = 0x00030030;

        /// <summary>
        /// The image group has base 0x00040000, and its items follow the same base | item rule as
        /// the config group.
        /// </summary>
        public const uint DECODEAPI_IMAGE = 0x00040000;
        public const uint DECODEAPI_IMAGEI_STREAM_INIT = 0x00000001;
        public const uint DECODEAPI_IMAGEI_STREAM_START = 0x00000002;
        public const uint DECODEAPI_IMAGEI_STREAM_READ = 0x00000003;
        public const uint DECODEAPI_IMAGEI_STREAM_STOP = 0x00000004;
        public const uint DECODEAPI_IMAGEI_STREAM_WIDTH_HEIGHT = 0x00000005;
        public const uint DECODEAPI_IMAGEI_CAPTURE = 0x00000006;
        public const uint DECODEAPI_IMAGEI_CAPTURE_WIDTH_HEIGHT = 0x00000007;
        public const uint DECODEAPI_IMAGEI_SCANIMAGEMODE = 0x00000008;
        public const uint DECODEAPI_IMAGEI_LAST = 0x00000009;
        public const uint DECODEAPI_IMAGE_STREAM_INIT = 0x00040001;
        public const uint DECODEAPI_IMAGE_STREAM_START = 0x00040002;
        public const uint DECODEAPI_IMAGE_STREAM_READ = 0x00040003;
        public const uint DECODEAPI_IMAGE_STREAM_STOP = 0x00040004;
        public const uint DECODEAPI_IMAGE_STREAM_WIDTH_HEIGHT = 0x00040005;
        public const uint DECODEAPI_IMAGE_CAPTURE = 0x00040006;
        public const uint DECODEAPI_IMAGE_CAPTURE_WIDTH_HEIGHT = 0x00040007;
        public const uint DECODEAPI_IMAGE_SCANIMAGEMODE = 0x00040008;

        /// <summary>
        /// Base of the sym-prop group, which has no item constants. Per-symbology properties go
        /// through aDecodeSetSymProp and aDecodeGetSymProp with a BAR_TYPE and a PROP_TYPE instead.
        /// </summary>
        public const uint DECODEAPI_SYMPROP = 0x00050000;
        #endregion

        #region Message
        //Result target message
        internal const int WM_USER = 0x0400;
        /// <summary>
        /// The two message numbers WndProc answers. WM_USER 0x0400 + 0x7777 = 0x7B77 for a finished
        /// decode, and 0x7B78 for an image. Messages with any other number pass through without
        /// raising an event.
        /// </summary>
        internal const int WM_DECODE_DONE = (WM_USER + 0x7777);
        internal const int WM_IMAGE = (WM_USER + 0x7778);
        #endregion

        /// <summary>
        /// Symbologies switched in turn by aDecodeSymSetEnableAll when the module type is
        /// DCD_MODULE_TYPE_SE955. The trailing 0, equal to DCD_SYM_NIL, ends the loop. If it were
        /// dropped, the loop would index past the end and throw IndexOutOfRangeException.
        /// </summary>
        protected uint[] Se955Sym = {
                                (uint)BAR_TYPE.DCD_SYM_UPCA,
                                (uint)BAR_TYPE.DCD_SYM_UPCE,
                                (uint)BAR_TYPE.DCD_SYM_UPCE1,
                                (uint)BAR_TYPE.DCD_SYM_EAN8,
                                (uint)BAR_TYPE.DCD_SYM_EAN13,
                                (uint)BAR_TYPE.DCD_SYM_BOOKLAND_EAN,
                                (uint)BAR_TYPE.DCD_SYM_CODE128,
                                (uint)BAR_TYPE.DCD_SYM_EAN128,
                                (uint)BAR_TYPE.DCD_SYM_ISBT128,
                                (uint)BAR_TYPE.DCD_SYM_CODE39,
                                (uint)BAR_TYPE.DCD_SYM_TRIOPTIC,
                                (uint)BAR_TYPE.DCD_SYM_CODE93,
                                (uint)BAR_TYPE.DCD_SYM_CODE11,
                                (uint)BAR_TYPE.DCD_SYM_INTERLEAVED_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_DISCRETE_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_CODABAR,
                                (uint)BAR_TYPE.DCD_SYM_MSI,
                                (uint)BAR_TYPE.DCD_SYM_GS1_DATABAR_14,
                                (uint)BAR_TYPE.DCD_SYM_GS1_DATABAR_LIMITED,
                                (uint)BAR_TYPE.DCD_SYM_GS1_DATABAR_EXPANDED,
                                (uint)BAR_TYPE.DCD_SYM_COUPON_CODE,
                                (uint)BAR_TYPE.DCD_SYM_CHINESE_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_MATRIX_2OF5,
								0,
		};

        /// <summary>
        /// Same contents as Se955Sym, used for DCD_MODULE_TYPE_SE655. The two are separate arrays,
        /// so either can be edited without touching the other.
        /// </summary>
        protected uint[] Se655Sym = {
                                (uint)BAR_TYPE.DCD_SYM_UPCA,
                                (uint)BAR_TYPE.DCD_SYM_UPCE,
                                (uint)BAR_TYPE.DCD_SYM_UPCE1,
                                (uint)BAR_TYPE.DCD_SYM_EAN8,
                                (uint)BAR_TYPE.DCD_SYM_EAN13,
                                (uint)BAR_TYPE.DCD_SYM_BOOKLAND_EAN,
                                (uint)BAR_TYPE.DCD_SYM_CODE128,
                                (uint)BAR_TYPE.DCD_SYM_EAN128,
                                (uint)BAR_TYPE.DCD_SYM_ISBT128,
                                (uint)BAR_TYPE.DCD_SYM_CODE39,
                                (uint)BAR_TYPE.DCD_SYM_TRIOPTIC,
                                (uint)BAR_TYPE.DCD_SYM_CODE93,
                                (uint)BAR_TYPE.DCD_SYM_CODE11,
                                (uint)BAR_TYPE.DCD_SYM_INTERLEAVED_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_DISCRETE_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_CODABAR,
                                (uint)BAR_TYPE.DCD_SYM_MSI,
                                (uint)BAR_TYPE.DCD_SYM_GS1_DATABAR_14,
                                (uint)BAR_TYPE.DCD_SYM_GS1_DATABAR_LIMITED,
                                (uint)BAR_TYPE.DCD_SYM_GS1_DATABAR_EXPANDED,
                                (uint)BAR_TYPE.DCD_SYM_COUPON_CODE,
                                (uint)BAR_TYPE.DCD_SYM_CHINESE_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_MATRIX_2OF5,
								0,
		};

        /// <summary>
        /// Table for DCD_MODULE_TYPE_SE4500. It starts with Se955Sym's first 21 codes, adds postal,
        /// composite and 2D codes, then Chinese 2of5, Matrix 2of5 and Korean postal. Like the other
        /// tables, it ends with 0.
        /// </summary>
        protected uint[] Se4500Sym = {
                                (uint)BAR_TYPE.DCD_SYM_UPCA,
                                (uint)BAR_TYPE.DCD_SYM_UPCE,
                                (uint)BAR_TYPE.DCD_SYM_UPCE1,
                                (uint)BAR_TYPE.DCD_SYM_EAN8,
                                (uint)BAR_TYPE.DCD_SYM_EAN13,
                                (uint)BAR_TYPE.DCD_SYM_BOOKLAND_EAN,
                                (uint)BAR_TYPE.DCD_SYM_CODE128,
                                (uint)BAR_TYPE.DCD_SYM_EAN128,
                                (uint)BAR_TYPE.DCD_SYM_ISBT128,
                                (uint)BAR_TYPE.DCD_SYM_CODE39,
                                (uint)BAR_TYPE.DCD_SYM_TRIOPTIC,
                                (uint)BAR_TYPE.DCD_SYM_CODE93,
                                (uint)BAR_TYPE.DCD_SYM_CODE11,
                                (uint)BAR_TYPE.DCD_SYM_INTERLEAVED_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_DISCRETE_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_CODABAR,
                                (uint)BAR_TYPE.DCD_SYM_MSI,
                                (uint)BAR_TYPE.DCD_SYM_GS1_DATABAR_14,
                                (uint)BAR_TYPE.DCD_SYM_GS1_DATABAR_LIMITED,
                                (uint)BAR_TYPE.DCD_SYM_GS1_DATABAR_EXPANDED,
                                (uint)BAR_TYPE.DCD_SYM_COUPON_CODE,
                                (uint)BAR_TYPE.DCD_SYM_US_POSTNET,
                                (uint)BAR_TYPE.DCD_SYM_US_PLANET,
                                (uint)BAR_TYPE.DCD_SYM_UK_POSTAL,
                                (uint)BAR_TYPE.DCD_SYM_JAPANESE_POSTAL,
                                (uint)BAR_TYPE.DCD_SYM_AUSTRALIAN_POSTAL,
                                (uint)BAR_TYPE.DCD_SYM_DUTCH_POSTAL,
                                (uint)BAR_TYPE.DCD_SYM_USPS_4CB,
                                (uint)BAR_TYPE.DCD_SYM_POST_US4,
                                (uint)BAR_TYPE.DCD_SYM_COMPOSITE,
                                (uint)BAR_TYPE.DCD_SYM_PDF417,
                                (uint)BAR_TYPE.DCD_SYM_MICRO_PDF417,
                                (uint)BAR_TYPE.DCD_SYM_DATAMATRIX,
                                (uint)BAR_TYPE.DCD_SYM_MAXICODE,
                                (uint)BAR_TYPE.DCD_SYM_QR,
                                (uint)BAR_TYPE.DCD_SYM_MICRO_QR,
                                (uint)BAR_TYPE.DCD_SYM_AZTEC,
                                (uint)BAR_TYPE.DCD_SYM_CHINESE_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_MATRIX_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_KOREAN_POSTAL,
								0,
		};

        /// <summary>
        /// Fallback table, walked for any module type that is not one of the five checked by name,
        /// so an unrecognised module gets this list. It holds codes no other table has, such as
        /// DCD_SYM_OCR, DCD_SYM_HANXIN and DCD_SYM_GRIDMATRIX.
        /// </summary>
        protected uint[] It5x00Sym = {
                                (uint)BAR_TYPE.DCD_SYM_AZTEC,
                                (uint)BAR_TYPE.DCD_SYM_CODABAR,
                                (uint)BAR_TYPE.DCD_SYM_CODE11,
                                (uint)BAR_TYPE.DCD_SYM_CODE128,
                                (uint)BAR_TYPE.DCD_SYM_CODE39,
                                (uint)BAR_TYPE.DCD_SYM_CODE49,
                                (uint)BAR_TYPE.DCD_SYM_CODE93,
                                (uint)BAR_TYPE.DCD_SYM_COMPOSITE,
                                (uint)BAR_TYPE.DCD_SYM_DATAMATRIX,
                                (uint)BAR_TYPE.DCD_SYM_EAN8,
                                (uint)BAR_TYPE.DCD_SYM_EAN13,
                                (uint)BAR_TYPE.DCD_SYM_INTERLEAVED_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_MAXICODE,
                                (uint)BAR_TYPE.DCD_SYM_MICRO_PDF417,
                                (uint)BAR_TYPE.DCD_SYM_OCR,
                                (uint)BAR_TYPE.DCD_SYM_PDF417,
                                (uint)BAR_TYPE.DCD_SYM_US_POSTNET,
                                (uint)BAR_TYPE.DCD_SYM_QR,
                                (uint)BAR_TYPE.DCD_SYM_RSS,
                                (uint)BAR_TYPE.DCD_SYM_UPCA,
                                (uint)BAR_TYPE.DCD_SYM_UPCE,
                                (uint)BAR_TYPE.DCD_SYM_BPO,
                                (uint)BAR_TYPE.DCD_SYM_CANPOST,
                                (uint)BAR_TYPE.DCD_SYM_AUSTRALIAN_POSTAL,
                                (uint)BAR_TYPE.DCD_SYM_IATA_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_CODABLOCK,
                                (uint)BAR_TYPE.DCD_SYM_JAPANESE_POSTAL,
                                (uint)BAR_TYPE.DCD_SYM_US_PLANET,
                                (uint)BAR_TYPE.DCD_SYM_DUTCH_POSTAL,
                                (uint)BAR_TYPE.DCD_SYM_MSI,
                                (uint)BAR_TYPE.DCD_SYM_TLCODE39,
                                (uint)BAR_TYPE.DCD_SYM_TRIOPTIC,
                                (uint)BAR_TYPE.DCD_SYM_CODE32,
                                (uint)BAR_TYPE.DCD_SYM_MATRIX_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_PLESSEY,
                                (uint)BAR_TYPE.DCD_SYM_CHINAPOST,
                                (uint)BAR_TYPE.DCD_SYM_KOREAN_POSTAL,
                                (uint)BAR_TYPE.DCD_SYM_TELEPEN,
                                (uint)BAR_TYPE.DCD_SYM_CODE16K,
                                (uint)BAR_TYPE.DCD_SYM_POSICODE,
                                (uint)BAR_TYPE.DCD_SYM_EAN128,
                                (uint)BAR_TYPE.DCD_SYM_USPS_4CB,
                                (uint)BAR_TYPE.DCD_SYM_IDTAG,
                                (uint)BAR_TYPE.DCD_SYM_ISBT128,
                                (uint)BAR_TYPE.DCD_SYM_STRAIGHT_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_COUPON_CODE,
                                (uint)BAR_TYPE.DCD_SYM_LABEL,
                                (uint)BAR_TYPE.DCD_SYM_HANXIN,
                                (uint)BAR_TYPE.DCD_SYM_GRIDMATRIX,
                                (uint)BAR_TYPE.DCD_SYM_UPCE1,
								0,
		};

        /// <summary>
        /// Table for DCD_MODULE_TYPE_IS4813: linear codes only, ended by 0.
        /// </summary>
        protected uint[] IS4813Sym = {
                                (uint)BAR_TYPE.DCD_SYM_UPCA,
                                (uint)BAR_TYPE.DCD_SYM_UPCE,
                                (uint)BAR_TYPE.DCD_SYM_EAN8,
                                (uint)BAR_TYPE.DCD_SYM_EAN13,
                                (uint)BAR_TYPE.DCD_SYM_CODE39,
                                (uint)BAR_TYPE.DCD_SYM_CODE93,
                                (uint)BAR_TYPE.DCD_SYM_INTERLEAVED_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_CODE128,
                                (uint)BAR_TYPE.DCD_SYM_CODABAR,
                                (uint)BAR_TYPE.DCD_SYM_MSI,
                                (uint)BAR_TYPE.DCD_SYM_PLESSEY,
                                (uint)BAR_TYPE.DCD_SYM_CODE11,
                                (uint)BAR_TYPE.DCD_SYM_MATRIX_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_STANDARD_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_AIRLINE_2OF5_13_DIGIT,
                                (uint)BAR_TYPE.DCD_SYM_AIRLINE_2OF5_15_DIGIT,
                                (uint)BAR_TYPE.DCD_SYM_HONGKONG_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_NEC_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_TELEPEN,
                                (uint)BAR_TYPE.DCD_SYM_TRIOPTIC,
                                (uint)BAR_TYPE.DCD_SYM_GS1_DATABAR_14,
                                (uint)BAR_TYPE.DCD_SYM_GS1_DATABAR_LIMITED,
                                (uint)BAR_TYPE.DCD_SYM_GS1_DATABAR_EXPANDED,
								0,
		};

        /// <summary>
        /// Table for DCD_MODULE_TYPE_N4313. Entries are enabled in the order listed, so a failure
        /// partway leaves the later entries as they were.
        /// </summary>
        protected uint[] N4313Sym = {
                                (uint)BAR_TYPE.DCD_SYM_CODABAR,
                                (uint)BAR_TYPE.DCD_SYM_CODE39,
                                (uint)BAR_TYPE.DCD_SYM_INTERLEAVED_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_NEC_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_CODE93,
                                (uint)BAR_TYPE.DCD_SYM_STRAIGHT_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_IATA_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_MATRIX_2OF5,
                                (uint)BAR_TYPE.DCD_SYM_CODE11,
                                (uint)BAR_TYPE.DCD_SYM_CODE128,
                                (uint)BAR_TYPE.DCD_SYM_EAN128,
                                (uint)BAR_TYPE.DCD_SYM_TELEPEN,
                                (uint)BAR_TYPE.DCD_SYM_UPCA,
                                (uint)BAR_TYPE.DCD_SYM_UPCE,
                                (uint)BAR_TYPE.DCD_SYM_EAN13,
                                (uint)BAR_TYPE.DCD_SYM_EAN8,
                                (uint)BAR_TYPE.DCD_SYM_MSI,
                                (uint)BAR_TYPE.DCD_SYM_PLESSEY,
                                (uint)BAR_TYPE.DCD_SYM_GS1_DATABAR_14,
                                (uint)BAR_TYPE.DCD_SYM_GS1_DATABAR_LIMITED,
                                (uint)BAR_TYPE.DCD_SYM_GS1_DATABAR_EXPANDED,
                                (uint)BAR_TYPE.DCD_SYM_CHINAPOST,
                                (uint)BAR_TYPE.DCD_SYM_TRIOPTIC,
								0,
		};

        #region DLL function definition

        /// <summary>
        /// Opens the library. The constructor stores this bool result in bDecodeApi.
        /// </summary>
        [DllImport("PM_DecodeApi.dll")]
        public static extern bool DecodeApiInit();

        /// <summary>
        /// Closes the library. It is called from Close, and from the constructor when DecodeApiInit
        /// returns false.
        /// </summary>
        [DllImport("PM_DecodeApi.dll")]
        public static extern bool DecodeApiDeinit();            

        /// <summary>
        /// Generic setter. dwApiIndex selects the setting. Scalar values travel in dwNumber with a
        /// null buffer and size 0, while strings and structs travel in pBuffer with their size in
        /// dwSize. The wrappers pass the uint result back to the caller as given.
        /// </summary>
        [DllImport("PM_DecodeApi.dll")]
        public static extern uint DecodeApiSet(uint dwApiIndex,
                                                IntPtr pBuffer,
                                                uint dwSize,
                                                uint dwNumber);

        /// <summary>
        /// Generic getter, taking the same first four arguments. A scalar result or a reported
        /// length comes back through pdwNumber. Wrappers pass null there when the whole answer
        /// lands in pBuffer.
        /// </summary>
        [DllImport("PM_DecodeApi.dll")]
        public static extern unsafe uint DecodeApiGet(uint dwApiIndex,
                                                IntPtr pBuffer,
                                                uint dwSize,
                                                uint dwNumber,
                                                uint* pdwNumber);

        /// <summary>
        /// Per-symbology setter. symIndex is a BAR_TYPE value, propIndex a PROP_TYPE value, p an
        /// optional buffer and n the scalar argument.
        /// </summary>
        [DllImport("PM_DecodeApi.dll")]
        public static extern uint aDecodeSetSymProp(uint symIndex,
                                                    uint propIndex,
                                                    IntPtr p,
                                                    uint n);

        /// <summary>
        /// Per-symbology getter. pn receives the scalar result, and n carries an extra index where
        /// one is needed.
        /// </summary>
        [DllImport("PM_DecodeApi.dll")]
        public static extern unsafe uint aDecodeGetSymProp(uint symIndex,
                                                    uint propIndex,
                                                    IntPtr p,
                                                    uint n,
                                                    uint* pn);

        /// <summary>
        /// Table form of the setter, taking a pointer to n SYM_PROP entries. No wrapper in this
        /// class calls it or its getter twin.
        /// </summary>
        [DllImport("PM_DecodeApi.dll")]
        public static extern unsafe uint aDecodeSetSymProps(
                                                    SYM_PROP* pSymPropTable,
                                                    int n,
                                                    uint keepGoing);

        [DllImport("PM_DecodeApi.dll")]
        unsafe public static extern uint aDecodeGetSymProps(
                                                    SYM_PROP* pSymPropTable,
                                                    int n,
                                                    uint keepGoing);


        /// <summary>
        /// Takes a BMP_FORMAT pointer plus a width and height, and returns an IntPtr.
        /// aDecodeImageCreateDibBMPFORMAT forwards to it unchanged.
        /// </summary>
        [DllImport("PM_DecodeApi.dll")]
        unsafe public static extern IntPtr aDecodeImageCreateDib(
                                                    BMP_FORMAT* pBmpFromat,
                                                    int w,
                                                    int h);

        /// <summary>
        /// aDecodeImageDestroyDibBMPFORMAT forwards to this with all five arguments as given.
        /// </summary>
        [DllImport("PM_DecodeApi.dll")]
        unsafe public static extern uint aDecodeImageDestroyDib(
                                                    uint dwApiIndex,
                                                    IntPtr p1,
                                                    IntPtr p2,
                                                    uint n,
                                                    uint* pn);

        #endregion

        #region Event and Delegate
        /// <summary>
        /// Raised from CallScanMsgEventHandle with four arguments: the extended decoded text,
        /// DecodeResult.Success, the result's dwSymType and err. It is null while nobody has
        /// subscribed, and the raiser checks for that.
        /// </summary>
        public event ScannerEventHandler OnScanned;
        /// <summary>
        /// Raised from CallImageMsgEventHandle with DecodeResult.Success and err; no image data is
        /// passed.
        /// </summary>
        public event ImageEventHandler OnImage;
        #endregion

        #region Struct definition
        /// <summary>
        /// Managed mirror of the native decode result. CharSet.Unicode turns each ByValTStr into an
        /// inline UTF-16 buffer, so field order and sizes fix the memory layout. Marshal.SizeOf of
        /// this type sets both the buffer CallScanMsgEventHandle allocates and the size
        /// aDecodeGetResult sends, so any field change has to match the native struct exactly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DECODE_RESULT
        {
            /// <summary>
            /// Inline 260-char buffer. The managed string ends at the first null character found in
            /// it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string wcsDecodeValue;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string wcsSymName;
            /// <summary>
            /// A single UTF-16 unit stored inline. It is two bytes wide because of CharSet.Unicode.
            /// </summary>
            public char wcSymId;
            /// <summary>
            /// Forwarded as the third argument of OnScanned.
            /// </summary>
            public uint dwSymType;
            public char wcLetter;
            public char wcModifier;
            public uint dwDecodeLength;
            /// <summary>
            /// 260 * 15 = 3900 chars inline, or 7800 bytes. This field, not wcsDecodeValue, is the
            /// text that CallScanMsgEventHandle hands to OnScanned.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH * 15)]
            public string wcsDecodeValueEx;
            public uint dwDecodeTimeMillisecond;
        }

        /// <summary>
        /// 17 uint fields totalling 68 bytes, filled by aDecodeGetEngineConfig. dwEngineId and
        /// dwEngineID differ only in case and are distinct fields at distinct offsets, so neither
        /// can be removed without shifting every later field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ENGINE_CONFIG
        {
            public uint dwIlluminationType;
            public uint dwLedControlMode;
            public uint dwPixelFrequency;
            public uint dwEngineId;
            public uint dwFirmwareCksum;
            public uint dwFirmwareVersion;
            public uint dwAimerCenterX;
            public uint dwAimerCenterY;
            public uint dwEngineSensorID;
            public uint dwEngineID;
            public uint dwImagerRows;
            public uint dwImagerCols;
            public uint dwBitsPerPixel;
            public uint dwRotation;
            public uint dwAimerXoffset;
            public uint dwAimerYoffset;
            public uint dwYDepth;
        }

        /// <summary>
        /// Four uint edges totalling 16 bytes, exchanged by aDecodeSetCenterWindowRect and
        /// aDecodeGetCenterWindowRect.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public uint left;
            public uint top;
            public uint right;
            public uint bottom;
        }

        /// <summary>
        /// Four uint fields totalling 16 bytes, exchanged by aDecodeSetExposureSettings and
        /// aDecodeGetExposureSettings.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct EXPOSURE_SETTINGS
        {
            public uint dwMaxExposure;
            public uint dwMaxGain;
            public uint dwTargetWhite;
            public uint dwTargetWhiteWindow;
        }

        /// <summary>
        /// Implicit values 0 to 3 in declaration order. No method in this class takes this type.
        /// </summary>
        public enum OCRFONT
        {
            DCD_OCRFONT_DISABLED,
            DCD_OCRFONT_A,
            DCD_OCRFONT_B,
            DCD_OCRFONT_MONEY
        }

        /// <summary>
        /// Four inline 260-char Unicode buffers, 4 * 520 = 2080 bytes, which is the size the OCR
        /// wrappers send.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct OCR_PROP
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string wcsTemplate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string wcsGroupG;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string wcsGroupH;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string wcsCheckChar;
        }

        /// <summary>
        /// Symbology codes, passed as symIndex and stored in the tables above. DCD_SYM_NIL is 0,
        /// which is why 0 can end each table without colliding with a real code. DCD_SYM_LAST takes
        /// 0x42, one past DCD_SYM_GRIDMATRIX.
        /// </summary>
        public enum BAR_TYPE : uint
        {
            DCD_SYM_NIL = 0x00,
            DCD_SYM_AIRLINE_2OF5_13_DIGIT = 0x01,
            DCD_SYM_AIRLINE_2OF5_15_DIGIT = 0x02,
            DCD_SYM_AZTEC = 0x03,
            DCD_SYM_AUSTRALIAN_POSTAL = 0x04,
            DCD_SYM_BOOKLAND_EAN = 0x05,
            DCD_SYM_BPO = 0x06,
            DCD_SYM_CANPOST = 0x07,
            DCD_SYM_CHINAPOST = 0x08,
            DCD_SYM_CHINESE_2OF5 = 0x09,
            DCD_SYM_CODABAR = 0x0A,
            DCD_SYM_CODABLOCK = 0x0B,
            DCD_SYM_CODE11 = 0x0C,
            DCD_SYM_CODE128 = 0x0D,
            DCD_SYM_CODE16K = 0x0E,
            DCD_SYM_CODE32 = 0x0F,
            DCD_SYM_CODE39 = 0x10,
            DCD_SYM_CODE49 = 0x11,
            DCD_SYM_CODE93 = 0x12,
            DCD_SYM_COMPOSITE = 0x13,
            DCD_SYM_COUPON_CODE = 0x14,
            DCD_SYM_DATAMATRIX = 0x15,
            DCD_SYM_DISCRETE_2OF5 = 0x16,
            DCD_SYM_DUTCH_POSTAL = 0x17,
            DCD_SYM_EAN128 = 0x18,
            DCD_SYM_EAN13 = 0x19,
            DCD_SYM_EAN8 = 0x1A,
            DCD_SYM_GS1_DATABAR_14 = 0x1B,
            DCD_SYM_GS1_DATABAR_EXPANDED = 0x1C,
            DCD_SYM_GS1_DATABAR_LIMITED = 0x1D,
            DCD_SYM_HONGKONG_2OF5 = 0x1E,
            DCD_SYM_IATA_2OF5 = 0x1F,
            DCD_SYM_IDTAG = 0x20,
            DCD_SYM_INTERLEAVED_2OF5 = 0x21,
            DCD_SYM_ISBT128 = 0x22,
            DCD_SYM_JAPANESE_POSTAL = 0x23,
            DCD_SYM_KOREAN_POSTAL = 0x24,
            DCD_SYM_MATRIX_2OF5 = 0x25,
            DCD_SYM_MAXICODE = 0x26,
            DCD_SYM_MESA = 0x27,
            DCD_SYM_MICRO_PDF417 = 0x28,
            DCD_SYM_MICRO_QR = 0x29,
            DCD_SYM_MSI = 0x2A,
            DCD_SYM_NEC_2OF5 = 0x2B,
            DCD_SYM_OCR = 0x2C,
            DCD_SYM_PDF417 = 0x2D,
            DCD_SYM_PLESSEY = 0x2E,
            DCD_SYM_POSICODE = 0x2F,
            DCD_SYM_POST_US4 = 0x30,
            DCD_SYM_QR = 0x31,
            DCD_SYM_STRAIGHT_2OF5 = 0x32,
            DCD_SYM_STANDARD_2OF5 = 0x33,
            DCD_SYM_TELEPEN = 0x34,
            DCD_SYM_TLCODE39 = 0x35,
            DCD_SYM_TRIOPTIC = 0x36,
            DCD_SYM_UK_POSTAL = 0x37,
            DCD_SYM_UPCA = 0x38,
            DCD_SYM_UPCE = 0x39,
            DCD_SYM_UPCE1 = 0x3A,
            DCD_SYM_US_PLANET = 0x3B,
            DCD_SYM_US_POSTNET = 0x3C,
            DCD_SYM_USPS_4CB = 0x3D,
            DCD_SYM_RSS = 0x3E,
            DCD_SYM_LABEL = 0x3F,
            DCD_SYM_HANXIN = 0x40,
            DCD_SYM_GRIDMATRIX = 0x41,
            DCD_SYM_LAST,
        }

        /// <summary>
        /// Four pointer and size pairs. The pointers take the platform's pointer width, so the
        /// struct's size depends on it. It is only passed by pointer to aDecodeImageCreateDib.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct BMP_FORMAT
        {
            unsafe public byte* pBitmapFileHeader;
            public uint uBitmapFileHeaderSize;
            unsafe public byte* pBitmapInfoHeader;
            public uint uBitmapInfoHeaderSize;
            unsafe public byte* pRgbQuad;
            public uint uRgbQuadSize;
            unsafe public byte* pImageData;
            public uint uImageDataSize;
        }

        /// <summary>
        /// Property selectors, passed as propIndex to the sym-prop calls. The wrappers below use
        /// ENABLE, NAME, MIN_MAX_ENABLE, MIN_MAX, SYMID, the LOCAL_PROP items and REDUNDANCY.
        /// </summary>
        public enum PROP_TYPE : uint
        {
            DCD_PROP_NIL = 0x00,
            DCD_PROP_COUNT = 0x01,
            DCD_PROP_ENABLE = 0x02,
            DCD_PROP_ENABLE_ALL = 0x03,
            DCD_PROP_NAME = 0x04,
            DCD_PROP_MIN_MAX_ENABLE = 0x05,
            DCD_PROP_MIN_MAX = 0x06,
            DCD_PROP_DEFAULT_MIN_MAX = 0x07,
            DCD_PROP_SEND_SYMID_ENABLE = 0x08,
            DCD_PROP_SYMID = 0x09,
            DCD_PROP_LOCAL_PROP_COUNT = 0x0A,
            DCD_PROP_LOCAL_PROP_NAME = 0x0B,
            DCD_PROP_LOCAL_PROP_ENABLE = 0x0C,
            DCD_PROP_REDUNDANCY = 0x0D
        }

        /// <summary>
        /// One entry for the table calls aDecodeSetSymProps and aDecodeGetSymProps. The 260-char
        /// buffer is a fixed field inside the struct rather than a reference, so an array of
        /// entries forms one contiguous block that a single pointer can describe.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public unsafe struct SYM_PROP
        {
            /// DWORD->unsigned int
            public uint dwSymPropIndex;

            /// <summary>
            /// Fixed buffer of 260 chars, read or written only through unsafe code.
            /// </summary>
            public fixed char wcsString[MAX_PATH];

            /// DWORD->unsigned int
            public uint dwNumber;
        }
        #endregion
    
        /// <summary>
        /// Hidden window whose Hwnd the constructor registers as the result target. It turns the
        /// library's posted messages into calls on the owning CDecodeApi.
        /// </summary>
        internal class CScanMsgWnd : MessageWindow
        {
            /// <summary>
            /// Back-reference used to write err and to raise the events.
            /// </summary>
            CDecodeApi _scanclass;

            public CScanMsgWnd(CDecodeApi scannerClass)
            {
                _scanclass = scannerClass;
            }

            /// <summary>
            /// Acts on only the two decode message numbers. Every message, handled or not,
            /// continues to base.WndProc.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                switch (m.Msg)
                {
                    case CDecodeApi.WM_DECODE_DONE:
                        // err is written before the handler runs because the handler reads it as
                        // the last event argument. ToInt32 keeps the 32-bit LParam value.
                        _scanclass.err = m.LParam.ToInt32();
                        _scanclass.CallScanMsgEventHandle();
                        break;
                    case CDecodeApi.WM_IMAGE:
                        // Same order as the decode case: err first, then the image handler that
                        // forwards it.
                        _scanclass.err = m.LParam.ToInt32();
                        _scanclass.CallImageMsgEventHandle();
                        break;
                    default:
                        break;
                }
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Created in the constructor and disposed by Close.
        /// </summary>
        internal CScanMsgWnd scanMsgWnd;
        /// <summary>
        /// LParam of the latest decode or image message, converted to int.
        /// </summary>
        internal int err;
        /// <summary>
        /// Result of DecodeApiInit; false when the library did not open.
        /// </summary>
        public bool bDecodeApi;
        /// <summary>
        /// Last result copied out of native memory. It stays readable after the event returns and
        /// is overwritten by the next decode message.
        /// </summary>
        public DECODE_RESULT m_decodeResult;

        /// <summary>
        /// Runs on the window's thread for each WM_DECODE_DONE message.
        /// </summary>
        public void CallScanMsgEventHandle()
        {
            int sizeofDecodeResult = Marshal.SizeOf(typeof(DECODE_RESULT));
            // Unmanaged buffer exactly the size of DECODE_RESULT. It is released in finally even
            // if the copy or a subscriber throws.
            IntPtr p = Marshal.AllocHGlobal(sizeofDecodeResult);

            try
            {
                // Asks the library to copy the latest result into p, using the same struct size as
                // the allocation.
                aDecodeGetResult(p);

                string strData = "";

                // PtrToStructure copies the inline strings into managed strings, so nothing read
                // later refers to p once it is freed.
                m_decodeResult = ((DECODE_RESULT)Marshal.PtrToStructure(p, typeof(DECODE_RESULT)));
                // Takes the 3900-char extended value, replacing the empty string strData started
                // with.
                strData = m_decodeResult.wcsDecodeValueEx;

                //Trig the event
                if (OnScanned != null)
                    OnScanned(strData, DecodeResult.Success, m_decodeResult.dwSymType, err);
            }
            finally
            {
                // Freed only after subscribers return. They receive managed copies only, never the
                // pointer.
                Marshal.FreeHGlobal(p);
            }
        }

        /// <summary>
        /// Called for WM_IMAGE. Nothing is read back from the library; subscribers get only the
        /// status and err.
        /// </summary>
        public void CallImageMsgEventHandle()
        {
            //Trig the event
            if (OnImage != null)
                OnImage(DecodeResult.Success, err);
        }

        /// <summary>
        /// The top bit and its complement, which split a 32-bit value into a flag bit and the 31
        /// bits the group and item masks cover. No method in this class applies them.
        /// </summary>
        protected uint DECODEAPI_CONTROL_SET = 0x80000000;
        protected uint DECODEAPI_CONTROL_GET_MASK = 0x7FFFFFFF;

        /// <summary>
        /// Steps run in this order: create the message window so its Hwnd exists, open the library,
        /// query the module type, then point results at the window.
        /// </summary>
        public unsafe CDecodeApi()
		{
            try
            {
                // Guarded teardown of a previous session. Any exception it throws is caught and
                // dropped, so construction goes on.
                if(this.bDecodeApi)
                {
                    this.Close();
                    this.scanMsgWnd.Dispose();
                }
            }
            catch(Exception e)
            {
                string msg = e.Message;
            }

            // The window must exist before aDecodeSetResultTarget below, which needs its Hwnd.
            scanMsgWnd = new CScanMsgWnd(this);		    

            bDecodeApi = DecodeApiInit();
            if (bDecodeApi)
            {
                // Filled by the scalar getter through its address.
                uint dwModuleType;
                aDecodeGetModuleType(&dwModuleType);
                // A module type of 0 skips the routing calls, so results are not pointed at this
                // window.
                if (dwModuleType != 0)
                {
                    // These two calls point the library at the window and select
                    // DecodeResultTypeMessage delivery, which is the path that leads to WndProc
                    // and the events.
                    aDecodeSetResultTarget(scanMsgWnd.Hwnd);
                    aDecodeSetResultType((uint)DecodeResultType.DecodeResultTypeMessage);
                }
                return;
            }
            else
            {
                // When the library fails to open, DecodeApiDeinit is still called, and the message
                // window created above stays alive.
                DecodeApiDeinit();
            }
		}

		/// <summary>
		/// Does nothing. Native teardown happens only when Close is called.
		/// </summary>
		~CDecodeApi()
		{
        }

		/// <summary>
		/// Switches delivery away from the message mode set in the constructor first. After that
		/// the library is shut down and the window that received those messages is disposed.
		/// </summary>
		public void Close()
		{			
            aDecodeSetResultType((uint)DecodeResultType.DecodeResultTypeDisCallback);
		    DecodeApiDeinit();
		    scanMsgWnd.Dispose();
        }

		/// <summary>
		/// Computed locally with no native call: 16 * 1024 * 1024 + 2 * 1024 = 16,777,216 + 2,048 =
		/// 16,779,264. aDecodeGetAPIVersion is the method that asks the library.
		/// </summary>
		public uint aDecodeApiGetVersion()
		{
			return 1024*1024*16+1024*2;
		}

		/// <summary>
		/// Returns true for exactly the one-shot, auto and continuous TRIGGERMODE values, and false
		/// for any other number. aDecodeSetTriggerMode does not call it.
		/// </summary>
		public bool aDecodeIsValidTriggerMode(uint dwTriggerMode)
		{
			return (((uint)TRIGGERMODE.DCD_TRIGGER_MODE_ONESHOT==dwTriggerMode)||((uint)TRIGGERMODE.DCD_TRIGGER_MODE_AUTO==dwTriggerMode)||((uint)TRIGGERMODE.DCD_TRIGGER_MODE_CONTINUOUS==dwTriggerMode));
		}

		/// <summary>
		/// Scalar read: null buffer, size 0, number 0, with the answer written to *pdwModuleType.
		/// Every scalar getter below uses this same shape with its own index.
		/// </summary>
		public unsafe uint aDecodeGetModuleType(uint* pdwModuleType)
		{
			return DecodeApiGet(DECODEAPI_INFO_MODULE_TYPE, (IntPtr)0, 0, 0, pdwModuleType);
		}

		/// <summary>
		/// String read: the caller's buffer goes in pBuffer with size MAX_PATH, so it has to hold
		/// at least 260 chars. *pdwSize receives the count the library reports.
		/// </summary>
		public  unsafe uint aDecodeGetModuleName(char* wcsModuleName, uint* pdwSize)
		{
            return DecodeApiGet(DECODEAPI_INFO_MODULE_NAME, (IntPtr)wcsModuleName, MAX_PATH, 0, pdwSize);
		}
         
        /// <summary>
        /// Same string-read shape, with the module-version index.
        /// </summary>
        public unsafe uint aDecodeGetModuleVersion(char* wcsModuleVersion, uint* pdwSize)
		{
            return DecodeApiGet(DECODEAPI_INFO_MODULE_VERSION, (IntPtr)wcsModuleVersion, MAX_PATH, 0, pdwSize);
		}

		/// <summary>
		/// Same shape, with the API-version index. Unlike aDecodeGetApiVersion, this asks the
		/// library.
		/// </summary>
		public unsafe uint aDecodeGetAPIVersion(char* wcsAPIVersion, uint* pdwSize)
        {
            return DecodeApiGet(DECODEAPI_INFO_API_VERSION, (IntPtr)wcsAPIVersion, MAX_PATH, 0, pdwSize);
		}

		/// <summary>
		/// Same shape, with the driver-version index.
		/// </summary>
		public unsafe uint aDecodeGetDriverVersion(char* wcsDriverVersion, uint* pdwSize)
		{
            return DecodeApiGet(DECODEAPI_INFO_DRIVER_VERSION, (IntPtr)wcsDriverVersion, MAX_PATH, 0, pdwSize);
		}

		/// <summary>
		/// Scalar read of the 2D-support value into *pIsSupported2D.
		/// </summary>
		public unsafe uint aDecodeGetSupport2D(uint* pIsSupported2D)
		{
			return DecodeApiGet(DECODEAPI_INFO_SUPPORT_2D, (IntPtr)0, 0, 0, pIsSupported2D);
		}

		/// <summary>
		/// An action with no data: only the index is sent.
		/// </summary>
		public unsafe uint aDecodeOemInit()
		{
			return DecodeApiSet(DECODEAPI_CONFIG_OEM_INIT, (IntPtr)0, 0, 0);
		}

		/// <summary>
		/// Also sends only its index, with no buffer or value.
		/// </summary>
		public unsafe uint aDecodeSetDefaultAll()
		{
			return DecodeApiSet(DECODEAPI_CONFIG_DEFAULT_ALL, (IntPtr)0, 0, 0);
		}

		/// <summary>
		/// Scalar write: the value travels in dwNumber with a null buffer and size 0. Every scalar
		/// setter below uses this shape.
		/// </summary>
		public unsafe uint aDecodeSetDecodeEnable(uint bEnable)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_DECODE_ENABLE, (IntPtr)0,0,bEnable);
		}

		public unsafe uint aDecodeGetDecodeEnable(uint* pEnable)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_DECODE_ENABLE, (IntPtr)0, 0, 0,pEnable);
		}

		/// <summary>
		/// The handle is narrowed through int to uint so it fits in dwNumber. The constructor
		/// passes scanMsgWnd.Hwnd here.
		/// </summary>
		public unsafe uint aDecodeSetResultTarget(IntPtr hResultTarget)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_RESULT_TARGET, (IntPtr)0, 0, (uint)(int)hResultTarget);
		}

		/// <summary>
		/// The caller's IntPtr slot is reinterpreted as the uint* output, so the library writes the
		/// target into it as a 32-bit number.
		/// </summary>
		public unsafe uint aDecodeGetResultTarget(IntPtr* phResultTarget)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_RESULT_TARGET, (IntPtr)0, 0, 0, (uint*)phResultTarget);
		}

		/// <summary>
		/// The constructor passes DecodeResultTypeMessage here, and Close passes
		/// DecodeResultTypeDisCallback.
		/// </summary>
		public unsafe uint aDecodeSetResultType(uint dwResultType)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_RESULT_TYPE, (IntPtr)0, 0, dwResultType);
		}

		public unsafe uint aDecodeGetResultType(uint* pdwResultType)
		{					
			return DecodeApiGet(DECODEAPI_CONFIG_RESULT_TYPE, (IntPtr)0, 0, 0, pdwResultType);
		}		

		public unsafe uint aDecodeSetResultSymIdEnable(uint enable)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_RESULT_SYM_ID_ENABLE, (IntPtr)0, 0, enable);
		}

		public unsafe uint aDecodeGetResultSymIdEnable(uint* pEnabled)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_RESULT_SYM_ID_ENABLE, (IntPtr)0, 0, 0, pEnabled);
		}

		/// <summary>
		/// pDecodeResult must point to at least Marshal.SizeOf(DECODE_RESULT) bytes. That size is
		/// sent as dwSize, and no count output is requested.
		/// </summary>
		public unsafe uint aDecodeGetResult(IntPtr pDecodeResult)
		{
            return DecodeApiGet(DECODEAPI_CONFIG_RESULT, pDecodeResult, (uint)Marshal.SizeOf(typeof(DECODE_RESULT)), 0, null);        
		}

		public unsafe uint aDecodeSetPrefixEnable(uint enable)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_PREFIX_ENABLE, (IntPtr)0, 0, enable);
        }

		public unsafe uint aDecodeGetPrefixEnable(uint* pEnable)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_PREFIX_ENABLE, (IntPtr)0, 0, 0, pEnable);
		}

		/// <summary>
		/// The caller's chars are sent with size MAX_PATH. The postfix and beep file setters below
		/// use the same shape.
		/// </summary>
		public unsafe uint aDecodeSetPrefix(char* wcsPrefix)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_PREFIX, (IntPtr)wcsPrefix, MAX_PATH, 0);
		}

		/// <summary>
		/// Reads the prefix into a buffer of at least 260 chars, with its length reported in
		/// *pdwSize.
		/// </summary>
		public unsafe uint aDecodeGetPrefix(char* wcsPrefix, uint* pdwSize)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_PREFIX, (IntPtr)wcsPrefix, MAX_PATH, 0, pdwSize);
		}

		public unsafe uint aDecodeSetPostfixEnable(uint enable)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_POSTFIX_ENABLE, (IntPtr)0, 0, enable);
		}

		public unsafe uint aDecodeGetPostfixEnable(uint* pEnable)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_POSTFIX_ENABLE, (IntPtr)0, 0, 0, pEnable);
		}

		/// <summary>
		/// Same as aDecodeSetPrefix, with the postfix index.
		/// </summary>
		public unsafe uint aDecodeSetPostfix(char* wcsPostfix)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_POSTFIX, (IntPtr)wcsPostfix, MAX_PATH, 0);
		}

		public unsafe uint aDecodeGetPostfix(char* wcsPostfix, uint* pdwSize)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_POSTFIX, (IntPtr)wcsPostfix, MAX_PATH, 0, pdwSize);
		}

		/// <summary>
		/// The terminator travels as a scalar in dwNumber, not as a string.
		/// </summary>
		public unsafe uint aDecodeSetTerminator(uint dwTerminator)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_TERMINATOR, (IntPtr)0, 0, dwTerminator);
		}

		public unsafe uint aDecodeGetTerminator(uint* pdwTerminator)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_TERMINATOR, (IntPtr)0, 0, 0, pdwTerminator);
		}

		/// <summary>
		/// The value is not screened here; aDecodeIsValidTriggerMode is the separate check for the
		/// three accepted modes.
		/// </summary>
		public unsafe uint aDecodeSetTriggerMode(uint dwTriggerMode)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_TRIGGER_MODE, (IntPtr)0, 0, dwTriggerMode);
		}

		public unsafe uint aDecodeGetTriggerMode(uint* pdwTriggerMode)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_TRIGGER_MODE, (IntPtr)0, 0, 0, pdwTriggerMode);
		}

		/// <summary>
		/// Scalar write of the trigger interval.
		/// </summary>
		public unsafe uint aDecodeSetTriggerInterval(uint dwTriggerInterval)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_TRIGGER_INTERVAL, (IntPtr)0, 0, dwTriggerInterval);
		}

		public unsafe uint aDecodeGetTriggerInterval(uint* pdwTriggerInterval)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_TRIGGER_INTERVAL, (IntPtr)0, 0, 0, pdwTriggerInterval);
		}

		/// <summary>
		/// Scalar write of the trigger-on value, using the same shape as the other setters.
		/// </summary>
		public unsafe uint aDecodeSetTriggerOn(uint dwTriggerOn)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_TRIGGER_ON, (IntPtr)0, 0, dwTriggerOn);
		}

        public unsafe uint aDecodeSetTriggerEnable(uint enable)
        {
            return DecodeApiSet(DECODEAPI_CONFIG_TRIGGER_ENABLE, (IntPtr)0, 0, enable);
        }

        public unsafe uint aDecodeGetTriggerEnable(uint* pEnable)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_TRIGGER_ENABLE, (IntPtr)0, 0, 0, pEnable);
        }

		/// <summary>
		/// Scalar write of the trigger timeout.
		/// </summary>
		public unsafe uint aDecodeSetTriggerTimeout(uint dwTriggerTimeout)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_TRIGGER_TIMEOUT, (IntPtr)0, 0, dwTriggerTimeout);
		}

		public unsafe uint aDecodeGetTriggerTimeout(uint* pdwTriggerTimeout)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_TRIGGER_TIMEOUT, (IntPtr)0, 0, 0, pdwTriggerTimeout);
		}

		public unsafe uint aDecodeSetLedEnable(uint enable)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_LED_ENABLE, (IntPtr)0, 0, enable);
		}

		public unsafe uint aDecodeGetLedEnable(uint* pEnable)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_LED_ENABLE, (IntPtr)0, 0, 0, pEnable);
		}

		public unsafe uint aDecodeSetBeepEnable(uint enable)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_BEEP_ENABLE, (IntPtr)0, 0, enable);
		}

		public unsafe uint aDecodeGetBeepEnable(uint* pEnable)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_BEEP_ENABLE, (IntPtr)0, 0, 0, pEnable);
		}

		/// <summary>
		/// Caller's chars sent with size MAX_PATH, in the same shape as aDecodeSetPrefix.
		/// </summary>
		public unsafe uint aDecodeSetBeepSuccessFile(char* wcsBeepSuccessFile)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_BEEP_SUCCESS_FILE, (IntPtr)wcsBeepSuccessFile, MAX_PATH, 0);
		}

		public unsafe uint aDecodeGetBeepSuccessFile(char* wcsBeepSuccessFile, uint* pdwSize)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_BEEP_SUCCESS_FILE, (IntPtr)wcsBeepSuccessFile, MAX_PATH, 0, pdwSize);
		}

		public unsafe uint aDecodeSetBeepFailFile(char* wcsBeepFailFile)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_BEEP_FAIL_FILE, (IntPtr)wcsBeepFailFile, MAX_PATH, 0);
		}

		public unsafe uint aDecodeGetBeepFailFile(char* wcsBeepFailFile, uint* pdwSize)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_BEEP_FAIL_FILE, (IntPtr)wcsBeepFailFile, MAX_PATH, 0, pdwSize);
		}

		public unsafe uint aDecodeSetVibratorEnable(uint enable)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_VIBRATOR_ENABLE, (IntPtr)0, 0, enable);
		}

		public unsafe uint aDecodeGetVibratorEnable(uint* pEnable)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_VIBRATOR_ENABLE, (IntPtr)0, 0, 0, pEnable);
		}

		/// <summary>
		/// Scalar write; the vibrator fail interval below uses the same shape.
		/// </summary>
		public unsafe uint aDecodeSetVibratorSuccessInterval(uint dwVibratorSuccessInterval)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_VIBRATOR_SUCCESS_INTERVAL, (IntPtr)0, 0, dwVibratorSuccessInterval);
		}

		public unsafe uint aDecodeGetVibratorSuccessInterval(uint* pdwVibratorSuccessInterval)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_VIBRATOR_SUCCESS_INTERVAL, (IntPtr)0, 0, 0, pdwVibratorSuccessInterval);
		}

		public unsafe uint aDecodeSetVibratorFailInterval(uint dwVibratorFailInterval)
		{
			return DecodeApiSet(DECODEAPI_CONFIG_VIBRATOR_FAIL_INTERVAL, (IntPtr)0, 0, dwVibratorFailInterval);
		}

		public unsafe uint aDecodeGetVibratorFailInterval(uint* pdwVibratorFailInterval)
		{
			return DecodeApiGet(DECODEAPI_CONFIG_VIBRATOR_FAIL_INTERVAL, (IntPtr)0, 0, 0, pdwVibratorFailInterval);
		}

		/// <summary>
		/// Sets one symbology's enable property. enable travels in n, p is null, and symIndex is a
		/// BAR_TYPE value.
		/// </summary>
		public unsafe uint aDecodeSymSetEnable(uint symIndex, uint enable)
		{
			return aDecodeSetSymProp(symIndex, (uint)PROP_TYPE.DCD_PROP_ENABLE, (IntPtr)0, enable);
		}

		/// <summary>
		/// Reads one symbology's enable state into *pEnable; n is 0.
		/// </summary>
		public unsafe uint aDecodeSymGetEnable(uint symIndex, uint* pEnable)
		{
			return aDecodeGetSymProp(symIndex, (uint)PROP_TYPE.DCD_PROP_ENABLE, (IntPtr)0, 0, pEnable);
		}

		/// <summary>
		/// Picks the table for the current module type and sets each entry, in order, up to its
		/// ending 0. It returns 1 when every call succeeds. At the first 0 returned by
		/// aDecodeSymSetEnable it stops and returns 0, leaving earlier entries changed and later
		/// ones as they were. Example: if the third entry fails, entries one and two are switched,
		/// the rest are untouched, and the result is 0.
		/// </summary>
		public unsafe uint aDecodeSymSetEnableAll(uint enable)
		{
			uint rVal;
            uint dwModuleType;

			int i;

			// Starts as success, and drops to 0 only when a call returns 0.
			rVal = 1;
			// Same module-type query the constructor makes. Its value alone decides which table is
			// walked.
			aDecodeGetModuleType(&dwModuleType);
			if((uint)MODULE_TYPE.DCD_MODULE_TYPE_SE4500 == dwModuleType)
			{
				for (i = 0; Se4500Sym[i] != 0; ++i)
				{
					if (0 == aDecodeSymSetEnable(Se4500Sym[i], enable))
					{
						rVal = 0;
						break;
					}
				}
			}
			else if ((uint)MODULE_TYPE.DCD_MODULE_TYPE_SE955 == dwModuleType)
			{
				for (i = 0; Se955Sym[i] != 0; ++i)
				{
					if(0 == aDecodeSymSetEnable(Se955Sym[i], enable))
					{
						rVal = 0;
						break;
					}
				}
			}
			else if ((uint)MODULE_TYPE.DCD_MODULE_TYPE_SE655 == dwModuleType)
			{
				for (i = 0; Se655Sym[i] != 0; ++i)
				{
					if (0 == aDecodeSymSetEnable(Se655Sym[i], enable))
					{
						rVal = 0;
						break;
					}
				}
			}
			else if ((uint)MODULE_TYPE.DCD_MODULE_TYPE_N4313 == dwModuleType)
			{
				for (i = 0; N4313Sym[i] != 0; ++i)
				{
					if (0 == aDecodeSymSetEnable(N4313Sym[i], enable))
					{
						rVal = 0;
						break;
					}
				}
			}
			else if ((uint)MODULE_TYPE.DCD_MODULE_TYPE_IS4813 == dwModuleType)
			{
				for (i = 0; IS4813Sym[i] != 0; ++i)
				{
					if (0 == aDecodeSymSetEnable(IS4813Sym[i], enable))
					{
						rVal = 0;
						break;
					}
				}
			}
			else			
			{
				// Any other module type, including one this code has no name for, walks It5x00Sym.
				for (i = 0; It5x00Sym[i] != 0; ++i)
				{
					if (0 == aDecodeSymSetEnable(It5x00Sym[i], enable))
					{
						rVal = 0;
						break;
					}
				}
			}
			return rVal;
		}

		/// <summary>
		/// The name buffer goes in p with n = 0 and no count output, so the caller sizes the
		/// buffer.
		/// </summary>
		public unsafe uint aDecodeSymGetName(uint symIndex, char* pName)
		{
			return aDecodeGetSymProp(symIndex, (uint)PROP_TYPE.DCD_PROP_NAME, (IntPtr)pName, 0, null);
		}
        
		/// <summary>
		/// Reads the MIN_MAX_ENABLE property into *pEnable.
		/// </summary>
		public unsafe uint aDecodeSymGetMinMaxEnable(uint symIndex, uint* pEnable)
		{
            return aDecodeGetSymProp(symIndex, (uint)PROP_TYPE.DCD_PROP_MIN_MAX_ENABLE, (IntPtr)0, 0, pEnable);
		}

		/// <summary>
		/// Packs both limits into one uint, with min in the upper 16 bits and max masked into the
		/// lower 16. Example: min 4, max 20 gives (4 &lt;&lt; 16) + 20 = 0x00040014. min is not
		/// masked, so only values 0 to 65535 land cleanly in the upper half.
		/// </summary>
		public unsafe uint aDecodeSymSetMinMax(uint symIndex, int min, int max)
		{
			uint value = (uint)((min << 16) + (max & 0xFFFF));
		    return aDecodeSetSymProp(symIndex, (uint)PROP_TYPE.DCD_PROP_MIN_MAX, (IntPtr)0, value);
		}

		/// <summary>
		/// Writes the symbology identifier as a scalar in n.
		/// </summary>
		public unsafe uint aDecodeSymSetSymId(uint symIndex, uint symId)
		{
			return aDecodeSetSymProp(symIndex, (uint)PROP_TYPE.DCD_PROP_SYMID, (IntPtr)0, symId);
        }

		public unsafe uint aDecodeSymGetSymId(uint symIndex, uint* pSymId)
		{
            return aDecodeGetSymProp(symIndex, (uint)PROP_TYPE.DCD_PROP_SYMID, (IntPtr)0, 0, pSymId);
        }

		/// <summary>
		/// Reads how many local properties the symbology has, for use as the upper bound of
		/// localPropIndex.
		/// </summary>
		public unsafe uint aDecodeSymGetLocalPropCount(uint symIndex, uint* pCount)
		{
            return aDecodeGetSymProp(symIndex, (uint)PROP_TYPE.DCD_PROP_LOCAL_PROP_COUNT, (IntPtr)0, 0, pCount);
		}

		/// <summary>
		/// The local property's index travels in n and the name buffer in p. No count output is
		/// requested.
		/// </summary>
		public unsafe uint aDecodeSymGetLocalPropName(uint symIndex, uint localPropIndex, char* wszPropName)
		{
            return aDecodeGetSymProp(symIndex, (uint)PROP_TYPE.DCD_PROP_LOCAL_PROP_NAME, (IntPtr)wszPropName, localPropIndex, null);
		}

		/// <summary>
		/// Encodes the enable state in the top bit. Enabling sends the index as is; disabling sets
		/// 0x80000000. Example: index 3 sends 3 to enable and 0x80000003 to disable, so an index
		/// must not use the top bit itself.
		/// </summary>
		public unsafe uint aDecodeSymSetLocalPropEnable(uint symIndex, uint localPropIndex, uint enable)
		{
			uint v;
			if(0 != enable)
				v = localPropIndex;
			else
				v = 0x80000000|localPropIndex;
		    return aDecodeSetSymProp(symIndex, (uint)PROP_TYPE.DCD_PROP_LOCAL_PROP_ENABLE, (IntPtr)0, v);
        }

		/// <summary>
		/// The index travels in n, and the state comes back in *pEnable.
		/// </summary>
		public unsafe uint aDecodeSymGetLocalPropEnable(uint symIndex, uint localPropIndex, uint* pEnable)
		{
            return aDecodeGetSymProp(symIndex, (uint)PROP_TYPE.DCD_PROP_LOCAL_PROP_ENABLE, (IntPtr)0, localPropIndex, pEnable);
        }

		/// <summary>
		/// Pass-through to the native aDecodeImageCreateDib with the same arguments.
		/// </summary>
		public unsafe IntPtr aDecodeImageCreateDibBMPFORMAT(BMP_FORMAT* pBmpFromat, int w, int h)
        {
            return aDecodeImageCreateDib(pBmpFromat, w, h);
		}

		/// <summary>
		/// Pass-through to the native aDecodeImageDestroyDib, with all five arguments forwarded
		/// unchanged.
		/// </summary>
		public unsafe uint aDecodeImageDestroyDibBMPFORMAT(uint dwApiIndex, IntPtr p1, IntPtr p2, uint n, uint* pn)
        {
            return aDecodeImageDestroyDib(dwApiIndex,p1,p2,n,pn);
		}

        /// <summary>
        /// Scalar write of the 24 MHz clock-mode flag.
        /// </summary>
        public unsafe uint aDecodeSetClockMode24Mhz(uint enable)
        {
            return DecodeApiSet(DECODEAPI_CONFIG_CLOCK_MODE_24MHZ, (IntPtr)0, 0, enable);
        }

        public unsafe uint aDecodeGetClockMode24Mhz(uint* pEnable)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_CLOCK_MODE_24MHZ, (IntPtr)0, 0, 0, pEnable);
        }

        /// <summary>
        /// psExposure must point to unmanaged memory laid out as EXPOSURE_SETTINGS, for example
        /// from Marshal.AllocHGlobal plus Marshal.StructureToPtr. The size sent is 16 bytes.
        /// </summary>
        public uint aDecodeSetExposureSettings(IntPtr psExposure)
        {
            return DecodeApiSet(DECODEAPI_CONFIG_EXPOSURE_SETTINGS, psExposure, (uint)Marshal.SizeOf(typeof(EXPOSURE_SETTINGS)), 0);
        }

        /// <summary>
        /// Fills caller memory of at least 16 bytes; Marshal.PtrToStructure turns it back into
        /// EXPOSURE_SETTINGS.
        /// </summary>
        public unsafe uint aDecodeGetExposureSettings(IntPtr psExposure)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_EXPOSURE_SETTINGS, psExposure, (uint)Marshal.SizeOf(typeof(EXPOSURE_SETTINGS)), 0, null);
        }

        /// <summary>
        /// pRect must point to unmanaged memory holding a RECT; the size sent is 16 bytes.
        /// </summary>
        public uint aDecodeSetCenterWindowRect(IntPtr pRect)
        {
            return DecodeApiSet(DECODEAPI_CONFIG_CENTERWINDOWRECT, pRect, (uint)Marshal.SizeOf(typeof(RECT)), 0);
        }

        public unsafe uint aDecodeGetCenterWindowRect(IntPtr pRect)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_CENTERWINDOWRECT, pRect, (uint)Marshal.SizeOf(typeof(RECT)), 0, null);
        }

        /// <summary>
        /// pOCRTemplates must point to unmanaged memory holding an OCR_PROP; the size sent is 2080
        /// bytes.
        /// </summary>
        public uint aDecodeSetOCRTemplates(IntPtr pOCRTemplates)
        {
            return DecodeApiSet(DECODEAPI_CONFIG_OCR_SETTINGS, pOCRTemplates, (uint)Marshal.SizeOf(typeof(OCR_PROP)), 0);
        }

        /// <summary>
        /// Fills caller memory of at least 2080 bytes, laid out as OCR_PROP.
        /// </summary>
        public unsafe uint aDecodeGetOCRTemplates(IntPtr pOCRTemplates)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_OCR_SETTINGS, pOCRTemplates, (uint)Marshal.SizeOf(typeof(OCR_PROP)), 0, null);
        }

        /// <summary>
        /// The stream start and stop calls below share this shape: only the index, with no buffer
        /// or value.
        /// </summary>
        public unsafe uint aDecodeImageStreamInit()
        {
            return DecodeApiSet(DECODEAPI_IMAGE_STREAM_INIT, (IntPtr)0, 0, 0);
        }

        public unsafe uint aDecodeImageStreamStart()
        {
            return DecodeApiSet(DECODEAPI_IMAGE_STREAM_START, (IntPtr)0, 0, 0);
        }

        /// <summary>
        /// The image buffer is sent with size 0, so no length reaches the library. *pdwImageSize
        /// receives the size it reports.
        /// </summary>
        public unsafe uint aDecodeImageStreamRead(byte* pImageData, uint* pdwImageSize)
        {
            return DecodeApiGet(DECODEAPI_IMAGE_STREAM_READ, (IntPtr)pImageData, 0, 0, pdwImageSize);
        }

        public unsafe uint aDecodeImageStreamStop()
        {
            return DecodeApiSet(DECODEAPI_IMAGE_STREAM_STOP, (IntPtr)0, 0, 0);
        }

        /// <summary>
        /// Same shape as the stream read, with the capture index: buffer with size 0, and the size
        /// back through *pdwImageSize.
        /// </summary>
        public unsafe uint aDecodeImageCapture(byte* pImageBuffer, uint* pdwImageSize)
        {
            return DecodeApiGet(DECODEAPI_IMAGE_CAPTURE, (IntPtr)pImageBuffer, 0, 0, pdwImageSize);
        }

        /// <summary>
        /// Scalar write of the scan-image mode in dwNumber.
        /// </summary>
        public unsafe uint aDecodeSetScanImageMode(uint dwImageOn)
        {
            return DecodeApiSet(DECODEAPI_IMAGE_SCANIMAGEMODE, (IntPtr)0, 0, dwImageOn);
        }

        /// <summary>
        /// Scalar read of the scan-image mode into *pdwImageOn.
        /// </summary>
        public unsafe uint aDecodeGetScanImageMode(uint* pdwImageOn)
        {
            return DecodeApiGet(DECODEAPI_IMAGE_SCANIMAGEMODE, (IntPtr)0, 0, 0, pdwImageOn);
        }

        #region new 2013-8-20
        /// <summary>
        /// Scalar write of the center-window flag. The window's bounds are set separately through
        /// aDecodeSetCenterWindowRect.
        /// </summary>
        public unsafe uint aDecodeSetCenterWindowEnable(uint enable)
        {
            return DecodeApiSet(DECODEAPI_CONFIG_CENTER_WINDOW_ENABLE, (IntPtr)0, 0, enable);
        }

        public unsafe uint aDecodeGetCenterWindowEnable(uint* pEnable)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_CENTER_WINDOW_ENABLE, (IntPtr)0, 0, 0, pEnable);
        }

        /// <summary>
        /// Scalar write of the decode mode.
        /// </summary>
        public unsafe uint aDecodeSetDecodeMode(uint dwDecodeMode)
        {
            return DecodeApiSet(DECODEAPI_CONFIG_DECODE_MODE, (IntPtr)0, 0, dwDecodeMode);
        }

        public unsafe uint aDecodeGetDecodeMode(uint* pdwDecodeMode)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_DECODE_MODE, (IntPtr)0, 0, 0, pdwDecodeMode);
        }

        /// <summary>
        /// The delay travels as a scalar; the parameter name gives milliseconds.
        /// </summary>
        public unsafe uint aDecodeSetDecodeDelay(uint dwDelayMillisecond)
        {
            return DecodeApiSet(DECODEAPI_CONFIG_DECODE_DELAY, (IntPtr)0, 0, dwDelayMillisecond);
        }

        public unsafe uint aDecodeGetDecodeDelay(uint* pdwDelayMillisecond)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_DECODE_DELAY, (IntPtr)0, 0, 0, pdwDelayMillisecond);
        }

        /// <summary>
        /// Scalar write of the light mode under the config group, despite the Image in the method
        /// name.
        /// </summary>
        public unsafe uint aDecodeImageSetLightMode(uint dwLightMode)
        {
            return DecodeApiSet(DECODEAPI_CONFIG_LIGHT_MODE, (IntPtr)0, 0, dwLightMode);
        }

        public unsafe uint aDecodeImageGetLightMode(uint* pdwLightMode)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_LIGHT_MODE, (IntPtr)0, 0, 0, pdwLightMode);
        }

        /// <summary>
        /// Scalar write of the aim-on value.
        /// </summary>
        public unsafe uint aDecodeSetAimOn(uint dwAimOn)
        {
            return DecodeApiSet(DECODEAPI_CONFIG_AIM_ON, (IntPtr)0, 0, dwAimOn);
        }

        public unsafe uint aDecodeGetAimOn(uint* pdwAimOn)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_AIM_ON, (IntPtr)0, 0, 0, pdwAimOn);
        }

        /// <summary>
        /// Scalar write of the illumination-on value.
        /// </summary>
        public unsafe uint aDecodeSetIllumOn(uint dwIllumOn)
        {
            return DecodeApiSet(DECODEAPI_CONFIG_ILLUM_ON, (IntPtr)0, 0, dwIllumOn);
        }

        public unsafe uint aDecodeGetIllumOn(uint* pdwIllumOn)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_ILLUM_ON, (IntPtr)0, 0, 0, pdwIllumOn);
        }

        /// <summary>
        /// Read-only: there is no setter for this index in this class. pEnginConfig must point to
        /// at least 68 bytes, laid out as ENGINE_CONFIG.
        /// </summary>
        public unsafe uint aDecodeGetEngineConfig(IntPtr pEnginConfig)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_ENGINE_CONFIG, pEnginConfig, (uint)Marshal.SizeOf(typeof(ENGINE_CONFIG)), 0, null);
        }

        /// <summary>
        /// Scalar write of the inverse 1D mode.
        /// </summary>
        public unsafe uint aDecodeSetInverse1DMode(uint dwInverseMode)
        {
            return DecodeApiSet(DECODEAPI_CONFIG_INVERSE1DMODE, (IntPtr)0, 0, dwInverseMode);
        }

        public unsafe uint aDecodeGetInverse1DMode(uint* pdwInverseMode)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_INVERSE1DMODE, (IntPtr)0, 0, 0, pdwInverseMode);
        }

        /// <summary>
        /// Scalar write of the linear security level under the config group, separate from the
        /// per-symbology properties.
        /// </summary>
        public unsafe uint aDecodeSetLinearSecurityLevel(uint dwLinearSecurityLevel)
        {
            return DecodeApiSet(DECODEAPI_CONFIG_LINEAR_SECURITY_LEVEL, (IntPtr)0, 0, dwLinearSecurityLevel);
        }

        public unsafe uint aDecodeGetLinearSecurityLevel(uint* pdwLinearSecurityLevel)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_LINEAR_SECURITY_LEVEL, (IntPtr)0, 0, 0, pdwLinearSecurityLevel);
        }

        /// <summary>
        /// Scalar write of the bidirectional mode.
        /// </summary>
        public unsafe uint aDecodeSetBidirectionalMode(uint dwBidirectionalMode)
        {
            return DecodeApiSet(DECODEAPI_CONFIG_BIDIRECTIONAL_MODE, (IntPtr)0, 0, dwBidirectionalMode);
        }

        public unsafe uint aDecodeGetBidirectionalMode(uint* pdwBidirectionalMode)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_BIDIRECTIONAL_MODE, (IntPtr)0, 0, 0, pdwBidirectionalMode);
        }

        /// <summary>
        /// Scalar write of the power-save mode; the timeout below uses the same shape.
        /// </summary>
        public unsafe uint aDecodeSetPowerSaveMode(uint dwPowerSaveMode)
        {
            return DecodeApiSet(DECODEAPI_CONFIG_POWERSAVEMODE, (IntPtr)0, 0, dwPowerSaveMode);
        }

        public unsafe uint aDecodeGetPowerSaveMode(uint* pdwPowerSaveMode)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_POWERSAVEMODE, (IntPtr)0, 0, 0, pdwPowerSaveMode);
        }

        public unsafe uint aDecodeSetPowerSaveTimeOut(uint dwPowerSaveTimeOut)
        {
            return DecodeApiSet(DECODEAPI_CONFIG_POWERSAVETIMEOUT, (IntPtr)0, 0, dwPowerSaveTimeOut);
        }

        public unsafe uint aDecodeGetPowerSaveTimeOut(uint* pdwPowerSaveTimeOut)
        {
            return DecodeApiGet(DECODEAPI_CONFIG_POWERSAVETIMEOUT, (IntPtr)0, 0, 0, pdwPowerSaveTimeOut);
        }

        /// <summary>
        /// Per-symbology redundancy, sent as a scalar in n with the REDUNDANCY property.
        /// </summary>
        public unsafe uint aDecodeSymSetRedundancy(uint symIndex, uint redundancy)
        {
            return aDecodeSetSymProp(symIndex, (uint)PROP_TYPE.DCD_PROP_REDUNDANCY, (IntPtr)0, redundancy);
        }

        /// <summary>
        /// Reads the same REDUNDANCY property into *pRedundancy, with n set to 0.
        /// </summary>
        public unsafe uint aDecodeSymSGetRedundancy(uint symIndex, uint* pRedundancy)
        {
            return aDecodeGetSymProp(symIndex, (uint)PROP_TYPE.DCD_PROP_REDUNDANCY, (IntPtr)0, 0, pRedundancy);
        }
        #endregion
    }
}
#pragma warning restore 1591
