using System;

namespace Pelbevik.TELVINIA
{
	/// <summary>
	/// 바코드 인식 이벤트 처리기
	/// </summary>
	public delegate void BacodeScanEventHandler(object sender, ScanEventArgs e);

	/// <summary>
	/// 바코드 인식 이벤트 데이터: 읽은 데이터와 심볼로지 이름
	/// </summary>
	public class ScanEventArgs : EventArgs
	{
		public string ScanData { get; set; }
		public string ScanType { get; set; }
	}
}
