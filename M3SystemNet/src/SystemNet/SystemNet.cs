/*
 * Exposes functions exported by the native M3System.dll as instance methods of SystemNet, each
 * forwarding its arguments to a P/Invoke declaration and returning the native result unchanged.
 * Methods that return text allocate a StringBuilder with capacity 2711, let the native function
 * fill it, and convert it to a string. GetOSVersionInfo and GetVersionInfo both write the shared
 * public field m_strVersion, so its content reflects whichever of them ran last. The structs and
 * enum describe values passed to or returned from these calls.
 */
using System;

namespace SystemNet
{
#region DEVICE_INFO
    /// <summary>
    /// Named integer codes 0 through 8. GetDeviceInfo returns a plain int rather than this enum, so
    /// comparing its result with these members needs a cast.
    /// </summary>
    public enum DEVICE_INFO
    {
        DEVICE_M3SKY = 0x00000000,
        DEVICE_M3SKYSAM = 0x00000001,
        DEVICE_M3ORANGE = 0x00000002,
        DEVICE_M3SMARTCE = 0x00000003,
        DEVICE_M3SMARTWM = 0x00000004,
        DEVICE_M3T = 0x00000005,
        DEVICE_M3ORANGEPLUS = 0x00000006,
        DEVICE_Pos = 0x00000007,
        DEVICE_MM3 = 0x00000008,
    };
#endregion

    /// <summary>
    /// Passed to the native side by out or ref, so the marshaler lays the fields out in declaration
    /// order. Reordering, adding or retyping fields changes the layout the native code reads and
    /// writes. Each bool crosses as a 4-byte Win32 BOOL under default marshaling.
    /// </summary>
    public struct GSensor_PARAMS
    {
        public int GsensorEnable;
        public bool DisplayRotate;
        public bool MotionDisplayOff;
        public bool MotionDisplayWakeup;
        public bool MotionSleepOn;
        public bool MotionSleepWakeup;
        public bool MotionSleepOnPrevent;
        public bool MotionStateCheck;
        public bool DisPlayMenuCheck;
        public bool SuspendMenuCheck;
    };

    /// <summary>
    /// The constructor stores both references as given without copying, so later appends to the
    /// same StringBuilder are visible through BootVer.
    /// </summary>
    public struct BOOT_OS_INFO
    {
        public System.Text.StringBuilder  BootVer;
        public string szOSName;

        public BOOT_OS_INFO(System.Text.StringBuilder  BootVer, string szOSName)
        {
            this.BootVer = BootVer;
            this.szOSName = szOSName;
        }

    };

    public class SystemNet
    {
        /// <summary>
        /// GetVersionInfo appends this to the native version text. The leading carriage return and
        /// line feed put it on its own line.
        /// </summary>
        private const string SYSTEMNET_VERSION = "\r\nNetDLL Ver : 1.1.3 (20131004)" ;

        
        /// <summary>
        /// Each import is resolved when it is first called. If M3System.dll or the named export
        /// cannot be found, that call throws DllNotFoundException or EntryPointNotFoundException
        /// instead of returning false.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_BacklightOn( bool bOn );
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_KeypadLock( bool bOn );
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern void SYSTEM_SetSleepMode();
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_Vibrate( bool bOn );
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern void SYSTEM_Reboot();
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_Cleanboot( bool bOn );
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern void SYSTEM_VolumeMute();
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern void SYSTEM_SetVolumeLevel( int m_nVolume );
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern int SYSTEM_GetVolumeLevel();
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern void SYSTEM_SetPhoneVolumeLevel(int m_nVolume);
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern int SYSTEM_GetPhoneVolumeLevel();
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern void SYSTEM_SetBacklightlevel( int m_dwBright );
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern int SYSTEM_GetBacklightlevel();
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_SetPowerTimeOut(int PowerType, int nTimeOut);
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern int SYSTEM_GetPowerTimeOut(int PowerType);
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_SetBackLightTimeOut(int PowerType, bool bCheck, int nTimeOut);
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern int SYSTEM_GetBackLightTimeOut(int PowerType);
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_SetCpuClock(int cpu);
        /// <summary>
        /// The native function fills getclock through the out parameter and separately returns an
        /// int. The wrapper hands both back unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern int SYSTEM_GetCpuClock(out IntPtr getclock);
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_SetWlan( bool bOn );
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_GetWlan();
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_SetBluetooth(bool bOn);
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_GetBluetooth();
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_GetBatteryState();
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern int SYSTEM_GetBatteryLifePercent();
        /// <summary>
        /// For a StringBuilder argument, the marshaler passes a writable buffer sized to the
        /// builder's capacity and copies the native text back into the builder after the call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_GetSerialNumber(System.Text.StringBuilder  szSerial);
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_GetGUID(System.Text.StringBuilder szGUID);
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_GetGSensorValue(out GSensor_PARAMS pGSensor_PARAMS);
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_SetGSensorValue(ref GSensor_PARAMS pGSensor_PARAMS);
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_GetOSVersionInfo(System.Text.StringBuilder strVersionInfo);
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern int SYSTEM_GetDeviceInfo();
        [System.Runtime.InteropServices.DllImport("M3System.dll")]
        private static extern bool SYSTEM_GetVersionInfo(System.Text.StringBuilder pszVersion );

        /// <summary>
        /// The methods taking a PowerType parameter shadow this field, so they forward the caller's
        /// argument and never read this value.
        /// </summary>
        private int PowerType = 0;

