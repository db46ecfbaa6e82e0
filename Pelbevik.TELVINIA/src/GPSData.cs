/*
 * Parses NMEA-0183 sentences (GGA, RMC, GSA and GSV) into the public fields of one GPSData
 * instance. Each parse method first checks the checksum with IsValid and silently ignores
 * sentences that fail it. It then splits the sentence on commas and overwrites only the fields
 * that sentence carries, so values from earlier sentences persist and the caller combines them by
 * feeding sentences in turn. GGA and RMC also build degree-minute-second strings and call
 * GetWGS84, and GSV collects satellites across its pages into SatInfo.
 */
using System;
using System.Collections.Generic;

namespace Pelbevik.TELVINIA
{
	/// <summary>
	/// GPS 위성정보
	/// </summary>
	public class SatelliteInfo
	{
		public string SatelliteNumber; //위성PRN번호(1-32)
		public int Elevation; //위성고도각(단위:도)
		public int Azimuth; //위성방위각(단위:도)
		public int SNR; //위성신호 세기(단위:dB,null:수신되지 않음)
	}
	/// <summary>
	/// GPS 데이터 분석기
	/// </summary>
	public class GPSData
	{
		#region NMEA Define
		const double	PI = 3.141592653589793; /* Standard Math */
		
		/// <summary>
		/// Public fields filled by the parse methods; none are reset between calls, so each one
		/// holds whatever the last sentence carrying it set.
		/// </summary>
		public DateTime UTCDateTime; //UTC시간
		public int PositionFix; //Position Fix0:측위불가,1:SPS사용,2:DGPS사용
		public string PositionFixChar; //Position Fix V:측위불가,A:유효함
		public int SatelliteCount; //사용중인 위성수(00~12)
		public string SatelliteMode;
		public double Altitude; //해발고도
		public string AltUnit; //M:미터
		public string Latdir; //위도 N/S
		public string Longdir; //경도 E/W
		/// <summary>
		/// Set by RMC_Parse from knots multiplied by 1.852, giving km/h.
		/// </summary>
		public double Speed;	//속도(km)
		public double dblLatitude; //위도
		public string strLatitude; //위도 문자열
		/// <summary>
		/// Decimal degrees produced by GetWGS84. The sign does not come from Latdir or Longdir, so
		/// southern and western positions stay positive.
		/// </summary>
		public double dblLatitudeWGS84; //위도 WGS84로 변환
		public double dblLongitude; //경도
		public string strLongitude; //경도 문자열
		public double dblLongitudeWGS84; //경도 WGS84로 변환
		public double Azimuth;	//방위각


		public float PDOP;	//위치정밀도
		public float HDOP;	//수평정밀도
		public float VDOP;	//수직정밀도
		/// <summary>
		/// Replaced when a GSV sentence with page number 1 arrives, and appended to by the pages
		/// that follow.
		/// </summary>
		public	List<SatelliteInfo> SatInfo;

		/// <summary>
		///  NMEA-0183 데이터가 유효한지 검사
		/// </summary>
		/// <param name="sentence"></param>
		/// <returns></returns>
		public bool IsValid(string sentence)
		{
			// Compares the text after '*', with carriage returns removed, to the computed
			// checksum. Only '\r' is stripped, and the comparison is case-sensitive against
			// uppercase hex.
			string sentence_sum = sentence.Substring(sentence.IndexOf("*") + 1).Replace("\r", "");
			string  backup_checksum = getChecksum(sentence);
			if (sentence_sum == backup_checksum)
				return true;
			else
				return false;
		}

		/// <summary>
		/// XORs every character strictly between '$' and '*' and formats the result as two
		/// uppercase hex digits. For example, "$AB*" gives 0x41 ^ 0x42 = 0x03, which is "03".
		/// </summary>
		public static string getChecksum(string sentence)
		{
			int sum = Convert.ToByte(sentence[sentence.IndexOf('$') + 1]);
			for (int i = sentence.IndexOf('$') + 2; i < sentence.IndexOf('*');i++) sum ^= Convert.ToByte(sentence[i]);
			return sum.ToString("X2");
		}
		//수신한 지피에스 측위데이터중 현재의 위치 정밀도를 나타내는 PDOP,HDOP,VDOP값과 사용중인 위성들의 위성번호(PRN),
		//고도각, 방위각 신호세기(수신이 안되는 위성은 SIGNAL 필드가 NULL로 표시됨) 정보가 포함되어 있다. 예는 다음과 같다. 

