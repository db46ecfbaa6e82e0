/*
 * Measures a string with a control's Graphics and keeps the text and its size together. The
 * maxWidth constructor shortens over-long text one character at a time, measuring each candidate
 * with ".." appended, until it fits or is empty. It then keeps that text plus "..", and Size is
 * the last measured size, so short text keeps its full measurement.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Allevex.Compact.Core
{
    public class MeasuredText
    {
        public readonly string Text;
        public readonly SizeF Size;
        public MeasuredText(Control owner, string text, Font font)
        {
            using (Graphics g = owner.CreateGraphics())
            {
                this.Size = g.MeasureString(text, font);
            }
            this.Text = text;
        }
        public MeasuredText(Control owner, string text, Font font, float maxWidth)
        {
            using (Graphics g = owner.CreateGraphics())
            {
                SizeF size = g.MeasureString(text, font);

                if (size.Width > maxWidth)
                {
                    while (size.Width > maxWidth && text.Length > 0)
                    {
                        text = text.Substring(0, text.Length - 1);
                        size = g.MeasureString(text + "..", font);
                    }
                    text += "..";
                }

                this.Size = size;
            }
            this.Text = text;
        }
    }
}
