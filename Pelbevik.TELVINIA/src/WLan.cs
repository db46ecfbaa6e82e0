/*
 * Wraps a native WLAN library in a .NET component. Three classes hold string constants for
 * authentication, encryption and security choices, and WLan turns the native calls into properties
 * and methods. Reads hand the native side a StringBuilder to fill and return its text, or an empty
 * string when the call throws. The native side returns access-point lists as one delimited string,
 * which GetAPList and GetAPListEx split into records. The IP properties share three buffers that
 * every read refreshes, and they check SSID first so no address is queried while SSID reads empty.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelbevik.TELVINIA
{
	/// <summary>
	/// Text values for the authentication argument of the connect methods. WLan forwards such
	/// strings to the native library without checking them.
	/// </summary>
	public class WLan_Auth
	{
		public WLan_Auth()
		{
		}

		public static string OPEN = "open";
		public static string SHARED = "shared";
		public static string WPA_PSK = "wpa-psk";
		public static string WPA = "wpa";
		public static string WPA2_PSK = "wpa2-psk";
		public static string WPA2 = "wpa2";
	}

	/// <summary>
	/// Text values for the encryption argument. As with WLan_Auth, nothing in WLan validates them
	/// before they reach the native call.
	/// </summary>
	public class WLan_Encrypt
	{
		public WLan_Encrypt()
		{
		}

		public static string DISABLED = "disabled";
		public static string WEP = "wep";
		public static string TKIP = "tkip";
		public static string AES = "aes";
	}

	/// <summary>
	/// Text values for the strSecurity argument of the connect overloads that also take a user name
	/// and password.
	/// </summary>
	public class WLan_Security
	{
		public WLan_Security()
		{
		}

		public static string NONE = "none";
		public static string TLS = "tls";
		public static string PEAP = "peap";
	}

    /// <summary>
    /// Holds no connection state of its own apart from the three IP buffers. Every property read
    /// calls the native library again, so each value is current but costs a native call.
    /// </summary>
    public class WLan : System.ComponentModel.Component
    {
        #region enum/const

        /// <summary>
        /// Status read by WLanStatus: a native result of 0 maps to Off, and any other value maps to
        /// On.
        /// </summary>
        public enum enumStatus : int
        {
            Off = 0,
            On = 1
        }

        #endregion

        #region DLL import
        // Enable/Disable Wlan
        [DllImport("BBWLanCE.dll", SetLastError = true)]
        private static extern int BBWlanEnable();
        [DllImport("BBWLanCE.dll", SetLastError = true)]
        private static extern int BBWlanDisable();
        [DllImport("BBWLanCE.dll", SetLastError = true)]
        private static extern Int32 BBGetWLanStatus();
        [DllImport("BBWLanCE.dll", SetLastError = true)]
        private static extern void BBGetFirstWirelessNetworkCard(StringBuilder szCardName);
        [DllImport("BBWLanCE.dll", SetLastError = true)]
        private static extern void BBGetModemMACAddress(StringBuilder szMacAddress);
        [DllImport("BBWLanCE.dll", SetLastError = true)]
        private static extern void BBGetSSID(StringBuilder szSSID);

        [DllImport("BBWLanCE.dll", SetLastError = true)]
        private static extern void BBGetMACAddress(StringBuilder szMacAddress);
        [DllImport("BBWLanCE.dll", SetLastError = true)]
        private static extern void BBGetIPAddress(StringBuilder szIPAddress, StringBuilder szSubnetMask, StringBuilder szGateway);
        [DllImport("BBWLanCE.dll", SetLastError = true)]
        private static extern void BBGetAvailableNetworksList2(StringBuilder strAPInfo);
        [DllImport("BBWLanCE.dll", SetLastError = true)]
        private static extern void BBConnect(String szSSID, String szAuth, String szEncrypt, String szKey);

        [DllImport("BBWLanCE.dll", SetLastError = true)]
        private static extern void BBWepConnect(String szSSID, String szAuth, String szEncrypt, String szKeyIndex, String szKey);

        [DllImport("BBWLanCE.dll", SetLastError = true)]
        private static extern void BBGetAvailableNetworksListEx2(StringBuilder strAPInfo);
        [DllImport("BBWLanCE.dll", SetLastError = true)]
        private static extern void BBConnectEx(String szSSID, String szAuth, String szEncrypt, String szKeyIndex, String szKey, Boolean bHidden, String szSecurity);
        [DllImport("BBWLanCE.dll", SetLastError = true)]
        private static extern void BBConnect8021x(String szSSID, String szAuth, String szEncrypt, String szKeyIndex, String szKey, Boolean bHidden, String szSecurity, String szUser, String szPass, Boolean bSavePW);
        [DllImport("BBWLanCE.dll", SetLastError = true)]
        private static extern void BBDisconnect();

        #endregion

        StringBuilder strIP = new StringBuilder(20);
        StringBuilder strSubnet = new StringBuilder(20);
        StringBuilder strGateway = new StringBuilder(20);

        #region Constructor

        public WLan()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds the component to the designer container so it is disposed together with that
        /// container.
        /// </summary>
        public WLan(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        #endregion

        #region Property

        public String CardName
        {
            get
            {
                try
                {
                    // This capacity of ten characters is the buffer size handed to the native
                    // call. An exception from the call yields an empty name.
                    StringBuilder szCardName = new StringBuilder(10);
                    BBGetFirstWirelessNetworkCard(szCardName);
                    return szCardName.ToString();
                }
                catch
                {
                    return "";
                }
            }
        }

        public String BSSID
        {
            get
            {
                try
                {
                    StringBuilder szMacAddress = new StringBuilder(20);
                    BBGetMACAddress(szMacAddress);
                    return szMacAddress.ToString();
                }
                catch
                {
                    return "";
                }
            }
        }

        public String MAC
        {
            get
            {
                // The buffer is created outside the try so the catch can empty it. If the native
                // call throws after writing part of it, the property returns an empty string
                // rather than partial text.
                StringBuilder szMacAddress = new StringBuilder(20);

                try
                {
                    BBGetModemMACAddress(szMacAddress);
                }
                catch
                {
                    szMacAddress.Remove(0, szMacAddress.Length);
                }

                return szMacAddress.ToString();
            }
        }

        public String SSID
        {
            get
            {
                try
                {
                    // A capacity of 33 leaves room for a 32-octet SSID, the 802.11 maximum, plus a
                    // terminator. An empty result is what the IP properties treat as no network.
                    StringBuilder szSSID = new StringBuilder(33);
                    BBGetSSID(szSSID);
                    return szSSID.ToString();
                }
                catch
                {
                    return "";
                }
            }
        }

        public String IPAddress
        {
            get
            {
                try
                {
                    // Skips the native address query when SSID is empty and returns an empty
                    // string instead.
                    if (SSID == "") { return ""; }

                    // Fills all three shared buffers at once. Only the address buffer is read
                    // here; SubnetMask and Gateway repeat the same call for their part.
                    BBGetIPAddress(strIP, strSubnet, strGateway);
                    return strIP.ToString();
                }
                catch
                {
                    return "";
                }
            }
        }

        public String SubnetMask
        {
            get
            {
                try
                {
                    if (SSID == "") { return ""; }

                    BBGetIPAddress(strIP, strSubnet, strGateway);
                    return strSubnet.ToString();
                }
                catch
                {
                    return "";
                }
            }
        }

        public String Gateway
        {
            get
            {
                try
                {
                    if (SSID == "") { return ""; }

                    BBGetIPAddress(strIP, strSubnet, strGateway);
                    return strGateway.ToString();
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Unlike the properties, this method has no try/catch, so a failure to load or call the
        /// native library propagates to the caller. A native result of 0 means failure, and any
        /// other value means success.
        /// </summary>
        public Boolean Open()
        {
            if (BBWlanEnable() == 0) { return false; }
            return true;
        }

        /// <summary>
        /// Follows the same convention as Open: a native result of 0 gives false.
        /// </summary>
        public Boolean Close()
        {
            if (BBWlanDisable() == 0) { return false; }
            return true;
        }

        #endregion

        #region method

        /// <summary>
        /// Parses records separated by ';', whose fields are separated by '|' in the order SSID,
        /// MAC, RSSI, channel, auth, encryption. For example,
        /// "Lab|00:11:22:33:44:55|-61|6|wpa2-psk|aes;" loses its final character and gives one
        /// record with lRSSI -61 and nChannel 6.
        /// </summary>
        public List<APINFO> GetAPList()
        {
            List<APINFO> l = new List<APINFO>();

            try
            {
                l.Clear();

                StringBuilder sb = new StringBuilder(2048);
                BBGetAvailableNetworksList2(sb);
                string result = sb.ToString();
                // Drops the trailing separator. An empty native result makes Remove throw, and the
                // outer catch then returns an empty list.
                result = result.Remove(result.Length - 1, 1);

                string[] apnet = result.Split(new char[] { ';' });
                foreach (string ap in apnet)
                {
                    string[] apstr = ap.Split(new char[] { '|' });

                    APINFO ac = new APINFO();
                    ac.szSSID = apstr[0];
                    ac.szMAC = apstr[1];
                    // A non-numeric RSSI or channel is ignored: the field keeps the value a new
                    // APINFO has, and the record is still added.
                    try
                    {
                        ac.lRSSI = Int32.Parse(apstr[2]);
                    }
                    catch { }
                    try
                    {
                        ac.nChannel = UInt32.Parse(apstr[3]);
                    }
                    catch { }
					// A record with fewer than six fields throws here or above. The outer catch
					// then ends the loop and returns the records added so far.
					ac.szAuth = apstr[4];
					ac.szEncrypt = apstr[5];

                    l.Add(ac);
                }
            }
            catch { }

            return l;
        }

		/// <summary>
		/// Forwards the SSID, auth and encryption of a scanned entry plus the key. Any exception is
		/// swallowed, and nothing reports whether the connection succeeded.
		/// </summary>
		public void Connect(APINFO ap, String strKey)
        {
            try
            {
				BBConnect(ap.szSSID, ap.szAuth, ap.szEncrypt, strKey);
            }
            catch { }
        }


		public void Connect(String strSSID, String strAuth, String strEncrypt, String strKey)
        {
            try
            {
				BBConnect(strSSID, strAuth, strEncrypt, strKey);
            }
            catch { }
        }

		/// <summary>
		/// WEP variant that also passes a key index string to the native call.
		/// </summary>
		public void WepConnect(APINFO ap, String strKeyIndex, String strKey)
        {
            try
            {
				BBWepConnect(ap.szSSID, ap.szAuth, ap.szEncrypt, strKeyIndex, strKey);
            }
            catch { }
        }


		public void WepConnect(String strSSID, String strAuth, String strEncrypt, String strKeyIndex, String strKey)
        {
            try
            {
				BBWepConnect(strSSID, strAuth, strEncrypt, strKeyIndex, strKey);
            }
            catch { }
        }

		/// <summary>
		/// Uses the same parsing as GetAPList, with an optional seventh field for the ad-hoc flag.
		/// </summary>
		public List<APINFOEX> GetAPListEx()
        {
			List<APINFOEX> l = new List<APINFOEX>();

            try
            {
                l.Clear();

                StringBuilder sb = new StringBuilder(2048);
                BBGetAvailableNetworksListEx2(sb);
                string result = sb.ToString();
                result = result.Remove(result.Length - 1, 1);

                string[] apnet = result.Split(new char[] { ';' });
                foreach (string ap in apnet)
                {
                    string[] apstr = ap.Split(new char[] { '|' });

                    APINFOEX ac = new APINFOEX();
                    ac.szSSID = apstr[0];
                    ac.szMAC = apstr[1];
                    try
                    {
                        ac.lRSSI = Int32.Parse(apstr[2]);
                    }
                    catch { }
                    try
                    {
                        ac.nChannel = UInt32.Parse(apstr[3]);
                    }
                    catch { }
                    ac.szAuth = apstr[4];
                    ac.szEncrypt = apstr[5];
                    // A seventh field of "0" means false, and any other text means true. When the
                    // field is missing, the index error is caught and bAdhoc keeps its default.
                    try
                    {
                        ac.bAdhoc = (apstr[6].Equals("0") ? false : true);
                    }
                    catch { }

                    l.Add(ac);
                }
            }
            catch { }

            return l;
        }

        /// <summary>
        /// Passes an empty security string, so this overload and its string twin use the extended
        /// native call without user credentials.
        /// </summary>
        public void Connect(APINFO ap, String strKeyIndex, String strKey, Boolean isHidden)
        {
            try
            {
                BBConnectEx(ap.szSSID, ap.szAuth, ap.szEncrypt, strKeyIndex, strKey, isHidden, "");
            }
            catch { }
        }

        public void Connect(String strSSID, String strAuth, String strEncrypt, String strKeyIndex, String strKey, Boolean isHidden)
        {
            try
            {
                BBConnectEx(strSSID, strAuth, strEncrypt, strKeyIndex, strKey, isHidden, "");
            }
            catch { }
        }

        /// <summary>
        /// Credential overload: strSecurity, for instance a WLan_Security value, goes to
        /// BBConnect8021x together with the user, password and isSave.
        /// </summary>
        public void Connect(APINFO ap, String strKeyIndex, String strKey, Boolean isHidden, String strSecurity, String strUser, String strPass, Boolean isSave)
        {
            try
            {
                BBConnect8021x(ap.szSSID, ap.szAuth, ap.szEncrypt, strKeyIndex, strKey, isHidden, strSecurity, strUser, strPass, isSave);
            }
            catch { }
        }

        public void Connect(String strSSID, String strAuth, String strEncrypt, String strKeyIndex, String strKey, Boolean isHidden, String strSecurity, String strUser, String strPass, Boolean isSave)
        {
            try
            {
                BBConnect8021x(strSSID, strAuth, strEncrypt, strKeyIndex, strKey, isHidden, strSecurity, strUser, strPass, isSave);
            }
            catch { }
        }

        /// <summary>
        /// Exceptions from the native disconnect are swallowed, so the call returns normally even
        /// when the library cannot be reached.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                BBDisconnect();
            }
            catch { }
        }

        #endregion

        #region status

        /// <summary>
        /// Unlike Open, this property reports a failing native call as Off instead of throwing.
        /// </summary>
        public enumStatus WLanStatus
        {
            get
            {
                try
                {
                    if (BBGetWLanStatus() == 0) { return enumStatus.Off; }
                    return enumStatus.On;
                }
                catch
                {
                    return enumStatus.Off;
                }
            }
        }

        #endregion

        #region windows generate Code

        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용하고 있는 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the designer container, while base disposal runs in
            // both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
