/*
 * Drives Barcode2D, Sound, Vibrator, LCD and GPSData against the steerable device layer:
 * Device.Label decides what a trigger scans, and Device.Log collects one line per device action,
 * such as "sound ...", "motor on" or "screen off". Barcode2D tests open a reader through Reader,
 * set Trigger and read the BacodeScan result right after the setter returns, with no wait. GPS
 * tests feed NMEA sentences that Nmea builds with valid checksums, and Wave makes a minimal WAV
 * file for the sound checks.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Cydevik.Barcode;
using Pelbevik.TELVINIA;
using Xunit;

public class TelviniaTests
{
    static string Wave()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wav");
        using (BinaryWriter w = new BinaryWriter(File.Create(path)))
        {
            // A 44-byte header: the RIFF size 36 covers the rest of the header, and the 16-byte
            // fmt chunk gives PCM, mono, 8000 Hz, 8000 bytes per second, block 1 and 8 bits. An
            // empty data chunk follows, so the file is a wave with no samples.
            w.Write("RIFF".ToCharArray()); w.Write(36); w.Write("WAVEfmt ".ToCharArray());
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
            w.Write("data".ToCharArray()); w.Write(0);
        }
        return path;
    }

    static string[] Lines(string log)
    {
        return File.ReadAllLines(log);
    }

    static Barcode2D Reader()
    {
        Barcode2D reader = new Barcode2D();
        // Open(true) and SetDefault must both succeed, so each test starts from default reader
        // settings.
        Assert.True(reader.Open(true));
        Assert.True(reader.SetDefault());
        return reader;
    }

    [Fact]
    public void Barcode2DRaisesTheScanWithItsTypeAndPlaysTheSound()
    {
        Barcode2D reader = Reader();
        try
        {
            ScanEventArgs scan = null;
            reader.BacodeScan += (sender, e) => scan = e;
            string log = Device.Log();
            reader.SoundFilePath = Wave();
            Device.Label(null, null);
            // With no label, the trigger raises nothing and plays no sound, so the log later holds
            // only the sound line from the real scan.
            reader.Trigger = true;
            Assert.Null(scan);

            Device.Label("8801234567893", Barcode.EAN13.ToString());
            reader.Trigger = true;
            Assert.Equal("8801234567893", scan.ScanData);
            Assert.Equal("EAN13", scan.ScanType);
            Assert.Equal(new[] { "sound " + reader.SoundFilePath }, Lines(log));
            Assert.True(reader.Close());
            Assert.False(reader.isOpen);
            // Dispose leaves the reader closed, as Close does.
            Barcode2D disposed = Reader();
            disposed.Dispose();
            Assert.False(disposed.isOpen);
        }
        finally
        {
            reader.Close();
            Device.Label(null, null);
        }
    }

    [Fact]
    public void Barcode2DSettingsReachTheReaderAndAreSaved()
    {
        Barcode2D reader = Reader();
        try
        {
            ScanEventArgs scan = null;
            reader.BacodeScan += (sender, e) => scan = e;
            reader.SoundPlayUse = false;
            string log = Device.Log();
            reader.Prefix = "(";
            reader.Suffix = ")";
            reader.ScanEnable = true;
            reader.DecodeMode = Barcode2D.DecodeModes.MULTIPLE;
            reader.DecodeOnTime = 20;
            reader.TimeoutBetweenSymbol = 700;
            reader.PushingTriggerMode = false;
            // Each of the seven setters above logs "settings saved" once.
            Assert.Equal(7, Lines(log).Count(l => l == "settings saved"));
            // Reflection reaches the private m_barcode to check that the mode reached the inner
            // Barcode, not just the property.
            Barcode inner = (Barcode)typeof(Barcode2D).GetField("m_barcode", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(reader);
            byte mode = 0;
            inner.GetDecodeMode(ref mode);
            Assert.Equal((byte)Barcode2D.DecodeModes.MULTIPLE, mode);

            Device.Label("X1", Barcode.CODE128.ToString());
            reader.Trigger = true;
            // Prefix and Suffix wrap the scanned data; setting ScanEnable false then stops the
            // trigger from raising.
            Assert.Equal("(X1)", scan.ScanData);
            Assert.Equal("CODE128", scan.ScanType);
            scan = null;
            reader.ScanEnable = false;
            reader.Trigger = true;
            Assert.Null(scan);

            // SetDefault clears the prefix and suffix, so the same label comes back bare once
            // scanning is enabled again.
            Assert.True(reader.SetDefault());
            reader.ScanEnable = true;
            reader.Trigger = true;
            Assert.Equal("X1", scan.ScanData);

            Assert.Equal("API stub 1.0", reader.APIVersion);
            Assert.Equal("DEC stub 1.0", reader.DecoderVersion);
            Assert.Equal("DRV stub 1.0", reader.DriverVersion);
        }
        finally
        {
            reader.Close();
            Device.Label(null, null);
        }

        Assert.True(reader.SetVirtualWedgeState(false));
        Assert.False(reader.GetVirtualWedgeState());
        Assert.False(reader.SetVirtualWedgeState(true));
        Assert.True(reader.GetVirtualWedgeState());
        Assert.True(reader.SetVirtualWedgeState(false));
    }

    [Fact]
    public void SoundPlaysAWaveFileOnly()
    {
        string log = Device.Log();
        string wave = Wave();
        new Sound(wave).Play();
        // A file that isn't a wave and a missing file both play nothing; only the wave adds a log
        // line.
        new Sound(log).Play();
        new Sound(wave + ".missing").Play();
        Assert.Equal(new[] { "sound " + wave }, Lines(log));
    }

    [Fact]
    public void VibratorRunsAndStopsTheMotor()
    {
        string log = Device.Log();
        Vibrator vibrator = new Vibrator();
        vibrator.Vibrate();
        vibrator.Stop();
        Assert.Equal(new[] { "motor on", "motor off" }, Lines(log));
        // Vibrate(400) switches the motor on at once and off by itself later: still on at 150, off
        // by 950 in total.
        vibrator.Vibrate(400);
        Thread.Sleep(150);
        Assert.Equal("motor on", Lines(log).Last());
        Thread.Sleep(800);
        Assert.Equal(new[] { "motor on", "motor off", "motor on", "motor off" }, Lines(log));
    }

    [Fact]
    public void LcdBrightnessAndScreen()
    {
        // A level set through one LCD is read back through another, so it is kept by the device,
        // not the object.
        new LCD().LCDBrightness = LCD.enumBrightness.Levl12;
        Assert.Equal(LCD.enumBrightness.Levl12, new LCD().LCDBrightness);
        new LCD().LCDBrightness = LCD.enumBrightness.Levl03;
        Assert.Equal(LCD.enumBrightness.Levl03, new LCD().LCDBrightness);
        string log = Device.Log();
        LCD lcd = new LCD();
        // Repeated PowerOff or PowerOn calls, even from a new instance, log only the change of
        // state: one off, one on.
        lcd.PowerOff();
        lcd.PowerOff();
        lcd.PowerOn();
        new LCD().PowerOn();
        Assert.Equal(new[] { "screen off", "screen on" }, Lines(log));
    }

    static string Nmea(string body)
    {
        // The checksum XORs every character between '$' and '*' and appends it as two upper-case
        // hex digits.
        int sum = 0;
        foreach (char c in body)
            sum ^= c;
        return "$" + body + "*" + sum.ToString("X2");
    }

    [Fact]
    public void GpsParsesNmeaSentences()
    {
        GPSData gps = new GPSData();
        string gga = Nmea("GPGGA,123519,3723.2475,N,12158.3416,W,1,08,0.9,545.4,M,46.9,M,,");
        Assert.True(gps.IsValid(gga));
        Assert.Equal(gga.Substring(gga.Length - 2), GPSData.getChecksum(gga));
        // The altitude changes without recomputing the checksum, so the sentence is rejected and
        // SatelliteCount stays 0.
        gps.GGA_Parse(gga.Replace("545.4", "545.7"));
        Assert.Equal(0, gps.SatelliteCount);

        gps.GGA_Parse(gga);
        Assert.Equal(3723.2475, gps.dblLatitude);
        Assert.Equal("N", gps.Latdir);
        // 3723.2475 is 37 degrees and 23.2475 minutes, and 0.2475 * 60 = 14.85 seconds.
        Assert.Equal("37°23′14.85″", gps.strLatitude);
        Assert.Equal(12158.3416, gps.dblLongitude);
        Assert.Equal("W", gps.Longdir);
        Assert.Equal(1, gps.PositionFix);
        Assert.Equal(8, gps.SatelliteCount);
        Assert.Equal(0.9f, gps.HDOP);
        Assert.Equal(545.4, gps.Altitude);
        Assert.Equal("M", gps.AltUnit);
        // Decimal degrees: 37 + 23.2475 / 60 = 37.387458, and 121 + 58.3416 / 60 = 121.972360.
        Assert.Equal(37.387458, gps.dblLatitudeWGS84, 5);
        Assert.Equal(121.972360, gps.dblLongitudeWGS84, 5);
        gps.GGA_Parse(Nmea("GPGGA,123519,3745.1234,N,12311.1200,W,1,08,0.9,545.4,M,46.9,M,,"));
        Assert.Equal("37°45′07.40″", gps.strLatitude);
        // Longitude uses three-digit degrees and spaces, unlike latitude: 11.12 minutes gives 11′
        // and 0.12 * 60 = 7.20 seconds.
        Assert.Equal("123° 11′ 07.20″", gps.strLongitude);

        gps.RMC_Parse(Nmea("GPRMC,123519,A,3745.0000,N,01131.000,E,022.4,084.4,230394,003.1,W,A"));
        Assert.Equal("37°45′00.00″", gps.strLatitude);
        Assert.Equal("011° 31′ 00.00″", gps.strLongitude);
        // Date 230394 and time 123519 combine into 23 March 2094, 12:35:19; the "A" status becomes
        // PositionFixChar.
        Assert.Equal(new DateTime(2094, 3, 23, 12, 35, 19), gps.UTCDateTime);
        Assert.Equal("A", gps.PositionFixChar);
        // Speed arrives in knots and is stored as 22.4 * 1.852.
        Assert.Equal(22.4 * 1.852, gps.Speed, 6);
        Assert.Equal(84.4, gps.Azimuth);
        // This RMC lacks the last mode field and still parses.
        gps.RMC_Parse(Nmea("GPRMC,123520,A,3745.0000,N,01131.000,E,010.0,084.4,230394,003.1,W"));
        Assert.Equal(new DateTime(2094, 3, 23, 12, 35, 20), gps.UTCDateTime);

        gps.GSA_Parse(Nmea("GPGSA,A,3,04,05,,09,12,,,24,,,,,2.5,1.3,2.1"));
        // Fix type 3 maps to "3D"; the last three fields are PDOP, HDOP and VDOP, and this HDOP
        // replaces the 0.9 from GGA.
        Assert.Equal("3D", gps.SatelliteMode);
        Assert.Equal(2.5f, gps.PDOP);
        Assert.Equal(1.3f, gps.HDOP);
        Assert.Equal(2.1f, gps.VDOP);

        gps.GSV_Parse(Nmea("GPGSV,2,1,06,01,40,083,46,02,17,308,41,12,07,344,39,14,22,228,45"));
        gps.GSV_Parse(Nmea("GPGSV,2,2,06,24,07,145,,31,,,22"));
        // The two sentences of one GSV set build a six-satellite list in order; empty SNR or
        // elevation fields read as 0.
        Assert.Equal(new[] { "01", "02", "12", "14", "24", "31" }, gps.SatInfo.Select(s => s.SatelliteNumber).ToArray());
        Assert.Equal(46, gps.SatInfo[0].SNR);
        Assert.Equal(0, gps.SatInfo[4].SNR);
        Assert.Equal(0, gps.SatInfo[5].Elevation);
        gps.GSV_Parse(Nmea("GPGSV,1,1,01,07,10,100,30"));
        // A new set starting at sentence 1 replaces the list rather than adding to it.
        Assert.Single(gps.SatInfo);

        double miles = gps.GetDistance(48.0, 11.0, 49.0, 11.0, 'M');
        // One degree of latitude along a meridian is about 69.09 miles; 'K' and 'N' scale that
        // result by 1.609344 and 0.8684.
        Assert.Equal(69.09, miles, 2);
        Assert.Equal(miles * 1.609344, gps.GetDistance(48.0, 11.0, 49.0, 11.0, 'K'), 6);
        Assert.Equal(miles * 0.8684, gps.GetDistance(48.0, 11.0, 49.0, 11.0, 'N'), 6);
    }
}