        /// <summary>
        /// Both GetOSVersionInfo and GetVersionInfo overwrite this field. After GetVersionInfo it
        /// holds native text plus SYSTEMNET_VERSION, and after GetOSVersionInfo it holds the OS
        /// text alone.
        /// </summary>
        public string m_strVersion;


        /// <summary>
        /// Each one-line wrapper performs no range or state checks. Arguments go to the native
        /// function unchanged, and any native false or int result comes straight back to the
        /// caller.
        /// </summary>
        public bool BacklightOn( bool bOn ){            return SYSTEM_BacklightOn( bOn );        }
        public bool KeypadLock( bool bOn ){            return SYSTEM_KeypadLock( bOn );        }
        public void SetSleepMode()   { SYSTEM_SetSleepMode();  }
        public bool Vibrate( bool bOn ){            return SYSTEM_Vibrate( bOn );        }
        public void Reboot() {SYSTEM_Reboot();    }
        public bool Cleanboot( bool bOn ){            return SYSTEM_Cleanboot( bOn );        }
        public void VolumeMute() {  SYSTEM_VolumeMute();   }
        public void SetVolumeLevel( int m_nVolume ){SYSTEM_SetVolumeLevel( m_nVolume );}
        public int  GetVolumeLevel(){            return SYSTEM_GetVolumeLevel();        }
        public void  SetPhoneVolumeLevel( int m_nVolume ){SYSTEM_SetPhoneVolumeLevel( m_nVolume );}
        public int  GetPhoneVolumeLevel(){            return SYSTEM_GetPhoneVolumeLevel();        }
        public void SetBacklightlevel( int m_nBright ){SYSTEM_SetBacklightlevel(m_nBright);}
        public int  GetBacklightlevel( ){            return SYSTEM_GetBacklightlevel();        }
        /// <summary>
        /// PowerType and nTimeOut are forwarded untouched. Their meaning and accepted ranges are
        /// decided by the native function.
        /// </summary>
        public bool SetPowerTimeOut(int PowerType, int nTimeOut) { return SYSTEM_SetPowerTimeOut(PowerType, nTimeOut); }
        public int GetPowerTimeOut(int PowerType) { return SYSTEM_GetPowerTimeOut(PowerType); }
        public bool SetBackLightTimeOut(int PowerType, bool bCheck, int nTimeOut) { return SYSTEM_SetBackLightTimeOut(PowerType, bCheck, nTimeOut); }
        public int GetBackLightTimeOut(int PowerType) { return SYSTEM_GetBackLightTimeOut(PowerType); }
        public bool SetCpuClock(int cpu) { return SYSTEM_SetCpuClock(cpu); }
        public int GetCpuClock(out IntPtr getclock) { return SYSTEM_GetCpuClock(out getclock); }
        public bool SetWlan( bool bOn ){            return SYSTEM_SetWlan( bOn );        }
        public bool GetWlan(){             return SYSTEM_GetWlan();        }
        public bool SetBluetooth(bool bOn) { return SYSTEM_SetBluetooth(bOn); }
        public bool GetBluetooth() { return SYSTEM_GetBluetooth(); }
        public bool GetBatteryState(){            return SYSTEM_GetBatteryState();        }

        public int  GetBatteryLifePercent(){            return SYSTEM_GetBatteryLifePercent();        }
        /// <summary>
        /// The native bool result is discarded. If the call writes nothing, the empty builder
        /// yields an empty string, so callers cannot tell a failure from an empty serial number.
        /// </summary>
        public string GetSerialNumber() { System.Text.StringBuilder strSerial = new System.Text.StringBuilder(2711); SYSTEM_GetSerialNumber(strSerial); return strSerial.ToString(); }
        /// <summary>
        /// Same pattern as GetSerialNumber: a 2711-capacity buffer is filled natively, and the
        /// success flag is ignored.
        /// </summary>
        public string GetGuid() { System.Text.StringBuilder strGUID = new System.Text.StringBuilder(2711); SYSTEM_GetGUID(strGUID); return strGUID.ToString(); }

        /// <summary>
        /// The out parameter lets the native side fill every field of the struct. The returned bool
        /// is the only signal of whether those values are meaningful.
        /// </summary>
        public bool GetGSensorValue(out GSensor_PARAMS pGSensor_PARAMS) { return SYSTEM_GetGSensorValue(out pGSensor_PARAMS); }
        public bool SetGSensorValue(ref GSensor_PARAMS pGSensor_PARAMS) { return SYSTEM_SetGSensorValue(ref pGSensor_PARAMS); }
        /// <summary>
        /// Ignores the native success flag, stores the text in m_strVersion and returns it. An
        /// empty buffer stores and returns an empty string.
        /// </summary>
        public string GetOSVersionInfo()
        {
            System.Text.StringBuilder strVersionInfo = new System.Text.StringBuilder(2711);

            SYSTEM_GetOSVersionInfo(strVersionInfo);
            m_strVersion = strVersionInfo.ToString();
            return m_strVersion;
        }

        public int GetDeviceInfo() { return SYSTEM_GetDeviceInfo(); }

        /// <summary>
        /// The result is the native text followed by SYSTEMNET_VERSION. For example, native text
        /// "A" gives "A", a line break, then the library's version line. When the native call
        /// writes nothing, the result still contains the appended line.
        /// </summary>
        public string GetVersionInfo()
        {
            System.Text.StringBuilder strGetVersion = new System.Text.StringBuilder(2711);

            SYSTEM_GetVersionInfo(strGetVersion);
            m_strVersion = strGetVersion.ToString() + SYSTEMNET_VERSION;
            return m_strVersion;
        }
    }
}
