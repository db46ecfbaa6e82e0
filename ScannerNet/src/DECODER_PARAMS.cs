/*
 * Carries general scan options to and from the native library via Scanner.SetOption and GetOption.
 * SetOption also copies bContinueMode into Scanner.m_bContinueMode, which the hot-key handler
 * reads to decide whether a key press toggles reading.
 */
namespace ScannerNet
{
    public struct DECODER_PARAMS
    {
        public bool bWindeScan;
        public bool bHighFilter;
        public bool bContinueMode;
        public bool bXmitAimID;
        public bool bVibrate;
        /// <summary>
        /// The three ints follow the five bools in the marshaled layout, so the declared order must
        /// be kept.
        /// </summary>
        public int nSound;
        public int nTimeOut;
        public int nSecurityLevel;

        public DECODER_PARAMS(bool bWindeScan,
                                bool bHighFilter,
                                bool bContinueMode,
                                bool bXmitAimID,
                                bool bVibrate,
                                int nSound,
                                int nTimeOut,
                                int nSecurityLevel)
        {
            this.bWindeScan = bWindeScan;
            this.bHighFilter = bHighFilter;
            this.bContinueMode = bContinueMode;
            this.bXmitAimID = bXmitAimID;
            this.bVibrate = bVibrate;
            this.nSound = nSound;
            this.nTimeOut = nTimeOut;
            this.nSecurityLevel = nSecurityLevel;
        }
    }
}
