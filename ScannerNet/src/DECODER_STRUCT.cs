/*
 * Defines the per-symbology settings blocks, one struct per family, that Scanner passes by
 * reference to the matching native SCAN_SetX call and receives through SCAN_GetX. Each struct is
 * marshaled with its fields in declared order, with bools and ints each taking 4 bytes, so the
 * layout here must match what the native library expects. The constructors only copy their
 * arguments. A struct created with new T() instead leaves every flag false, every int 0 and the
 * string null. The Code 39 format enum is declared here too.
 */
namespace ScannerNet
{
    /// <summary>
    /// A Set call always carries all five flags, so a struct built with only some intended values
    /// still sends false for the rest. Reading the current block with GetUPCA first and changing
    /// one field keeps the others.
    /// </summary>
    public struct UPCA_PARAMS
    {
        public bool bEnable;
        public bool bXNum;
        public bool bXCD;
        public bool bUPCA_AS_EAN13;
        public bool bAddOn;

        public UPCA_PARAMS(bool bEnable, 
                           bool bXNum, 
                           bool bXCD, 
                           bool bUPCA_AS_EAN13, 
                           bool bAddOn)
        {
            this.bEnable = bEnable;
            this.bXNum = bXNum;
            this.bXCD = bXCD;
            this.bUPCA_AS_EAN13 = bUPCA_AS_EAN13;
            this.bAddOn = bAddOn;
        }
    }

    public struct UPCE_PARAMS
    {
        public bool bEnable;
        public bool bXNum;
        public bool bXCD;
        /// <summary>
        /// Unlike the neighbouring bools, nConvert is a 4-byte int and can hold more than two
        /// values; the struct itself checks no range.
        /// </summary>
        public int nConvert;

        public UPCE_PARAMS(bool bEnable,
                           bool bXNum,
                           bool bXCD,
                           int nConvert)
        {
            this.bEnable = bEnable;
            this.bXNum = bXNum;
            this.bXCD = bXCD;
            this.nConvert = nConvert;
        }
    }

    public struct EAN13_PARAMS
    {
        public bool bEnable;
        public bool bBOOKLAND;
        public bool bXCD;
        public bool bAddOn;

        public EAN13_PARAMS(bool bEnable,
                            bool bBOOKLAND,
                            bool bXCD,
                            bool bAddOn)
        {
            this.bEnable = bEnable;
            this.bBOOKLAND = bBOOKLAND;
            this.bXCD = bXCD;
            this.bAddOn = bAddOn;
        }
    }

    public struct EAN8_PARAMS
    {
        public bool bEnable;
        public bool bXCD;
        public bool bEAN8_AS_EAN13;

        public EAN8_PARAMS(bool bEnable,
                           bool bXCD,
                           bool bEAN8_AS_EAN13)
        {
            this.bEnable = bEnable;
            this.bXCD = bXCD;
            this.bEAN8_AS_EAN13 = bEAN8_AS_EAN13;
        }
    }

    /// <summary>
    /// Members number from 0 to 4 in declaration order (CODE39_STARNDARD is 0, CODE39_FULLASCII is
    /// 4), so inserting or reordering members changes the integers they stand for.
    /// </summary>
    public enum SCAN_CODE39_FORMAT
    { 
        CODE39_STARNDARD,
        CODE39_CODE32,
        CODE39_PZN,
        CODE39_TRIOPTIC,
        CODE39_FULLASCII
    }

    public struct CODE39_PARAMS
    {
        public bool bEnable;
        public int nFormat;
        public bool bCDV;
        public bool bXCD;
        /// <summary>
        /// No check ties nMinLen to nMaxLen; the constructor stores a pair such as 10 and 4
        /// unchanged.
        /// </summary>
        public int nMinLen;
        public int nMaxLen;

        public CODE39_PARAMS(bool bEnable, 
                             int nFormat,
                             bool bCDV,
                             bool bXCD,
                             int nMinLen,
                             int nMaxLen)
        {
            this.bEnable = bEnable;
            this.nFormat = nFormat;
            this.bCDV = bCDV;
            this.bXCD = bXCD;
            this.nMinLen = nMinLen;
            this.nMaxLen = nMaxLen;
        }
    }

    public struct CODE128_PARAMS
    {
        public bool bEnable;
        public bool bUCCEAN128;
        /// <summary>
        /// ByValTStr embeds the string inline as a fixed buffer of 256 characters, not a pointer,
        /// so the struct stays a fixed size and a longer value is cut to fit.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 256)]
        public string strFNC1_ASCII;		// char     szFNC1_ASCII[256];
        public int nMinLen;
        public int nMaxLen;

        public CODE128_PARAMS(bool bEnable,
                              bool bUCCEAN128,
                              string strFNC1_ASCII,
                              int nMinLen,
                              int nMaxLen)
        {
            this.bEnable = bEnable;
            this.bUCCEAN128 = bUCCEAN128;
            this.strFNC1_ASCII = strFNC1_ASCII;
            this.nMinLen = nMinLen;
            this.nMaxLen = nMaxLen;
        }
    }

