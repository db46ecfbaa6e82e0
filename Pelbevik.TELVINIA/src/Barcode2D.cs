/*
 * Wraps a Cydevik barcode reader as a Windows CE component that raises BacodeScan with each
 * decoded symbol. Open closes any window titled "BarcodeApp", opens the reader and hands it the
 * handle of the hidden MsgHandler window, then InitSetting pushes the cached property values to
 * the reader. When MsgHandler receives WM_SCANTRIGGER it calls GetData, which reads the decoded
 * bytes, names the symbology, optionally plays a sound and invokes the subscribers. Most setting
 * properties store their value in a field first, then send it to the reader, apply it with
 * UpdateSetting and persist it with XmlFileSave.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

using Cydevik.Barcode;

namespace Pelbevik.TELVINIA
{
	/// <summary>
	/// EC-100용 바코드리더기 관리자 클래스
	/// </summary>
	public class Barcode2D : System.ComponentModel.Component
	{
		/// <summary>
		/// Sent to the BarcodeApp window so that it closes before this component opens the reader,
		/// and before virtual wedge is switched off.
		/// </summary>
		public const uint WM_CLOSE = 0x0010;
		/// <summary>
		/// Created in InitializeComponent and disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// 바코드 리더기를 제어하는 Cydevik의 바코드 리더기 API
		/// </summary>
		private Cydevik.Barcode.Barcode m_barcode;
		/// <summary>
		/// 바코드에서 발생하는 이벤트들을 처리하는 리스너
		/// </summary>
		private MsgHandler m_MsgHandler;

		/// <summary>
		/// 바코드 인식할때 발생하는 이벤트
		/// </summary>
		private BacodeScanEventHandler _BacodeScanEventHandler;
		/// <summary>
		/// Converted to a byte and passed to SetDecodeMode, so the declaration order fixes the
		/// values: TRIGGER is 0, CONTINUOUS is 1 and MULTIPLE is 2.
		/// </summary>
		public enum DecodeModes
		{
			TRIGGER,
			CONTINUOUS,
			MULTIPLE
		};
		#region HW Control Declare
		/// <summary>
		/// Imports from coredll.dll, the Windows CE system library that supplies the user32-style
		/// window functions.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint = "FindWindow", SetLastError = true)]
		private static extern IntPtr WCE_FindWindow(string strClassName, string strWindowName);
		[DllImport("coredll.dll", EntryPoint = "SendMessage", SetLastError = true)]
		private static extern int WCE_SendMessage(IntPtr hwnd, uint nMsg, int wParam, int lParam);
		[DllImport("coredll.dll", EntryPoint = "SetEvent", SetLastError = true)]
		static extern bool SetEvent(IntPtr Handle);
		#endregion
		#region Instance Variables
		/// <summary>
		/// These fields cache the settings behind the public properties. They keep their values
		/// while the reader is closed, and InitSetting replays most of them after Open.
		/// TimeoutBetweenSymbol is not replayed, so it reaches the reader only when its setter
		/// runs.
		/// </summary>
		private string _prefix = "";
		private string _Suffix = "";
		private string _soundfilepath = string.Empty;
		private bool _playsounduse = true;
		private bool _scanenable = true;
		/// <summary>
		/// Held as a byte because that is the form SetDecodeMode takes; the DecodeMode getter casts
		/// it back to the enum.
		/// </summary>
		private byte _decodemode = System.Convert.ToByte(DecodeModes.TRIGGER);
		private int _decodeontime = 0;
		private	int _timeoutbetweensymbol = 1000;
		private bool _pushingtriggermode = true;
		/// <summary>
		/// Version caches filled on first read; an empty string means the value has not been
		/// fetched yet.
		/// </summary>
		private string strAPIVersion = string.Empty;
		private string strDecoderVersion = string.Empty;
		private string strDriverVersion = string.Empty;
		#endregion
		#region Constructors (Current, Overloaded)
		/// <summary>
		/// MsgHandler receives this instance so its WndProc can call GetData when the engine
		/// signals a scan.
		/// </summary>
		public Barcode2D()
		{
			//Initialize the BarcodeReader
			this.m_barcode = new Cydevik.Barcode.Barcode();
			this.m_MsgHandler = new MsgHandler(this);

			InitializeComponent();
		}
		/// <summary>
		/// Adding the component to the container means disposing the container also runs Dispose,
		/// which closes the reader.
		/// </summary>
		public Barcode2D(System.ComponentModel.IContainer container)
		{
			//Initialize the BarcodeReader
			this.m_barcode = new Cydevik.Barcode.Barcode();
			this.m_MsgHandler = new MsgHandler(this);

			/// Required for Windows.Forms Class Composition Designer support
			container.Add(this);
			InitializeComponent();
		}
		#endregion
		/// <summary>
		/// 바코드리더기 설정을 기본값으로 되돌린다.
		/// </summary>
		/// <remarks>도중에 설정을 바꾸고 Reset하면 설정이 바뀌지 않은 상태로 돌아감</remarks>
		/// <returns>성공시 true 실패시 false</returns>
		public bool SetDefault()
		{
			// The cached fields are not reset, so the property getters keep their old values until
			// each property is assigned again.
			return this.m_barcode.SetDefault();
		}
		/// <summary>
		/// Assigning each property to itself reruns its setter, which sends the cached value to the
		/// newly opened reader and saves it. SoundFilePath and SoundPlayUse only touch fields; the
		/// SoundFilePath getter also fills in the default path. Nothing happens if the reader is
		/// not open.
		/// </summary>
		private void InitSetting()
		{
			if (this.isOpen)
			{
				this.Prefix = this.Prefix;
				this.Suffix = this.Suffix;
				this.SoundFilePath = this.SoundFilePath;
				this.SoundPlayUse = this.SoundPlayUse;
				this.ScanEnable = this.ScanEnable;
				DecodeMode = DecodeMode;
				DecodeOnTime = DecodeOnTime;
				PushingTriggerMode = PushingTriggerMode;
			}
		}
		/// <summary>
		/// 바코드리더기가 연결된 상태인지 검사
		/// </summary>
		[EditorBrowsable, DefaultValue(false)]
		public bool isOpen
		{
			// Any exception from IsOpened is reported as false, so a failing reader looks the same
			// as a closed one.
			get
			{
				bool ret;
				try
				{
					ret = this.m_barcode.IsOpened();
				}
				catch (Exception err)
				{
					return false;
				}
				return ret;
			}
		}
		/// <summary>
		/// 바코드리더기에 연결한다.
		/// </summary>
		/// <param name="enableTrigger">트리거 사용여부</param>
		/// <returns>성공시 true 실패시 false</returns>
		public bool Open(bool enableTrigger)
		{
			if (this.m_barcode == null)
				return false;
			//make sure the BarcodeApp is not Running
			IntPtr hwnd = WCE_FindWindow(null, "BarcodeApp");
			// Closes the standalone BarcodeApp so that it releases the reader before this
			// component opens it.
			WCE_SendMessage(hwnd, WM_CLOSE, 0, 0);
			if (!this.m_barcode.Open(enableTrigger))
			{
				return false;
			}
			else
			{
				//Save window handle into BarcodeReader Engine
				//to notify trigger event from internal
				//trigger event is raised only when another window is specified

				if (!this.m_barcode.SetClientHandle(this.m_MsgHandler.Hwnd))
				{
					// Returns without calling Close, so the reader may still be open even though
					// the client handle was not registered.
					return false;
				}
			}

			// Settings are replayed only after the client handle is registered, so that a failed
			// Open leaves them untouched.
			InitSetting();

			return true;
		}
		/// <summary>
		/// 바코드리더기 연결을 끊는다.
		/// </summary>
		/// <returns>성공시 true 실패시 false</returns>
		public bool Close()
		{
			// Close returns false when there is no reader or it is not open. It releases the
			// client handle before closing, which is the reverse of the order used in Open.
			if (this.m_barcode == null)
				return false;
			if (!this.isOpen)
				return false;
			this.m_barcode.ReleaseClientHandle();
			this.m_barcode.Close();
			return true;
		}
		/// <summary>
		/// Maps the engine's symbology byte to its constant name. Unknown codes also return
		/// "NOTAPPLICABLE", so callers cannot tell them apart from the real NOTAPPLICABLE code.
		/// </summary>
		private string GetBarcodeType(byte type)
		{
			switch (type)
			{
				case Barcode.NOTAPPLICABLE:
					return "NOTAPPLICABLE";
				case Barcode.UPC_A:
					return "UPC_A";
				case Barcode.UPC_E:
					return "UPC_E";
				case Barcode.UPC_E1:
					return "UPC_E1";
				case Barcode.EAN8:
					return "EAN8";
				case Barcode.EAN13:
					return "EAN13";
				case Barcode.SUPPLEMENTCODE:
					return "SUPPLEMENTCODE";
				case Barcode.UCC_COUPON_EXTENDED:
					return "UCC_COUPON_EXTENDED";
				case Barcode.CODE39:
					return "CODE39";
				case Barcode.CODE93:
					return "CODE93";
				case Barcode.CODE128:
					return "CODE128";
				case Barcode.INTERLEAVED2OF5:
					return "INTERLEAVED2OF5";
				case Barcode.INDUSTRIAL2OF5:
					return "INDUSTRIAL2OF5";
				case Barcode.CODABAR:
					return "CODABAR";
				case Barcode.KOREAN_POST:
					return "KOREAN_POST";
				case Barcode.CODE11:
					return "CODE11";
				case Barcode.MSI:
					return "MSI";
				case Barcode.CHINESE_POST:
					return "CHINESE_POST";
				case Barcode.RSS:
					return "RSS";
				case Barcode.PDF417:
					return "PDF417";
				case Barcode.ISBT128:
					return "ISBT128";
				case Barcode.IATA25:
					return "IATA25";
				case Barcode.TELEPEN:
					return "TELEPEN";
				case Barcode.MATRIX2OF5:
					return "MATRIX2OF5";
				case Barcode.COMPOSITE:
					return "COMPOSITE";
				case Barcode.DATAMATRIX:
					return "DATAMATRIX";
				case Barcode.MAXICODE:
					return "MAXICODE";
				case Barcode.AZTECCODE:
					return "AZTECCODE";
				case Barcode.MICROPDF:
					return "MICROPDF";
				case Barcode.QRCODE:
					return "QRCODE";
				case Barcode.TRIOPTICCODE:
					return "TRIOPTICCODE";
				case Barcode.PLESSEY:
					return "PLESSEY";
				case Barcode.CODE32:
					return "CODE32";
				case Barcode.POSICODE:
					return "POSICODE";
				case Barcode.JAPANESE_POST:
					return "JAPANESE_POST";
				case Barcode.AUSTRALIAN_POST:
					return "AUSTRALIAN_POST";
				case Barcode.BRITISH_POST:
					return "BRITISH_POST";
				case Barcode.CANADIAN_POST:
					return "CANADIAN_POST";
				case Barcode.NETHERLANDS_POST:
					return "NETHERLANDS_POST";
				case Barcode.POSTNET:
					return "POSTNET";
				case Barcode.OCR:
					return "OCR";
				case Barcode.AZTEC_MESA:
					return "AZTEC_MESA";
				case Barcode.CODE49:
					return "CODE49";
				case Barcode.CODABLOCK:
					return "CODABLOCK";
				case Barcode.PLANET:
					return "PLANET";
				case Barcode.TLC39:
					return "TLC39";
				case Barcode.STRAIGHT2OF5:
					return "STRAIGHT2OF5";
				case Barcode.CODE16K:
					return "CODE16K";
				case Barcode.DISCRETE2OF5:
					return "DISCRETE2OF5";
				case Barcode.UK_PLESSEY:
					return "UK_PLESSEY";
				case Barcode.AZTEC_RUNES:
					return "AZTEC_RUNES";
				case Barcode.USPS4CB:
					return "USPS4CB";
				case Barcode.IDTAG:
					return "IDTAG";
				default:
					return "NOTAPPLICABLE";
			}
		}
		/// <summary>
		/// 바코드 이벤트 처리
		/// </summary>
		public event BacodeScanEventHandler BacodeScan
		{
			// Synchronized locks the instance while the delegate list is changed, so concurrent
			// subscribe and unsubscribe calls do not lose handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { this._BacodeScanEventHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { this._BacodeScanEventHandler -= value; }
		}
		/// <summary>
		/// Called from MsgHandler.WndProc on WM_SCANTRIGGER. If nobody has subscribed, the decoded
		/// data is never read from the engine.
		/// </summary>
		private void GetData()
		{
			if (this._BacodeScanEventHandler != null)
			{
				ScanEventArgs scanArgs = new ScanEventArgs();

				// 0x1000 is a 4096-byte buffer. byteDataLen tells the engine the buffer's
				// capacity, and scanBytesLen receives the number of bytes actually written.
				byte[] scanBytesData = new byte[0x1000];
				int byteDataLen = 0x1000;
				int scanBytesLen = 0x1000;
				byte symbology = 0;
				// Buffer for the string fallback path; its capacity of 1024 characters is passed
				// as the limit.
				StringBuilder scanStringData = new StringBuilder(1024);
				int stringDataLen = scanStringData.Capacity;
				int scanStringLen = 0;
				int result = 0;
				//use GetDecodeDataNTypeRaw
				//if the call throws, use GetDecodeDataNType
				try
				{
					// The raw call is tried first. Any result other than SUCCESS ends the method
					// without raising the event.
					result = this.m_barcode.GetDecodeDataNTypeRaw(scanBytesData, ref symbology,
					byteDataLen, ref scanBytesLen);
					if (result == (int)Cydevik.Barcode.Barcode.ReturnValues.SUCCESS)
					{
						// Only the first scanBytesLen bytes are decoded, using Encoding.Default,
						// which is the device's ANSI code page.
						scanArgs.ScanData = Encoding.Default.GetString(scanBytesData,
							0, scanBytesLen);
						scanArgs.ScanType = GetBarcodeType(symbology);

						if (this.SoundPlayUse)
						{
							// A new Sound is built for every scan from the current SoundFilePath.
							Sound m_sound = new Sound(SoundFilePath);
							m_sound.Play();
						}
					}
					else
					{
						return;
					}
				}
				//if the driver doesn't support GetDecodeDataNTypeRaw func
				catch (Exception err)
				{
					// Reached only when the raw call throws; a false return from the string
					// variant also ends the method without an event.
					if (m_barcode.GetDecodeDataNType(scanStringData, ref symbology,
						stringDataLen, ref scanStringLen))
					{
						scanArgs.ScanData = scanStringData.ToString();
						scanArgs.ScanType = GetBarcodeType(symbology);

						if (this.SoundPlayUse)
						{
							Sound m_sound = new Sound(SoundFilePath);
							m_sound.Play();
						}
					}
					else
					{
						return;
					}
				}
				// Runs on the thread that dispatches MsgHandler's window messages.
				_BacodeScanEventHandler(this, scanArgs);
			}
		}
		/// <summary>
		/// Virtual Wedge 사용여부를 반환한다.
		/// </summary>
		/// <returns>사용시 true</returns>
		public bool GetVirtualWedgeState()
		{
			// When the reader is closed, it is opened with the trigger enabled, queried and then
			// closed again. A failed Open or Close returns false, even if the wedge is actually
			// on.
			if (this.m_barcode == null)
				return false;

			bool useVirtualWedge;
			if (!this.isOpen)
			{
				useVirtualWedge = false;
				if (!this.m_barcode.Open(true))
				{
					return false;
				}

				useVirtualWedge = this.m_barcode.GetVirtualWedge();
				if (!this.m_barcode.Close())
				{
					return false;
				}

				return useVirtualWedge;
			}
			
			return this.m_barcode.GetVirtualWedge();
		}
		/// <summary>
		/// Virtual Wedge 사용여부를 설정한다.
		/// </summary>
		/// <param name="useVirtualWedge">Virtual Wedge 사용여부</param>
		/// <returns>성공시 true 실패시 false</returns>
		public bool SetVirtualWedgeState(bool useVirtualWedge)
		{
			// Enabling with the reader closed opens it, sets the flag, saves it to the XML file,
			// closes it, waits 500 ms and then launches BarcodeApp. Enabling with the reader
			// already open only sets and saves the flag.
			if (useVirtualWedge)
			{
				if (!this.isOpen)
				{
					//reconnect the barcode reader 
					if (!this.m_barcode.Open(true))
						return false;

					if (this.m_barcode.SetVirtualWedge(true) != (uint)Barcode.ReturnValues.SUCCESS)
						return false;

					//save value to xml file
					if (!this.m_barcode.XmlFileSave())
						return false;

					//close BarcodeReader
					if (!this.m_barcode.Close())
						return false;

					//start barcode reader app
					Thread.Sleep(500);
					// The storage root is chosen from the OS minor version: 0 uses \PocketStore,
					// anything else \ProgramStore. BarcodeApp.exe is looked for first in that root
					// and then in its \program subfolder.
					string windowspath = "";
					if (Environment.OSVersion.Version.Minor == 0)
						windowspath = "\\PocketStore";
					else
						windowspath = "\\ProgramStore";
					FileInfo fi = new FileInfo(windowspath + "\\BarcodeApp.exe");
					ProcessStartInfo psi = new ProcessStartInfo();
					psi.Arguments = "";
					psi.UseShellExecute = false;
					psi.Verb = "";
					psi.WorkingDirectory = "";
					if (fi.Exists)
						psi.FileName = windowspath + "\\BarcodeApp.exe";
					else
					{
						FileInfo fi_2 = new FileInfo(windowspath + "\\program\\BarcodeApp.exe");
						if (fi_2.Exists)
							psi.FileName = windowspath + "\\program\\BarcodeApp.exe";
						else
							return false;
					}
					
					try
					{
						Process.Start(psi);
					}
					catch (Exception err)
					{
						// The wedge setting has already been saved at this point, so a false
						// return here does not undo it.
						return false;
					}
				}
				else
				{
					/// Program uses Virtual Wedge if this function call success
					if (this.m_barcode.SetVirtualWedge(true) != (uint)Barcode.ReturnValues.SUCCESS)
						return false;

					//save value to xml file
					if (!this.m_barcode.XmlFileSave())
						return false;
				}
			}
			else
			{
				// Disabling with the reader closed first closes BarcodeApp so that it releases the
				// reader, then opens the reader, clears the flag, saves it and closes the reader
				// again.
				if (!this.isOpen)
				{
					//make sure the barcode reader is not running
					IntPtr hwnd = WCE_FindWindow(null, "BarcodeApp");
					WCE_SendMessage(hwnd, WM_CLOSE, 0, 0);

					//reconnect the barcode reader 
					if (!this.m_barcode.Open(true))
						return false;

					if (this.m_barcode.SetVirtualWedge(false) != (uint)Barcode.ReturnValues.SUCCESS)
						return false;

					//save value to xml file
					if (!this.m_barcode.XmlFileSave())
						return false;

					//close BarcodeReader
					if (!this.m_barcode.Close())
						return false;
				}
				else
				{
					if (this.m_barcode.SetVirtualWedge(false) != (uint)Barcode.ReturnValues.SUCCESS)
						return false;

					//save value to xml file
					if (!this.m_barcode.XmlFileSave())
						return false;
				}

				return true;
			}

			// Reached only by the enabling branch; the disabling branch returns at its own end.
			return true;
		}
		/// <summary>
		/// The field is updated before the reader is called, so the getter returns the new value
		/// even if the reader rejected it. A non-zero SetPrefix result skips UpdateSetting and the
		/// save, and exceptions are swallowed, so callers get no failure signal.
		/// </summary>
		[DefaultValue("")]
		[EditorBrowsable]
		public string Prefix
		{
			get{return this._prefix;}
			set
			{
				try
				{
					this._prefix = value;
					// SetPrefix reports success as 0, unlike the bool-returning setters used by
					// the other properties.
					if (m_barcode.SetPrefix(_prefix) != 0)
						return;
					m_barcode.UpdateSetting();
					m_barcode.XmlFileSave();
				}
				catch(Exception err)
				{}
			}
		}

		/// <summary>
		/// Follows the same pattern as Prefix: the field is written first, the setting is applied
		/// and saved only when SetSuffix returns 0, and exceptions are swallowed.
		/// </summary>
		[EditorBrowsable]
		[DefaultValue("")]
		public string Suffix
		{
			get{return this._Suffix;}
			set
			{
				try
				{
					this._Suffix = value;
					if (m_barcode.SetSuffix(_Suffix) != 0)
						return;
					m_barcode.UpdateSetting();
					if (!m_barcode.XmlFileSave())
						return;
				}
				catch(Exception err)
				{

				}
			}

		}
		/// <summary>
		/// Lazily picks a default sound file under the same OS-dependent storage root used to find
		/// BarcodeApp.exe. Setting an empty string brings the default back on the next read.
		/// </summary>
		[EditorBrowsable]
		[DefaultValue(@"barcode.wav")]
		public string SoundFilePath
		{
			get 
			{
				if (_soundfilepath == string.Empty)
				{ 
					if (Environment.OSVersion.Version.Minor == 0)
						_soundfilepath = "\\PocketStore\\data\\barcode.wav";
					else
						_soundfilepath = "\\ProgramStore\\data\\barcode.wav";
				}
				return this._soundfilepath; 
			}
			set
			{
				this._soundfilepath = value;
			}
		}
		/// <summary>
		/// Only a local flag, read by GetData before it plays the sound; the reader itself is never
		/// told about it.
		/// </summary>
		[EditorBrowsable]
		[DefaultValue(true)]
		public bool SoundPlayUse
		{
			get{return this._playsounduse;}
			set
			{
				this._playsounduse = value;
			}
		}
		/// <summary>
		/// A false return from ScanEnable skips UpdateSetting and XmlFileSave, but the field keeps
		/// the new value.
		/// </summary>
		[DefaultValue(true)]
		[EditorBrowsable]
		public bool ScanEnable
		{
			get{return this._scanenable;}
			set
			{
				try
				{
					this._scanenable = value;
					if (!this.m_barcode.ScanEnable(this._scanenable))
						return;
					this.m_barcode.UpdateSetting();
					this.m_barcode.XmlFileSave();
				}
				catch (Exception err){}
			}
		}
		[DefaultValue(DecodeModes.TRIGGER)]
		[EditorBrowsable]
		public DecodeModes DecodeMode
		{ 
			get{return (DecodeModes)this._decodemode;}
			set 
			{
				try
				{
					// Convert.ToByte on the enum yields its underlying value, for example
					// CONTINUOUS becomes 1.
					this._decodemode = Convert.ToByte(value);
					if (!this.m_barcode.SetDecodeMode(this._decodemode))
						return;
					this.m_barcode.UpdateSetting();
					this.m_barcode.XmlFileSave();
				}
				catch (Exception err){}
			}
		}
		[EditorBrowsable]
		[DefaultValue("1000")]
		public int TimeoutBetweenSymbol
		{
			get{return this._timeoutbetweensymbol;}
			set
			{
				try
				{
					// Pushed with SetTimeoutBetweenSameSymbol; the value is an int passed
					// unchanged to the engine.
					this._timeoutbetweensymbol = value;
					if (!this.m_barcode.SetTimeoutBetweenSameSymbol(this._timeoutbetweensymbol))
						return;
					this.m_barcode.UpdateSetting();
					this.m_barcode.XmlFileSave();
				}
				catch (Exception err){}
			}
		}
		[DefaultValue("0")]
		[EditorBrowsable]
		public int DecodeOnTime
		{
			get{return this._decodeontime;}
			set
			{
				try
				{
					// Same store, apply and save sequence as the other reader settings; a false
					// return from SetDecodeOnTime leaves only the field changed.
					this._decodeontime = value;
					if (!this.m_barcode.SetDecodeOnTime(this._decodeontime))
						return;
					this.m_barcode.UpdateSetting();
					this.m_barcode.XmlFileSave();
				}
				catch (Exception err){}
			}
		}
		[DefaultValue(true)]
		[EditorBrowsable]
		public bool PushingTriggerMode
		{
			get{return this._pushingtriggermode;}
			set
			{
				try
				{
					this._pushingtriggermode = value;
					// The engine takes a byte, so true is sent as 1 and false as 0.
					byte mode = 0;
					if (this._pushingtriggermode)
						mode = 1;
					else
						mode = 0;
					if (!this.m_barcode.SetPushingTriggerMode(mode))
						return;
					this.m_barcode.UpdateSetting();
					this.m_barcode.XmlFileSave();
				}
				catch (Exception err){}
			}
		}
		/// <summary>
		/// 트리거를 On/Off한다.
		/// </summary>
		public bool Trigger
		{
			// Reads the live trigger state from the engine, with no cache, so it needs an open
			// reader.
			get{return this.m_barcode.GetTriggerState();}
			set
			{
				//turn the trigger on/off
				m_barcode.SetTrigger(value);
			}
		}


		/// <summary>
		/// API 버전
		/// </summary>
		public string APIVersion
		{
			// The result is cached after the first call. On failure "0.0" is cached, so the lookup
			// is not retried later.
			get
			{
				if (strAPIVersion == string.Empty)
				{
					StringBuilder version = new StringBuilder();
					if (m_barcode.GetRevision(Barcode.Revision.API, version))
					{
						strAPIVersion = version.ToString();
					}
					else
					{
						strAPIVersion = "0.0";
					}
				}

				return strAPIVersion; 
			}
		}
		/// <summary>
		/// 디코더 버전
		/// </summary>
		public string DecoderVersion
		{
			// Same lazy pattern as APIVersion, queried with Revision.DECODER.
			get
			{
				if (strDecoderVersion == string.Empty)
				{
					StringBuilder version = new StringBuilder();
					if (m_barcode.GetRevision(Barcode.Revision.DECODER, version))
					{
						strDecoderVersion = version.ToString();
					}
					else
					{
						strDecoderVersion = "0.0";
					}
				}

				return strDecoderVersion; 
			}
		}
		/// <summary>
		/// 드라이버 버전
		/// </summary>
		public string DriverVersion
		{
			// Same lazy pattern as APIVersion, queried with Revision.DRIVER.
			get
			{
				if (strDriverVersion == string.Empty)
				{
					StringBuilder version = new StringBuilder();
					if (m_barcode.GetRevision(Barcode.Revision.DRIVER, version))
					{
						strDriverVersion = version.ToString();
					}
					else
					{
						strDriverVersion = "0.0";
					}
				}

				return strDriverVersion; 
			}
		}


		/// <summary>
		/// Barcode 이벤트 Receiver
		/// </summary>
		public class MsgHandler : Microsoft.WindowsCE.Forms.MessageWindow
		{
			public const int WM_USER = 0x0400;
			/// <summary>
			/// Works out to 0x0400 + 0x2BE = 0x06BE, the message the engine sends to the registered
			/// client handle when a scan occurs.
			/// </summary>
			public const int WM_SCANTRIGGER = WM_USER + 0x2BE;
			/// <summary>
			/// 이벤트를 수신후 Barcode로 넘김
			/// </summary>
			private Barcode2D m_Barcode;

			/// <summary>
			/// constructor
			/// </summary>
			public MsgHandler(Barcode2D Barcode)
			{
				m_Barcode = Barcode;
			}
		
			/// <summary>
			/// Window메시지를 받을때 마다 호출됨.
			/// </summary> 
			protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
			{
				// Only WM_SCANTRIGGER is acted on, and every message, including that one, is still
				// passed to the base WndProc.
				switch (msg.Msg)
				{
					case WM_SCANTRIGGER:
						//process data here
						if (m_Barcode != null)
						{
							m_Barcode.GetData();
						}
						break;
				}
				base.WndProc(ref msg);
			}
		}
		#region Component Designer generated code
		protected override void Dispose( bool disposing)
		{
			if( disposing )
			{
				// Close runs first, so the client handle is released while the message window
				// still exists; then the window itself is disposed.
				Close();
				m_MsgHandler.Dispose();
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );			
		}
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
