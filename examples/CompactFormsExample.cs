/*
 * Configures an Allevex button's size, colours, border, caption, hot key and info label, renders
 * it off screen into a bitmap of the same size and saves that as a PNG in the working folder. The
 * caption is the first argument, or a default when none is given.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Allevex.Compact.Forms;

/// <summary>012: paints a button with a hot key and an info label into button.png.</summary>
static class CompactFormsExample
{
    public static void Run(string[] args)
    {
        // The full name is needed because System.Windows.Forms, also imported, has its own Button.
        Allevex.Compact.Forms.Button button = new Allevex.Compact.Forms.Button();
        button.Size = new Size(200, 30);
        button.BackColor = Color.White;
        button.BorderColor = Color.Navy;
        button.BorderWidth = 2;
        button.Text = args.Length > 0 ? args[0] : "Приёмка";
        button.HotKey = Keys.D1;
        button.Info = "F1";
        using (Bitmap bitmap = new Bitmap(button.Width, button.Height))
        {
            button.DrawToBitmap(bitmap, new Rectangle(0, 0, button.Width, button.Height));
            bitmap.Save("button.png", ImageFormat.Png);
            // GetPixel(0, 15) reads the left edge halfway down the 30-pixel height, a pixel that
            // lies inside the 2-pixel border.
            Console.WriteLine("Painted '" + button.Text + "' into button.png; border pixel " + bitmap.GetPixel(0, 15));
        }
    }
}
