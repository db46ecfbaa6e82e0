// Stand-in for the camera SDK class Cydevik.Camera.Camera (not shipped), compiled into
// Pelbevik.TELVINIA: only the members Camera.cs calls. Each setting it is given, and each
// preview change, is logged as a line in the file named by STUB_DEVICE_LOG; Capture writes a JPEG
// of capture_width x capture_height to capture_file_name, at the quality set, in the grey of the
// brightness set (inverted with the negative effect); it gives an error code where the file
// cannot be made.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Pelbevik.TELVINIA;

namespace Cydevik.Camera
{
    public class Camera
    {
        const uint ERROR_NOT_OPENED = 1;
        const uint ERROR_SAVE_FAILED = 2;

        bool opened;
        bool strobe;

        static void Log(string line)
        {
            string path = Environment.GetEnvironmentVariable("STUB_DEVICE_LOG");
            if (path != null)
                File.AppendAllText(path, line + "\n");
        }

        uint Keep(ref CameraParameter parameter, string what)
        {
            Log("camera " + what);
            return opened ? 0 : ERROR_NOT_OPENED;
        }

        public bool Open(IntPtr window)
        {
            opened = window != IntPtr.Zero;
            Log("camera open");
            return opened;
        }

        public bool Close()
        {
            Log("camera close");
            opened = false;
            return true;
        }

        public bool IsOpened() { return opened; }

        public uint PreviewStart(ref CameraParameter p)
        {
            return Keep(ref p, "preview start " + p.preview_x + "," + p.preview_y + " " + p.preview_width + "x" + p.preview_height + " zoom " + p.preview_zoom);
        }

        public uint PreviewStop() { Log("camera preview stop"); return 0; }
        public uint PreviewPause() { Log("camera preview pause"); return 0; }
        public uint PreviewResume() { Log("camera preview resume"); return 0; }
        public uint PreviewZoom(ref CameraParameter p) { return Keep(ref p, "zoom " + p.preview_zoom); }
        public uint SetBrightness(ref CameraParameter p) { return Keep(ref p, "brightness " + p.brightness); }
        public uint SetContrast(ref CameraParameter p) { return Keep(ref p, "contrast " + p.contrast); }
        public uint SetSaturation(ref CameraParameter p) { return Keep(ref p, "saturation " + p.saturation); }
        public uint SetEffect(ref CameraParameter p) { return Keep(ref p, "effect " + p.ef_mode); }
        public uint SetWhiteBalance(ref CameraParameter p) { return Keep(ref p, "white balance " + p.wb_mode); }
        public uint SetFlip(ref CameraParameter p) { return Keep(ref p, "flip " + p.fp_mode); }
        public uint SetNightMode(ref CameraParameter p) { return Keep(ref p, "night mode " + p.fr_mode); }

        public uint SetStrobe(bool on)
        {
            strobe = on;
            Log("camera strobe " + on);
            return opened ? 0 : ERROR_NOT_OPENED;
        }

        public uint Capture(ref CameraParameter p)
        {
            if (!opened || p.capture_file_name == null || p.capture_width == 0 || p.capture_height == 0)
                return ERROR_NOT_OPENED;
            int grey = (int)Math.Min(255, p.brightness);
            if (p.ef_mode == Pelbevik.TELVINIA.Camera.enumEffect.Negative)
                grey = 255 - grey;
            FileStream file;
            try
            {
                file = File.Create(p.capture_file_name.ToString());
            }
            catch (IOException)
            {
                return ERROR_SAVE_FAILED;
            }
            using (Bitmap picture = new Bitmap((int)p.capture_width, (int)p.capture_height))
            using (Graphics g = Graphics.FromImage(picture))
            using (file)
            {
                g.Clear(Color.FromArgb(grey, grey, grey));
                ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
                EncoderParameters quality = new EncoderParameters(1);
                quality.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)p.ImageQuality);
                picture.Save(file, jpeg, quality);
            }
            Log("camera capture " + p.capture_file_name + (strobe ? " with strobe" : ""));
            return 0;
        }
    }
}
