/*
 * Checks that the row controls wrap their text, size themselves and paint their colours, that skin
 * templates fill a detail row, and how text is split and fonts are scaled. Each expected height is
 * rebuilt from the same parts: lines from DataModule.DevideString at the row width less 10, times
 * the measured height of one line, plus 10. Row gives each control a width of 150 and distinct
 * colours so pixels can be told apart. DataModule.FontRatio and the loaded skin are static, so the
 * ratio test restores the ratio in finally.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Allevex.CalsaTix.Core.Skin.Grid;
using Allevex.CalsaTix.Core.Skin.Grid.Doc;
using Allevex.CalsaTix.Forms;
using Allevex.CalsaTix.Forms.Setup;
using Xunit;
using Skin = Allevex.CalsaTix.Core.Skin.Skin;
using SkinRow = Allevex.CalsaTix.Core.Skin.Grid.Doc.DocRow;
using DocRow = Allevex.CalsaTix.Forms.DocRow;

public class CalsaTixFormsTests
{
    const string Long = "Молоко пастеризованное отборное 3,2% в бутылке из стекла, производитель Вологодский молочный комбинат";

    /// <summary>
    /// cap mirrors a row's own line limit; for example, a cap of 2 on a name that wraps to 5 lines
    /// counts as 2.
    /// </summary>
    static int Lines(Control row, string text, int cap = int.MaxValue)
    {
        return Math.Min(cap, DataModule.DevideString(text, row.Font, row.Width - 10, true).Length);
    }

    static int LineHeight(Control row)
    {
        // Rounds the height of one line before it is multiplied; some asserts below round after
        // multiplying instead, and the two can differ by a pixel.
        return Convert.ToInt32(MeasureLine(row));
    }

    static T Row<T>(T row) where T : RowControl
    {
        row.Width = 150;
        row.BackColor = Color.White;
        row.FocusedBackColor = Color.Yellow;
        row.BorderColor = Color.Red;
        row.BorderWidth = 1;
        return row;
    }

    [Fact]
    public void RowsWrapTheirTextAndSizeAndPaintThemselves()
    {
        ArtRow art = Row(new ArtRow());
        art.ArtName = Long;
        art.ArtBarcode = "4600000000001";
        art.ArtPrice = "12.50";
        Assert.True(Lines(art, Long) > 3);
        // The name counts as at most 3 lines, followed by the barcode and the price under its
        // Цена: prefix, so with one line each the height is 5 line heights plus 10.
        Assert.Equal((3 + Lines(art, "4600000000001") + Lines(art, "Цена: 12.50")) * LineHeight(art) + 10, art.Height);
        art.ArtName = "";
        art.ArtBarcode = "";
        art.ArtPrice = "";
        // With every field empty, neither lines nor padding remain, so the height is 0.
        Assert.Equal(0, art.Height);

        ClientRow client = Row(new ClientRow());
        client.ClientID = "7";
        client.ClientName = Long;
        // Only two lines are counted, whatever the name's length; setting ClientBarcode, even to
        // an empty string, adds a third.
        Assert.Equal(Convert.ToInt32(2 * MeasureLine(client)) + Convert.ToInt32(0 * MeasureLine(client)) + 10, client.Height);
        client.ClientBarcode = "";
        Assert.Equal(Convert.ToInt32(2 * MeasureLine(client)) + Convert.ToInt32(1 * MeasureLine(client)) + 10, client.Height);

        DocTypeRow docType = Row(new DocTypeRow());
        docType.DocTypeName = Long;
        Assert.Equal(Convert.ToInt32(Lines(docType, Long) * MeasureLine(docType)) + 10, docType.Height);

        DocRow doc = Row(new DocRow());
        doc.DocID = "15";
        doc.DocDate = "01.12.2026";
        doc.DocComment = Long;
        // ID and date are shown together on one Номер line, and the comment adds two lines however
        // long it is.
        Assert.Equal((Lines(doc, "Номер: 15 от 01.12.2026") + 2) * LineHeight(doc) + 10, doc.Height);

        CellRow cell = Row(new CellRow());
        cell.NameBC = Long;
        cell.Barcode = "C-01";
        Assert.Equal((Lines(cell, Long) + 1) * LineHeight(cell) + 10, cell.Height);

        UniversalRow universal = Row(new UniversalRow());
        universal.Value1 = Long;
        universal.Value3 = "x";
        Assert.Equal((Lines(universal, Long, 4) + 1) * LineHeight(universal) + 10, universal.Height);

        BarcodeRow barcode = Row(new BarcodeRow());
        barcode.ArtName = Long + " " + Long;
        barcode.Barcode = "4600000000001";
        // The doubled name counts as a fixed 4 lines, followed by the barcode under its Штрихкод:
        // label.
        Assert.Equal((4 + Lines(barcode, "Штрихкод: 4600000000001")) * LineHeight(barcode) + 10, barcode.Height);

        using (Form form = Paint.Host(art))
        {
            art.Font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold);
            art.ArtName = "Хлеб";
            Bitmap normal = Paint.Draw(art);
            // (75, 0) lies on the 1-pixel top border and (140, 3) inside the background; once the
            // row is focused both turn yellow, so the border takes the focus colour too.
            Assert.Equal(Color.Red.ToArgb(), normal.GetPixel(75, 0).ToArgb());
            Assert.Equal(Color.White.ToArgb(), normal.GetPixel(140, 3).ToArgb());
            Assert.True(Paint.Has(normal, art.ForeColor, 5, 60));
            art.Focus();
            // DoEvents lets the form process the focus change before the control is drawn again.
            Application.DoEvents();
            Bitmap focused = Paint.Draw(art);
            Assert.Equal(Color.Yellow.ToArgb(), focused.GetPixel(75, 0).ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), focused.GetPixel(140, 3).ToArgb());
        }
    }

    static float MeasureLine(Control row)
    {
        // Measuring through the control's own Graphics makes the height match the device the row
        // draws on.
        using (Graphics g = row.CreateGraphics())
            return g.MeasureString("Test", row.Font).Height;
    }

    static DocDetRow DetRow(SkinRow skin)
    {
        DocDetRow row = new DocDetRow { Width = 200, ArtNameField = skin.ArtName, CellNameField = skin.Cell,
            ArtPriceField = skin.ArtPrice, QuantField = skin.Quant, LimitQuantField = skin.Limit, ArtAttr1Field = skin.ArtAttr1 };
        row.ArtName = Long;
        row.ArtAttr1Name = "Цвет";
        row.ArtAttr1Value = "";
        row.LogQuant = 4;
        row.TaskQuant = 10;
        row.ArtPrice = 12.50m;
        row.LimitQuant = 3;
        return row;
    }

    [Fact]
    public void DocDetRowFillsTheSkinTemplates()
    {
        // With a default skin row the name is cut to 2 lines and Кол-во: 4 follows; a cell line
        // appears only once CellName is set.
        SkinRow defaults = new SkinRow();
        DocDetRow row = DetRow(defaults);
        row.UpdateRow();
        int name = Lines(row, Long, 2);
        Assert.Equal((name + Lines(row, "Кол-во: 4")) * LineHeight(row) + 10, row.Height);
        row.CellName = "A-01";
        row.UpdateRow();
        Assert.Equal((name + Lines(row, "Ячейка: A-01") + Lines(row, "Кол-во: 4")) * LineHeight(row) + 10, row.Height);

        string theme = Path.Combine(CalsaTixCoreTests.TempDir(), "theme.xml");
        File.Copy("data/theme.xml", theme);
        Skin.Load(theme);
        DocDetRow themed = DetRow(ArtDocRow.AllDataRow);
        themed.UpdateRow();
        // The theme limits the name to one line, writes progress as 4 of 10 with 10 − 4 = 6 left
        // and shows the limit, while an empty attribute value adds no attribute line.
        Assert.Equal((1 + Lines(themed, "4 из 10, осталось 6") + Lines(themed, "Лимит 3")) * LineHeight(themed) + 10, themed.Height);
        themed.ArtAttr1Value = "красный";
        themed.TaskQuant = 0;
        themed.UpdateRow();
        // A task quantity of 0 switches to the Готово form, and a non-empty attribute value adds a
        // line of its own.
        Assert.Equal((1 + Lines(themed, "Готово: 4") + Lines(themed, "Лимит 3") + Lines(themed, "Атр красный")) * LineHeight(themed) + 10, themed.Height);
        using (Form form = Paint.Host(themed))
            Assert.True(Paint.Has(Paint.Draw(themed), themed.ForeColor, 5, 100));
    }

    [Fact]
    public void DevideStringBreaksLinesToFitAndFontsScale()
    {
        Font font = new Font(FontFamily.GenericSansSerif, 10);
        Assert.Equal(new[] { "Short" }, DataModule.DevideString("Short", font, 500, true));
        // A line break becomes a single space when the text fits on one line.
        Assert.Equal(new[] { "one two" }, DataModule.DevideString("one\r\ntwo", font, 500, true));
        string[] words = DataModule.DevideString(Long, font, 100, true);
        Assert.True(words.Length > 3);
        Assert.Equal(Long.Replace(" ", ""), string.Concat(words).Replace(" ", ""));
        // With false, a word that has no spaces is cut into pieces that join back into the exact
        // text.
        string[] pieces = DataModule.DevideString("Сверхдлинноеслововкоторомнетпробелов", font, 60, false);
        Assert.True(pieces.Length > 1);
        Assert.Equal("Сверхдлинноеслововкоторомнетпробелов", string.Concat(pieces));
        // Each line must fit the width of 100, except a single character, which can't be split
        // further and so is allowed up to 1000.
        using (Control c = new Control())
        using (Graphics g = c.CreateGraphics())
            Assert.All(words.Concat(pieces), l => Assert.True(g.MeasureString(l, font).Width <= (l.Length == 1 ? 1000 : 100)));

        DataModule.FontRatio = 1.5;
        try
        {
            Font scaled = DataModule.SetRatioToFont(font);
            Assert.Equal(15, scaled.Size);
            // New rows take the ratio when they are built: the default size times 1.5, rounded up,
            // so a default of 8.25 would give 13.
            Assert.Equal((float)Math.Ceiling(Control.DefaultFont.Size * 1.5), new ArtRow().Font.Size);
        }
        finally
        {
            DataModule.FontRatio = 1;
        }
    }

    [Fact]
    public void DMPanelShowBringsItToTheFrontAndRaisesShowed()
    {
        using (Form form = new Form())
        {
            // The panel starts hidden, disabled and behind the other panel, which BringToFront
            // moved to index 0; the handler records the state at the moment Showed is raised.
            DMPanel panel = new DMPanel { Visible = false, Enabled = false };
            Panel other = new Panel();
            form.Controls.Add(panel);
            form.Controls.Add(other);
            other.BringToFront();
            form.Show();
            bool showed = false;
            panel.Showed += delegate { showed = panel.Visible && panel.Enabled && form.Controls.GetChildIndex(panel) == 0; };
            panel.Show();
            Assert.True(showed);
        }
    }

    [Fact]
    public void SettingsScreensOpenWithTitleAndButton()
    {
        using (Form form = new Form())
        {
            SetupForm setup = new SetupForm();
            MenuSetupForm menu = new MenuSetupForm();
            form.Controls.Add(setup);
            form.Controls.Add(menu);
            form.Show();
            // Single fails unless the screen holds exactly one label.
            Label title = setup.Controls.OfType<Label>().Single();
            Assert.Equal("Настройки", title.Text);
            Assert.Equal(new System.Drawing.Size(181, 229), setup.Size);
            Assert.Equal(new System.Drawing.Size(181, 20), title.Size);
            Allevex.Compact.Forms.Button general = menu.Controls.OfType<Allevex.Compact.Forms.Button>().Single();
            Assert.Equal("Общие", general.Text);
            Assert.True(general.Visible);
        }
    }
}
