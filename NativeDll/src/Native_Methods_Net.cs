using System;

namespace NativeDll
{
    public class _engine2D_4500
    {
        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int UserPreferences_2D_SE4500(int rw, ref int laserOnTime, ref int timeoutBetweenSameBarcode, ref int triggerMode);

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SymbologySecurityLevel_2D_SE4500(int rw, ref int redundancyLevel, ref int securityLevel, ref int interCharGapSize);

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int MiscellaneousOption_2D_SE4500(int rw, ref int transmitCodeIdChar, ref int sendNoReadMessage);

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int Upc_2D_SE4500(
            int rw,
            ref int enableUPC_A,	// Input/output depending on rw
            ref int enableUPC_E,	// Input/output depending on rw
            ref int enableUPC_E1,	// Input/output depending on rw
            ref int UPC_EAN_JAN_decodeSupplementals,	//1: Supplementals 2(2Digit), 2: Supplementals 5(5Digit), 3: Supplementals 2or5, 5: Supplementals Help 2(2Digit) Mode, 6: Supplementals Help 5(5Digit) Mode, 9: Disable
            ref int UPC_EAN_JAN_supplementalsRedundancy,	//0~20
            ref int transmitUPC_AcheckDigit,	// 0: No, 1: Yes, Input/output depending on rw
            ref int transmitUPC_EcheckDigit,	// 0: No, 1: Yes, Input/output depending on rw
            ref int transmitUPC_E1checkDigit,	// 0: No, 1: Yes, Input/output depending on rw
            ref int preambleUPC_A,	// 0: None, 1: System, 2: SystemAndCountryCode, Input/output depending on rw
            ref int preambleUPC_E,	// 0: None, 1: System, 2: SystemAndCountryCode, Input/output depending on rw
            ref int preambleUPC_E1,	// 0: None, 1: System, 2: SystemAndCountryCode, Input/output depending on rw
            ref int convertUPC_EtoA,	// 0: No, 1: Yes, Input/output depending on rw
            ref int convertUPC_E1ToA,	// 0: No, 1: Yes, Input/output depending on rw
            ref int uccCouponExtendedCode	// 0: No, 1: Yes, Input/output depending on rw
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int EanJan_2D_SE4500(int rw, 
            ref int enableEanJan8,	// Input/output depending on rw
            ref int enableEanJan13,	// Input/output depending on rw
            ref int enableBooklandEan,	// Input/output depending on rw
            ref int enableAddons, // Input/output depending on rw
            ref int addonsRedundancy,	//0~20
            ref int enableEanJan8Extended,// Input/output depending on rw
            ref int uccCouponExtendedCode,// Input/output depending on rw
            ref int booklandIsbnFormat,// 0: ISBN 13, 1: ISBN 10, Input/output depending on rw
            ref int EnableIssnEan	// Input/output depending on rw
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int Code39_2D_SE4500(int rw,
            ref int enable,	// Input/output depending on rw
            ref int enableTrioptic,	// Input/output depending on rw
            ref int convertToCode32,// Input/output depending on rw
            ref int prefixCode32,// Input/output depending on rw
            ref int checkDigitVerification,	// Input/output depending on rw
            ref int transmitCheckDigit,	// Input/output depending on rw
            ref int fullASCII,	// Input/output depending on rw
            ref int length1,	//2~48
            ref int length2	//2~48
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int Code93_2D_SE4500(int rw,
            ref int enable, // Input/output depending on rw
            ref int length1,	//1~60
            ref int length2	//1~60
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int Interleaved2Of5_2D_SE4500(int rw, 
            ref int enable,	// Input/output depending on rw
            ref int length1,	//4~98
            ref int length2,	//4~98
            ref int checkDigitVerification,	// Input/output depending on rw
            ref int transmitCheckDigit,	// Input/output depending on rw
            ref int convertToEAN13	// Input/output depending on rw
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int Industrial2Of5_2D_SE4500(int rw,
            ref int enable,	// Input/output depending on rw
            ref int length1,	//4~48
            ref int length2	//4~48
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int Matrix2Of5_2D_SE4500(int rw, 
            ref int enable,	// Input/output depending on rw
            ref int length1,	//6~80
            ref int length2,	//6~80
            ref int redundancy,	// Input/output depending on rw
            ref int checkDigitVerification,	// Input/output depending on rw
            ref int transmitCheckDigit	// Input/output depending on rw
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int Chinese2Of5_2D_SE4500(int rw,		// 0: Read, 1: Write
            ref int enable											// Input/output depending on rw
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int Korean3Of5_2D_SE4500(int rw,		// 0: Read, 1: Write
            ref int enable											// Input/output depending on rw
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int Inverse1D_2D_SE4500(int rw,		// 0: Read, 1: Write
            ref int enable1DInverse									// 0: Regular only, 1: Inverse only, 2: Incerse Autodetect, 3: Ignore
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int Codabar_2D_SE4500(int rw,
            ref int enable,	// Input/output depending on rw
            ref int length1,	//5~60
            ref int length2,	//5~60
            ref int enableCLSI_Editing,	// Input/output depending on rw
            ref int enableNOTIS_Editing	// Input/output depending on rw
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int Msi_2D_SE4500(int rw, 
            ref int enable,	// Input/output depending on rw
            ref int length1,	//4~48
            ref int length2,	//4~48
            ref int checkDigitVerification,	// Input/output depending on rw
            ref int transmitCheckDigit,	// Input/output depending on rw
            ref int checkDigitAlgorithm	// Input/output depending on rw
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int GS1_DataBar_2D_SE4500(int rw,
            ref int enableDataBarOmndirectional,	// Input/output depending on rw
            ref int enableGS1_DataBarLimited,	// Input/output depending on rw
            ref int transmitGS1_DataBarExpanded,	// Input/output depending on rw
            ref int convertToUPC_EAN
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int Code128_2D_SE4500(int rw,
            ref int enableCode128,	// Input/output depending on rw
            ref int enableGS1_128,	// Input/output depending on rw
            ref int enableISBT128,	// Input/output depending on rw
            ref int enableIsbtConcatenation,	// Input/output depending on rw
            ref int isbtConcatenationRedundancy	// Input/output depending on rw
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int Code11_2D_SE4500(int rw,
            ref int enable,	// Input/output depending on rw
            ref int numberOfCheckDigits,	// Input/output depending on rw
            ref int transmitCheckDigit,	// Input/output depending on rw
            ref int length1,	//4~80
            ref int length2	//4~80
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int PostalCode_2D_SE4500(int rw,
            ref int enableUSPostnet,	// Input/output depending on rw
            ref int enableUSPlanet,	// Input/output depending on rw
            ref int enableUKPostal,	// Input/output depending on rw
            ref int transmitUKcheckDigit,	// Input/output depending on rw
            ref int enableJapanPostal,	// Input/output depending on rw
            ref int enableAustralianPostal,	// Input/output depending on rw
            ref int enableDutchPostal,	// Input/output depending on rw
            ref int transmitUSCheckDigit	// Input/output depending on rw
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int Composite_2D_SE4500(int rw,
            ref int cc_c,	// 0: Disable, 1: Enable, Input/output depending on rw
            ref int cc_ab,	// 0: Disable, 1: Enable, Input/output depending on rw
            ref int tlc39,	// 0: Disable, 1: Enable, Input/output depending on rw
            ref int upcMode,// 0: Never Linked, 1: Always Linked, 2: Auto Discriminate
            ref int beepMode,// 0: Beep after each, 1: Decode capability, 2: Normal
            ref int uccEAN128EmulationMode	// 0: Disable, 1: Enable, Input/output depending on rw
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int Symbologies_2D_SE4500(int rw,
            ref int pdf417,	// 0: Disable, 1: Enable, Input/output depending on rw
            ref int microPDF417,	// 0: Disable, 1: Enable, Input/output depending on rw
            ref int code128Emulation,	// Input/output depending on rw
            ref int dataMatrix,	// 0: Disable, 1: Enable, Input/output depending on rw
            ref int dataMatrixInverse,	// 0: Regular Only, 1: Inverse Only, 2: Inverse Autodetect
            ref int decodeMirrorImage,	// 0: No, 1: Yes, 2: Auto, Input/output depending on rw
            ref int maxiCode,	// Input/output depending on rw
            ref int qrCode,	// Input/output depending on rw
            ref int qrCodeInverse,	// Input/output depending on rw
            ref int microQR,	// Input/output depending on rw
            ref int azTech,	// Input/output depending on rw
            ref int azTechInverse
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SeparatorEan128(int rw,
            ref int enable,			// Input/outout depending on rw
            ref int separator		// Input/output depending on rw
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int ImageOptions_2D_4500(int rw,
            ref int enable,		// Input/output depending on rw
            ref int enableWaitCursor,		// Input/output depending on rw
            ref int decodingAutoexposure,		// Input/output depending on rw
            ref int decodingIllumination,		// Input/output depending on rw
            ref int decodeAimingPattern,		// Input/output depending on rw
            ref int ledIllumination,		// Input/output depending on rw
            ref int imageAutoexposure,		// Input/output depending on rw
            ref int imageIllumination,		// Input/output depending on rw
            ref int gain,		// Input/output depending on rw
            ref int exposureTime,		// 500~48000, Input/output depending on rw
            ref int snapshotModeTimeout,		// Input/output depending on rw
            ref int snapshotAimPattern,		// Input/output depending on rw
            ref int imageResolution,		// Image resolution ratio percent, less the ratio - less the image resolution, but better performance decode image barcod100
            ref int jpgImageOptions,		// JPG Image Options,  0 = JPG_SIZE_CONSTRAINED_TO_USER_VAL 1 = JPGQUALITYSPECIFIEDBYUSER, Input/output depending on rw
            ref int qualityValue,		// JPG Quality, 0-100 value,  Input/output depending on rw
            ref int jpgSizeValue, //JPG Image Size in KB
            ref int imageFileFormat, //1 - TIFF, 2 - JPG
            ref int bitsPerPixel //1 - Binary
        ); // or U8 mode

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int DisplayMode_2D(int rw,		// 0: Read, 1: Write
            ref int enable											// 0: Bar code data, 1: NVT, Input/output depending on rw
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int UserPreferences_Extend(
            int rw,		// 0: Read, 1: Write
            ref IntPtr param
        );

        //-------- Picklist Mode ----------------
        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int PicklistMode_2D_SE4500(int rw, //0: Read, 1: Write
            ref int enable);
    


        //-------- Display Mode ----------------
        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int DisplayMode_2D_SE4500(int rw,		// 0: Read, 1: Write
            ref int enable											// 0: Bar code data, 1: NVT
        );


        
        //---------- Return Image Barcode Scanning Settings ---------------
        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int ImageOptions_2D_SE4500(int rw,
			ref int enable,		// Input/output depending on rw
			ref int enableWaitCursor,		// Input/output depending on rw
			ref int decodingAutoexposure,		// Input/output depending on rw
			ref int decodingIllumination,		// Input/output depending on rw
			ref int decodeAimingPattern,		// Input/output depending on rw
			ref int ledIllumination,		// Input/output depending on rw
			ref int imageAutoexposure,		// Input/output depending on rw
			ref int imageIllumination,		// Input/output depending on rw
			ref int gain,		// Input/output depending on rw
			ref int exposureTime,		// 500~48000, Input/output depending on rw
			ref int snapshotModeTimeout,		// Input/output depending on rw
			ref int snapshotAimPattern,		// Input/output depending on rw
			ref int imageResolution,		// Image resolution ratio percent, less the ratio - less the image resolution, but better performance decode image barcod100
			ref int jpgImageOptions,		// JPG Image Options,  0 = JPG_SIZE_CONSTRAINED_TO_USER_VAL 1 = JPGQUALITYSPECIFIEDBYUSER, Input/output depending on rw
			ref int qualityValue,		// JPG Quality, 0-100 value,  Input/output depending on rw
			ref int jpgSizeValue, //JPG Image Size in KB
            ref int imageFileFormat, //1 - TIFF, 2 - JPG
            ref int bitsPerPixel //1 - Binary
		); // or U8 mode

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)] public static extern int EanJan_2D_SE4500_Ex(int rw, 
			ref int enableEanJan8,	// Input/output depending on rw
			ref int enableEanJan13,	// Input/output depending on rw
			ref int enableBooklandEan,	// Input/output depending on rw
			ref int enableAddons, // Input/output depending on rw
			ref int addonsRedundancy,	//0~20
			ref int enableEanJan8Extended,// Input/output depending on rw
			ref int uccCouponExtendedCode,// Input/output depending on rw
			ref int booklandIsbnFormat,// 0: ISBN 13, 1: ISBN 10, Input/output depending on rw
			ref int EnableIssnEan,	// Input/output depending on rw
			ref int transmitEAN13CheckDigit
			);

    }

    public class _engine1D_SM1
    {
        // --------------- Session Manager 1D ------------------
		[System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)] public static extern int UserPreferences_1D_SM1(int rw, ref int laserOnTime, ref int timeoutBetweenSameBarcode,
			ref int linearCodeTypeSecurityLevels, ref int triggerMode);

		[System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)] public static extern int Upc_1D_SM1(int rw,
			ref int enableUPC_A,	// Input/output depending on rw
			ref int enableUPC_E,	// Input/output depending on rw
			ref int enableUPC_E1,	// Input/output depending on rw
			ref int UPC_EAN_JAN_decodeSupplementals,	// One	Supp: 1 2-Digits	Two Supp: 2 5-Digits	Auto-Discriminate Two or Five Digits Supp: 3	None: 4	Disable: 5	TwoSuppHelp: 6	FiveSuppHelp: 7
			ref int UPC_EAN_JAN_supplementalsRedundancy,	// 2-20
			ref int transmitUPC_AcheckDigit,	// 0: No, 1: Yes, Input/output depending on rw
			ref int transmitUPC_EcheckDigit,	// 0: No, 1: Yes, Input/output depending on rw
			ref int transmitUPC_E1checkDigit,	// 0: No, 1: Yes, Input/output depending on rw
			ref int preambleUPC_A,	// 0: None, 1: System, 2: SystemAndCountryCode, Input/output depending on rw
			ref int preambleUPC_E,	// 0: None, 1: System, 2: SystemAndCountryCode, Input/output depending on rw
			ref int preambleUPC_E1,	// 0: None, 1: System, 2: SystemAndCountryCode, Input/output depending on rw
			ref int convertUPC_EtoA,	// 0: No, 1: Yes, Input/output depending on rw
			ref int convertUPC_E1ToA	// 0: No, 1: Yes, Input/output depending on rw
			);
        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int EanJan_1D_SM1(int rw,
            ref int enableEAN8_JAN8,	// Input/output depending on rw
            ref int enableEAN13_JAN13,	// Input/output depending on rw
            ref int enableBooklandEAN,	// Input/output depending on rw
            ref int UPC_EAN_JAN_decodeSupplementals, // One	Supp: 1 2-Digits	Two Supp: 2 5-Digits	Auto-Discriminate Two or Five Digits Supp: 3	None: 4	Disable: 5	TwoSuppHelp: 6	FiveSuppHelp: 7
            ref int UPC_EAN_JAN_supplementalsRedundancy,	// 2-20
            ref int EAN8_JAN8_extend	// 0: No, 1: Yes, Input/output depending on rw
        );

		[System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)] public static extern int Code39_1D_SM1(int rw,
			ref int enable,	// Input/output depending on rw
			ref int code39ToCode32,	// Input/output depending on rw
			ref int code32Prefix,	// Input/output depending on rw
			ref int checkDigitVerification,	// Input/output depending on rw
			ref int transmitCheckDigit,	// Input/output depending on rw
			ref int fullASCII,	// Input/output depending on rw
			ref int length1,	//2~48
			ref int length2 //2~48
        );

		[System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)] public static extern int Code93_1D_SM1(int rw,
			ref int enable, // Input/output depending on rw
			ref int length1,	//1~60
			ref int length2 //1~60
        );

		[System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)] public static extern int Interleaved2Of5_1D_SM1(int rw,
			ref int enable,	// Input/output depending on rw
			ref int length1,//4~98
			ref int length2,//4~98
			ref int checkDigitVerification,	// Input/output depending on rw
			ref int transmitCheckDigit	// Input/output depending on rw
        );

		[System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)] public static extern int Industrial2Of5_1D_SM1(int rw,
			ref int enable,	// Input/output depending on rw
			ref int length1,//6~80
			ref int length2//6~80
            );

		[System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)] public static extern int Codabar_1D_SM1(int rw,
			ref int enable,		// Input/output depending on rw
			ref int length1,	//5~60
			ref int length2,	//5~60
			ref int clsiEditing,	// Input/output depending on rw
			ref int notisEditing	// Input/output depending on rw
        );

		[System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)] public static extern int Msi_1D_SM1(int rw,
			ref int enable,	// Input/output depending on rw
			ref int length1,//4~48
			ref int length2,//4~48
			ref int checkDigitVerification,	// Input/output depending on rw
			ref int transmitCheckDigit,	// Input/output depending on rw
			ref int checkDigitAlgorithm	// Input/output depending on rw
        );

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int GS1_DataBar_1D_SM1(int rw,
			ref int enableDataBarOmndirectional,	// Input/output depending on rw
			ref int enableGS1_DataBarLimited,	// Input/output depending on rw
			ref int transmitGS1_DataBarExpanded	// Input/output depending on rw
            );

		[System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)] public static extern int Code128_1D_SM1(int rw,
			ref int enable,	// Input/output depending on rw
			ref int uccEan128,	// Input/output depending on rw
			ref int isbt128	// Input/output depending on rw
        );

		[System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)] public static extern int EanJan_1D_SM1_Ex(int rw,
			ref int enableEAN8_JAN8,	// Input/output depending on rw
			ref int enableEAN13_JAN13,	// Input/output depending on rw
			ref int enableBooklandEAN,	// Input/output depending on rw
			ref int UPC_EAN_JAN_decodeSupplementals, // One	Supp: 1 2-Digits	Two Supp: 2 5-Digits	Auto-Discriminate Two or Five Digits Supp: 3	None: 4	Disable: 5	TwoSuppHelp: 6	FiveSuppHelp: 7
			ref int UPC_EAN_JAN_supplementalsRedundancy,	// 2-20
			ref int EAN8_JAN8_extend,	// 0: No, 1: Yes, Input/output depending on rw
			ref int uccCouponExtendedCode,	// Input/output depending on rw
			ref int upcEanSecurityLevel,	// 0~3, Input/output depending on rw
			ref int booklandIsbnFormat,	// 0: ISBN 13, 1: ISBN 10, Input/output depending on rw
			ref int transmitEAN13CheckDigit // Input/output depending on rw
        );

    }

    public class _other
    {
        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)] public static extern int NotificationSettings(int rw,
			ref int goodReadBeep,	//Good read beep (1 – Disable; 2 – OneBeep; 3–ThreeBeeps)
			ref int enableVibrator, //Enable vibrator ON or OFF
			ref int vibrationTime, //Vibration time in milliseconds (100..500)
			ref int ledDuration //Duration of LED ON (you can see the code position corresponds), (0 – OFF; 1-half second..100-5 minutes)
        );

		[System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)] public static extern int DataOutputSettings(int rw,
			ref int enableKeyboardEmulation,	// Input/output depending on rw
			ref int autoEnterWay,	// 0: No AutoEnter, 1: Enter, 2: Tab, 3: Datecode, Input/output depending on rw
			ref int autoEnterChar,	// 0-127, Input/output depending on rw
			ref int showCodeType, //Show code types
			ref int showCodeLen, //Show code length
			Byte[] prefixCode, // 14 characters
			int prefixCodeLen, //max len
			Byte[] suffixCode, // 14 characters
			int suffixCodeLen //max len
        );
		
		[System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)] public static extern int DataOutputSettingsEx(int rw,
			ref int enableKeyboardEmulation,	// Input/output depending on rw
			ref int autoEnterWay,	// 0: No AutoEnter, 1: Enter, 2: Tab, 3: Datecode, Input/output depending on rw
			ref int autoEnterChar,	// 0-127, Input/output depending on rw
			ref int showCodeType, //Show code types
			ref int showCodeLen, //Show code length
			Byte[] prefixCode, // 14 characters
			int prefixCodeLen, //max len
			Byte[] suffixCode, // 14 characters
			int suffixCodeLen, //max len
			ref int useDelim // 1 - if you want delimiter, 0 - for full lock
        );
		
		[System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)] public static extern int RfidSettings(
			int rw,

			ref int wantToReadUid, // Тоже что и  REQPAR_GETSETRFID_WANTTOREADUID
			ref int wantToReadUserData, // Тоже что и  REQPAR_GETSETRFID_WANTTOREADUSERDATA
			ref int userDataStartByte, // Тоже что и REQPAR_GETSETRFID_USERDATASTARTBYTE
			ref int readUserdataLen, // Тоже что и REQPAR_GETSETRFID_READUSERDATALEN
			ref int useDelim,		// Тоже что и REQPAR_GETSETRFID_USEDELIM
			ref int timeout,
			byte[] mifareLoginKey, // not more 6 bytes hex
			int loginKeyLength,
			ref int loginKeyType // 0 - key A, 1 - key B
			);


    }
}
