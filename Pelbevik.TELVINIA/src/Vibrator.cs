/*
 * Drives a vibration motor through a native on/off call, either until Stop is called or for a
 * timed span on a background thread. The th field lets a newer timed request take over from an
 * older one.
 */
namespace Pelbevik.TELVINIA {
    using System.ComponentModel;
	using System.Runtime.InteropServices;
    using System.Threading;

	public class Vibrator : System.ComponentModel.Component {
		#region System Signature

		[DllImport("BBSysapi.DLL", EntryPoint="BBCDMAMotor", SetLastError=true)]
		private static extern uint BBCDMAMotor(int bTrunOn);

		private Thread th = null;

		#endregion
		#region - Constructor
		public Vibrator() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public Vibrator(System.ComponentModel.IContainer container) {

			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		#endregion Constructor

		#region Methods

		public void Vibrate() {
			BBCDMAMotor(1);
		}

		public void Stop() {
			BBCDMAMotor(0);
		}

		/// <summary>
		/// Each call starts a new thread and replaces th, so only the latest timed request will
		/// stop the motor.
		/// </summary>
		public void Vibrate(int nMilliSecond) {
			th = new Thread(new ParameterizedThreadStart(VibrateFor));
			th.Start(nMilliSecond);
			
		}

		private void VibrateFor(object nMS) {
			Vibrate();
			Thread.Sleep((int)nMS);
			// Example: Vibrate(500) is followed by Vibrate(1000) 200 ms later. The first thread
			// wakes at 500 ms and sees th is the second thread, so it leaves the motor on until
			// 1200 ms.
			if (th == Thread.CurrentThread)
				Stop();
		}

		#endregion Methods

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;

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
