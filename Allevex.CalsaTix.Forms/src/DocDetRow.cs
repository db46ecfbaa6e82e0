/*
 * Builds and draws one document-line row. UpdateRow walks the Field templates in a fixed order and
 * puts the row's public values into each template's placeholders. Each resulting string goes
 * through DataModule.DevideString, and the returned pieces are appended to one shared lines array
 * with LinesAdd. UpdateRow then sets the control's height from the line count and invalidates it,
 * and OnPaintBackground draws the same array from top to bottom. The value and Field members are
 * plain public fields with no change notification, so callers set them first and call UpdateRow
 * afterwards; Width and Font are read at that moment.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Allevex.CalsaTix.Core.Skin.Grid;

namespace Allevex.CalsaTix.Forms
{
    public class DocDetRow : RowControl
    {
        #region Components

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
        
        /// <summary>
        /// Lines gathered during the current UpdateRow pass. Null means there is nothing to draw
        /// and gives a height of 0. Only UpdateRow resets it and only LinesAdd grows it.
        /// </summary>
        string[] lines = null;

        /// <summary>
        /// Appends every element of array by passing its full length to the two-argument overload.
        /// </summary>
        private void LinesAdd(string[] array)
        {
            LinesAdd(array, array.Length);
        }

        /// <summary>
        /// Grows lines by length slots and copies the first length elements of array into the new
        /// tail, so earlier lines keep their order. A null array leaves lines as it is, and on the
        /// first call lines starts as an empty array. Example: lines holds 2 strings, array holds 4
        /// and length is 3, so lines becomes 5 long and array[0..2] land at indexes 2..4.
        /// </summary>
        private void LinesAdd(string[] array, int length)
        {
            if (array == null) return;
            if (lines == null) lines = new string[0];
            Array.Resize<string>(ref lines, lines.Length + length);
            Array.Copy(array, 0, lines, lines.Length - length, length);
        }

        /// <summary>
        /// Rebuilds the row from scratch. The order of the blocks below is the top-to-bottom
        /// drawing order: item name, cell name, cell barcode, item barcode, price, quantities,
        /// limit, then attributes 1 to 10. A null Field skips its block. Otherwise the block shows
        /// when Visibility is Always, or when it is WhenNotEmpty and that block's value test
        /// passes; any other Visibility hides it.
        /// </summary>
        public override void UpdateRow()
        {
            if (lines != null) Array.Clear(lines, 0, lines.Length);
            // Because the pass starts from null, a row whose blocks are all hidden ends with no
            // lines and a height of 0.
            lines = null;
            string s;
            string[] sa;
            if (ArtNameField != null) {
                if (ArtNameField.Visibility == FieldVisibility.Always || (ArtNameField.Visibility == FieldVisibility.WhenNotEmpty && !string.IsNullOrEmpty(ArtName))) {
                    s = ArtNameField.Text.Replace("@ArtName", ArtName);
                    sa = DataModule.DevideString(s, Font, Width - 10, true);
                    // sa is used only for its length, which caps the item name at MaxLineCount
                    // wrapped lines; Math.Min keeps every line when the cap is larger. Example: 5
                    // wrapped lines with MaxLineCount 2 appends only the first 2. Every block
                    // wraps at the control width less 10.
                    LinesAdd(DataModule.DevideString(s, Font, Width - 10, true), Math.Min(sa.Length, ArtNameField.MaxLineCount));
                }
            }

            if (CellNameField != null)
            {
                if (CellNameField.Visibility == FieldVisibility.Always || (CellNameField.Visibility == FieldVisibility.WhenNotEmpty && !string.IsNullOrEmpty(CellName)))
                {
                    s = CellNameField.Text.Replace("@CellName", CellName);
                    // When CellName equals "Без ячейки", the template is dropped and that text is
                    // shown alone.
                    s = (CellName == "Без ячейки") ? CellName : s;
                    LinesAdd(DataModule.DevideString(s, Font, Width - 10, true));
                }
            }

            // The cell barcode gets its own line only when the cell name is null, empty or "Без
            // ячейки". It takes no template and is drawn right after the cell name block.
            if (!string.IsNullOrEmpty(CellBC) && CellBC != "")
            {
                if (CellName == null || CellName == "Без ячейки" || CellName == "")
                {
                    LinesAdd(DataModule.DevideString(CellBC, Font, Width - 10, true));
                }

            }


            if (ArtBarcodeField != null) { 
                if (ArtBarcodeField.Visibility == FieldVisibility.Always || (ArtBarcodeField.Visibility == FieldVisibility.WhenNotEmpty && !string.IsNullOrEmpty(ArtBarcode)))
                {
                    s = ArtBarcodeField.Text.Replace("@ArtBarcode", ArtBarcode);
                    LinesAdd(DataModule.DevideString(s, Font, Width - 10, true));
                }
            }

            if (ArtPriceField != null) {
                // Under WhenNotEmpty only a positive price counts, so zero or a negative price
                // hides the line. Format "G" keeps the decimal's stored scale, so 12.50m prints as
                // "12.50".
                if (ArtPriceField.Visibility == FieldVisibility.Always || (ArtPriceField.Visibility == FieldVisibility.WhenNotEmpty && ArtPrice > 0))
                {
                    s = ArtPriceField.Text.Replace("@Price", ArtPrice.ToString("G"));
                    LinesAdd(DataModule.DevideString(s, Font, Width - 10, true));
                }
            }

            if (QuantField != null) {
                // Under WhenNotEmpty the quantity line shows when either the logged or the task
                // quantity is positive.
                if (QuantField.Visibility == FieldVisibility.Always || (QuantField.Visibility == FieldVisibility.WhenNotEmpty && (LogQuant > 0 || TaskQuant > 0)))
                {
                    s = QuantField.Text;
                    // G29 on a decimal drops trailing zeros, so 5.000m prints as "5".
                    s = s.Replace("@LogQuant", LogQuant.ToString("G29"));
                    s = s.Replace("@TaskQuant", TaskQuant.ToString("G29"));
                    // The remaining amount is task minus logged. Task 10 and logged 4 give 6;
                    // logged 12 gives -2.
                    s = s.Replace("@LeftQuant", (TaskQuant-LogQuant).ToString("G29"));

                    // With a task quantity of zero, the template text is discarded and only
                    // "Готово: " followed by the logged amount is shown. Example: logged 7 gives
                    // "Готово: 7".
                    if (TaskQuant == 0) s = "Готово: " + LogQuant.ToString("G29");

                    LinesAdd(DataModule.DevideString(s, Font, Width - 10, true));
                }
            }

            if (LimitQuantField != null) {
                // Under WhenNotEmpty the limit line needs a positive LimitQuant.
                if (LimitQuantField.Visibility == FieldVisibility.Always || (LimitQuantField.Visibility == FieldVisibility.WhenNotEmpty && LimitQuant > 0))
                {
                    s = LimitQuantField.Text.Replace("@Limit", LimitQuant.ToString("G29"));
                    LinesAdd(DataModule.DevideString(s, Font, Width - 10, true));
                }
            }

            // Each attribute block replaces both its name and its value placeholders, but
            // WhenNotEmpty tests only the value. An attribute that has a name but an empty value
            // is therefore hidden. The same holds for attributes 2 to 10.
            if (ArtAttr1Field != null) {
                if (ArtAttr1Field.Visibility == FieldVisibility.Always || (ArtAttr1Field.Visibility == FieldVisibility.WhenNotEmpty && !string.IsNullOrEmpty(ArtAttr1Value)))
                {
                    s = ArtAttr1Field.Text.Replace("@ArtAttr1Name", ArtAttr1Name).Replace("@ArtAttr1Value", ArtAttr1Value);
                    LinesAdd(DataModule.DevideString(s, Font, Width - 10, true));
                }
            }

            if (ArtAttr2Field != null) {
                if (ArtAttr2Field.Visibility == FieldVisibility.Always || (ArtAttr2Field.Visibility == FieldVisibility.WhenNotEmpty && !string.IsNullOrEmpty(ArtAttr2Value)))
                {
                    s = ArtAttr2Field.Text.Replace("@ArtAttr2Name", ArtAttr2Name).Replace("@ArtAttr2Value", ArtAttr2Value);
                    LinesAdd(DataModule.DevideString(s, Font, Width - 10, true));
                }
            }

            if (ArtAttr3Field != null) {
                if (ArtAttr3Field.Visibility == FieldVisibility.Always || (ArtAttr3Field.Visibility == FieldVisibility.WhenNotEmpty && !string.IsNullOrEmpty(ArtAttr3Value)))
                {
                    s = ArtAttr3Field.Text.Replace("@ArtAttr3Name", ArtAttr3Name).Replace("@ArtAttr3Value", ArtAttr3Value);
                    LinesAdd(DataModule.DevideString(s, Font, Width - 10, true));
                }
            }

            if (ArtAttr4Field != null) {
                if (ArtAttr4Field.Visibility == FieldVisibility.Always || (ArtAttr4Field.Visibility == FieldVisibility.WhenNotEmpty && !string.IsNullOrEmpty(ArtAttr4Value)))
                {
                    s = ArtAttr4Field.Text.Replace("@ArtAttr4Name", ArtAttr4Name).Replace("@ArtAttr4Value", ArtAttr4Value);
                    LinesAdd(DataModule.DevideString(s, Font, Width - 10, true));
                }
            }

            if (ArtAttr5Field != null) {
                if (ArtAttr5Field.Visibility == FieldVisibility.Always || (ArtAttr5Field.Visibility == FieldVisibility.WhenNotEmpty && !string.IsNullOrEmpty(ArtAttr5Value)))
                {
                    s = ArtAttr5Field.Text.Replace("@ArtAttr5Name", ArtAttr5Name).Replace("@ArtAttr5Value", ArtAttr5Value);
                    LinesAdd(DataModule.DevideString(s, Font, Width - 10, true));
                }
            }

            if (ArtAttr6Field != null) {
                if (ArtAttr6Field.Visibility == FieldVisibility.Always || (ArtAttr6Field.Visibility == FieldVisibility.WhenNotEmpty && !string.IsNullOrEmpty(ArtAttr6Value)))
                {
                    s = ArtAttr6Field.Text.Replace("@ArtAttr6Name", ArtAttr6Name).Replace("@ArtAttr6Value", ArtAttr6Value);
                    LinesAdd(DataModule.DevideString(s, Font, Width - 10, true));
                }
            }

            if (ArtAttr7Field != null) {
                if (ArtAttr7Field.Visibility == FieldVisibility.Always || (ArtAttr7Field.Visibility == FieldVisibility.WhenNotEmpty && !string.IsNullOrEmpty(ArtAttr7Value)))
                {
                    s = ArtAttr7Field.Text.Replace("@ArtAttr7Name", ArtAttr7Name).Replace("@ArtAttr7Value", ArtAttr7Value);
                    LinesAdd(DataModule.DevideString(s, Font, Width - 10, true));
                }
            }

            if (ArtAttr8Field != null) {
                if (ArtAttr8Field.Visibility == FieldVisibility.Always || (ArtAttr8Field.Visibility == FieldVisibility.WhenNotEmpty && !string.IsNullOrEmpty(ArtAttr8Value)))
                {
                    s = ArtAttr8Field.Text.Replace("@ArtAttr8Name", ArtAttr8Name).Replace("@ArtAttr8Value", ArtAttr8Value);
                    LinesAdd(DataModule.DevideString(s, Font, Width - 10, true));
                }
            }

            if (ArtAttr9Field != null) {
                if (ArtAttr9Field.Visibility == FieldVisibility.Always || (ArtAttr9Field.Visibility == FieldVisibility.WhenNotEmpty && !string.IsNullOrEmpty(ArtAttr9Value)))
                {
                    s = ArtAttr9Field.Text.Replace("@ArtAttr9Name", ArtAttr9Name).Replace("@ArtAttr9Value", ArtAttr9Value);
                    LinesAdd(DataModule.DevideString(s, Font, Width - 10, true));
                }
            }

            if (ArtAttr10Field != null) {
                if (ArtAttr10Field.Visibility == FieldVisibility.Always || (ArtAttr10Field.Visibility == FieldVisibility.WhenNotEmpty && !string.IsNullOrEmpty(ArtAttr10Value)))
                {
                    s = ArtAttr10Field.Text.Replace("@ArtAttr10Name", ArtAttr10Name).Replace("@ArtAttr10Value", ArtAttr10Value);
                    LinesAdd(DataModule.DevideString(s, Font, Width - 10, true));
                }
            }

            int lineHeight;
            // The height comes from one measured sample string times the line count; it does not
            // measure each line as OnPaintBackground does.
            using (Graphics g = this.CreateGraphics())
                lineHeight = Convert.ToInt32(g.MeasureString("Test", this.Font).Height);
            // Высчитываем высоту контрола
            int innerHeight = lineHeight * (lines == null ? 0 : lines.Length);
            // Example: 4 lines at 14 pixels give 56, and adding 10 for the 5-pixel top offset and
            // a bottom margin gives 66. With no lines the height is 0.
            Height = innerHeight == 0 ? 0 : innerHeight + 10;
            // Invalidate makes OnPaintBackground redraw with the new lines.
            Invalidate();
        }

        /// <summary>
        /// Row values read only by UpdateRow. Changing them shows nothing until UpdateRow runs
        /// again.
        /// </summary>
        public string CellBC = "";
        public string CellName = "";

        public string ArtName = "";
        /// <summary>
        /// Штрихкод
        /// </summary>
        public string ArtBarcode = "";

        public decimal ArtPrice = 0;

        public decimal LogQuant = 0;
        public decimal TaskQuant = 0;
        public decimal LimitQuant = 0;

        public string ArtAttr1Name = "";
        public string ArtAttr1Value = "";
        public string ArtAttr2Name = "";
        public string ArtAttr2Value = "";
        public string ArtAttr3Name = "";
        public string ArtAttr3Value = "";
        public string ArtAttr4Name = "";
        public string ArtAttr4Value = "";
        public string ArtAttr5Name = "";
        public string ArtAttr5Value = "";
        public string ArtAttr6Name = "";
        public string ArtAttr6Value = "";
        public string ArtAttr7Name = "";
        public string ArtAttr7Value = "";
        public string ArtAttr8Name = "";
        public string ArtAttr8Value = "";
        public string ArtAttr9Name = "";
        public string ArtAttr9Value = "";
        public string ArtAttr10Name = "";
        public string ArtAttr10Value = "";

        public Field CellNameField = null;

        public Field ArtNameField = null;

        public Field ArtBarcodeField = null;

        public Field ArtPriceField = null;
        public Field ArtAttr1Field = null;
        public Field ArtAttr2Field = null;
        public Field ArtAttr3Field = null;
        public Field ArtAttr4Field = null;
        public Field ArtAttr5Field = null;
        public Field ArtAttr6Field = null;
        public Field ArtAttr7Field = null;
        public Field ArtAttr8Field = null;
        public Field ArtAttr9Field = null;
        public Field ArtAttr10Field = null;
        public Field QuantField = null;
        public Field LimitQuantField = null;


        /// <summary>
        /// All text is drawn in the background pass rather than in OnPaint. It starts 5 pixels from
        /// the left and top, in the order UpdateRow built lines, and each line moves down by its
        /// own measured height.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Вызываем событие предка
            base.OnPaintBackground(e);

            // Инициализируем даные для рисования
            int top = 5;
            // Returns only after the base background is painted, so an empty row still gets its
            // background.
            if (lines == null) return;
            SolidBrush drawBrush = new SolidBrush(ForeColor);
            foreach (string line in lines)
            {
                // Узнаем размер строки для отрисовки
                SizeF lineSize = e.Graphics.MeasureString(line, Font);
                // Рисуем строку
                e.Graphics.DrawString(line, Font, drawBrush, 5, top);
                // На следующую строку
                top += Convert.ToInt32(lineSize.Height);
            }
            drawBrush.Dispose();
        }
    }
}
