/*
 * Wraps the native Scanner.dll behind a Scanner object and ties a hardware key to scanning through
 * a hidden Windows CE message window. Scanner forwards each public call straight to its native
 * counterpart and returns the native result unchanged. It keeps three pieces of shared state:
 * m_bSyncMode, m_bContinueMode and the version text. ScanMessageWindow, created in the Scanner
 * constructor, receives WM_HOTKEY for keys registered with RegHotKey and starts or cancels reads.
 * On WM_SCAN_DATA it calls back into Scanner, which copies the decoded text and raises
 * ScannerDataEvent.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using Microsoft.WindowsCE.Forms;

namespace ScannerNet
{
    /// <summary>
    /// Values run from OPTICON = 0 upward in declaration order. SCAN_GetEngineType returns its
    /// native integer straight as this enum, so the order here must match the native numbering, and
    /// an unmatched number still arrives as an unnamed enum value.
    /// </summary>
    public enum SCAN_ENGINE_TYPE
    {
        OPTICON = 0,
        SYMBOL,
        INTERMEC,
        SYMBOL_HW,
        CINO,
        UNKNOWN,
        NOTYET
    }

    /// <summary>
    /// SCAN_GetDeviceType also returns this enum directly, so member order likewise fixes each
    /// device's number, from DEVICE_M3SKY = 0 through DEVICE_M3ORANGEPLUS = 9.
    /// </summary>
    public enum SCAN_DEVICE_TYPE
    {
        DEVICE_M3SKY = 0,
        DEVICE_M3SKYSAM,
        DEVICE_MM3,
        DEVICE_M3ORANGE,
        DEVICE_M3SMART_CE,
        DEVICE_M3SMART_WM,
        DEVICE_M3GREEN,
        DEVICE_M3T,
        DEVICE_M3POS,
        DEVICE_M3ORANGEPLUS
    }

    public enum SCAN_SOUND
    {
        SOUND_DEFAULT = 0,
        SOUND_BEEP,
        SOUND_NONE
    }

    /// <summary>
    /// Handlers receive the Scanner as sender and a ScannerDataArgs holding the decoded text and
    /// its type. OnScanDataMsg invokes them synchronously from within the message window's WndProc.
    /// </summary>
    public delegate void ScannerDataDelegate(object sender, ScannerDataArgs e);
    /// <summary>
    /// Owns one ScanMessageWindow for its lifetime. The private static externs below are one-to-one
    /// bindings to Scanner.dll, and each returns the native success flag, which the public wrappers
    /// pass back without checking.
    /// </summary>
    public class Scanner
    {
        // Imported DLL function
        [DllImport("Scanner.dll")]
        private static extern bool SCAN_Open();

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_Close();

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_Read();

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_ReadCancel();

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetSymbologyDefault();

		[DllImport("Scanner.dll")]
        private static extern bool SCAN_SetSymbologyAll();

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetScanData(StringBuilder pszBarType, StringBuilder pszBarData);

        [DllImport("Scanner.dll")]
        private static extern SCAN_ENGINE_TYPE SCAN_GetEngineType();

        [DllImport("Scanner.dll")]
        private static extern SCAN_DEVICE_TYPE SCAN_GetDeviceType();

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetVersionInfo(StringBuilder pszVersion);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetOption(ref DECODER_PARAMS pOption);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetOption(out DECODER_PARAMS pOption);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetSymbology(ref DECODER pSymbology);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetSymbology(out DECODER pSymbology);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetUPCA(ref UPCA_PARAMS pUpca);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetUPCA(out UPCA_PARAMS pUpca);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetUPCE(ref UPCE_PARAMS pUpce);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetUPCE(out UPCE_PARAMS pUpce);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetEAN13(ref EAN13_PARAMS pEan13);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetEAN13(out EAN13_PARAMS pEan13);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetEAN8(ref EAN8_PARAMS pEan8);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetEAN8(out EAN8_PARAMS pEan8);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetCODE39(ref CODE39_PARAMS pCode39);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetCODE39(out CODE39_PARAMS pCode39);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetCODE128(ref CODE128_PARAMS pCode128);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetCODE128(out CODE128_PARAMS pCode128);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetCODE93(ref CODE93_PARAMS pCode93);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetCODE93(out CODE93_PARAMS pCode93);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetCODE11(ref CODE11_PARAMS pCode11);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetCODE11(out CODE11_PARAMS pCode11);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetCODE25(ref CODE25_PARAMS pCode25);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetCODE25(out CODE25_PARAMS pCode25);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetCODABAR(ref CODABAR_PARAMS pCodabar);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetCODABAR(out CODABAR_PARAMS pCodabar);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetKOREAPOST(ref KOREAPOST_PARAMS pKoreaPost);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetKOREAPOST(out KOREAPOST_PARAMS pKoreaPost);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetMSI(ref MSI_PARAMS pMsi);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetMSI(out MSI_PARAMS pMsi);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetGS1(ref GS1_PARAMS pGs1);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetGS1(out GS1_PARAMS pGs1);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_SetTELEPEN(ref TELEPEN_PARAMS pTelepen);

        [DllImport("Scanner.dll")]
        private static extern bool SCAN_GetTELEPEN(out TELEPEN_PARAMS pTelepen);

        /// <summary>
        /// Windows CE hot-key APIs from coredll.dll; RegHotKey and UnRegHotKey treat a nonzero
        /// return as success.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern uint RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("coredll.dll")]
        private static extern uint UnregisterHotKey(IntPtr hWnd, int id);

        // My parameters
        private const string SCANNERNET_VERSION = "\r\nNetDLL : " + "1.0.2(1002)(20130306)";
        /// <summary>
        /// Raised only from OnScanDataMsg; with no subscribers the decoded data is read from the
        /// driver and dropped.
        /// </summary>
        public event ScannerDataDelegate ScannerDataEvent;
        /// <summary>
        /// Created in the constructor and never replaced, so its window handle is the one every
        /// registered hot key targets.
        /// </summary>
        private ScanMessageWindow msgWinCall;

        /// <summary>
        /// When true, releasing the hot key leaves a running read alone instead of cancelling it.
        /// RegHotKey sets it on success and UnRegHotKey clears it.
        /// </summary>
        public bool m_bSyncMode;
        /// <summary>
        /// Mirror of the last bContinueMode passed to SetOption. The message window reads it so
        /// that each key press toggles between starting and cancelling a read.
        /// </summary>
        public bool m_bContinueMode;
        public string m_strVersion;

        public bool Open()
        {
            return SCAN_Open();
        }

        public bool Close()
        {
            return SCAN_Close();
        }

        public bool Read()
        {
            return SCAN_Read();
        }

        public bool ReadCancel()
        {
            return SCAN_ReadCancel();
        }

        public bool SetSymbologyDefault()
        {
            return SCAN_SetSymbologyDefault();
        }

		public bool SetSymbologyAll()
        {
            return SCAN_SetSymbologyAll();
        }

        public bool GetScanData(StringBuilder szBarType, StringBuilder szBarData)
        {
            return SCAN_GetScanData(szBarType, szBarData);
        }

        public SCAN_ENGINE_TYPE GetEngineType()
        {
            return SCAN_GetEngineType();
        }

        public SCAN_DEVICE_TYPE GetDeviceType()
        {
            return SCAN_GetDeviceType();
        }

        public string GetVersionInfo()
        {
            // The native call writes into this buffer, whose capacity sets how much version text
            // can come back.
            StringBuilder szVersion = new StringBuilder(2711);
            SCAN_GetVersionInfo(szVersion);
            
            // The return value of SCAN_GetVersionInfo is not consulted. The wrapper's own version
            // line is appended either way, and the combined text is kept in m_strVersion.
            m_strVersion = szVersion.ToString() + SCANNERNET_VERSION;
            
            return m_strVersion;
        }

        public bool SetOption(ref DECODER_PARAMS pOption)
        {
            // Recorded before the native call, so the hot-key handler follows the new mode even if
            // SCAN_SetOption returns false.
            m_bContinueMode = pOption.bContinueMode;

            return SCAN_SetOption(ref pOption);
        }

        /// <summary>
        /// The native call fills the out struct; m_bContinueMode is not updated from it.
        /// </summary>
        public bool GetOption(out DECODER_PARAMS pOption)
        {
            return SCAN_GetOption(out pOption);
        }

        public bool SetSymbology(ref DECODER pSymbology)
        {
            return SCAN_SetSymbology(ref pSymbology);
        }

        public bool GetSymbology(out DECODER pSymbology)
        {
            return SCAN_GetSymbology(out pSymbology);
        }

        public bool SetUPCA(ref UPCA_PARAMS pUpca)
        {
            return SCAN_SetUPCA(ref pUpca);
        }

        public bool GetUPCA(out UPCA_PARAMS pUpca)
        { 
            return SCAN_GetUPCA(out pUpca);
        }

        public bool SetUPCE(ref UPCE_PARAMS pUpce)
        {
            return SCAN_SetUPCE(ref pUpce);
        }

        public bool GetUPCE(out UPCE_PARAMS pUpce)
        {
            return SCAN_GetUPCE(out pUpce);
        }

        public bool SetEAN13(ref EAN13_PARAMS pEan13)
        {
            return SCAN_SetEAN13(ref pEan13);
        }

        public bool GetEAN13(out EAN13_PARAMS pEan13)
        {
            return SCAN_GetEAN13(out pEan13);
        }
        
        public bool SetEAN8(ref EAN8_PARAMS pEan8)
        {
            return SCAN_SetEAN8(ref pEan8);
        }

        public bool GetEAN8(out EAN8_PARAMS pEan8)
        {
            return SCAN_GetEAN8(out pEan8);
        }

        public bool SetCODE39(ref CODE39_PARAMS pCode39)
        {
            return SCAN_SetCODE39(ref pCode39);
        }

        public bool GetCODE39(out CODE39_PARAMS pCode39)
        {
            return SCAN_GetCODE39(out pCode39);
        }

        public bool SetCODE128(ref CODE128_PARAMS pCode128)
        {
            return SCAN_SetCODE128(ref pCode128);
        }

        public bool GetCODE128(out CODE128_PARAMS pCode128)
        {
            return SCAN_GetCODE128(out pCode128);
        }

        public bool SetCODE93(ref CODE93_PARAMS pCode93)
        {
            return SCAN_SetCODE93(ref pCode93);
        }

        public bool GetCODE93(out CODE93_PARAMS pCode93)
        {
            return SCAN_GetCODE93(out pCode93);
        }

        public bool SetCODE11(ref CODE11_PARAMS pCode11)
        {
            return SCAN_SetCODE11(ref pCode11);
        }

        public bool GetCODE11(out CODE11_PARAMS pCode11)
        {
            return SCAN_GetCODE11(out pCode11);
        }

        public bool SetCODE25(ref CODE25_PARAMS pCode25)
        {
            return SCAN_SetCODE25(ref pCode25);
        }

        public bool GetCODE25(out CODE25_PARAMS pCode25)
        {
            return SCAN_GetCODE25(out pCode25);
        }

        public bool SetCODABAR(ref CODABAR_PARAMS pCodabar)
        {
            return SCAN_SetCODABAR(ref pCodabar);
        }

        public bool GetCODABAR(out CODABAR_PARAMS pCodabar)
        {
            return SCAN_GetCODABAR(out pCodabar);
        }

        public bool SetKOREAPOST(ref KOREAPOST_PARAMS pKoreaPost)
        {
            return SCAN_SetKOREAPOST(ref pKoreaPost);
        }

        public bool GetKOREAPOST(out KOREAPOST_PARAMS pKoreaPost)
        {
            return SCAN_GetKOREAPOST(out pKoreaPost);
        }

        public bool SetMSI(ref MSI_PARAMS pMsi)
        {
            return SCAN_SetMSI(ref pMsi);
        }

        public bool GetMSI(out MSI_PARAMS pMsi)
        {
            return SCAN_GetMSI(out pMsi);
        }

        public bool SetGS1(ref GS1_PARAMS pGs1)
        {
            return SCAN_SetGS1(ref pGs1);
        }

        public bool GetGS1(out GS1_PARAMS pGs1)
        {
            return SCAN_GetGS1(out pGs1);
        }

        public bool SetTELEPEN(ref TELEPEN_PARAMS pTelepen)
        {
            return SCAN_SetTELEPEN(ref pTelepen);
        }

        public bool GetTELEPEN(out TELEPEN_PARAMS pTelepen)
        {
            return SCAN_GetTELEPEN(out pTelepen);
        }

        /// <summary>
        /// Runs on each WM_SCAN_DATA message. It fetches the latest barcode into a 2711-character
        /// data buffer and a 32-character type buffer, then raises ScannerDataEvent with data first
        /// and type second, matching the ScannerDataArgs constructor order.
        /// </summary>
        public void OnScanDataMsg()
        {
            StringBuilder szData = new StringBuilder(2711);
            StringBuilder szType = new StringBuilder(32);

            // Its return value is ignored, so on failure the event still fires, carrying whatever
            // the buffers hold, which may be empty strings.
            SCAN_GetScanData(szType, szData);

            ScannerDataArgs eventArgs = new ScannerDataArgs(szData.ToString(), szType.ToString());
            // The null check skips the call when no handler is attached; invoking a null delegate
            // would throw NullReferenceException.
            if (ScannerDataEvent != null)
                ScannerDataEvent(this, eventArgs);
        }

        /// <summary>
        /// Registers vk under id on the message window so presses arrive as WM_HOTKEY. On success
        /// it records SyncMode and clears the key-held flag so the next press starts a read; on
        /// failure it leaves both untouched.
        /// </summary>
        public bool RegHotKey(int id, uint vk, bool SyncMode)
        {
            int RegResult;
            // The 0x1000 modifier is the same value WndProc later compares with the low word of
            // lParam to run its key-release path.
            RegResult = (int)RegisterHotKey(msgWinCall.Hwnd, id, 0x1000, vk);

            if (RegResult != 0)
            {
                m_bSyncMode = SyncMode;
                msgWinCall.m_bKeyFlag = false;
                return true;
            }
            else
            {            
                return false;
            }
        }

        /// <summary>
        /// Clears m_bSyncMode only when unregistration succeeds; the message window's key and
        /// continue flags keep their values.
        /// </summary>
        public bool UnRegHotKey(int id)
        {
            int UnRegResult;
            UnRegResult = (int)UnregisterHotKey(msgWinCall.Hwnd, id);

            if (UnRegResult != 0)
            {
                m_bSyncMode = false;
                return true;
            }
            else
            {                            
                return false;
            }
        }

        public Scanner()
        {
            // Passing this lets the window call back into Read, ReadCancel and OnScanDataMsg and
            // read the two mode fields.
            msgWinCall = new ScanMessageWindow(this);
        }
    }

    /// <summary>
    /// Hidden message window that turns hot-key messages into read calls on its Scanner. m_bKeyFlag
    /// marks a press that has started a read not yet answered by a release, and m_bContinueFlag
    /// marks a continuous read in progress.
    /// </summary>
    class ScanMessageWindow : MessageWindow
    {
        const int WM_SCAN_DATA = 0x811e;
        const int WM_HOTKEY = 0x0312;

        private Scanner container;

        public bool m_bKeyFlag;
        public bool m_bContinueFlag;
        /// <summary>
        /// Low word of the last WM_HOTKEY lParam; only 0 and 0x1000 lead to any action.
        /// </summary>
        public int m_nKeyEvent;


        public ScanMessageWindow(Scanner container)
        {
            this.container = container;
        }

        // message window
        protected override void WndProc(ref Message msg)
        {
            switch (msg.Msg)
            {
                // The message carries no payload used here; OnScanDataMsg pulls the data from the
                // driver itself.
                case WM_SCAN_DATA:
                    container.OnScanDataMsg();
                    break;

                case WM_HOTKEY:
                    m_nKeyEvent = LoWord((int)msg.LParam);

                    // Key press. m_bKeyFlag blocks repeated press messages from starting more
                    // reads until a release clears it.
                    if (m_nKeyEvent == 0)
                    {
                        if (m_bKeyFlag == false)
                        {
                            m_bKeyFlag = true;

                            // Continue mode: each press toggles. The first press calls Read and
                            // sets m_bContinueFlag, and the second calls ReadCancel and clears it.
                            // m_bKeyFlag is reset right away so the release path does nothing.
                            if (container.m_bContinueMode)
                            {
                                if (m_bContinueFlag == false)
                                {
                                    container.Read();
                                    m_bContinueFlag = true;
                                    m_bKeyFlag = false;
                                }
                                else
                                {
                                    container.ReadCancel();
                                    m_bContinueFlag = false;
                                    m_bKeyFlag = false;
                                }
                            }
                            else
                            {
                                // Normal mode: the read runs while the key is held, and m_bKeyFlag
                                // stays true so the matching release can cancel it.
                                container.Read();
                                System.Threading.Thread.Sleep(10);
                            }
                        }
                    }

                    // Key release. Without sync mode, press calls Read and release calls
                    // ReadCancel. With m_bSyncMode true, the release only clears m_bKeyFlag and
                    // the read is left to finish.
                    if (m_nKeyEvent == 0x1000)
                    {
                        if (m_bKeyFlag == true)
                        {
                            m_bKeyFlag = false;

                            if (container.m_bSyncMode == false)
                            {
                                container.ReadCancel();
                                System.Threading.Thread.Sleep(10);

                                if (container.m_bContinueMode)
                                {
                                    m_bContinueFlag = false;
                                }
                            }
                        }
                    }
                    break;

                default:
                    break;
            }
            // Every message, handled or not, is passed to the base window procedure afterwards.
            base.WndProc(ref msg);            
        }

        /// <summary>
        /// Keeps the low 16 bits, e.g. 0x00011000 gives 0x1000 and 0x00020000 gives 0.
        /// </summary>
        static int LoWord(int number)
        {
            return number & 0xffff;
        }
    }
}
