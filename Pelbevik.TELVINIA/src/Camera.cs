/*
 * Wraps a camera library object in a Windows Forms user control that shows the preview and takes
 * JPEG captures. At construction the module type is read from the registry; it selects the
 * per-module tables for brightness, effects, zoom steps and the highest resolution. Each setting
 * property keeps its value in a field and writes the converted value into one shared
 * CameraParameter; most setters then call the matching device setter with it by ref. Open computes
 * the preview rectangle, re-applies every property through its own setter and then opens the
 * camera on the control's handle. Preview, capture and zoom calls all read that same parameter
 * block.
 */
namespace Pelbevik.TELVINIA {
	using System;
	using System.Drawing;
	using System.Text;
	using Microsoft.Win32;
	using Cydevik.Camera;

	public class Camera : System.Windows.Forms.UserControl {

		#region Enum
		/// <summary>
		/// Raw brightness values for modules other than BM500 and BM350, indexed by enumBrightness
		/// level. SetModuleBrightness chooses this table or one of the next two by module type.
		/// </summary>
		private enum EnumBrightnessValueDefault {

			Level0 = 40,
			Level1 = 70,
			Level2 = 100,
			Level3 = 128,
			Level4 = 160,
			Level5 = 192
		}

		private enum EnumBrightnessValueBM350 {

			Level0 = 0,
			Level1 = 15,
			Level2 = 30,
			Level3 = 45,
			Level4 = 60,
			Level5 = 75
		}
		
		private enum EnumBrightnessValueBM500 {

			Level0 = 200,
			Level1 = 175,
			Level2 = 240,
			Level3 = 125,
			Level4 = 100,
			Level5 = 75
		}

		/// <summary>
		/// The numeric values here are not the JPEG quality. SetQuality maps each name to
		/// enumQualityValue, so High (0) becomes 90 and Low (2) becomes 50.
		/// </summary>
		public enum enumQuality
		{
			High=0, //90
			Mid=1, //70
			Low=2, //50
		}	
		
		private enum enumQualityValue{

			Low=50,
			Mid=70,
			High=90
		}

		public enum enumEffect
		{
			None,
			Negative,
			Embossing,
			Black_n_white,
			Sketch,
			Solarization,
			Sephia,
			Aqua,
			Posterize,
			Warm,
			Cool,
			Antique,
			Moonlight,
			Fog,
			Gray,
			Violet
		}	

		public enum enumWhiteBalance
		{
			WB_Auto=0,
			WB_Cloudy,
			WB_Daylight,
			WB_Fluorescent_1,
			WB_Fluorescent_2,
			WB_Light_bulb
		}

		public enum enumFlip
		{
			X=1,
			Y=2,
			X_Y=3,
			Origin=4
		}

		public enum enumNightMode
		{
			Auto=1,
			Day_Manual,
			Night_Manual
		}

		public enum enumBrightness
		{
			Level0, //(200,BM500),(40),(0,BM350)
			Level1, //(175,BM500),(70),(15,BM350)
			Level2, //(240,BM500),(100),(30,BM350)
			Level3, //(125,BM500),(128),(45,BM350)
			Level4, //(100,BM500),(160),(60,BM350)
			Level5 //(75,BM500),(75,BM350),(192)
		}
		
		/// <summary>
		/// Values 0 to 4 serve as resolution indices. GetResolution turns them into portrait sizes
		/// whose width is 3/4 of the height, for example R_640 gives 480x640.
		/// </summary>
		public enum enumResolution
		{
			R_320,
			R_640,
			R_800,
			R_1280,
			R_1600
		}
		
		public enum enumZoomLevel{

			Level1,
			Level2, //(25)
			Level3, //(50)
			Level4 //(100)
		}

		/// <summary>
		/// The percentages preview_zoom takes. SetModuleZoom chooses among them by module and by
		/// direction of change, not by a level's own number.
		/// </summary>
		private enum enumZoomLevelValue
		{
			Level1 = 0,
			Level2 = 25,
			Level3 = 50,
			Level4 = 100
		}

		public enum enumRotation
		{
			D_Default=0,
			D_0,
			D_90,
			D_180,
			D_270
		}

		public enum enumDirection {

			Landscape,
			Portrate,
		}

		#endregion

		#region Property

