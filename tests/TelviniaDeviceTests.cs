/*
 * Drives the WLan, Printer and Camera classes against a device layer steered by environment
 * variables, the registry and Device.Log. WLan sees the networks listed in STUB_WLAN_NETWORKS,
 * Printer writes what it prints as text lines to the file named by STUB_PRINTER_PAPER, and Camera
 * behaves by the ModuleType registry value set before it is created. The helpers Paper, Camera,
 * Zoom and Grey prepare that state or inspect results: Zoom reads private camera parameters by
 * reflection, and Grey samples the centre pixel of a capture. Most checks read the files and logs
 * the layer writes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Pelbevik.TELVINIA;
using Xunit;

public class TelviniaDeviceTests
{
    /// <summary>
    /// Entries are split by ';' and fields by '|': SSID, BSSID, RSSI, channel, authentication,
    /// encryption, and a last flag that the tests read back as bAdhoc (0 for Office, 1 for Cafe).
    /// </summary>
    const string Networks = "Office|00:11:22:33:44:55|-48|6|wpa2-psk|aes|0;Cafe|66:77:88:99:AA:BB|-70|11|open|disabled|1;";

    [Fact]
    public void WLanStatusIdentityAndAddresses()
    {
        WLan wlan = new WLan();
        Assert.True(wlan.Close());
        Assert.Equal(WLan.enumStatus.Off, wlan.WLanStatus);
        Assert.True(wlan.Open());
        Assert.Equal(WLan.enumStatus.On, wlan.WLanStatus);
        Assert.Equal("STUBWLAN1", wlan.CardName);
        // After Disconnect, every connection string reads as empty, not null.
        wlan.Disconnect();
        Assert.Equal("", wlan.SSID);
        Assert.Equal("", wlan.BSSID);
        Assert.Equal("", wlan.IPAddress);
        Assert.Equal("", wlan.Gateway);

        Environment.SetEnvironmentVariable("STUB_WLAN_NETWORKS", Networks);
        wlan.Connect("Office", WLan_Auth.WPA2_PSK, WLan_Encrypt.AES, "secret");
        Assert.Equal("Office", wlan.SSID);
        Assert.Equal("00:11:22:33:44:55", wlan.BSSID);
        System.Net.IPAddress ip;
        Assert.True(System.Net.IPAddress.TryParse(wlan.IPAddress, out ip));
        // The reported IPAddress must belong to one of this host's real interfaces, so this
        // depends on the live network stack.
        Assert.Contains(ip, System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
            .SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(u => u.Address));
        Assert.True(System.Net.IPAddress.TryParse(wlan.SubnetMask, out ip));
        Assert.True(System.Net.IPAddress.TryParse(wlan.Gateway, out ip));
        // MAC is six lower-case hex pairs joined by colons.
        Assert.Matches("^([0-9a-f]{2}:){5}[0-9a-f]{2}$", wlan.MAC);
        wlan.Disconnect();
    }

    [Fact]
    public void WLanListsTheNetworksInRange()
    {
        WLan wlan = new WLan();
        wlan.Open();
        Environment.SetEnvironmentVariable("STUB_WLAN_NETWORKS", Networks);
        APINFO office = wlan.GetAPList()[0];
        // Values are compared as boxed objects, so the channel must be the uint 6u and RSSI an
        // int.
        Assert.Equal(new object[] { "Office", "00:11:22:33:44:55", -48, 6u, "wpa2-psk", "aes" },
            new object[] { office.szSSID, office.szMAC, office.lRSSI, office.nChannel, office.szAuth, office.szEncrypt });
        Assert.Equal(new[] { false, true }, wlan.GetAPListEx().Select(a => a.bAdhoc).ToArray());

        // "x" as RSSI becomes 0, a missing seventh field leaves bAdhoc false, and the test expects
        // the short Bad entry and the Late entry to be left out so only Good is listed.
        Environment.SetEnvironmentVariable("STUB_WLAN_NETWORKS", "Good|01:02:03:04:05:06|x|1|open|disabled;Bad|01:02;Late|07:08:09:0A:0B:0C|-1|1|open|disabled");
        APINFO good = wlan.GetAPList().Single();
        Assert.Equal("Good", good.szSSID);
        Assert.Equal(0, good.lRSSI);
        Assert.False(wlan.GetAPListEx().Single().bAdhoc);

        Environment.SetEnvironmentVariable("STUB_WLAN_NETWORKS", null);
        // With the variable unset the list is empty; after Close it is empty even with networks
        // set, and the last Open turns the radio back on.
        Assert.Empty(wlan.GetAPList());
        wlan.Close();
        Environment.SetEnvironmentVariable("STUB_WLAN_NETWORKS", Networks);
        Assert.Empty(wlan.GetAPListEx());
        wlan.Open();
    }

    [Fact]
    public void WLanConnectsToNetworksInRangeOnly()
    {
        WLan wlan = new WLan();
        wlan.Open();
        Environment.SetEnvironmentVariable("STUB_WLAN_NETWORKS", Networks);
        APINFOEX cafe = wlan.GetAPListEx()[1];
        wlan.Connect(cafe, "");
        Assert.Equal("Cafe", wlan.SSID);
        // Nowhere is not in range, so the connection to Cafe stays as it was.
        wlan.Connect("Nowhere", "open", "disabled", "");
        Assert.Equal("Cafe", wlan.SSID);
        wlan.Disconnect();
        wlan.WepConnect("Office", "shared", "wep", "1", "12345");
        Assert.Equal("Office", wlan.SSID);
        wlan.WepConnect(cafe, "1", "12345");
        Assert.Equal("Cafe", wlan.SSID);
        wlan.Connect("Office", "wpa2-psk", "aes", "1", "secret", false);
        Assert.Equal("Office", wlan.SSID);
        wlan.Connect(cafe, "1", "", true);
        Assert.Equal("Cafe", wlan.SSID);
        wlan.Connect("Office", "wpa2", "aes", "1", "", false, WLan_Security.PEAP, "user", "pass", false);
        Assert.Equal("Office", wlan.SSID);
        wlan.Connect(cafe, "1", "", false, WLan_Security.TLS, "user", "pass", true);
        Assert.Equal("Cafe", wlan.SSID);
        // A 20-character SSID connects like the short ones.
        Environment.SetEnvironmentVariable("STUB_WLAN_NETWORKS", "Warehouse-North-Dock|00:11:22:33:44:66|-60|1|open|disabled");
        wlan.Connect("Warehouse-North-Dock", "open", "disabled", "");
        Assert.Equal("Warehouse-North-Dock", wlan.SSID);
        wlan.Disconnect();
        Assert.Equal("", wlan.SSID);
    }

    /// <summary>
    /// Each call makes a new empty temp file and points STUB_PRINTER_PAPER at it, so a test reads
    /// only its own jobs.
    /// </summary>
    static string Paper()
    {
        string paper = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("STUB_PRINTER_PAPER", paper);
        return paper;
    }

    [Fact]
    public void PrinterPutsItsJobsOnPaperInOrder()
    {
        string paper = Paper();
        Printer printer = new Printer { Density = Printer.Densities.Percent120, LineSpacing = 30 };
        // Printing before Open fails.
        Assert.False(printer.PrintText("lost", Printer.Options.DEFAULT));
        Assert.True(printer.Open(0));
        Assert.True(printer.PrintText("Total: ", Printer.Options.EMPHASIZE));
        Assert.True(printer.PrintTextLine("12.50", Printer.Options.DEFAULT));
        Assert.True(printer.PrintNewLine());
        Assert.True(printer.PrintBarcode("4006381333931", 60, Printer.BarcodeWidth.Normal, Printer.BarcodeType.JAN13, Printer.BarcodeAlign.Center));
        string bitmap = Path.Combine(Path.GetTempPath(), "logo.bmp");
        File.WriteAllBytes(bitmap, new byte[62]);
        Assert.True(printer.PrintBitmapFile(bitmap, Printer.Options.CENTERALIGN));
        // A missing bitmap file returns false and adds no line to the paper.
        Assert.False(printer.PrintBitmapFile(bitmap + ".missing", Printer.Options.DEFAULT));
        Assert.Equal(Printer.SUCCESS, printer.WaitUntilPrintEnd());
        Assert.Equal(Printer.SUCCESS, printer.FeedUntilMark());
        Assert.True(printer.Close());
        Assert.Equal(Printer.ERROR_NOT_OPENED, printer.WaitUntilPrintEnd());
        // The density and line spacing from the initializer come first, then a character set line;
        // PrintText and PrintTextLine share one line led by the first call's option 0x01
        // (EMPHASIZE), and PrintNewLine adds an empty line. CENTERALIGN on the bitmap shows as
        // option 0x02, FeedUntilMark writes the last line, and WaitUntilPrintEnd writes nothing.
        Assert.Equal(new[] { "[density 6]", "[line spacing 30]", "[character set 1, font 0]", "[option 0x01]Total: 12.50", "",
            "[barcode 0x43 4006381333931 height 60 width 3 align 0x02]", "[bitmap " + bitmap + " 62 bytes option 0x02]", "[feed to mark]" }, File.ReadAllLines(paper));
    }

    [Fact]
    public void PrinterPrintsABitmapThroughItsTemporaryFile()
    {
        // PrintBitmap saves the picture as \Temp\TempPrint.bmp, which on this host is read back
        // from /Temp/TempPrint.bmp, so the folder must exist first.
        Directory.CreateDirectory("/Temp");
        string paper = Paper();
        Printer printer = new Printer();
        printer.Open(0);
        using (Bitmap picture = new Bitmap(40, 16))
            Assert.True(printer.PrintBitmap(picture, Printer.Options.DEFAULT));
        printer.Close();
        long size = new FileInfo("/Temp/TempPrint.bmp").Length;
        // A 1-bit-per-pixel BMP row is padded to 4 bytes, and 62 bytes of headers and palette come
        // before the rows: (40 + 31) / 32 * 4 = 8 bytes per row, 8 * 16 = 128, plus 62 gives 190.
        Assert.Equal(((40 + 31) / 32 * 4) * 16 + 62, size);
        Assert.Equal("[bitmap \\Temp\\TempPrint.bmp " + size + " bytes option 0x00]", File.ReadAllLines(paper).Last());

        // The test host forgives a fault in a finalizer; a program that prints a Bitmap does not.
        string program = "var printer = new Pelbevik.TELVINIA.Printer(); printer.Open(0); printer.PrintBitmap(new System.Drawing.Bitmap(40, 8), Pelbevik.TELVINIA.Printer.Options.DEFAULT); GC.Collect(); GC.WaitForPendingFinalizers();";
        // The working directory is the test output folder, so -r finds the assemblies there;
        // GC.Collect and WaitForPendingFinalizers run finalizers before the process exits, and
        // exit code 0 means none of them failed.
        using (System.Diagnostics.Process run = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("csharp", "-r:Pelbevik.TELVINIA.dll -r:System.Drawing.dll -e \"" + program + "\"")
            { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory }))
        {
            run.WaitForExit();
            Assert.Equal(0, run.ExitCode);
        }
    }

    /// <summary>
    /// Writes ModuleType into the camera's CurrentUser registry key before constructing the camera,
    /// then hosts the camera on the shown form; the tests below compare modules 0 and 1.
    /// </summary>
    static Pelbevik.TELVINIA.Camera Camera(uint moduleType, Form form)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\CydeVik\\Camera"))
            key.SetValue("ModuleType", moduleType);
        Pelbevik.TELVINIA.Camera camera = new Pelbevik.TELVINIA.Camera { SoundPlayUse = false };
        form.Controls.Add(camera);
        form.Show();
        return camera;
    }

    static uint Zoom(Pelbevik.TELVINIA.Camera camera)
    {
        // m_CameraParam is private, so reflection is the way in; only preview_zoom is read.
        object parameter = typeof(Pelbevik.TELVINIA.Camera).GetField("m_CameraParam", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(camera);
        return ((CameraParameter)parameter).preview_zoom;
    }

    static int Grey(string file)
    {
        // Reading the bytes first means the Bitmap holds a MemoryStream rather than the file.
        // Returns the red channel of the centre pixel.
        using (Bitmap picture = new Bitmap(new MemoryStream(File.ReadAllBytes(file))))
            return picture.GetPixel(picture.Width / 2, picture.Height / 2).R;
    }

    [Fact]
    public void CameraPreviewsAndFollowsItsModuleType()
    {
        // Device.Log gives the path of the log that the camera's calls are written to from here
        // on.
        string log = Device.Log();
        using (Form form = new Form())
        {
            Pelbevik.TELVINIA.Camera camera = Camera(0, form);
            camera.Open();
            // Module 0: Level1 keeps preview_zoom at 0, Level4 sets it to 100, and a resolution
            // change leaves it at 100.
            Assert.Equal(0u, Zoom(camera));
            camera.PreviewZoom = Pelbevik.TELVINIA.Camera.enumZoomLevel.Level1;
            Assert.Equal(0u, Zoom(camera));
            camera.PreviewZoom = Pelbevik.TELVINIA.Camera.enumZoomLevel.Level4;
            Assert.Equal(100u, Zoom(camera));
            camera.Resolution = Pelbevik.TELVINIA.Camera.enumResolution.R_640;
            Assert.Equal(100u, Zoom(camera));
            camera.Contrast = 90;
            camera.PreviewStart();
            camera.PreviewPause();
            camera.PreviewResume();
            camera.PreviewStop();
            camera.Close();
            string[] lines = File.ReadAllLines(log);
            Assert.Contains("camera contrast 90", lines);
            Assert.Contains("camera open", lines);
            // The last five lines must be preview start (with text after it), pause, resume, stop
            // and close, in that order.
            Assert.Equal(new[] { "camera preview pause", "camera preview resume", "camera preview stop", "camera close" }, lines.Skip(lines.Length - 4));
            Assert.StartsWith("camera preview start", lines[lines.Length - 5]);

            Pelbevik.TELVINIA.Camera bm500 = Camera(1, form);
            bm500.Open();
            bm500.PreviewZoom = Pelbevik.TELVINIA.Camera.enumZoomLevel.Level4;
            Assert.Equal(100u, Zoom(bm500));
            bm500.Resolution = Pelbevik.TELVINIA.Camera.enumResolution.R_640;
            // Module 1 differs: the same resolution change drops the zoom back to 0, and opening
            // it logs brightness 125.
            Assert.Equal(0u, Zoom(bm500));
            Assert.Contains("camera brightness 125", File.ReadAllLines(log));
            bm500.Close();

            Panel panel = new Panel();
            form.Controls.Add(panel);
            // This camera sits in a Panel rather than directly on the form and still opens; a
            // fresh log isolates its "camera open" line.
            Pelbevik.TELVINIA.Camera inPanel = new Pelbevik.TELVINIA.Camera { SoundPlayUse = false };
            panel.Controls.Add(inPanel);
            log = Device.Log();
            inPanel.Open();
            Assert.Contains("camera open", File.ReadAllLines(log));
            inPanel.Close();
        }
    }

    [Fact]
    public void CameraCapturesToTheNamedOrTimeStampedFile()
    {
        // The Single match below relies on this folder holding no other file that starts with 2.
        string folder = CalsaTixCoreTests.TempDir();
        using (Form form = new Form())
        {
            Pelbevik.TELVINIA.Camera camera = Camera(0, form);
            camera.CaptureFilePath = folder;
            camera.Open();
            camera.Resolution = Pelbevik.TELVINIA.Camera.enumResolution.R_320;
            camera.Brightness = Pelbevik.TELVINIA.Camera.enumBrightness.Level5;
            camera.CaptureUserSaveMode = true;
            camera.CaptureFileName = "Shelf";
            camera.PreviewCapture();
            string shelf = Path.Combine(folder, "Shelf.jpg");
            // An R_320 capture on module 0 comes out 240 wide by 320 high.
            using (Image picture = Image.FromStream(new MemoryStream(File.ReadAllBytes(shelf))))
                Assert.Equal(new Size(240, 320), picture.Size);
            // Level5 brightness on module 0 gives a centre value near 192.
            Assert.InRange(Grey(shelf), 189, 195);

            camera.CaptureUserSaveMode = false;
            camera.Resolution = Pelbevik.TELVINIA.Camera.enumResolution.R_1600;
            camera.PreviewCapture();
            // Without user save mode the name is generated as eight digits, an underscore and six
            // digits, and CaptureFileName is updated to the full backslash path.
            Assert.Matches(@"\\[0-9]{8}_[0-9]{6}\.jpg$", camera.CaptureFileName);
            string stamped = Directory.GetFiles(folder, "2*.jpg").Single();
            // Backslashes are turned into '/' so Path.GetFileName can split off the name on this
            // host.
            Assert.Equal(Path.GetFileName(camera.CaptureFileName.Replace('\\', '/')), Path.GetFileName(stamped));
            using (Image picture = Image.FromStream(new MemoryStream(File.ReadAllBytes(stamped))))
                Assert.Equal(new Size(1200, 1600), picture.Size);
            camera.CaptureFilePath = Path.Combine(folder, "not-made");
            // Capturing into a folder that doesn't exist must not throw.
            camera.PreviewCapture();
            camera.Close();

            Pelbevik.TELVINIA.Camera bm500 = Camera(1, form);
            bm500.CaptureFilePath = folder;
            bm500.CaptureUserSaveMode = true;
            bm500.CaptureFileName = "Dark";
            // Path, save mode and name are set before Open here and still take effect.
            bm500.Open();
            bm500.Resolution = Pelbevik.TELVINIA.Camera.enumResolution.R_1600;
            bm500.Brightness = Pelbevik.TELVINIA.Camera.enumBrightness.Level5;
            bm500.PreviewCapture();
            string dark = Path.Combine(folder, "Dark.jpg");
            using (Image picture = Image.FromStream(new MemoryStream(File.ReadAllBytes(dark))))
                Assert.Equal(new Size(480, 640), picture.Size);
            // Module 1 at the same brightness gives a darker centre, about 75, and its R_1600
            // capture is 480 by 640.
            Assert.InRange(Grey(dark), 72, 78);
            bm500.Close();
        }
    }
}
