/*
 * Holds one on/off switch per barcode family. Scanner.SetSymbology passes it by reference to the
 * native scanner library, and GetSymbology fills it, so its field order is the memory layout the
 * native side reads.
 */
namespace ScannerNet
{
    public struct DECODER
    {
        /// <summary>
        /// Keep the field order and count as declared. A struct uses sequential layout by default
        /// and each bool marshals as a 4-byte Win32 BOOL, so inserting or reordering a field shifts
        /// every later flag.
        /// </summary>
        public bool bUPCA;
        public bool bUPCE;
        public bool bEAN13;
        public bool bEAN8;
        public bool bCODE39;
        public bool bCODE128;
        public bool bCODE93;
        public bool bCODE11;
        public bool bCODE25;
        public bool bCODABAR;
        public bool bKOREAPOST;
        public bool bMSI;
        public bool bGS1;
        public bool bTELEPEN;

        public DECODER(bool bUPCA,
                        bool bUPCE,
                        bool bEAN13,
                        bool bEAN8,
                        bool bCODE39,
                        bool bCODE128,
                        bool bCODE93,
                        bool bCODE11,
                        bool bCODE25,
                        bool bCODABAR,
                        bool bKOREAPOST,
                        bool bMSI,
                        bool bGS1,
                        bool bTELEPEN)
        {
            this.bUPCA = bUPCA;
            this.bUPCE = bUPCE;
            this.bEAN13 = bEAN13;
            this.bEAN8 = bEAN8;
            this.bCODE39 = bCODE39;
            this.bCODE128 = bCODE128;
            this.bCODE93 = bCODE93;
            this.bCODE11 = bCODE11;
            this.bCODE25 = bCODE25;
            this.bCODABAR = bCODABAR;
            this.bKOREAPOST = bKOREAPOST;
            this.bMSI = bMSI;
            this.bGS1 = bGS1;
            this.bTELEPEN = bTELEPEN;
        }
    }
}