		/// <summary>
		/// The constructor overwrites the field with DEFAULT_CE_PATH or DEFAULT_WM_PATH, depending
		/// on the OS minor version. PreviewCapture plays this file before each capture when
		/// SoundPlayUse is set.
		/// </summary>
		[System.ComponentModel.DefaultValue("\\PocketStore\\data\\shutter.wav")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string SoundFilePath {

			get {
				return _soundfilepath;
			}
			set {
				try{
					this._soundfilepath = value;
				}catch(Exception){}
			}
		}

		#endregion

		#region TELVINIA Lib. Library

		/// <summary>
		/// m_CameraParam is the single parameter block that every device call receives by ref.
		/// Setters and ChangeResolution edit it in place, so its fields carry the last applied
		/// value of each setting.
		/// </summary>
		private Cydevik.Camera.Camera	m_Camera = new Cydevik.Camera.Camera();	
		private CameraParameter m_CameraParam = new CameraParameter();	

		#region define

		/// <summary>
		/// Module codes as read from the ModuleType registry value. Any other value falls into the
		/// default branches throughout the class.
		/// </summary>
		private const int CAMERA_MODULE_DEFAULT = 0;	
		private const int CAMERA_MODULE_BM500 = 1;
		private const int CAMERA_MODULE_BM350 = 2;

		private uint m_nCameraModuleType;

		private const string DEFAULT_CE_PATH = "\\PocketStore\\data\\shutter.wav"; //default shutter voice path for ce
		private const string DEFAULT_WM_PATH = "\\ProgramStore\\data\\shutter.wav"; //default shutter voice path for wm

		#endregion

		#region Global Member

		/// <summary>
		/// m_nResolution is the module-specific index written by SetResolution, and it can differ
		/// from _resolution. m_nLastResolution is the highest index ChangeResolution accepts.
		/// m_ResInfo holds the size GetResolution derives from m_nResolution.
		/// </summary>
		private uint m_nResolution;
		private uint m_nLastEffect;
		private uint m_nLastResolution;
		private RESINFO m_ResInfo;

		#endregion
		
		#endregion

		#region TELVINIA CE Member (Default)
		
		/// <summary>
		/// _PreviewZoom is the level the zoom steps start from. _PreviewZoom_curr only carries the
		/// requested level into SetModuleZoom.
		/// </summary>
		private enumZoomLevel _PreviewZoom = enumZoomLevel.Level3;
		private enumZoomLevel _PreviewZoom_curr;
		private string _capturefilepath = "\\My Documents\\Photo";
		private string _capturefilename = "CaptureTest";
		private bool _capturestrobeon = false;
		private enumQuality _imagequality = enumQuality.Mid;
		private enumResolution _resolution = enumResolution.R_640;
		private enumEffect _ef_mode = enumEffect.None;
		private uint _contrast = 128;
		private uint _saturation = 128;
		private enumWhiteBalance _wb_mode = enumWhiteBalance.WB_Auto;
		private enumFlip _fp_mode = enumFlip.Origin;
		private enumNightMode _fr_mode = enumNightMode.Auto;
		private enumBrightness _brightness = enumBrightness.Level3;
		private enumRotation _rotation = enumRotation.D_Default;

		private string _soundfilepath = "";
		private bool _playsounduse = true;
		private bool _usersavemode = false;
		private enumDirection previewrotation = enumDirection.Landscape;

		/// <summary>
		/// An extra preview position added to Location on the branch where the OS minor version is
		/// not 0 (see InitDefaultSetting).
		/// </summary>
		private int _offset_x = 0;
		private int _offset_y = 0;
		
		#endregion

		#region Constructor/Destructor

		/// <summary>
		/// The module type must be read here, before any property is applied, because the
		/// brightness, effect, zoom, strobe and resolution setters all branch on
		/// m_nCameraModuleType.
		/// </summary>
		public Camera() {
			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			InitCustomSetting();	
		
			//set default voice path
			if(System.Environment.OSVersion.Version.Minor == 0){
				_soundfilepath = DEFAULT_CE_PATH;	
			}else{
				_soundfilepath = DEFAULT_WM_PATH;	
			}

		}

		~Camera() {
			Invalidate();
		}

		#endregion

		#region TELVINIA CE Property

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public int Offset_X
		{
			get
			{
				return _offset_x;
			}
			set
			{
				_offset_x = value;	
			}
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public int Offset_Y
		{
			get
			{
				return _offset_y;
			}
			set
			{
				_offset_y = value;	
			}
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public enumDirection PreviewRotation{
			get{
				return previewrotation;
			}
			set{
				previewrotation = value;
			}
		}

		[System.ComponentModel.DefaultValue("3")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public enumZoomLevel PreviewZoom
		{
			get
			{
				return _PreviewZoom;
			}
			// SetModuleZoom compares against the old _PreviewZoom, so the field is updated only
			// after that call returns. If SetModuleZoom throws, the catch leaves _PreviewZoom
			// unchanged. A level that SetModuleZoom declines without sending is still stored.
			set
			{
				try{
					_PreviewZoom_curr = value;
					SetModuleZoom(_PreviewZoom, _PreviewZoom_curr);
					_PreviewZoom = _PreviewZoom_curr;
				}catch(Exception){}
			}
		}

		[System.ComponentModel.DefaultValue("CaptureFile")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string CaptureFileName
		{
			get
			{
				return _capturefilename;
			}
			set
			{
				try{
					_capturefilename = value;
				}catch(Exception){}
			}
		}

		[System.ComponentModel.DefaultValue("\\My Documents\\Photo")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string CaptureFilePath
		{
			get
			{
				return _capturefilepath;
			}
			set
			{
				try{
					_capturefilepath = value;	
				}catch(Exception){}
			}
		}

		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool CaptureStrobeOn
		{
			get
			{
				return _capturestrobeon;	
			}
			set
			{
				try{
					_capturestrobeon = value;	
					                           
					// BM500 never gets a strobe call, and its parameter flag is forced to 0
					// whatever the property says. Other modules get 1 or 0 from Convert.ToUInt32
					// of the bool.
					if(m_nCameraModuleType != CAMERA_MODULE_BM500){
						m_CameraParam.capture_strobe_on = Convert.ToUInt32(_capturestrobeon);
						m_Camera.SetStrobe(_capturestrobeon);
					}else{
						m_CameraParam.capture_strobe_on = 0;
					}
                                  
				}catch(Exception){}
			}
		}

		[System.ComponentModel.DefaultValue("128")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public uint Contrast
		{
			get
			{
				return _contrast;
			}
			set
			{
				try{
					_contrast = value;	
					m_CameraParam.contrast = _contrast;
					m_Camera.SetContrast(ref m_CameraParam);

				}catch(Exception){}
			}
		}

		[System.ComponentModel.DefaultValue("128")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public uint Saturation
		{
			get
			{
				return _saturation;
			}
			set
			{
				try{
					_saturation = value;	
					m_CameraParam.saturation = _saturation;
					m_Camera.SetSaturation(ref m_CameraParam);

				}catch(Exception){}
			}
		}

		[System.ComponentModel.DefaultValue(enumBrightness.Level3)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public enumBrightness Brightness
		{
			get
			{
				return _brightness;
			}
			set
			{
				// The level is converted per module before it reaches the device. For example,
				// Level3 sends 125 on BM500, 45 on BM350 and 128 on any other module.
				try{
					_brightness = value;	
					m_CameraParam.brightness = SetModuleBrightness(_brightness);
					m_Camera.SetBrightness(ref m_CameraParam);

				}catch(Exception){}
			}
		}
		
		[System.ComponentModel.DefaultValue(enumQuality.Mid)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public enumQuality ImageQuality
		{
			get
			{
				return _imagequality;
			}
			set
			{
				try{
					_imagequality = value;	
					SetQuality(_imagequality);

				}catch(Exception){}
			}
		}

		[System.ComponentModel.DefaultValue(enumEffect.None)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public enumEffect Effect
		{
			get
			{
				return _ef_mode;
			}
			set
			{
				try{
					// On non-BM500 modules SetModuleEffect replaces Sephia and Gray in the
					// parameter block, while _ef_mode keeps the requested value.
					_ef_mode = value;	
					m_CameraParam.ef_mode = SetModuleEffect(_ef_mode);
					m_Camera.SetEffect(ref m_CameraParam);	

				}catch(Exception){}
			}
		}

		[System.ComponentModel.DefaultValue(enumWhiteBalance.WB_Auto)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public enumWhiteBalance WhiteBalance
		{
			get
			{
				return _wb_mode;
			}
			set
			{
				try{
					_wb_mode = value;	
					m_CameraParam.wb_mode = _wb_mode;
					m_Camera.SetWhiteBalance(ref m_CameraParam);

				}catch(Exception){}
			}
		}

		[System.ComponentModel.DefaultValue(enumFlip.Origin)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public enumFlip Flip
		{
			get
			{
				return _fp_mode;
			}
			set
			{
				try{
					_fp_mode = value;	
					m_CameraParam.fp_mode = _fp_mode;
					m_Camera.SetFlip(ref m_CameraParam);

				}catch(Exception){}
			}
		}

		[System.ComponentModel.DefaultValue(enumNightMode.Auto)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public enumNightMode FrameRate
		{
			get
			{
				return _fr_mode;
			}
			set
			{
				try{
					_fr_mode = value;	
					m_CameraParam.fr_mode = _fr_mode;
					m_Camera.SetNightMode(ref m_CameraParam);

				}catch(Exception){}
			}
		}	
		
		[System.ComponentModel.DefaultValue(enumRotation.D_Default)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public enumRotation Rotataion
		{
			get
			{
				return _rotation;
			}
			set
			{
				// Only the parameter field is set and no device call follows. The rotation goes
				// out with the next call that passes m_CameraParam, such as PreviewStart or
				// Capture.
				try{
					_rotation = value;	
					m_CameraParam.rotation = _rotation;

				}catch(Exception){}
			}
		}

		[System.ComponentModel.DefaultValue(enumRotation.D_Default)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public enumResolution Resolution
		{
			get
			{
				return _resolution;
			}
			set
			{
				// ChangeResolution may fall back to R_640 and clear preview_zoom, while
				// _resolution keeps the requested value.
				try{
					_resolution = value;
					ChangeResolution(_resolution);			

				}catch(Exception){}
			}
		}


		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool SoundPlayUse
		{
			get
			{
				return _playsounduse;	
			}
			set
			{
				try{
					_playsounduse = value;	
				}catch(Exception){}
			}
		}

		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool CaptureUserSaveMode
		{
			get
			{
				return _usersavemode;	
			}
			set
			{
				try{
					_usersavemode = value;	
				}catch(Exception){}
			}
		}	
		#endregion

		#region TELVINIA.CE Methods

		/// <summary>
		/// Only writes ImageQuality into the parameter block. A value outside the three names
		/// leaves the field as it was.
		/// </summary>
		private void SetQuality(enumQuality nQuality)
		{
			switch(nQuality){

				case enumQuality.Low:
					m_CameraParam.ImageQuality = (uint)enumQualityValue.Low;
					break;

				case enumQuality.Mid:
					m_CameraParam.ImageQuality = (uint)enumQualityValue.Mid;
					break;

				case enumQuality.High:
					m_CameraParam.ImageQuality = (uint)enumQualityValue.High;
					break;

			}
		}
		
		/// <summary>
		/// Fills m_ResInfo from m_nResolution, not from _resolution, so the result reflects any
		/// module adjustment SetResolution made. An index outside 0 to 4 leaves the width and
		/// height as they were.
		/// </summary>
		private void GetResolution()
		{
			m_ResInfo.nResolution = m_nResolution;

			switch((enumResolution)m_nResolution){

				case enumResolution.R_320:
					m_ResInfo.nWidth	=	240;
					m_ResInfo.nHeight	=	320;
					break;

				case enumResolution.R_640:
					m_ResInfo.nWidth	=	480;
					m_ResInfo.nHeight	=	640;
					break;

				case enumResolution.R_800:
					m_ResInfo.nWidth	=	600;
					m_ResInfo.nHeight	=	800;
					break;
					
				case enumResolution.R_1280:
					m_ResInfo.nWidth	=	960;
					m_ResInfo.nHeight	=	1280;
					break;

				case enumResolution.R_1600:
					m_ResInfo.nWidth	=	1200;
					m_ResInfo.nHeight	=	1600;
					break;
			}
		
		}

		/// <summary>
		/// On BM500, R_800 (2) is stored one index higher, as 3, which GetResolution reads as
		/// 960x1280. Every other case stores the enum value unchanged.
		/// </summary>
		private void SetResolution(enumResolution nRes)
		{
			if(m_nCameraModuleType == CAMERA_MODULE_BM500){
				if(nRes == enumResolution.R_800) {
					m_nResolution = (uint)nRes + 1;
				}else {
					m_nResolution = (uint)nRes;
				}
				
			}else{
				m_nResolution = (uint)nRes;
			}
		}

		/// <summary>
		/// A request above m_nLastResolution falls back to R_640: a non-default module asking for
		/// R_1600 (4 &gt; 3) gets 480x640. After m_ResInfo is refreshed, preview_zoom is cleared at
		/// sizes where the module cannot zoom, and BM350 at R_800 only lowers 100 to 50.
		/// </summary>
		private void ChangeResolution(enumResolution nRes){

			if((int)nRes > (int)m_nLastResolution)
			{
				SetResolution(enumResolution.R_640);
			}
			else
			{
				SetResolution(nRes);
			}
			GetResolution();
			
			switch(m_nCameraModuleType){
				
				case CAMERA_MODULE_BM500:
					// On BM500 any index above R_320 clears the zoom, R_640 included.
					if(m_ResInfo.nResolution > (uint)enumResolution.R_320){ /* 	640x480 	*/
						m_CameraParam.preview_zoom = 0;
					}
					break;
				case CAMERA_MODULE_BM350:
					if(m_ResInfo.nResolution == (uint)enumResolution.R_800){ /* 	800x600 	*/
						if(m_CameraParam.preview_zoom == 100){		
							m_CameraParam.preview_zoom = 50;
						}
					}else if(m_ResInfo.nResolution > (uint)enumResolution.R_800){
						m_CameraParam.preview_zoom = 0;
					}
					break;
				default:
					if(m_ResInfo.nResolution > (uint)enumResolution.R_800){
						m_CameraParam.preview_zoom = 0;
					}
					break;
			}
		}

		/// <summary>
		/// Refreshes m_ResInfo, then returns without any device call when the module cannot zoom at
		/// the current index. That happens for any non-BM500 module above R_800, or for BM350 at
		/// R_800 asking for Level3. Every path returns 0.
		/// </summary>
		private uint SetModuleZoom(enumZoomLevel nOldZoom, enumZoomLevel nCurrZoom)
		{
			GetResolution();

			if(m_nCameraModuleType != CAMERA_MODULE_BM500 && m_ResInfo.nResolution > (uint)enumResolution.R_800){
				return 0;	
			}
			if(m_nCameraModuleType == CAMERA_MODULE_BM350){
				if(m_ResInfo.nResolution == (uint)enumResolution.R_800 && nCurrZoom == enumZoomLevel.Level3){
					return 0;	
				}
			}

			// Zooming in chooses the value by target level through nCurrZoom - 1. Level2 gets 25.
			// Level3 gets 50, or 100 on BM500, which declines at index R_640. Level4 gets 100,
			// though BM350 declines above R_640.
			if(nCurrZoom > nOldZoom)  //BigChange
			{
				switch(nCurrZoom - 1){

					case enumZoomLevel.Level1: 
						m_CameraParam.preview_zoom = (uint)enumZoomLevelValue.Level2; //25
						break;
                   
					case enumZoomLevel.Level2: 
						if(m_nCameraModuleType == CAMERA_MODULE_BM500){
							if(m_ResInfo.nResolution == (uint)enumResolution.R_640)
							{
								return 0;
							}
							m_CameraParam.preview_zoom = (uint)enumZoomLevelValue.Level4; //100
						}else{
							m_CameraParam.preview_zoom = (uint)enumZoomLevelValue.Level3; //50
						}	
						break;

					case enumZoomLevel.Level3: 
						if(m_nCameraModuleType == CAMERA_MODULE_BM350){
							if(m_ResInfo.nResolution > (uint)enumResolution.R_640)
							{
								return 0;
							}
							m_CameraParam.preview_zoom = (uint)enumZoomLevelValue.Level4; //100
						}else{
							m_CameraParam.preview_zoom = (uint)enumZoomLevelValue.Level4; //100
						}
						break;

					case enumZoomLevel.Level4: break;

				}
			}
			else if(nCurrZoom < nOldZoom)  //SmallChange
			{
				// Zooming out: target Level1 gets 0, Level2 gets 25, and Level3 gets 25 on BM500
				// or 50 elsewhere. Equal levels skip both branches and just resend the current
				// preview_zoom.
				switch(nCurrZoom + 1){

					case enumZoomLevel.Level1: break;

					case enumZoomLevel.Level2: 
						m_CameraParam.preview_zoom = (uint)enumZoomLevelValue.Level1; //0
						break;

					case enumZoomLevel.Level3: 
						m_CameraParam.preview_zoom = (uint)enumZoomLevelValue.Level2; //25
						break; 

					case enumZoomLevel.Level4: 
						if(m_nCameraModuleType == CAMERA_MODULE_BM500){
							m_CameraParam.preview_zoom = (uint)enumZoomLevelValue.Level2; //25
						}else{
							m_CameraParam.preview_zoom = (uint)enumZoomLevelValue.Level3; //50
						}
						break;
				}			
	
			}

			m_Camera.PreviewZoom(ref m_CameraParam);
			return 0;
		}
		
		/// <summary>
		/// Returns the raw value for the level from the current module's table. A level outside
		/// Level0 to Level5 returns 0.
		/// </summary>
		private uint SetModuleBrightness(enumBrightness nBrightness)
		{
			switch(nBrightness){
					
				case enumBrightness.Level0:
						switch(m_nCameraModuleType){
							case CAMERA_MODULE_BM500:
								return (uint)EnumBrightnessValueBM500.Level0; //200
							
							case CAMERA_MODULE_BM350:
								return (uint)EnumBrightnessValueBM350.Level0;//0
							
							default:
								return (uint)EnumBrightnessValueDefault.Level0; //40
						}
                    
				case enumBrightness.Level1:
						switch(m_nCameraModuleType){
							case CAMERA_MODULE_BM500:
								return (uint)EnumBrightnessValueBM500.Level1;	// 175
                   
							case CAMERA_MODULE_BM350:
								return (uint)EnumBrightnessValueBM350.Level1;	//15
                        
							default:
								return (uint)EnumBrightnessValueDefault.Level1;	//70
						}
                    
				case enumBrightness.Level2:
						switch(m_nCameraModuleType){
							case CAMERA_MODULE_BM500:
								return (uint)EnumBrightnessValueBM500.Level2; 	//240
                        
							case CAMERA_MODULE_BM350:
								return (uint)EnumBrightnessValueBM350.Level2;	//30
                    
							default:
								return (uint)EnumBrightnessValueDefault.Level2;	//100
						}
                    
				case enumBrightness.Level3:
						switch(m_nCameraModuleType){
							case CAMERA_MODULE_BM500:
								return (uint)EnumBrightnessValueBM500.Level3;	//125
                        
							case CAMERA_MODULE_BM350:
								return (uint)EnumBrightnessValueBM350.Level3;	//45
                    
							default:
								return (uint)EnumBrightnessValueDefault.Level3;	//128
						}
                    
				case enumBrightness.Level4:
						switch(m_nCameraModuleType){
							case CAMERA_MODULE_BM500:
								return (uint)EnumBrightnessValueBM500.Level4;	//100
                       
							case CAMERA_MODULE_BM350:
								return (uint)EnumBrightnessValueBM350.Level4;	//60
                    
							default:
								return (uint)EnumBrightnessValueDefault.Level4;	//160
						}
         
				case enumBrightness.Level5:
						switch(m_nCameraModuleType){
							case CAMERA_MODULE_BM500:
								return (uint)EnumBrightnessValueBM500.Level5;	//75
                        
							case CAMERA_MODULE_BM350:
								return (uint)EnumBrightnessValueBM350.Level5;	//75
                    
							default:
								return (uint)EnumBrightnessValueDefault.Level5;	//192
						}
                    
				default:
					return 0;
             }
		}

		/// <summary>
		/// Non-BM500 modules substitute Aqua for Sephia and Black_n_white for Gray. Every other
		/// effect passes through unchanged.
		/// </summary>
		private enumEffect SetModuleEffect(enumEffect nEffect)
		{
			switch(nEffect){
				
				case enumEffect.Sephia:
					if(m_nCameraModuleType == CAMERA_MODULE_BM500){
						return enumEffect.Sephia;
					}else{
						return enumEffect.Aqua;
					}
					
				case enumEffect.Gray:
					if(m_nCameraModuleType == CAMERA_MODULE_BM500){
						return enumEffect.Gray;
					}else{
						return enumEffect.Black_n_white;
					}

				default:
					break;
			}
			
			return nEffect;
		}

		/// <summary>
		/// The default module accepts resolutions up to R_1600 and the others up to R_1280, which
		/// is the limit ChangeResolution checks against.
		/// </summary>
		private void InitCustomSetting()
		{
			//check camera module type
			m_nCameraModuleType = CheckCameraModule();

			if(m_nCameraModuleType == CAMERA_MODULE_DEFAULT)
			{
				m_nLastResolution = (uint)enumResolution.R_1600;
			}
			else
			{
				m_nLastResolution = (uint)enumResolution.R_1280;
			}
			
			if(m_nCameraModuleType == CAMERA_MODULE_BM500)
			{
				m_nLastEffect = (uint)enumEffect.Negative;
			}
			else
			{
				m_nLastEffect = (uint)enumEffect.Solarization;
			}
		
		}
		
		/// <summary>
		/// Builds the preview rectangle from Location and the control's size, then re-applies every
		/// property by assigning it to itself, so each setter pushes its stored value into
		/// m_CameraParam and the device. Open calls this before it opens the camera.
		/// </summary>
		private void InitDefaultSetting()
		{
			// With no form yet, or a bordered form, the preview uses the control's full size. A
			// borderless form on the Minor == 0 branch is inset by one pixel on each side.
			if(m_CameraParam != null){   //camera parameter null check
				//Default Parameter setting
				if(this.FindForm() == null || this.FindForm().FormBorderStyle != System.Windows.Forms.FormBorderStyle.None){

					if(System.Environment.OSVersion.Version.Minor == 0) //WinCE
                    {
                        //display offset = 2
                        m_CameraParam.preview_x = (uint)(Location.X + 1);
                        m_CameraParam.preview_y = (uint)(Location.Y + 26 - 2); //tabbar :26
                    }
                    else//WM
                    {
                        // On this branch the position is Location plus the caller-set Offset_X and
                        // Offset_Y, with no border adjustment.
                        m_CameraParam.preview_x = (uint)(Location.X + Offset_X);
                        m_CameraParam.preview_y = (uint)(Location.Y + Offset_Y);
                    }	
					m_CameraParam.preview_width = (uint)(Width);
					m_CameraParam.preview_height = (uint)(Height);

				}else{

					//preview offset = 1 - left, top
					if(System.Environment.OSVersion.Version.Minor == 0) //WinCE
					{
                        //border : 1
                        m_CameraParam.preview_x = (uint)(this.Location.X + 1);
                        // Example: Location (10,40) and size 200x150 give a preview at x 11 and y
                        // 41, sized 198x148.
                        m_CameraParam.preview_y = (uint)(this.Location.Y + 1);
                        m_CameraParam.preview_width = (uint)(this.Width - 2);
                        m_CameraParam.preview_height = (uint)(this.Height - 2);
                          
                    }
                    else//WM
                    {
                        m_CameraParam.preview_x = (uint)(this.Location.X + Offset_X);
                        m_CameraParam.preview_y = (uint)(this.Location.Y + Offset_Y);
                        m_CameraParam.preview_width = (uint)(this.Width);
                        m_CameraParam.preview_height = (uint)(this.Height);
                    }
				}

				// Order matters here. PreviewZoom runs before Resolution, so it is checked against
				// whatever m_nResolution already holds (0, R_320, before any Resolution set). The
				// Resolution set that follows can still clear preview_zoom.
				this.PreviewZoom = this.PreviewZoom;
				this.Saturation = this.Saturation;
				this.Contrast = this.Contrast;
				this.Brightness = this.Brightness;
				this.Resolution = this.Resolution;
				this.CaptureUserSaveMode = this.CaptureUserSaveMode;
				this.CaptureFileName = this.CaptureFileName;
				this.CaptureFilePath = this.CaptureFilePath;
				this.CaptureStrobeOn = this.CaptureStrobeOn;
				this.SoundPlayUse = this.SoundPlayUse;
				this.ImageQuality = this.ImageQuality;
				this.Effect = this.Effect;
				this.WhiteBalance = this.WhiteBalance;
				this.Flip = this.Flip;
				this.FrameRate = this.FrameRate;
				this.Rotataion = this.Rotataion;
				
			} //Camera parameter null check end
		}

		#endregion
		
	        #region Camera Normal Methods

		/// <summary>
		/// A missing key gives 0, the default module. A missing ModuleType value also gives 0,
		/// because Convert.ToUInt32 of null is 0. A value that cannot be converted throws out of
		/// the constructor.
		/// </summary>
		private uint CheckCameraModule()
		{
			RegistryKey rk = Registry.CurrentUser;
			uint nRes = 0;

			rk = rk.OpenSubKey("SOFTWARE\\CydeVik\\Camera", false);
			if(rk == null) return 0;
			
			nRes = Convert.ToUInt32(rk.GetValue("ModuleType"));
			rk.Close();
			return nRes;
		}

		#endregion 

		#region Camera Interface

		/// <summary>
		/// Settings are pushed before the camera is opened. If the camera is already open, only the
		/// settings are re-applied. A failed Open is not reported to the caller.
		/// </summary>
		public void Open()
		{
			//initialize default setting
			InitDefaultSetting();
			
			//open camera
			if(!m_Camera.IsOpened()){
                if (!m_Camera.Open(this.Handle))
                {
                }
           }
		}

		/// <summary>
		/// If closing fails, the method returns early and skips Invalidate.
		/// </summary>
		public void Close()
		{
			if(m_Camera.IsOpened()){
				if(!m_Camera.Close()){
					return;
				}
			}
			
			Invalidate();
		}

		/// <summary>
		/// Starts the preview with the current parameter block, whether or not the camera is open;
		/// the result is not acted on.
		/// </summary>
		public void PreviewStart()
		{
			uint nRes = m_Camera.PreviewStart(ref m_CameraParam);

			if(nRes != 0){
			}
		}

		public void PreviewStop()
		{
            if (m_Camera.IsOpened())
            {
                m_Camera.PreviewStop();
            }
			
			Invalidate();
		}

		/// <summary>
		/// The shutter sound plays before the open check, so it also plays when nothing is
		/// captured. The capture size follows m_nResolution through GetResolution; for example,
		/// R_640 gives 480 wide by 640 high.
		/// </summary>
		public void PreviewCapture()
		{
			if(SoundPlayUse){
				Sound shutter = new Sound(SoundFilePath);
				shutter.Play();	
			}

			GetResolution();

			m_CameraParam.capture_height = m_ResInfo.nHeight;
			m_CameraParam.capture_width = m_ResInfo.nWidth;
			
			if(m_Camera.IsOpened()){	
				
				// User save mode writes to CaptureFilePath followed by CaptureFileName plus .jpg,
				// and creates the folder first. The trailing backslash is appended to the
				// CaptureFilePath property itself, so it stays on later reads.
				if(CaptureUserSaveMode){
                    //하위폴더 강제생성
                    
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(CaptureFilePath);
                    if (!di.Exists)
                    {
                        di.Create();
                    }
                    
             
                    //Photo.jpg
                    string sFileName = CaptureFileName;

                    if (!CaptureFilePath.EndsWith("\\"))
                        CaptureFilePath = CaptureFilePath + "\\";
                    string sPath = CaptureFilePath;

                    string sPathName = sPath +sFileName+ ".jpg";
                    
                    StringBuilder builder = new StringBuilder();
                    builder.Append(sPathName);
                    m_CameraParam.capture_file_name = builder;
				}else{
					
					// Otherwise the file is named from the current time as yyyyMMdd_HHmmss.jpg
					// inside CaptureFilePath. CaptureFileName is then overwritten with that full
					// path, so reading it afterwards gives where the capture was written.
					string sTimestamp,sPath,sPathName;

					System.DateTime dt = System.DateTime.Now;
					sTimestamp = dt.ToString("yyyyMMdd");
					sTimestamp = sTimestamp + "_" + dt.ToString("HHmmss");

					//Photo.jpg
					if (!CaptureFilePath.EndsWith("\\"))
						CaptureFilePath = CaptureFilePath + "\\";
					sPath = CaptureFilePath;
													
					sPathName = sPath +sTimestamp+ ".jpg";


					CaptureFileName = sPathName;
					m_CameraParam.capture_file_name = new StringBuilder(sPathName);
				}

				uint nRes = m_Camera.Capture(ref m_CameraParam);

				if(nRes != 0)
				{
				}
				
				return;
		
			}else{
				return;
			}
		}

		public void PreviewPause()
		{
			if(m_Camera.IsOpened()){
				m_Camera.PreviewPause();
			}
		}

		public void PreviewResume()
		{
			if(m_Camera.IsOpened()){
				m_Camera.PreviewResume();
			}
		}

		/// <summary>
		/// Forces a 4:3 shape from the width. Landscape at 200 wide gives 150 high, and Portrait at
		/// 240 wide gives 320 high; integer division rounds down.
		/// </summary>
		private void Camera_Resize(object sender, EventArgs e)
		{
			if(PreviewRotation == enumDirection.Landscape){
				Size = new Size(Width, Width * 3/4);
			}else{
				Size = new Size(Width, Width * 4/3);
			}
		}

		/// <summary>
		/// Paint applies the same aspect rule, so a PreviewRotation change takes effect on the next
		/// repaint or resize.
		/// </summary>
		private void Camera_Paint (object sender, System.Windows.Forms.PaintEventArgs e){
			if(PreviewRotation == enumDirection.Landscape){
				Size = new Size(Width, Width * 3/4);
			}else{
				Size = new Size(Width, Width * 4/3);
			}
		}
		#endregion

		#region Component Designer generated code
		
		/// <summary>
		/// Close runs on both the disposing and the finalizer paths, so the camera is asked to
		/// close whenever the control is disposed.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
					if(components != null) {
							components.Dispose();
					}
			}
			
			Close();
			
			base.Dispose(disposing);
		}

		// Required by the Designer
		private System.ComponentModel.IContainer components = null;
		
		// NOTE: The following procedure is required by the Windows Forms Designer.
		// It can be modified using the Windows Forms Designer. Do not modify it
		// using the code editor.
		private void InitializeComponent() {
			//
			// Camera
			//
			this.SuspendLayout();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.ControlDark;
			this.Name = "Camera";
			this.Size = new System.Drawing.Size(200, 150);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Camera_Paint);
			this.Resize += new System.EventHandler(this.Camera_Resize);
			this.ResumeLayout(false);
		}
		#endregion

	}
}
