/*
 * Holds the application's settings as public fields with built-in defaults, loads them from
 * DMCFG.txt in the given application directory and writes them back. The constructor reads the
 * whole file as text and pulls each value out with GetValueByName, which finds it between a <Name>
 * tag and a matching <\Name> tag. Write rebuilds the whole file in that same form, so the two must
 * agree on every key name and on how each value is spelled. When the file does not exist, the
 * constructor writes the defaults and stops. Barcode templates are packed into one setting and
 * turned back into the BarcodeTemplates list by SetBCTemplateFromString, which runs last.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;


namespace Allevex.CalsaTix.Core
{
    public class Setup
    {

        /// <summary>
        /// This default lasts only until a settings file is handled. When DMCFG.txt is missing, the
        /// constructor replaces it with the application directory plus \Base.sdf before writing.
        /// When the file exists, only a non-empty DBPath value replaces it.
        /// </summary>
        public string DBPath = @"\Base.sdf";
        public string ExchPath = @"\My Documents\CalsaTix\";
        public string ImagePath = @"\My Documents\CalsaTix\DMImages";
        public string PhotoPath = @"\My Documents\CalsaTix\DMPhotos";
        /// <summary>
        /// Button codes are stored as decimal integers. On load, a missing or non-numeric value
        /// makes Convert.ToInt32 throw on the empty or bad text; the exception is swallowed and the
        /// default shown here stays.
        /// </summary>
        public int ScanBtnCode = 42;
        public int ImportBtnCode = -1;
        public int TaskBtnCode = -1;
        public int ExportBtnCode = -1;
        public int ViewModeBtnCode = -1;
        public int PackBtnCode = -1;
        public int CellBtnCode = -1;
        public int MenuBtnCode = -1;
        public string ExportControlBarcode = "";

        public double RatioFontSize = 1.0;

        /// <summary>
        /// Unlike the button codes, a missing or bad CheckMarkType is explicitly reset to 0 by the
        /// constructor rather than kept.
        /// </summary>
        public int CheckMarkType = 0;

        /// <summary>
        /// These four are copied straight from the file with no fallback, so a missing key turns
        /// each of them into an empty string instead of the default shown.
        /// </summary>
        public string MPPort = "FILE";
        public string MPBR = "19200";
        public string MPMask = "QRMask_TSC_Alpha.prq";
        public string MPMaskPack = "label.prn";

        /// <summary>
        /// Each attribute name, and each GenerateParamName below, falls back to its default text
        /// when the file value is empty. A blank name saved by Write therefore comes back as the
        /// default on the next load.
        /// </summary>
        public string attr1name = "Атрибут 1"; 
        public string attr2name = "Атрибут 2"; 
        public string attr3name = "Атрибут 3"; 
        public string attr4name = "Атрибут 4"; 
        public string attr5name = "Атрибут 5"; 
        public string attr6name = "Атрибут 6"; 
        public string attr7name = "Атрибут 7"; 
        public string attr8name = "Атрибут 8"; 
        public string attr9name = "Атрибут 9";
        public string attr10name = "Атрибут 10";

        public string GenerateParam1Name = "Параметр 1";
        public string GenerateParam2Name = "Параметр 2";

        /// <summary>
        /// Both RFID counts keep these defaults when the stored value is missing or not an integer.
        /// </summary>
        public int RFIDQtySymbolsInPrefix = 4;
        public int RFIDQtySymbolsInBC = 13;

        /// <summary>
        /// Stored as the bool's ToString text, True or False, and read back as true only for the
        /// exact text True. The same holds for UseWS, BluetoothPrint and NeedFtp, while most other
        /// flags use 1 and 0.
        /// </summary>
        public bool useSNinPath = false;

        /// <summary>
        /// Replaced by the SrvIP value on every load, which is an empty string when that key is
        /// missing.
        /// </summary>
        public string srvIP = @"http://192.168.0.1/calsatixexch/";
        /// <summary>
        /// Falls back to 10 on a missing or non-integer value.
        /// </summary>
        public int WSTimeOut = 10;
        /// <summary>
        /// WSLogin, WSPsw and WSDmn, like srvIP, are overwritten with whatever the file holds,
        /// including an empty string for a missing key.
        /// </summary>
        public string WSLogin = "11111";
        public string WSPsw = "11111";
        public string WSDmn = "";

        public bool NeedFtp = false;

        public string FtpHost = "";
        /// <summary>
        /// Keeps 21 when the stored port is missing or not an integer. FtpHost, FtpLogin and
        /// FtpPassword have no fallback and become empty when missing.
        /// </summary>
        public int FtpPort = 21;
        public string FtpLogin = "";
        public string FtpPassword = "";
        
        /// <summary>
        /// The true default only lasts until a file is read. Any BluetoothPrint value other than
        /// the exact text True, including a missing key, loads as false.
        /// </summary>
        public bool BluetoothPrint = true;

        /// <summary>
        /// Saved inverted: Write stores 0 while FirstStart is true and 1 once it is false. The
        /// constructor sets FirstStart to true for anything but 1, so a file without the key also
        /// counts as a first start.
        /// </summary>
        public bool FirstStart = true;

        /// <summary>
        /// Saved and loaded under the key UseWS, not NeedWS.
        /// </summary>
        public bool NeedWS = false;

        public string EgaisInn = "";
        public string EgaisPassword = "";
        public string CheckMarkPath = "";
        public bool UseNotificationOnEgaisArtPart = true;

        /// <summary>
        /// Loaded from the file with a fallback of 0 for a missing or non-integer value.
        /// </summary>
        public int loaderTimerInterval = 0;

        /// <summary>
        /// Overwritten by the DevType value on load; a missing key leaves it as an empty string,
        /// not WinMobileStd.
        /// </summary>
        public string DevType = "WinMobileStd";

        /// <summary>
        /// These flags are saved as 1 or 0 and load as true only for exactly 1, so a missing key
        /// means false.
        /// </summary>
        public bool HasSoftKeyboard = false;
        public bool AskUpdateDoc = false;
        public bool CellWithoutScan = false;
        public bool CellWithoutScanOnEnter = false;
        public bool ExitFromCellAfterCancelTask = false;
        public bool LoginAfterUnloadDoc = false;
        public bool ListFontIsBold = false;
        public bool ArtWithoutScan = false;
        public bool CommitArtOnServerError = false;
        public bool ShowUpdateDirsDialog = false;
        public bool CanUnloadDocManyTimes = false;
        public bool DocFilterWithPackCondition = false;
        public bool UseAnticaptcha = false;
        public string AnticaptchaID = "";

        public int PackID = 0;
        public string PackPrefix = "";

        /// <summary>
        /// CSRF and CurrentCookies are neither written by Write nor read by the constructor, so
        /// they exist only in memory for the lifetime of this instance.
        /// </summary>
        public string CSRF = "";
        public string CurrentCookies = "";

        public bool SavePhoto = false;
        public bool TakePhotoWithQuestion = false;

        /// <summary>
        /// Also never saved or loaded here, so it stays false unless set in code after
        /// construction.
        /// </summary>
        public bool ELVERIX_LOGIC_USE = false;

		public string LastFilterArt = "";

        /// <summary>
        /// Loads settings from DMCFG.txt in applicationPath, creating that file from the defaults
        /// if it is absent. Each value is read independently, so one bad entry does not stop the
        /// rest. An I/O failure while reading or writing, or a malformed BCTemplates entry, is
        /// still thrown out of the constructor.
        /// </summary>
        public Setup(string applicationPath)
        {
            // Set first because Write, called in the missing-file branch below and later by
            // callers, builds the file path from strAppDir.
            strAppDir = applicationPath;
            string str;
            Encoding enc;
            try
            {
                // Code page 1251 is used for reading here and for writing in Write. If the
                // platform does not provide it, both fall back to Encoding.Unicode, so a file
                // reads back correctly only when both sides end up with the same encoding.
                enc = Encoding.GetEncoding(1251);
            }
            catch (NotSupportedException)
            {
                enc = Encoding.Unicode;
            }
            // With no settings file, the defaults above plus a database path inside the
            // application directory are written out. The constructor then returns without parsing,
            // without creating ImagePath and without loading any barcode templates.
            if (!File.Exists(strAppDir + "\\DMCFG.txt"))
            {
                DBPath = strAppDir + "\\Base.sdf";
                Write();
                return;
            }

            // Opening the file sits outside the try below, so a failure to open surfaces as the
            // original exception rather than the wrapped message.
            StreamReader stream = new StreamReader(strAppDir + "\\DMCFG.txt", enc);
            try
            {
                str = stream.ReadToEnd();
                stream.Close();
            }
            catch (Exception e)
            {
                // A failure while reading the text is rethrown as a plain Exception whose message
                // ends with the original error message.
                throw new Exception("Ошибка открытия файла настроек. Настройки сброшены." + e.Message);
            }
            try
            {
                // GetValueByName itself never throws, so for string settings a missing key simply
                // yields an empty string.
                DevType = GetValueByName(str, "DevType");
            }
            catch (Exception e)
            {
            }
            try
            {
                // For integer settings the try matters. Convert.ToInt32 throws on the empty string
                // returned for a missing key or on non-numeric text, and the empty catch keeps the
                // field's current default.
                ScanBtnCode = Convert.ToInt32(GetValueByName(str, "ScanBtnCode"));
            }
            catch (Exception)
            {
            }
            try
            {
                TaskBtnCode = Convert.ToInt32(GetValueByName(str, "TaskBtnCode"));
            }
            catch (Exception)
            {
            }
            try
            {
                ExportBtnCode = Convert.ToInt32(GetValueByName(str, "ExportBtnCode"));
            }
            catch (Exception)
            {
            }
            try
            {
                ImportBtnCode = Convert.ToInt32(GetValueByName(str, "ImportBtnCode"));
            }
            catch (Exception)
            {
            }
            try
            {
                ViewModeBtnCode = Convert.ToInt32(GetValueByName(str, "ViewModeBtnCode"));
            }
            catch (Exception)
            {
            }
            try
            {
                PackBtnCode = Convert.ToInt32(GetValueByName(str, "PackBtnCode"));
            }
            catch (Exception)
            {
            }
            try
            {
                CellBtnCode = Convert.ToInt32(GetValueByName(str, "CellBtnCode"));
            }
            catch (Exception)
            {
            }
            try
            {
                MenuBtnCode = Convert.ToInt32(GetValueByName(str, "MenuBtnCode"));
            }
            catch (Exception)
            {
            }

            try
            {
                CheckMarkType = Convert.ToInt32(GetValueByName(str, "CheckMarkType"));
            }
            catch (Exception e)
            {
                CheckMarkType = 0;
            }

            try
            {
                ExportControlBarcode = GetValueByName(str, "ExportControlBarcode");
            }
            catch (Exception)
            {
            }
			try
            {
                LastFilterArt = GetValueByName(str, "LastFilterArt");
            }
            catch (Exception)
            {
            }

            try
            {
                // Flags in this run are compared with the text 1, matching the 1 or 0 that Write
                // stores for them.
                HasSoftKeyboard = GetValueByName(str, "HasSoftKeyboard") == "1";
            }
            catch (Exception)
            {
            }
            try
            {
                AskUpdateDoc = GetValueByName(str, "AskUpdateDoc") == "1";
            }
            catch (Exception)
            {
            }
            try
            {
                TakePhotoWithQuestion = GetValueByName(str, "TakePhotoWithQuestion") == "1";
            }
            catch (Exception)
            {
            }
            try
            {
                SavePhoto = GetValueByName(str, "SavePhoto") == "1";
            }
            catch (Exception)
            {
            }
            try
            {
                CellWithoutScan = GetValueByName(str, "CellWithoutScan") == "1";
            }
            catch (Exception)
            {
            }
            try
            {
                CellWithoutScanOnEnter = GetValueByName(str, "CellWithoutScanOnEnter") == "1";
            }
            catch (Exception)
            {
            }
            try
            {
                ExitFromCellAfterCancelTask = GetValueByName(str, "ExitFromCellAfterCancelTask") == "1";
            }
            catch (Exception)
            {
            }
            try
            {
                LoginAfterUnloadDoc = GetValueByName(str, "LoginAfterUnloadDoc") == "1";
            }
            catch (Exception)
            {
            }            
            try
            {
                ListFontIsBold = GetValueByName(str, "ListFontIsBold") == "1";
            }
            catch (Exception)
            {
            }
            try
            {
                ArtWithoutScan = GetValueByName(str, "ArtWithoutScan") == "1";
            }
            catch (Exception)
            {
            }
            try
            {
                CommitArtOnServerError = GetValueByName(str, "CommitArtOnServerError") == "1";
            }
            catch (Exception)
            {
            }
            try
            {
                ShowUpdateDirsDialog = GetValueByName(str, "ShowUpdateDirsDialog") == "1";
            }
            catch (Exception)
            {
            }
            try
            {
                CanUnloadDocManyTimes = GetValueByName(str, "CanUnloadDocManyTimes") == "1";
            }
            catch (Exception)
            {
            }
            string strValue;
            try
            {
                // Checked separately so that a file without this key, or with it blank, loads as
                // true rather than false; otherwise only the text 1 gives true.
                strValue = GetValueByName(str, "UseNotificationOnEgaisArtPart");

                if (string.IsNullOrEmpty(strValue))
                    UseNotificationOnEgaisArtPart = true;
                else
                    UseNotificationOnEgaisArtPart = strValue == "1";
            }
            catch (Exception)
            {
            }
            try
            {
                UseAnticaptcha = GetValueByName(str, "UseAnticaptcha") == "1";
            }
            catch (Exception)
            {
            }

            try
            {
                FirstStart = GetValueByName(str, "FirstStart") != "1";                
            }
            catch (Exception)
            {
            }

			// Stored under PackListPrefix and becomes empty when that key is missing. The ID below
			// is stored under PackListID and keeps its value when the text is not an integer.
			PackPrefix = GetValueByName(str, "PackListPrefix");
			
			try
            {
                PackID = Convert.ToInt32(GetValueByName(str, "PackListID"));
            }
            catch (Exception)
            {
            }

			EgaisInn = GetValueByName(str, "EgaisInn");
			EgaisPassword = GetValueByName(str, "EgaisPassword");
            CheckMarkPath = GetValueByName(str, "CheckMarkPath");

            // An empty CheckMarkPath from the file is replaced by the fixed program path, so it is
            // not left blank after loading.
            if (CheckMarkPath == null || CheckMarkPath == "")
                CheckMarkPath = "/Program Files/CheckMark 2/CheckMark2.exe";

            srvIP = GetValueByName(str, "SrvIP");

            WSLogin = GetValueByName(str, "WSLogin");
            WSPsw = GetValueByName(str, "WSPsw");
            WSDmn = GetValueByName(str, "WSDmn");
            try
            {
                WSTimeOut = Convert.ToInt32(GetValueByName(str, "WSTimeOut"));
            }
            catch (Exception)
            {
                WSTimeOut = 10;
            }
            MPPort = GetValueByName(str, "MPPort");
            MPBR = GetValueByName(str, "MPBR");
            MPMask = GetValueByName(str, "MPMask");
            MPMaskPack = GetValueByName(str, "MPMaskPack");

            attr1name = GetValueByName(str, "attr1name");
            if (attr1name == "")
            {
                attr1name = "Атрибут 1";
            }
            attr2name = GetValueByName(str, "attr2name");
            if (attr2name == "")
            {
                attr2name = "Атрибут 2";
            }
            attr3name = GetValueByName(str, "attr3name");
            if (attr3name == "")
            {
                attr3name = "Атрибут 3";
            }
            attr4name = GetValueByName(str, "attr4name");
            if (attr4name == "")
            {
                attr4name = "Атрибут 4";
            }
            attr5name = GetValueByName(str, "attr5name");
            if (attr5name == "")
            {
                attr5name = "Атрибут 5";
            }
            attr6name = GetValueByName(str, "attr6name");
            if (attr6name == "")
            {
                attr6name = "Атрибут 6";
            }
            attr7name = GetValueByName(str, "attr7name");
            if (attr7name == "")
            {
                attr7name = "Атрибут 7";
            }
            attr8name = GetValueByName(str, "attr8name");
            if (attr8name == "")
            {
                attr8name = "Атрибут 8";
            }
            attr9name = GetValueByName(str, "attr9name");
            if (attr9name == "")
            {
                attr9name = "Атрибут 9";
            }
            attr10name = GetValueByName(str, "attr10name");
            if (attr10name == "")
            {
                attr10name = "Атрибут 10";
            }

            GenerateParam1Name = GetValueByName(str, "GenerateParam1Name");
            if (GenerateParam1Name == "")
            {
                GenerateParam1Name = "Параметр 1";
            }
            GenerateParam2Name = GetValueByName(str, "GenerateParam2Name");
            if (GenerateParam2Name == "")
            {
                GenerateParam2Name = "Параметр 2";
            }

            AnticaptchaID = GetValueByName(str, "AnticaptchaID");

            // PhotoPath falls back to its default when empty, but unlike ImagePath below, no
            // directory is created for it here.
            PhotoPath = GetValueByName(str, "PhotoPath");
            if (PhotoPath == "")
            {
                PhotoPath = @"\My Documents\CalsaTix\DMPhotos";
            }

            // DBPath and ExchPath are only overwritten by non-empty values. A blank entry keeps
            // the field-initialiser defaults, not the application-directory path used for a new
            // file.
            string DBPathTest = GetValueByName(str, "DBPath");
            if (DBPathTest != "")
                DBPath = DBPathTest;

            string ExchPathTest = GetValueByName(str, "ExchPath");
            if (ExchPathTest != "")
                ExchPath = ExchPathTest;

            string ImagePathTest = GetValueByName(str, "ImagePath");
            if (ImagePathTest != null && ImagePathTest != "") 
                ImagePath = ImagePathTest;

            // Runs after ImagePath is final, so the directory is created for the path actually in
            // use. Any failure, such as an invalid path, is ignored and loading continues.
            try
            {
                if (!System.IO.Directory.Exists(ImagePath))
                    System.IO.Directory.CreateDirectory(ImagePath);
            }
            catch { }

            // The raw template text is kept here and parsed only as the last step of the
            // constructor.
            string bcTemplates_data = GetValueByName(str, "BCTemplates");

            useSNinPath = GetValueByName(str, "useSNinPath") == "True";

            NeedWS = GetValueByName(str, "UseWS") == "True";
            try
            {
                loaderTimerInterval = Convert.ToInt32(GetValueByName(str, "loaderTimerInterval"));
            }
            catch (Exception)
            {
                loaderTimerInterval = 0;
            }

            try
            {
                RFIDQtySymbolsInPrefix = Convert.ToInt32(GetValueByName(str, "RFIDQtySymbolsInPrefix"));
            }
            catch (Exception)
            {
            }

            try
            {
                RFIDQtySymbolsInBC = Convert.ToInt32(GetValueByName(str, "RFIDQtySymbolsInBC"));
            }
            catch (Exception)
            {
            }

            BluetoothPrint = GetValueByName(str, "BluetoothPrint") == "True";

            NeedFtp = GetValueByName(str, "NeedFtp") == "True";

            FtpHost = GetValueByName(str, "FtpHost");
            try
            {
                FtpPort = Convert.ToInt32(GetValueByName(str, "FtpPort"));
            }
            catch
            {
            }
            FtpLogin = GetValueByName(str, "FtpLogin");
            FtpPassword = GetValueByName(str, "FtpPassword");

            try
            {
                string ratio = GetValueByName(str, "RatioFontSize");
                // Example: a stored empty value gives 1.0 directly, while text that does not parse
                // falls into the catch and also gives 1.0.
                RatioFontSize = ratio == "" || ratio == null ? 1.0 : Convert.ToDouble(ratio);
            }
            catch
            {
                RatioFontSize = 1.0;
            }

            // Replaces BarcodeTemplates with the list decoded from the BCTemplates text; an empty
            // text leaves the list empty.
            SetBCTemplateFromString(bcTemplates_data);
        }

        /// <summary>
        /// Returns the text between &lt;cfgName&gt; and &lt;\cfgName&gt; in dataFromFile, or an
        /// empty string when the tags cannot be located. Values are returned as is, without
        /// trimming or unescaping, so a value must not itself contain its closing tag.
        /// </summary>
        public string GetValueByName(string dataFromFile, string cfgName)
        {
            try
            {
                // Both searches start at index 1; the file written by Write begins with <Root>, so
                // no setting tag sits at index 0. Because each tag includes the closing angle
                // bracket, attr1name does not match inside <attr10name>.
                int start = dataFromFile.IndexOf("<" + cfgName + ">", 1);
                int end = dataFromFile.IndexOf(@"<\" + cfgName + ">", 1);

                // The value starts just past the opening tag, whose length is the name plus two
                // brackets. Example: in <Root><A>xy<\A>, start is 6 and the value starts at 6 + 1
                // + 2 = 9. The closing tag is at 11, so the length 11 - 9 = 2 gives xy.
                return dataFromFile.Substring(start + (cfgName + "").Length + 2,
                                              end - (start + (cfgName + "").Length + 2));
            }
            catch
            {
                // Any exception ends here, including a null dataFromFile. When the closing tag, or
                // both tags, are missing, the computed length is negative, Substring throws, and
                // the empty string is returned.
                return "";
            }
        }

        /// <summary>
        /// Serialises every persisted field into the tag format read by the constructor and
        /// replaces DMCFG.txt with it. Numbers and bools use their default string conversion. Most
        /// flags are written as 1 or 0 and four as True or False, and each must match how the
        /// constructor reads that key.
        /// </summary>
        public void Write()
        {
            // Templates are encoded first so their text can be embedded in the BCTemplates tag.
            string bcTemplates_data = GetBCTemplateAsString();
            
            // Each entry is preceded by \n\r. Lookup is by tag name only, so neither the
            // separators nor the order of entries matter on reading.
            string data = "<Root>";
            data += "\n\r<DevType>" + DevType + @"<\DevType>";
            data += "\n\r<DBPath>" + DBPath + @"<\DBPath>";
            data += "\n\r<ExchPath>" + ExchPath + @"<\ExchPath>";
            data += "\n\r<useSNinPath>" + useSNinPath + @"<\useSNinPath>";
            data += "\n\r<loaderTimerInterval>" + loaderTimerInterval + @"<\loaderTimerInterval>";
            data += "\n\r<ScanBtnCode>" + ScanBtnCode + @"<\ScanBtnCode>";
            data += "\n\r<TaskBtnCode>" + TaskBtnCode + @"<\TaskBtnCode>";
            data += "\n\r<ExportBtnCode>" + ExportBtnCode + @"<\ExportBtnCode>";
            data += "\n\r<ImportBtnCode>" + ImportBtnCode + @"<\ImportBtnCode>";
            data += "\n\r<CellBtnCode>" + CellBtnCode + @"<\CellBtnCode>";
            data += "\n\r<MenuBtnCode>" + MenuBtnCode + @"<\MenuBtnCode>";
            data += "\n\r<PackBtnCode>" + PackBtnCode + @"<\PackBtnCode>";
            data += "\n\r<ViewModeBtnCode>" + ViewModeBtnCode + @"<\ViewModeBtnCode>";
            data += "\n\r<ExportControlBarcode>" + ExportControlBarcode + @"<\ExportControlBarcode>";
            data += "\n\r<CheckMarkType>" + CheckMarkType + @"<\CheckMarkType>";
            data += "\n\r<MPPort>" + MPPort + @"<\MPPort>";
            data += "\n\r<MPBR>" + MPBR + @"<\MPBR>";
            data += "\n\r<MPMask>" + MPMask + @"<\MPMask>";
            data += "\n\r<MPMaskPack>" + MPMaskPack + @"<\MPMaskPack>";
            data += "\n\r<attr1name>" + attr1name + @"<\attr1name>";
            data += "\n\r<attr2name>" + attr2name + @"<\attr2name>";
            data += "\n\r<attr3name>" + attr3name + @"<\attr3name>";
            data += "\n\r<attr4name>" + attr4name + @"<\attr4name>";
            data += "\n\r<attr5name>" + attr5name + @"<\attr5name>";
            data += "\n\r<attr6name>" + attr6name + @"<\attr6name>";
            data += "\n\r<attr7name>" + attr7name + @"<\attr7name>";
            data += "\n\r<attr8name>" + attr8name + @"<\attr8name>";
            data += "\n\r<attr9name>" + attr9name + @"<\attr9name>";
            data += "\n\r<attr10name>" + attr10name + @"<\attr10name>";
            data += "\n\r<GenerateParam1Name>" + GenerateParam1Name + @"<\GenerateParam1Name>";
            data += "\n\r<GenerateParam2Name>" + GenerateParam2Name + @"<\GenerateParam2Name>";
            data += "\n\r<UseWS>" + NeedWS + @"<\UseWS>";
            data += "\n\r<SrvIP>" + srvIP + @"<\SrvIP>";
            data += "\n\r<WSTimeOut>" + WSTimeOut + @"<\WSTimeOut>";
            data += "\n\r<WSLogin>" + WSLogin + @"<\WSLogin>";
            data += "\n\r<WSPsw>" + WSPsw + @"<\WSPsw>";
            data += "\n\r<WSDmn>" + WSDmn + @"<\WSDmn>";
            data += "\n\r<RFIDQtySymbolsInBC>" + RFIDQtySymbolsInBC + @"<\RFIDQtySymbolsInBC>";
            data += "\n\r<RFIDQtySymbolsInPrefix>" + RFIDQtySymbolsInPrefix + @"<\RFIDQtySymbolsInPrefix>";
            data += "\n\r<BCTemplates>" + bcTemplates_data + @"<\BCTemplates>";
            data += "\n\r<HasSoftKeyboard>" + (HasSoftKeyboard ? "1" : "0") + @"<\HasSoftKeyboard>";
            data += "\n\r<AskUpdateDoc>" + (AskUpdateDoc ? "1" : "0") + @"<\AskUpdateDoc>";
            data += "\n\r<CellWithoutScan>" + (CellWithoutScan ? "1" : "0") + @"<\CellWithoutScan>";
            data += "\n\r<CellWithoutScanOnEnter>" + (CellWithoutScanOnEnter ? "1" : "0") + @"<\CellWithoutScanOnEnter>";
            data += "\n\r<ExitFromCellAfterCancelTask>" + (ExitFromCellAfterCancelTask ? "1" : "0") + @"<\ExitFromCellAfterCancelTask>";            
            data += "\n\r<LoginAfterUnloadDoc>" + (LoginAfterUnloadDoc ? "1" : "0") + @"<\LoginAfterUnloadDoc>";
            data += "\n\r<ListFontIsBold>" + (ListFontIsBold ? "1" : "0") + @"<\ListFontIsBold>";
            data += "\n\r<ArtWithoutScan>" + (ArtWithoutScan ? "1" : "0") + @"<\ArtWithoutScan>";
            data += "\n\r<CommitArtOnServerError>" + (CommitArtOnServerError ? "1" : "0") + @"<\CommitArtOnServerError>";
            data += "\n\r<ShowUpdateDirsDialog>" + (ShowUpdateDirsDialog ? "1" : "0") + @"<\ShowUpdateDirsDialog>";
            data += "\n\r<CanUnloadDocManyTimes>" + (CanUnloadDocManyTimes ? "1" : "0") + @"<\CanUnloadDocManyTimes>";
            data += "\n\r<UseNotificationOnEgaisArtPart>" + (UseNotificationOnEgaisArtPart ? "1" : "0") + @"<\UseNotificationOnEgaisArtPart>";
            data += "\n\r<UseAnticaptcha>" + (UseAnticaptcha ? "1" : "0") + @"<\UseAnticaptcha>";

            data += "\n\r<SavePhoto>" + (SavePhoto ? "1" : "0") + @"<\SavePhoto>";
            data += "\n\r<TakePhotoWithQuestion>" + (TakePhotoWithQuestion ? "1" : "0") + @"<\TakePhotoWithQuestion>";

            data += "\n\r<AnticaptchaID>" + AnticaptchaID + @"<\AnticaptchaID>";
            data += "\n\r<FirstStart>" + (FirstStart ? "0" : "1") + @"<\FirstStart>";
			data += "\n\r<PackListPrefix>" + PackPrefix + @"<\PackListPrefix>";
			data += "\n\r<PackListID>" + PackID.ToString("G") + @"<\PackListID>";
			data += "\n\r<EgaisInn>" + EgaisInn + @"<\EgaisInn>";
			data += "\n\r<EgaisPassword>" + EgaisPassword + @"<\EgaisPassword>";
            data += "\n\r<CheckMarkPath>" + CheckMarkPath + @"<\CheckMarkPath>";
            data += "\n\r<BluetoothPrint>" + BluetoothPrint + @"<\BluetoothPrint>";
            data += "\n\r<NeedFtp>" + NeedFtp + @"<\NeedFtp>";
            data += "\n\r<FtpHost>" + FtpHost + @"<\FtpHost>";
            data += "\n\r<FtpPort>" + FtpPort + @"<\FtpPort>";
            data += "\n\r<FtpLogin>" + FtpLogin + @"<\FtpLogin>";
            data += "\n\r<FtpPassword>" + FtpPassword + @"<\FtpPassword>";
            data += "\n\r<ImagePath>" + ImagePath + @"<\ImagePath>";
            data += "\n\r<PhotoPath>" + PhotoPath + @"<\PhotoPath>";

			data += "\n\r<LastFilterArt>" + LastFilterArt + @"<\LastFilterArt>";
			
            data += "\n\r<RatioFontSize>" + RatioFontSize + @"<\RatioFontSize>";

            // In a normal string \\ is one backslash, so this closes the root with <\Root>,
            // matching the closing-tag form used for every entry.
            data += "\n\r<\\Root>";
            FileStream fs = null;
            try
            {
                // FileMode.Create truncates an existing file, so the whole settings file is
                // replaced on every save.
                fs = new FileStream(strAppDir + "\\DMCFG.txt", FileMode.Create);
                byte[] buffer = new byte[data.Length];

                Encoding enc;
                try
                {
                    enc = Encoding.GetEncoding(1251);
                }
                catch (NotSupportedException)
                {
                    enc = Encoding.Unicode;
                }
                // Encoded with the same code page choice the constructor uses for reading.
                buffer = enc.GetBytes(data);
                fs.Write(buffer, 0, buffer.Length);
                fs.Close();
            }
            catch (Exception e)
            {
                if (fs != null)
                    fs.Close();
                // The stream is closed before the error is rethrown as a plain Exception carrying
                // the original message. Callers, including the constructor for a new file, see
                // this exception.
                throw new Exception("Ошибка записи настроек:" + e.Message);
            }

        }
        /// <summary>
        /// Readonly only fixes the list reference. SetBCTemplateFromString clears and refills this
        /// same list, so any holder of the reference sees the reloaded contents.
        /// </summary>
        public readonly List<BarcodeTemplate> BarcodeTemplates = new List<BarcodeTemplate>();
        /// <summary>
        /// Encodes each template as eight |-separated fields ending with =, and an empty list gives
        /// an empty string. Example: prefix 22, indexes 2, 7, 7, 9, 9, 12 and type X give
        /// 22|2|7|7|9|9|12|X=. Prefix and type text must not contain | or = to be split back
        /// correctly.
        /// </summary>
        public string GetBCTemplateAsString()
        {
            string result = "";

            foreach (BarcodeTemplate bcTemplateItem in BarcodeTemplates)
            {
                result = result +
                    bcTemplateItem.BCPrefix + "|" +
                    bcTemplateItem.BCStartIndex + "|" +
                    bcTemplateItem.BCEndIndex + "|" +
                    bcTemplateItem.KGStartIndex + "|" +
                    bcTemplateItem.KGEndIndex + "|" +
                    bcTemplateItem.GMStartIndex + "|" +
                    bcTemplateItem.GMEndIndex + "|" +
                    bcTemplateItem.BCType + "=";
            }
            return result;
        }
        public void SetBCTemplateFromString(string Data)
        {
            BarcodeTemplates.Clear();
            // The trailing = written after every template leaves an empty last piece, which the
            // check below skips.
            string[] arrTemplates = Data.Split('=');
            foreach(string tmpItem in arrTemplates)
            {
                if (tmpItem == "")
                    continue;

                BarcodeTemplate bctmp = new BarcodeTemplate();
                // Fields are taken by position, so missing trailing fields leave the
                // BarcodeTemplate defaults. Non-numeric index text makes Convert.ToInt32 throw,
                // and that exception is not caught here or in the constructor.
                string[] arrFields = tmpItem.Split('|');
                if (arrFields.Length > 0)
                    bctmp.BCPrefix = arrFields[0];
                if (arrFields.Length > 1)
                    bctmp.BCStartIndex = Convert.ToInt32(arrFields[1]);
                if (arrFields.Length > 2)
                    bctmp.BCEndIndex = Convert.ToInt32(arrFields[2]);
                if (arrFields.Length > 3)
                    bctmp.KGStartIndex = Convert.ToInt32(arrFields[3]);
                if (arrFields.Length > 4)
                    bctmp.KGEndIndex = Convert.ToInt32(arrFields[4]);
                if (arrFields.Length > 5)
                    bctmp.GMStartIndex = Convert.ToInt32(arrFields[5]);
                if (arrFields.Length > 6)
                    bctmp.GMEndIndex = Convert.ToInt32(arrFields[6]);
                if (arrFields.Length > 7)
                    bctmp.BCType = arrFields[7];
                BarcodeTemplates.Add(bctmp);
            }
        }

        /// <summary>
        /// Application directory passed to the constructor; both the reader and Write place
        /// DMCFG.txt directly inside it.
        /// </summary>
        private string strAppDir;
    }
}
