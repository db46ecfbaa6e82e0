/*
 * Checks the measured-text helper and the two button controls: how they paint their normal,
 * focused, pressed and disabled states, and which keys raise Click. The nested test subclasses
 * expose the protected OnKeyDown, OnMouseDown and OnMouseUp, so input can be fed in directly
 * without a real keyboard or mouse.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Allevex.Compact.Core;
using Xunit;
using Button = Allevex.Compact.Forms.Button;
using ButtonImage = Allevex.Compact.Forms.ButtonImage;

public class CompactFormsTests
{
    class TestButton : Button
    {
        public void Key(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
        public void Mouse(bool down)
        {
            // A single left click at (5, 5) with no wheel movement.
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            if (down) OnMouseDown(e); else OnMouseUp(e);
        }
    }

    class TestButtonImage : ButtonImage
    {
        public void Key(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
    }

    [Fact]
    public void MeasuredTextMeasuresAndShortens()
    {
        using (Form form = new Form())
        {
            MeasuredText full = new MeasuredText(form, "A rather long line of text", form.Font);
            Assert.True(full.Size.Width > 0);
            // Half the full width forces a cut: the result ends in .., begins with a prefix of the
            // original text and fits within the limit.
            MeasuredText cut = new MeasuredText(form, "A rather long line of text", form.Font, full.Size.Width / 2);
            Assert.EndsWith("..", cut.Text);
            Assert.StartsWith(cut.Text.Substring(0, cut.Text.Length - 2), "A rather long line of text");
            Assert.True(cut.Size.Width <= full.Size.Width / 2);
            Assert.Equal("Short", new MeasuredText(form, "Short", form.Font, 500).Text);
        }
    }

    [Fact]
    public void ButtonPaintsItsLooksAndClicksOnEnter()
    {
        TestButton button = new TestButton { Size = new Size(200, 30), BackColor = Color.White, ForeColor = Color.Black,
            BorderColor = Color.Red, BorderWidth = 7, FocusedBackColor = Color.Yellow, Text = "OK",
            HotKey = Keys.D3, HotKeyForeColor = Color.Blue, Info = "INFO", InfoForeColor = Color.Green,
            Font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold) };
        // BorderWidth 7 was requested but 3 reads back, and the pressed and disabled-border
        // colours, which the test never sets, read back as the focus and border colours.
        Assert.Equal(3, button.BorderWidth);
        Assert.Equal(Color.Yellow, button.PressedBackColor);
        Assert.Equal(Color.Red, button.DisabledBorderColor);

        using (Form form = Paint.Host(button))
        {
            Bitmap normal = Paint.Draw(button);
            // y = 2 lies within the 3-pixel border and y = 4 just inside it; on a 200-pixel button
            // the hot key is looked for in the left third (0–66) and the info text in the right
            // third (133–200).
            Assert.Equal(Color.Red.ToArgb(), normal.GetPixel(100, 2).ToArgb());
            Assert.Equal(Color.White.ToArgb(), normal.GetPixel(100, 4).ToArgb());
            Assert.True(Paint.Has(normal, Color.Blue, 0, 66));
            Assert.True(Paint.Has(normal, Color.Green, 133, 200));

            button.Focus();
            Application.DoEvents();
            Assert.True(button.Focused);
            Bitmap focused = Paint.Draw(button);
            Assert.Equal(Color.Yellow.ToArgb(), focused.GetPixel(100, 4).ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), focused.GetPixel(100, 1).ToArgb());

            button.PressedBackColor = Color.Orange;
            button.Mouse(true);
            // The pressed colour shows only while the mouse is down, so Mouse(false) follows
            // before the disabled check.
            Assert.Equal(Color.Orange.ToArgb(), Paint.Draw(button).GetPixel(100, 4).ToArgb());
            button.Mouse(false);

            button.DisabledBackColor = Color.Gray;
            button.DisabledForeColor = Color.Silver;
            button.Enabled = false;
            Bitmap disabled = Paint.Draw(button);
            Assert.Equal(Color.Gray.ToArgb(), disabled.GetPixel(100, 4).ToArgb());
            // When disabled, the hot key loses its blue and the left third shows the disabled text
            // colour instead.
            Assert.False(Paint.Has(disabled, Color.Blue, 0, 200));
            Assert.True(Paint.Has(disabled, Color.Silver, 0, 66));
        }

        int clicks = 0;
        button.Click += delegate { clicks++; };
        // Space gives no click and Enter gives one.
        button.Key(Keys.Space);
        button.Key(Keys.Enter);
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void ButtonImagePaintsColoursOrImagesAndClicksOnEnterAndSpace()
    {
        TestButtonImage button = new TestButtonImage { BackColor = Color.White, ForeColor = Color.Black,
            Caption = "Go", LeftCaption = "L", LeftForeColor = Color.Blue, FocusedBackColor = Color.Yellow,
            DisabledBackColor = Color.Gray, BorderColor = Color.Red,
            Font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold) };
        using (Form form = Paint.Host(button))
        {
            Bitmap normal = Paint.Draw(button);
            // Here the border is checked at y = 0 and the background at y = 2; the left caption is
            // looked for in the first 40 pixels and the main caption between 80 and 120.
            Assert.Equal(Color.Red.ToArgb(), normal.GetPixel(100, 0).ToArgb());
            Assert.Equal(Color.White.ToArgb(), normal.GetPixel(100, 2).ToArgb());
            Assert.True(Paint.Has(normal, Color.Blue, 0, 40));
            Assert.True(Paint.Has(normal, Color.Black, 80, 120));

            button.Focus();
            Application.DoEvents();
            Bitmap focused = Paint.Draw(button);
            Assert.Equal(Color.Yellow.ToArgb(), focused.GetPixel(100, 2).ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), focused.GetPixel(100, 0).ToArgb());

            Bitmap image = new Bitmap(4, 4);
            using (Graphics g = Graphics.FromImage(image)) g.Clear(Color.Purple);
            // A 4×4 purple image fills the button at (100, 15), and no black caption remains
            // between 80 and 120.
            button.BackImage = image;
            Bitmap imaged = Paint.Draw(button);
            Assert.Equal(Color.Purple.ToArgb(), imaged.GetPixel(100, 15).ToArgb());
            Assert.False(Paint.Has(imaged, Color.Black, 80, 120));

            button.BackImage = null;
            button.Enabled = false;
            Bitmap disabled = Paint.Draw(button);
            Assert.Equal(Color.Gray.ToArgb(), disabled.GetPixel(100, 2).ToArgb());
            Assert.False(Paint.Has(disabled, Color.Blue, 0, 40));
        }

        int clicks = 0;
        button.Click += delegate { clicks++; };
        // Unlike Button, both Enter and Space click here while A does not, giving 2.
        button.Key(Keys.Enter);
        button.Key(Keys.Space);
        button.Key(Keys.A);
        Assert.Equal(2, clicks);
    }
}