    public struct CODE93_PARAMS
    {
        public bool bEnable;
        public int nMinLen;
        public int nMaxLen;

        public CODE93_PARAMS(bool bEnable, 
                             int nMinLen, 
                             int nMaxLen)
        {
            this.bEnable = bEnable;
            this.nMinLen = nMinLen;
            this.nMaxLen = nMaxLen;
        }
    }	

    /// <summary>
    /// A single bool still goes across as a 4-byte block, so the native side receives a pointer to
    /// one 4-byte value.
    /// </summary>
    public struct KOREAPOST_PARAMS
    {
        public bool bEnable;

        public KOREAPOST_PARAMS(bool bEnable)
        {
            this.bEnable = bEnable;
        }
    }

    public struct CODE11_PARAMS
    {
        public bool bEnable;
        public bool bXCD;
        /// <summary>
        /// Here the check-digit setting is an int, nCDV, while CODE25_PARAMS and CODE39_PARAMS use
        /// a bool bCDV. Each struct's field types must match its own native block.
        /// </summary>
        public int nCDV;
        public int nMinLen;
        public int nMaxLen;

        public CODE11_PARAMS(bool bEnable,
                             bool bXCD,
                             int nCDV,
                             int nMinLen,
                             int nMaxLen)
        {
            this.bEnable = bEnable;
            this.bXCD = bXCD;
            this.nCDV = nCDV;
            this.nMinLen = nMinLen;
            this.nMaxLen = nMaxLen;
        }
    }

    /// <summary>
    /// Unlike most blocks here, this one has no bEnable flag. The seven leading flags, one per
    /// variant name, share the single check-digit and length settings that follow.
    /// </summary>
    public struct CODE25_PARAMS
    {
        public bool bI2OF5;
        public bool bS2OF5;
        public bool bITF14;
        public bool bMATRIX2OF5;
        public bool bCHINAPOST;
        public bool bINDUSTRY;
        public bool bIATA;
        public bool bCDV;
        public bool bXCD;
        public int nMinLen;
        public int nMaxLen;

        public CODE25_PARAMS(bool bI2OF5,
                             bool bS2OF5,
                             bool bITF14,
                             bool bMATRIX2OF5,
                             bool bCHINAPOST,
                             bool bINDUSTRY,
                             bool bIATA,
                             bool bCDV,
                             bool bXCD,
                             int nMinLen,
                             int nMaxLen)
        {
            this.bI2OF5 = bI2OF5;
            this.bS2OF5 = bS2OF5;
            this.bITF14 = bITF14;
            this.bMATRIX2OF5 = bMATRIX2OF5;
            this.bCHINAPOST = bCHINAPOST;
            this.bINDUSTRY = bINDUSTRY;
            this.bIATA = bIATA;
            this.bCDV = bCDV;
            this.bXCD = bXCD;
            this.nMinLen = nMinLen;
            this.nMaxLen = nMaxLen;
        }
    }

    public struct CODABAR_PARAMS
    {
        public bool bEnable;
        public bool bXSS;
        public int nMinLen;
        public int nMaxLen;

        public CODABAR_PARAMS(bool bEnable,
                              bool bXSS,
                              int nMinLen,
                              int nMaxLen)
        {
            this.bEnable = bEnable;
            this.bXSS = bXSS;
            this.nMinLen = nMinLen;
            this.nMaxLen = nMaxLen;
        }
    }

    /// <summary>
    /// Field layout matches CODE11_PARAMS (bool, bool, int, int, int), but the two are distinct
    /// types bound to different native calls, so one cannot be passed where the other is expected.
    /// </summary>
    public struct MSI_PARAMS
    {
        public bool bEnable;
        public bool bXCD;
        public int nCDV;
        public int nMinLen;
        public int nMaxLen;

        public MSI_PARAMS(bool bEnable,
                          bool bXCD,
                          int nCDV,
                          int nMinLen,
                          int nMaxLen)
        {
            this.bEnable = bEnable;
            this.bXCD = bXCD;
            this.nCDV = nCDV;
            this.nMinLen = nMinLen;
            this.nMaxLen = nMaxLen;
        }
    }

    /// <summary>
    /// This block also has no bEnable. bGS1 repeats the name of DECODER.bGS1, but the two fields
    /// live in separate structs sent by separate calls.
    /// </summary>
    public struct GS1_PARAMS
    {
        public bool bGS1;
        public bool bGS1LIM;
        public bool bGS1EXP;

        public GS1_PARAMS(bool bGS1,
                          bool bGS1LIM,
                          bool bGS1EXP)
        {
            this.bGS1 = bGS1;
            this.bGS1LIM = bGS1LIM;
            this.bGS1EXP = bGS1EXP;
        }
    }

    public struct TELEPEN_PARAMS
    {
        public bool bEnable;
        public bool bNumeric;

        public TELEPEN_PARAMS(bool bEnable,
                              bool bNumeric)
        {
            this.bEnable = bEnable;
            this.bNumeric = bNumeric;
        }
    }
}