		//$GPGSA,A,3,26,22,18,194,13,23,03,09,,,,,1.0,1.7,56,5*04 
		//$GPGSA,M,3,31,16,29,14,26,27,,,,,,,2.4,1.3,2.0*35
		/// <summary>
		/// DOP and Active Satellites (GSA), Active GPS Satellite information
		/// </summary>
		/// <param name="gps"></param>
		public void GSA_Parse(string gps)
		{
			if (IsValid(gps))
			{
				string[] gps_data = gps.Split(',');
				// Requires exactly 18 comma fields. The first sample sentence above has 19, so it
				// would be skipped whatever its checksum.
				if (gps_data.Length == 18) //18
				{
					// Field 2 is the fix dimension; "3" becomes "3D", and an empty value is shown
					// as "1D".
					if (gps_data[2] == "")
					{
						SatelliteMode = "1D";
					}
					else
					{
						SatelliteMode = gps_data[2] + "D";
					}

					if (gps_data[15] == "")
					{
						PDOP = 0;
					}
					else
					{
						PDOP = float.Parse(gps_data[15], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
					}

					if (gps_data[16] == "")
					{
						HDOP = 0;
					}
					else
					{
						HDOP = float.Parse(gps_data[16], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
					}
					if (gps_data[17] == "")
					{
						VDOP = 0;
					}
					else
					{
						// The last field still carries "*hh", so the checksum is cut off before
						// VDOP is parsed.
						gps_data[17] = gps_data[17].Split('*')[0];
						if (gps_data[17] != "")
						{
							VDOP = float.Parse(gps_data[17], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
						}
					}
				}
			}
		}

		//만약 수신되지 않은 위성이 있다면 SNR = null 로 표시함

		//$GPGSV,3,1,10,06,67,090,36,26,57,226,37,28,43,050,35,01,37,306,26*7E 
		//$GPGSV,3,2,10,03,32,240,22,19,30,123,22,18,14,244,23,16,14,308,18*73 
		//$GPGSV,3,3,10,04,10,034,16,22,09,181,16*7A

		/// <summary>
		/// GPS Satellites in View (GSV) - Satellites in View
		/// </summary>
		/// <param name="gps"></param>
		public void GSV_Parse(string gps)
		{
			if (IsValid(gps))
			{
				string[] gps_data = gps.Split(',');
				// The last field holds the final value plus "*hh". It is trimmed to the value, or
				// blanked if there is no '*'.
				string[] s_end = gps_data[gps_data.Length - 1].Split('*');
				if (s_end.Length == 2)
					gps_data[gps_data.Length - 1] = s_end[0];
				else
					gps_data[gps_data.Length - 1] = "";
				
				if (gps_data[2] == "")
					return;
				// Page 1 starts a new list sized by field 3, the number of satellites in view.
				// Later pages append to the existing list, and a list is created if page 1 was
				// never seen.
				if (gps_data[2] == "1")
					SatInfo = new List<SatelliteInfo>(int.Parse(gps_data[3]));
				if (SatInfo == null)
					SatInfo = new List<SatelliteInfo>();
				
				int SatPage = int.Parse(gps_data[2]);
				// Fields 0 to 3 are the header, and each satellite takes 4 fields. The first
				// sample page has 20 fields, giving (20 - 4) / 4 = 4 satellites; the third sample
				// has 12, giving 2.
				int length = (gps_data.Length - 4) / 4;
				for (int i = 0; i < length; i++)
				{
					SatelliteInfo info = new SatelliteInfo();
					info.SatelliteNumber = gps_data[i * 4 + 4];
					if (gps_data[i * 4 + 5] == "")
						info.Elevation = 0;
					else
						info.Elevation = int.Parse(gps_data[i * 4 + 5]);
					if (gps_data[i * 4 + 6] == "")
						info.Azimuth = 0;
					else
						info.Azimuth = int.Parse(gps_data[i * 4 + 6]);
					// An empty SNR (a satellite that is not tracked) is stored as 0, because SNR
					// is an int.
					if (gps_data[i * 4 + 7] == "")
						info.SNR = 0;
					else
						info.SNR = int.Parse(gps_data[i * 4 + 7]);
					SatInfo.Add(info);
				}
				
				//$GPGSV,3,1,12,12,78,206,18,05,68,289,41,25,56,110,18,15,27,242,12*77 
				//$GPGSV,3,2,12,02,27,286,43,21,19,043,26,29,15,330,18,26,15,151,27*75 
				//$GPGSV,3,3,12,24,07,145,24,28,05,053,14,31,,,22,33,,,18*43
			}
		}

		//차량 위치에 관한 지피에스 측위 데이터가 GPGGA신호를 통해 수신된다.
		//지피에스 측위 데이터에서 위도/경도와 관련한 데이터는 ddmm.mmmmm,dddmm.mmmmm와 같이 실수로 표시된다. 
		//이러한 값을 보여주기 위해서 지도의 위경도값은 도분초의 형태이기 때문에 변환이 필요하다.
		//단순히 dd.dddddd로 변환하는 방법은 소수점 이하의 숫자를 60분법으로 변환해주면 된다.
		//예를 들어 수신받은 지피에스 측위 정보에서 37.2754351925406이라는 숫자를 수신하였다면 소수점 이상의 숫자 37은 변환할 필요가 없이 해당되는 도분초로 변환하면 되고,
		//0.2754351925406는 정수를 떼낸 부분을 60을 곱해서 분으로 변환하고 정수를 떼낸 부분을 다시 60을 곱해서 초로 변환하면 된다.

		/// <summary>
		/// GGA:Time, Position and Fix type data.
		/// </summary>
		/// <param name="gps"></param>
		public void GGA_Parse(string gps)
		{
			// GGA field layout: 2 latitude, 3 N/S, 4 longitude, 5 E/W, 6 fix quality, 7 satellites
			// used, 8 HDOP, 9 altitude, 10 its unit. The time in field 1 is not read.
			if (IsValid(gps))
			{
				string[] gps_data = gps.Split(',');

				string latitudestring = gps_data[2];
				string latdir = gps_data[3];
				if (latitudestring == "")
				{
					dblLatitude = 0;
					strLatitude = "0°0′0″";
				}
				else
				{
					dblLatitude = double.Parse(latitudestring, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

					// Builds a DMS string from ddmm.mmmm. For "3716.5261" the integer part "3716"
					// splits into "37" degrees and "16" minutes, and 0.5261 × 6000 = 3156.6 is
					// formatted as "3157", giving 37°16′31.57″. A value without a '.' throws at
					// the [1] index.
					string latitude_str = latitudestring.Split('.')[0];
					string latitude_f_str = latitudestring.Split('.')[1];
					double double_latitidb = double.Parse("0." + latitude_f_str, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

					string minute_str = latitude_str.Substring(latitude_str.Length - 2);
					latitude_str = latitude_str.Remove(latitude_str.Length - 2, 2);
					if (latitude_str == "")
						latitude_str = "0";
					if (minute_str == "")
						minute_str = "0";

					strLatitude = latitude_str + "°" + minute_str + "′";
					double_latitidb *= 6000;
					strLatitude += double_latitidb.ToString("0000").Substring(0, 2) + ".";
					strLatitude += double_latitidb.ToString("0000").Substring(2, 2) + "″";
				}
				Latdir = latdir;

				string longitudestring = gps_data[4];
				string longdir = gps_data[5];
				if (longitudestring == "")
				{
					dblLongitude = 0;
					strLongitude = "0°0′0″";
				}
				else
				{
					dblLongitude = double.Parse(longitudestring, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

					string longitude_str = longitudestring.Split('.')[0];
					string longitude_f_str = longitudestring.Split('.')[1];
					double double_longitudedb = double.Parse("0." + longitude_f_str, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

					string minute_str2 = longitude_str.Substring(longitude_str.Length - 2);
					longitude_str = longitude_str.Remove(longitude_str.Length - 2, 2);
					if (longitude_str == "")
						longitude_str = "0";
					if (minute_str2 == "")
						minute_str2 = "0";

					// The longitude string puts spaces after ° and ′, which the latitude string
					// does not.
					strLongitude = longitude_str + "° " + minute_str2 + "′ ";
					double_longitudedb *= 6000;
					strLongitude += double_longitudedb.ToString("0000").Substring(0, 2) + ".";
					strLongitude += double_longitudedb.ToString("0000").Substring(2, 2) + "″";
				}
				Longdir = longdir;

				// Must run after both coordinates are parsed, because it converts the values just
				// stored.
				GetWGS84(dblLatitude, dblLongitude, ref dblLatitudeWGS84, ref dblLongitudeWGS84);

				if (gps_data[6] == "")
					PositionFix = 0;
				else
					PositionFix = int.Parse(gps_data[6]);

				if (gps_data[7] == "")
					SatelliteCount = 0;
				else
					SatelliteCount = int.Parse(gps_data[7]);

				if (gps_data[8] == "")
					HDOP = 0;
				else
					HDOP = float.Parse(gps_data[8], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

				if (gps_data[9] == "")
					Altitude = 0;
				else
					Altitude = double.Parse(gps_data[9], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

				AltUnit = gps_data[10];

			}
		}

		/// <summary>
		/// RMC:Recommended Minimum Specific GPS/ Transit Data
		/// </summary>
		/// <param name="gps"></param>
		public void RMC_Parse(string gps)
		{
			// RMC field layout: 1 hhmmss time, 2 status A/V, 3 to 6 position, 7 speed in knots, 8
			// course, 9 ddmmyy date. Fields 10 to 12 are read but not used.
			if (IsValid(gps))
			{
				string[] gps_data = gps.Split(',');

				string t_time = gps_data[1];
				string t_posfix = gps_data[2];
				string t_latstr = gps_data[3];
				string t_latdir = gps_data[4];
				string t_lonstr = gps_data[5];
				string t_londir = gps_data[6];
				string t_speed = gps_data[7];
				string t_angle = gps_data[8];
				string t_date = gps_data[9];
				string t_mvar = gps_data[10];
				string t_mvardir = gps_data[11];
				string t_chk = gps_data.Length > 12 ? gps_data[12] : "";


				// Empty date or time are replaced with fixed defaults so the DateTime constructor
				// still gets valid parts.
				if (t_date == "")
					t_date = "010100";

				if (t_time == "")
					t_time = "000000";

				int _y = 0;
				int _m = 0;
				int _d = 0;
				int _h = 0;
				int _mm = 0;
				int _s = 0;
				// The two-digit year is always placed in the 2000s by adding 2000.
				_y = 2000 + int.Parse(t_date.Substring(4, 2));
				_m = int.Parse(t_date.Substring(2, 2));
				_d = int.Parse(t_date.Substring(0, 2));

				_h = int.Parse(t_time.Substring(0, 2));
				_mm = int.Parse(t_time.Substring(2, 2));
				// Only the first six characters of the time are used, so any fractional seconds
				// are dropped.
				_s = int.Parse(t_time.Substring(4, 2));
				UTCDateTime = new DateTime(_y, _m, _d, _h, _mm, _s);

				if (t_posfix == "")
				{
					PositionFixChar = "V";
				}
				else
				{
					PositionFixChar = t_posfix;
				}


				if (t_latstr == "")
				{
					dblLatitude = 0;
					strLatitude = "0°0′0″";
				}
				else
				{
					dblLatitude = double.Parse(t_latstr, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

					string latitude_str = t_latstr.Split('.')[0];
					string latitude_f_str = t_latstr.Split('.')[1];
					double double_latitidb = double.Parse("0." + latitude_f_str, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

					string minute_str = latitude_str.Substring(latitude_str.Length - 2);
					latitude_str = latitude_str.Remove(latitude_str.Length - 2, 2);
					if (latitude_str == "")
						latitude_str = "0";
					if (minute_str == "")
						minute_str = "0";

					strLatitude = latitude_str + "°" + minute_str + "′";
					double_latitidb *= 6000;
					strLatitude += double_latitidb.ToString("0000").Substring(0, 2) + ".";
					strLatitude += double_latitidb.ToString("0000").Substring(2, 2) + "″";
				}
				Latdir = t_latdir;


				if (t_lonstr == "")
				{
					dblLongitude = 0;
					strLongitude = "0°0′0″";
				}
				else
				{
					dblLongitude = double.Parse(t_lonstr, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

					string longitude_str = t_lonstr.Split('.')[0];
					string longitude_f_str = t_lonstr.Split('.')[1];
					double double_longitudedb = double.Parse("0." + longitude_f_str, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

					string minute_str2 = longitude_str.Substring(longitude_str.Length - 2);
					longitude_str = longitude_str.Remove(longitude_str.Length - 2, 2);
					if (longitude_str == "")
						longitude_str = "0";
					if (minute_str2 == "")
						minute_str2 = "0";

					strLongitude = longitude_str + "° " + minute_str2 + "′ ";
					double_longitudedb *= 6000;
					strLongitude += double_longitudedb.ToString("0000").Substring(0, 2) + ".";
					strLongitude += double_longitudedb.ToString("0000").Substring(2, 2) + "″";
				}
				Longdir = t_londir;


				GetWGS84(dblLatitude, dblLongitude, ref dblLatitudeWGS84, ref dblLongitudeWGS84);
    			
				// Knots to km/h; for example, 10 knots becomes 18.52.
				if(t_speed !="")
					Speed = double.Parse(t_speed, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) * 1.852;
				else
					Speed = 0;

				if(t_angle	== "")
					Azimuth = 0;
				else
					Azimuth= double.Parse(t_angle, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			}
		}

		/// <summary>
		/// Converts both ddmm.mmmm values to decimal degrees and runs the Molodensky transform.
		/// Source and target use the same ellipsoid (6378137, 1/298.257223563) with zero shifts, so
		/// every delta term is 0 and the output equals the decimal-degree input.
		/// </summary>
		private void GetWGS84(double dblLatitude, double dblLongitude, ref double dblLatitudeWGS84, ref double dblLongitudeWGS84)
		{
			double ele = 0;
			double Tol_finv1 = 6378137;
			double Tol_finv2 = 298.257223563;

			double Cur_finv1 = 6378137;
			double Cur_finv2 = 298.257223563;
			double fDx = 0;
			double fDy = 0;
			double fDz = 0;
			dblLatitude = ddmm2degrees(dblLatitude);
			dblLongitude = ddmm2degrees(dblLongitude);
			GPS_Math_Molodensky(dblLatitude, dblLongitude, 0, Tol_finv1, Tol_finv2, ref dblLatitudeWGS84, ref dblLongitudeWGS84, ref ele, Cur_finv1, Cur_finv2, fDx, fDy, fDz);
		}

		/// <summary>
		/// Molodensky datum shift. Sa and Da are semi-major axes, Sif and Dif inverse flattening,
		/// and dx, dy, dz the origin shifts in metres. Angles go in and come out in degrees; the
		/// height change is written to DH.
		/// </summary>
		private void GPS_Math_Molodensky(double Sphi, double Slam, double SH,
										double Sa, double Sif, ref double Dphi,
										ref double Dlam, ref double DH,
										double Da, double Dif, double dx,
										double dy, double dz)
{
	double Se2, l, m, n ;
	double o, edphi, edlam, edh ;
	double sinphi, costphi ;
	double snlam, cslam, Sda;
	double Sf, Df, df;

	// First eccentricity squared, e² = 2f − f², computed from the inverse flattening.
	Se2 = 2 / Sif - Math.Pow((1 / Sif), 2);
	Sf = 1 / Sif;
	Df = 1 / Dif;
  
	Sda = Da - Sa;
	df = Df - Sf;
	Sphi = GPS_Math_Dem_To_Rad(Sphi);
	Slam = GPS_Math_Dem_To_Rad(Slam);

	sinphi = Math.Sin(Sphi);
	costphi = Math.Cos(Sphi);
	snlam = Math.Sin(Slam);
	cslam = Math.Cos(Slam);

	// l is the prime-vertical radius of curvature and m the meridian radius; n is reused
	// afterwards for the latitude correction term.
	l = Sa / (Math.Sqrt(1 - Se2 * Math.Pow(sinphi, 2)));
	n = (1 - Se2) / Math.Pow((1 - Se2 * Math.Pow(sinphi, 2)), 1.5);
	m = Sa * n;

	n = (df * (m / (1 - Sf) + l * (1 - Sf)) * sinphi * costphi);
	o = (Sda*l*Se2*sinphi*costphi/Sa);
	o += ((-dx * sinphi * cslam )-(dy * sinphi * snlam)+(dz * costphi));

	edphi = (o+n)/(m+SH);
	edlam = ((-dx * snlam) + (dy * cslam))/((l+SH) * costphi);
	edh = (dx*costphi*cslam+dy*costphi*snlam+dz*sinphi-Sda*(Sa/l)+df*(1-Sf)*l*sinphi*sinphi);
	Dphi = Sphi + edphi;
	Dlam = Slam + edlam;
	DH = SH + edh;

	Dphi = GPS_Math_Rad_To_Deg(Dphi);
	Dlam = GPS_Math_Rad_To_Deg(Dlam);
}

		/// <summary>
		/// 각도를 라디안으로 변환
		/// </summary>
		/// <param name="v"></param>
		/// <returns></returns>
		private double GPS_Math_Dem_To_Rad(double v)
		{
			return v * 0.017453292519943295 /*PI / 180.0*/;
		}
		/// <summary>
		/// 라디안을 각도로 변환
		/// </summary>
		/// <param name="v"></param>
		/// <returns></returns>
		private double GPS_Math_Rad_To_Deg(double v)
		{
			return v * 57.29577951308232 /*180.0/PI*/;
		}
		/// <summary>
		/// ddmm.mmmm을 ddd.dddddd로 변환
		/// </summary>
		/// <param name="pcx_val"></param>
		/// <returns></returns>
		private double ddmm2degrees(double pcx_val)
		{
			double mi;

			// For 3716.5261 this gives dd = 37 and mi = 16.5261 / 60 ≈ 0.275435, so the result is
			// about 37.275435.
			int dd = (int)(pcx_val / 100);
			mi = ( ((pcx_val / 100) - dd) * 100 / 60);

			return dd + mi;
		}
		/// <summary>
		/// ddd.dddddd를 ddmm.mmmm로 변환
		/// </summary>
		/// <param name="dem_val"></param>
		/// <returns></returns>
		private double degrees2ddmm(double dem_val)
		{
			double pcx_val;
			int degrees = (int)dem_val;
			// The inverse of ddmm2degrees: 37.275435 becomes 3700 + 16.5261 = 3716.5261.
			pcx_val = degrees * 100 + ((dem_val - degrees) * 60);

			return pcx_val;
		}
		/// <summary>
		/// 거리구하기
		/// </summary>
		/// <param name="lat1"></param>
		/// <param name="lon1"></param>
		/// <param name="lat2"></param>
		/// <param name="lon2"></param>
		/// <param name="unit"></param>
		/// <returns></returns>
		public double GetDistance(double lat1, double lon1, double lat2, double lon2, char unit)
		{
			double theta = lon1 - lon2;
			// Spherical law of cosines on decimal-degree inputs. Math.Min clamps rounding above 1,
			// which would otherwise make Acos return NaN for identical points.
			double dist = Math.Sin(GPS_Math_Dem_To_Rad(lat1)) * Math.Sin(GPS_Math_Dem_To_Rad(lat2)) + Math.Cos(GPS_Math_Dem_To_Rad(lat1)) * Math.Cos(GPS_Math_Dem_To_Rad(lat2)) * Math.Cos(GPS_Math_Dem_To_Rad(theta));
			
			dist = Math.Acos(Math.Min(dist, 1));
			dist = GPS_Math_Rad_To_Deg(dist);
			// Arc degrees × 60 gives nautical miles, and × 1.1515 gives statute miles; one degree
			// along a meridian is therefore about 69.09 miles.
			dist = dist * 60 * 1.1515;
			// 'K' converts to kilometres (69.09 miles becomes about 111.19 km) and 'N' to nautical
			// miles. Any other character leaves the result in statute miles.
			switch(unit)
			{
				case 'K':
					dist = dist * 1.609344;//킬로미터
					break;
				case 'N':
					dist = dist * 0.8684;//해리
					break;
			}
			return dist;
		}
		#endregion /*NMEA Define*/
	}
}
