using System;

namespace Pelbevik.TELVINIA
{
    /// <summary>
    /// 무선 AP 정보 (GetAPList)
    /// </summary>
    public class APINFO
    {
        public string szSSID;
        public string szMAC;
        public int lRSSI;
        public uint nChannel;
        public string szAuth;
        public string szEncrypt;
    }

    /// <summary>
    /// 무선 AP 정보, Ad-hoc 여부 포함 (GetAPListEx)
    /// </summary>
    public class APINFOEX : APINFO
    {
        public bool bAdhoc;
    }
}
