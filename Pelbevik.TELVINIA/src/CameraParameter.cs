/*
 * Plain data holders for a resolution record and the camera's preview, capture and image settings;
 * nothing here validates or sets defaults, so every field starts at zero or null.
 */
namespace Pelbevik.TELVINIA {
	using System.Text;

	/// <summary>
	/// 카메라 해상도 정보
	/// </summary>
	public struct RESINFO {
		public uint nResolution;
		public uint nWidth;
		public uint nHeight;
	}

	/// <summary>
	/// 카메라 모듈에 전달하는 미리보기/촬영 설정
	/// </summary>
	public class CameraParameter {
		public uint preview_x;
		public uint preview_y;
		public uint preview_width;
		public uint preview_height;
		public uint preview_zoom;
		public uint capture_width;
		public uint capture_height;
		public uint capture_strobe_on;
		/// <summary>
		/// Stays null unless the caller assigns a StringBuilder.
		/// </summary>
		public StringBuilder capture_file_name;
		public uint ImageQuality;
		public uint contrast;
		public uint saturation;
		public uint brightness;
		/// <summary>
		/// These five mode fields use enums nested in Camera and start at underlying value zero.
		/// </summary>
		public Camera.enumEffect ef_mode;
		public Camera.enumWhiteBalance wb_mode;
		public Camera.enumFlip fp_mode;
		public Camera.enumNightMode fr_mode;
		public Camera.enumRotation rotation;
	}
}
