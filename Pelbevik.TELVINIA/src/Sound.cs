/*
 * Plays a wave file through a native sound API by initialising the player with the file, starting
 * playback and releasing the player, all within one call. The file name is held per instance,
 * while the last playback id is shared by every instance.
 */
namespace Pelbevik.TELVINIA {
	using System;
    using System.ComponentModel;
	using System.Runtime.InteropServices;

	public class Sound : System.ComponentModel.Component {
		#region System Signature

		[DllImport("BBAppApi.dll", EntryPoint="BBSoundInit", SetLastError=true)]
		private static extern uint BBSoundInit(string szWavFile, uint dwParam);

		[DllImport("BBAppApi.dll", EntryPoint="BBSoundDestroy", SetLastError=true)]
		private static extern uint BBSoundDestroy();

		[DllImport("BBAppApi.dll", EntryPoint="BBSoundPlay", SetLastError=true)]
		private static extern uint BBSoundPlay(out uint pdwWavID);

		[DllImport("BBAppApi.dll", EntryPoint="BBSoundStop", SetLastError=true)]
		private static extern uint BBSoundStop(uint dwWavID);

		#endregion System Signature

		#region - Property

		[System.ComponentModel.DefaultValue("")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		string m_strFileName;

		public string FileName {
			
			get{
				return m_strFileName;	
			}
			set{
				try{
					this.m_strFileName = value;
				}catch(Exception){}
			}
		}
		#endregion Property

		#region - Constructor

		/// <summary>
		/// Static, so it holds the id returned by the most recent Play of any Sound.
		/// </summary>
		static uint m_nId = 0;

		public Sound() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// This constructor skips InitializeComponent, so components stays null and Dispose passes
		/// over it.
		/// </summary>
		public Sound(string strFileName) {
			FileName = strFileName;			
		}

		#endregion Constructor

		#region Methods

		public void Play(){
			uint nRes;										
			
			// Each result overwrites nRes and none is read, so Play gives its caller no status.
			nRes = BBSoundInit(FileName, 3);
			nRes = BBSoundPlay(out m_nId);
			nRes = BBSoundDestroy();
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
