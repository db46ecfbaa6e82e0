/*
 * Checks what a control draws: Host puts it on a shown form with focus on another text box, Draw
 * renders it through DrawToBitmap, and Has looks for an exact colour in a band of columns.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>Draws a control into a bitmap through its own painting and reads the pixels back.</summary>
static class Paint
{
    public static Bitmap Draw(Control control)
    {
        Bitmap bitmap = new Bitmap(control.Width, control.Height);
        control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
        return bitmap;
    }

    /// <summary>
    /// left is inclusive and right exclusive, over the full height. ARGB is compared, so alpha must
    /// match too; the scan stops at the first hit.
    /// </summary>
    public static bool Has(Bitmap bitmap, Color color, int left, int right)
    {
        for (int x = left; x < right; x++)
            for (int y = 0; y < bitmap.Height; y++)
                if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                    return true;
        return false;
    }

    public static Form Host(Control control)
    {
        Form form = new Form();
        TextBox other = new TextBox();
        form.Controls.Add(other);
        form.Controls.Add(control);
        form.Show();
        // Focus goes to the other box, so the control is drawn unfocused.
        form.ActiveControl = other;
        Application.DoEvents();
        return form;
    }
}
