/*
 * Wraps a native display API to read and set backlight dimming and to switch the screen off and
 * on. The brightness level is cached in a field. The constructors seed it from the device. The
 * property setter writes to the device and updates the cache only when the native call returns
 * zero. Each read or write opens a fresh handle, uses it and closes it. Screen power is a native
 * toggle, so a shared flag records whether the screen is off and decides when a toggle is needed.
 */
namespace Pelbevik.TELVINIA {
	using System;
    using System.ComponentModel;
	using System.Runtime.InteropServices;

	public class LCD : Component {		

		/// <summary>
		/// Sixteen levels whose values 0 to 15 are passed straight to the native dimming call.
		/// </summary>
		public enum enumBrightness {
			Levl01 = 0,
			Levl02,
			Levl03,
			Levl04,
			Levl05,
			Levl06,
			Levl07,
			Levl08,
			Levl09,
			Levl10,
			Levl11,
			Levl12,
			Levl13,
			Levl14,
			Levl15,
			Levl16
		};

	[DllImport("BBSysApi.dll", EntryPoint="BBLCDOpen", SetLastError=true)]
	private static extern System.IntPtr BBLCDOpen(uint dwReserved);
	[DllImport("BBSysApi.dll", EntryPoint="BBLCDClose", SetLastError=true)]
	private static extern uint BBLCDClose(System.IntPtr hLCD);
	[DllImport("BBSysApi.dll", EntryPoint="BBLCDGetDimm", SetLastError=true)]
	private static extern uint BBLCDGetDimm(System.IntPtr hLCD, ref uint pdwLevel);
	[DllImport("BBSysApi.dll", EntryPoint="BBLCDSetDimm", SetLastError=true)]
	private static extern uint BBLCDSetDimm(System.IntPtr hLCD, uint dwLevel);
	[DllImport("BBAppApi.dll", EntryPoint="BBLCDSetToggleScreen", SetLastError=true)]
	private static extern void BBLCDSetToggleScreen();
	
		#region Property

		[System.ComponentModel.DefaultValue(0)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		enumBrightness brightness = enumBrightness.Levl08;
		
		/// <summary>
		/// Reading returns the cached level without asking the device; exceptions from the native
		/// write are swallowed and leave the cache unchanged.
		/// </summary>
		public enumBrightness LCDBrightness{
			
			get{
				return brightness;
			}
			set{
				
				try{
					if(SetBrightness(Convert.ToInt16(value)))
						brightness = value;
				}catch(Exception){}
			}
		}

		#endregion Property

		#region Methods

		private System.ComponentModel.IContainer components = null;

		public LCD() {
			InitializeComponent();
            try{
	            // The field initializer has already set Levl08, so if the native read throws, that
	            // level stays.
	            brightness = (enumBrightness)GetBrightness();
            }catch{}
        }

		public LCD(System.ComponentModel.IContainer container) {
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
            try{ 
                brightness = (enumBrightness)GetBrightness();
            }catch{}
		}
		
		private int GetBrightness(){
                                  	
			uint nRes, nLevel = 0;	
			IntPtr hLCD;

			hLCD = BBLCDOpen(0);
			nLevel = 0;
			nRes = BBLCDGetDimm(hLCD, ref nLevel);
			BBLCDClose(hLCD);

			// A nonzero result means the read did not succeed, so the cached level is returned and
			// the constructor's assignment changes nothing.
			return nRes == 0 ? (int)nLevel : (int)brightness;
		}

		private bool SetBrightness(int nLevel){		
			uint nRes;
			IntPtr hLCD;
                                              	
			hLCD = BBLCDOpen(0);
			nRes = BBLCDSetDimm(hLCD, (uint)nLevel);
			BBLCDClose(hLCD);
			return nRes == 0;
		}
		
		#endregion Methods
		#region Toggle Mehods
		/// <summary>
		/// Static, so every LCD instance shares one on/off state; it starts false, so a first
		/// PowerOn makes no native call.
		/// </summary>
		static bool screenOff;

		/// <summary>
		/// Toggles only when the screen is believed on, so repeated calls do not switch it back on.
		/// </summary>
		public void PowerOff(){
			if(!screenOff)
				BBLCDSetToggleScreen();				
			screenOff = true;
		}

		public void PowerOn(){
			if(screenOff)
				BBLCDSetToggleScreen();
			screenOff = false;
		}
		#endregion Toggle Mehods

		#region Component Designer generated code
		
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
					if(components != null) {
							components.Dispose();
					}
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
		}
		#endregion
    }
}
