/*
 * Focus-aware list rows that size themselves to their text. RowControl paints the background and
 * an optional border, and switches to the focused colours while the row has focus; it repaints on
 * every focus change and tap. Each subclass keeps one string array per field. A property setter
 * rebuilds that array with DataModule.DevideString and then calls UpdateRow, which sets Height
 * from the line count and invalidates. Each subclass's OnPaintBackground lets RowControl fill
 * first, then draws the arrays top to bottom from a 5-pixel inset. Width and Font are read only
 * when a property is set, so text assigned before they reach their final values is not split again
 * when they change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Allevex.CalsaTix.Core;
using Allevex.Compact.Forms;

namespace Allevex.CalsaTix.Forms
{
    /// <summary>
    /// Base row: holds the normal and focused colours and border widths and paints them in
    /// OnPaintBackground; subclasses override UpdateRow to resize after their text changes.
    /// </summary>
    public class RowControl : UserControl
    {
        #region public struct Values

        /// <summary>
        /// Background used while focused. When left unset (Color.Empty) it falls back to BackColor,
        /// so the row shows no highlight until a colour is assigned. Setting it repaints at once.
        /// </summary>
        public Color FocusedBackColor
        {
            get
            {
                if (!focusedBackColor.IsEmpty) 
                    return focusedBackColor;
                else 
                    return this.BackColor;
            }
            set
            {
                focusedBackColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Border colour without focus. If unset it falls back to BackColor, so the border blends
        /// into the fill, but it is still drawn whenever BorderWidth is above zero.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                if (!borderColor.IsEmpty)
                    return borderColor;
                else
                    return this.BackColor;
            }
            set
            {
                borderColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Border colour while focused. If unset it falls back to FocusedBackColor, which may
        /// itself fall back to BackColor, so with nothing set the focused border matches the fill.
        /// </summary>
        public Color FocusedBorderColor
        {
            get
            {
                if (!focusedBorderColor.IsEmpty)
                    return focusedBorderColor;
                else
                    return FocusedBackColor;
            }
            set
            {
                focusedBorderColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Pen width in pixels for the unfocused border; zero or less draws no border. The value
        /// takes effect at the next paint.
        /// </summary>
        public int BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = value; }
        }

        /// <summary>
        /// Pen width used instead of BorderWidth while the row has focus; zero or less draws no
        /// border in that state.
        /// </summary>
        public int FocusedBorderWidth
        {
            get { return focusedBorderWidth; }
            set { focusedBorderWidth = value; }
        }

        #endregion

        #region protected variable

        /// <summary>
        /// Backing fields. Color.Empty means unset and makes the getters use their fallbacks;
        /// subclasses reading these fields directly get the raw value without those fallbacks.
        /// </summary>
        protected Color focusedBackColor;
        protected Color borderColor;
        protected Color focusedBorderColor;
        protected int borderWidth;
        protected int focusedBorderWidth;

        #endregion

        private System.ComponentModel.IContainer components = null;

        public RowControl()
        {
            InitializeComponent();

            // Replaces the font with the result of DataModule.SetRatioToFont when
            // DataModule.FontRatio is not 1. This runs in the base constructor, before any
            // subclass property splits text, so splitting and measuring use the scaled font.
            if (DataModule.FontRatio != 1)
                this.Font = DataModule.SetRatioToFont(this.Font);

        }

        #region protected function
        /// <summary>
        /// Fills the whole client area with the current state's colour, then draws the border.
        /// Subclasses call this first and draw their text afterwards, because the fill would
        /// otherwise cover the text.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            Color backColor = this.BackColor;
            Color borderColor = BorderColor;
            int borderWidth = BorderWidth;
            // Focus switches all three values together. Example: with only FocusedBackColor set,
            // the fill changes, and the focused border takes the same colour through its fallback.
            if (Focused == true)
            {
                backColor = FocusedBackColor;
                borderColor = FocusedBorderColor;
                borderWidth = FocusedBorderWidth;
            }

            SolidBrush solidBrush = new SolidBrush(backColor);

            e.Graphics.FillRectangle(solidBrush, 0, 0, this.Width, this.Height);
            solidBrush.Dispose();
            
            // A width of zero or less leaves only the fill.
            if (borderWidth <= 0)
                return;

            Pen pen = new Pen(borderColor, borderWidth);
            // Width - 1 and Height - 1 keep the right and bottom edges of the outline inside the
            // control; an outline drawn at Width and Height would end one pixel outside the client
            // area.
            e.Graphics.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
            pen.Dispose();
        }

        /// <summary>
        /// Repaints so the background switches to the focused colours.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
         }

        /// <summary>
        /// Repaints so the background returns to the unfocused colours.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
         }

        /// <summary>
        /// A tap gives the row focus, and the resulting OnGotFocus repaints it; a tap on a row that
        /// already has focus just repaints it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (Focused == true)
            {
                Invalidate();
            }
            else
                Focus();
        }

        /// <summary>
        /// Hook for subclasses to recompute Height and repaint after their text changes; the base
        /// row has no text and does nothing here.
        /// </summary>
        public virtual void UpdateRow() { }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }
    }

    /// <summary>
    /// Document row: the number and date share the first block, then comes the client, then the
    /// comment. The comment is cut to docCommentMaxLength lines both when counting Height and when
    /// drawing.
    /// </summary>
    public class DocRow : RowControl
    {
        #region structure
        private string docID = "";
        private string docDate = "";
        private string docClient = "";
        private string docComment = "";
        /// <summary>
        /// Maximum number of comment lines shown. Extra lines from the split stay in lines4 but are
        /// neither counted in Height nor drawn.
        /// </summary>
        private const int docCommentMaxLength = 2;

        /// <summary>
        /// Split lines per block: lines1 holds "Номер: &lt;number&gt; от &lt;date&gt;", lines3 the
        /// client and lines4 the comment. A null array means the block is hidden.
        /// </summary>
        private string[] lines1 = null;
        private string[] lines3 = null;
        private string[] lines4 = null;

        /// <summary>
        /// Rebuilds the combined number-and-date block from both fields, so when both are
        /// non-empty, setting DocID and DocDate in either order ends with the same text. An empty
        /// value hides the block until either field is next set to something non-empty.
        /// </summary>
        public string DocID
        {
            get { return docID; }
            set
            {
                docID = value;
                if (lines1 != null)
                    Array.Clear(lines1, 0, lines1.Length);
                lines1 = null;
                if (docID != "")
                    lines1 = DataModule.DevideString("Номер: " + docID + " от " + docDate, Font, Width - 10, true);
                UpdateRow();
            }
        }

        public string DocDate
        {
            get { return docDate; }
            set
            {
                docDate = value;
                if (lines1 != null)
                    Array.Clear(lines1, 0, lines1.Length);
                lines1 = null;
                // Builds the same combined text as DocID's setter, kept or hidden by the number.
                if (docID != "")
                    lines1 = DataModule.DevideString("Номер: " + docID + " от " + docDate, Font, Width - 10, true);
                UpdateRow();
            }
        }

        public string DocClient
        {
            get { return docClient; }
            set
            {
                docClient = value;
                if (lines3 != null)
                    Array.Clear(lines3, 0, lines3.Length);
                lines3 = null;
                if (docClient != "")
                    lines3 = DataModule.DevideString("Клиент: " + docClient, Font, Width - 10, true);
                UpdateRow();
            }
        }

        /// <summary>
        /// The full split of the comment is stored; the docCommentMaxLength cap is applied only
        /// when counting and drawing.
        /// </summary>
        public string DocComment
        {
            get { return docComment; }
            set
            {
                docComment = value;
                if (lines4 != null)
                    Array.Clear(lines4, 0, lines4.Length);
                lines4 = null;
                if (docComment != "")
                    lines4 = DataModule.DevideString("Комментарий: " + docComment, Font, Width - 10, true);
                UpdateRow();
            }
        }

        private bool docUploaded = false;
        public bool DocUploaded
        {
            get { return docUploaded; }
            set { docUploaded = value; }
        }

        private int isNew = 0;
        public int IsNew
        {
            get { return isNew; }
            set { isNew = value; }
        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        public DocRow()
        {
        }

        #region private methods
        /// <summary>
        /// Height is (counted lines × height of one sample line) + 10, where the 10 covers the
        /// 5-pixel start in painting plus 5 below. Example: 1 number line, 2 client lines and 5
        /// comment lines capped to 2 give 5 lines; at 16 px that is 5×16+10 = 90. With no lines
        /// Height becomes 0, so an empty row takes no space.
        /// </summary>
        public override void UpdateRow()
        {
            int nFontHeight = 0;
            using (Graphics gr = this.CreateGraphics())
            {
                // One line's height is taken from a sample string in the current font, so every
                // line is assumed to be that tall.
                nFontHeight = Convert.ToInt32(gr.MeasureString("Test", this.Font).Height);
            }
            {
                int n = (lines1 != null ? lines1.Length : 0) + (lines3 != null ? lines3.Length : 0)
                    + (lines4 != null ? (lines4.Length > docCommentMaxLength ? docCommentMaxLength : lines4.Length) : 0);
                n *= nFontHeight;
                this.Height = (n == 0 ? 0 : n + 10);
                Invalidate();
            }
        }
        #endregion
        #region private function
        /// <summary>
        /// Draws the blocks in order at X = 5 and advances Y by each line's measured height;
        /// base.OnPaintBackground must run first so its fill does not cover the text.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            SolidBrush solidBrush = new SolidBrush(this.ForeColor);
            // Y starts at 5 so the first line sits below the top margin that UpdateRow's +10
            // includes.
            int Y = 5;
            int X = 5;
            if (lines1 != null)
            {
                SizeF sizeF;
                foreach (string line in lines1)
                {
                    sizeF = e.Graphics.MeasureString(line, this.Font);
                    e.Graphics.DrawString(line, this.Font, solidBrush, X, Y);
                    Y += Convert.ToInt32(sizeF.Height);
                }
            }
            if (lines3 != null)
            {
                SizeF sizeF;
                foreach (string line in lines3)
                {
                    sizeF = e.Graphics.MeasureString(line, this.Font);
                    e.Graphics.DrawString(line, this.Font, solidBrush, X, Y);
                    Y += Convert.ToInt32(sizeF.Height);
                }
            }
            if (lines4 != null)
            {
                int i = 0;
                foreach (string line in lines4)
                {
                    // i still counts the remaining comment lines, but only the first
                    // docCommentMaxLength are measured and drawn.
                    if (i < docCommentMaxLength)
                    {
                        SizeF sizeF;
                        sizeF = e.Graphics.MeasureString(line, this.Font);
                        e.Graphics.DrawString(line, this.Font, solidBrush, X, Y);
                        Y += Convert.ToInt32(sizeF.Height);
                    }
                    i++;
                }
            }
            solidBrush.Dispose();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }
    }

    /// <summary>
    /// Cell row showing name, barcode and comment. The name and barcode captions are drawn in front
    /// of each block's first line only when painting; they are not part of the text that was split.
    /// </summary>
    public class CellRow : RowControl
    {
        #region public values
        private string barcode = "";
        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                // Each setter here follows one pattern: store the value, re-split it against the
                // current Width and Font, or set null for an empty value so the block disappears,
                // then resize through UpdateRow.
                lines1 = (barcode != "" ? DataModule.DevideString(barcode, Font, Width - 10, true) : null);
                UpdateRow();
            }
        }

        private string comment = "";
        public string Comment
        {
            get { return comment; }
            set
            {
                comment = value;
                lines2 = (comment != "" ? DataModule.DevideString(comment, Font, Width - 10, true) : null);
                UpdateRow();
            }
        }

        private string nameBC = "";
        public string NameBC
        {
            get { return nameBC; }
            set
            {
                nameBC = value;
                lines3 = (nameBC != "" ? DataModule.DevideString(nameBC, Font, Width - 10, true) : null);
                UpdateRow();
            }
        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        public CellRow()
        {
            InitializeComponent();
        }

        private string[] lines1 = null;
        private string[] lines2 = null;
        private string[] lines3 = null;
        #region private methods
        /// <summary>
        /// Counts every line of all three blocks with no cap. Example: 2 name lines, 1 barcode line
        /// and no comment at 16 px give 3×16+10 = 58.
        /// </summary>
        public override void UpdateRow()
        {
            int sizeH;
            using (Graphics gr = this.CreateGraphics())
            {
                SizeF sizeF = gr.MeasureString("Test", this.Font);
                sizeH = (lines3 != null ? lines3.Length : 0) + (lines1 != null ? lines1.Length : 0) + (lines2 != null ? lines2.Length : 0);
                sizeH *= Convert.ToInt32(sizeF.Height);
            }
            // Zero lines collapses the row to Height 0.
            this.Height = (sizeH == 0 ? 0 : sizeH + 10);
            Invalidate();
        }
        #endregion
        #region private functions
        /// <summary>
        /// The drawing order differs from the field numbering: lines3 (name) comes first, then
        /// lines1 (barcode), then lines2 (comment), all at X = 5 starting from Y = 5.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            SolidBrush solidBrush = new SolidBrush(this.ForeColor);
            int Y = 5;
            if (lines3 != null)
            {
                int i = 0;
                foreach (string line in lines3)
                {
                    SizeF sizeF;
                    sizeF = e.Graphics.MeasureString(line, this.Font);
                    if (i == 0)
                    {
                        e.Graphics.DrawString("Наименование: " + line, this.Font, solidBrush, 5, Y);
                        i++;
                    }
                    else
                        e.Graphics.DrawString(line, this.Font, solidBrush, 5, Y);
                    Y += Convert.ToInt32(sizeF.Height);
                }
            }
            // Same first-line captioning as the name block, with its own flag starting at 0.
            if (lines1 != null)
            {
                int i = 0;
                foreach (string line in lines1)
                {
                    SizeF sizeF;
                    sizeF = e.Graphics.MeasureString(line, this.Font);
                    if (i == 0)
                    {
                        e.Graphics.DrawString("Штрихкод: " + line, this.Font, solidBrush, 5, Y);
                        i++;
                    }
                    else
                        e.Graphics.DrawString(line, this.Font, solidBrush, 5, Y);
                    Y += Convert.ToInt32(sizeF.Height);
                }
            }
            if (lines2 != null)
            {
                foreach (string line in lines2)
                {
                    SizeF sizeF;
                    sizeF = e.Graphics.MeasureString(line, this.Font);
                    e.Graphics.DrawString(line, this.Font, solidBrush, 5, Y);
                    Y += Convert.ToInt32(sizeF.Height);
                }
            }
            
            solidBrush.Dispose();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }
    }

    /// <summary>
    /// Generic row of four free-form values drawn in order from Value1 to Value4. Value1 is capped
    /// at four lines; the others are shown in full.
    /// </summary>
    public class UniversalRow : RowControl
    {
        #region structure
        private string mValue1 = "";
        public string Value1
        {
            get { return mValue1; }
            set
            {
                mValue1 = value;
                // The setters store the value, re-split it against the current Width and Font, or
                // set null for an empty value, then resize through UpdateRow.
                lines1 = (mValue1 != "" ? DataModule.DevideString(mValue1, Font, Width - 10, true) : null);
                UpdateRow();
            }
        }

        private string mValue2 = "";
        public string Value2
        {
            get { return mValue2; }
            set
            {
                mValue2 = value;
                // A null Value2 is not equal to "", so it reaches the split branch, where it is
                // passed on as an empty string.
                lines2 = (mValue2 != "" ? DataModule.DevideString((mValue2 == null ? "" : mValue2), Font, Width - 10, true) : null);
                UpdateRow();
            }
        }

        private string mValue3 = "";
        public string Value3
        {
            get { return mValue3; }
            set
            {
                mValue3 = value;
                lines3 = (mValue3 != "" ? DataModule.DevideString(mValue3, Font, Width - 10, true) : null);
                UpdateRow();
            }
        }

        private string mValue4 = "";
        public string Value4
        {
            get { return mValue4; }
            set
            {
                mValue4 = value;
                lines4 = (mValue4 != "" ? DataModule.DevideString(mValue4, Font, Width - 10, true) : null);
                UpdateRow();
            }
        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        public UniversalRow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Line cap for Value1 in painting. UpdateRow uses the literal 4 for the same cap, so the
        /// two must change together.
        /// </summary>
        const int artNameMaxLength = 4;
        private string[] lines1 = null;
        private string[] lines2 = null;
        private string[] lines3 = null;
        private string[] lines4 = null;
        #region private methods
        public override void UpdateRow()
        {
            int sizeH;
            using (Graphics gr = this.CreateGraphics())
            {
                SizeF sizeF = gr.MeasureString("Test", this.Font);
                // Example: Value1 split into 6 lines counts as 4; with Value3 at 1 line and the
                // other values empty that gives 5 lines, 5×16+10 = 90 px.
                sizeH = (lines1 != null ? (lines1.Length > 4 ? 4 : lines1.Length) : 0) + (lines2 != null ? lines2.Length : 0)
                    + (lines3 != null ? lines3.Length : 0) + (lines4 != null ? lines4.Length : 0);
                sizeH *= Convert.ToInt32(sizeF.Height);
            }
            this.Height = (sizeH == 0 ? 0 : sizeH + 10);
            Invalidate();
        }
        #endregion
        #region private functions
        /// <summary>
        /// Value1's lines past artNameMaxLength are skipped, so drawing stops at the same point as
        /// UpdateRow's height.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            SolidBrush solidBrush = new SolidBrush(this.ForeColor);
            int Y = 5;
            // i counts only Value1's lines, so the cap never applies to the later blocks.
            int i = 0;
            if (lines1 != null)
            {
                foreach (string line in lines1)
                {
                    if (i < artNameMaxLength)
                    {
                        SizeF sizeF;
                        sizeF = e.Graphics.MeasureString(line, this.Font);
                        e.Graphics.DrawString(line, this.Font, solidBrush, 5, Y);
                        Y += Convert.ToInt32(sizeF.Height);
                    }
                    i++;
                }
            }
            if (lines2 != null)
            {
                foreach (string line in lines2)
                {
                    SizeF sizeF;
                    sizeF = e.Graphics.MeasureString(line, this.Font);
                    e.Graphics.DrawString(line, this.Font, solidBrush, 5, Y);
                    Y += Convert.ToInt32(sizeF.Height);
                }
            }
            if (lines3 != null)
            {
                foreach (string line in lines3)
                {
                    SizeF sizeF;
                    sizeF = e.Graphics.MeasureString(line, this.Font);
                    e.Graphics.DrawString(line, this.Font, solidBrush, 5, Y);
                    Y += Convert.ToInt32(sizeF.Height);
                }
            }
            if (lines4 != null)
            {
                foreach (string line in lines4)
                {
                    SizeF sizeF;
                    sizeF = e.Graphics.MeasureString(line, this.Font);
                    e.Graphics.DrawString(line, this.Font, solidBrush, 5, Y);
                    Y += Convert.ToInt32(sizeF.Height);
                }
            }
            solidBrush.Dispose();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }
    }

    /// <summary>
    /// Item card with name, price, two attributes, barcode, unit and factor as separate blocks.
    /// Each block's caption is built into the text before splitting, and the name is capped at
    /// artNameMaxLength lines.
    /// </summary>
    public class BarcodeRow : RowControl
    {
        #region public structure
        private string artID = "";
        /// <summary>
        /// Only stored: setting it changes neither the lines nor Height.
        /// </summary>
        public string ArtID
        {
            get { return artID; }
            set
            {
                artID = value;
            }
        }
        
        private string artName = "";
        public string ArtName
        {
            get { return artName; }
            set
            {
                artName = value;
                // The name keeps its full split; the cap is applied when counting and drawing.
                lines1 = (artName != "" ? DataModule.DevideString(artName, Font, Width - 10, true) : null);
                UpdateRow();
            }
        }

        private string artPrice = "";
        public string ArtPrice
        {
            get { return artPrice; }
            set
            {
                artPrice = value;
                lines2 = (artPrice != "" ? DataModule.DevideString("Цена: " + artPrice, Font, Width - 10, true) : null);
                UpdateRow();
            }
        }

        private string artAttr1Value = "";
        public string ArtAttr1Value
        {
            get { return artAttr1Value; }
            set
            {
                artAttr1Value = value;
                // The attribute line is built through the ArtAttr1Name getter, so a missing name
                // shows as "A1". The name setter rebuilds the same text, so name and value can be
                // set in either order.
                lines3 = (artAttr1Value != "" ? DataModule.DevideString(ArtAttr1Name + ": " + artAttr1Value, Font, Width - 10, true) : null);
                UpdateRow();
            }
        }

        private string artAttr2Value = "";
        public string ArtAttr2Value
        {
            get { return artAttr2Value; }
            set
            {
                artAttr2Value = value;
                lines4 = (artAttr2Value != "" ? DataModule.DevideString(ArtAttr2Name + ": " + artAttr2Value, Font, Width - 10, true) : null);
                UpdateRow();
            }
        }

        private string artAttr1Name = "";
        public string ArtAttr1Name
        {
            // An empty stored name reads as "A1", so this getter never returns "". Assigning ""
            // brings back the default caption.
            get { return (artAttr1Name == "" ? "A1" : artAttr1Name); }
            set
            {
                artAttr1Name = value;
                // A line is built only when a value exists; setting just the name leaves the block
                // hidden.
                lines3 = (artAttr1Value != "" ? DataModule.DevideString(ArtAttr1Name + ": " + artAttr1Value, Font, Width - 10, true) : null);
                UpdateRow();
            }
        }

        private string artAttr2Name = "";
        public string ArtAttr2Name
        {
            // The same default rule as ArtAttr1Name, with "A2" as the fallback caption.
            get { return (artAttr2Name == "" ? "A2" : artAttr2Name); }
            set
            {
                artAttr2Name = value;
                lines4 = (artAttr2Value != "" ? DataModule.DevideString(ArtAttr2Name + ": " + artAttr2Value, Font, Width - 10, true) : null);
                UpdateRow();
            }
        }

        private string barcode = "";
        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                // The caption is part of the split text, unlike in CellRow, so it counts toward
                // the width the text is split against.
                lines5 = (barcode != "" ? DataModule.DevideString("Штрихкод: " + barcode, Font, Width - 10, true) : null);
                UpdateRow();
            }
        }

        private string barcodeName = "";
        public string BarcodeName
        {
            get { return barcodeName; }
            set
            {
                barcodeName = value;
                lines6 = (barcodeName != "" ? DataModule.DevideString("Ед. изм.: " + barcodeName, Font, Width - 10, true) : null);
                UpdateRow();
            }
        }

        private string barcodeQuant = "";
        public string BarcodeQuant
        {
            get { return barcodeQuant; }
            set
            {
                barcodeQuant = value;
                lines7 = (barcodeQuant != "" ? DataModule.DevideString("Коэф.: " + barcodeQuant, Font, Width - 10, true) : null);
                UpdateRow();
            }
        }
        #endregion

        /// <summary>
        /// Name line cap, used by both UpdateRow and OnPaintBackground so that the height and the
        /// drawing agree.
        /// </summary>
        const int artNameMaxLength = 4;
        string[] lines1 = null;
        string[] lines2 = null;
        string[] lines3 = null;
        string[] lines4 = null;
        string[] lines5 = null;
        string[] lines6 = null;
        string[] lines7 = null;
        private System.ComponentModel.IContainer components = null;
        public BarcodeRow()
        {
            InitializeComponent();
        }

        #region private methods
        public override void UpdateRow()
        {
            int sizeH;
            using (Graphics gr = this.CreateGraphics())
            {
                SizeF sizeF = gr.MeasureString("Test", this.Font);
                // Sums all seven blocks and caps only the name. Example: a 6-line name counts as
                // 4; with 1 price line, 1 attribute line and 1 barcode line that gives 7 lines,
                // 7×16+10 = 122 px.
                sizeH = (lines1 != null ? (lines1.Length > artNameMaxLength ? artNameMaxLength : lines1.Length) : 0) + (lines2 != null ? lines2.Length : 0)
                    + (lines3 != null ? lines3.Length : 0) + (lines4 != null ? lines4.Length : 0) + (lines5 != null ? lines5.Length : 0) + (lines6 != null ? lines6.Length : 0) + (lines7 != null ? lines7.Length : 0);
                sizeH *= Convert.ToInt32(sizeF.Height);
            }
            // With no lines at all, the card collapses to Height 0.
            this.Height = (sizeH == 0 ? 0 : sizeH + 10);
            Invalidate();
        }
        #endregion
        #region private functions
        /// <summary>
        /// After the base fill, draws the seven blocks top to bottom in field order from Y = 5,
        /// each line at X = 5.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            SolidBrush solidBrush = new SolidBrush(this.ForeColor);
            int Y = 5;
            int i = 0;
            // i counts every name line, so lines past the cap are skipped while the loop still
            // runs to the end.
            if (lines1 != null)
            {
                foreach (string line in lines1)
                {
                    if (i < artNameMaxLength)
                    {
                        SizeF sizeF;
                        sizeF = e.Graphics.MeasureString(line, this.Font);
                        e.Graphics.DrawString(line, this.Font, solidBrush, 5, Y);
                        Y += Convert.ToInt32(sizeF.Height);
                    }
                    i++;
                }
            }
            if (lines2 != null)
            {
                foreach (string line in lines2)
                {
                    SizeF sizeF;
                    sizeF = e.Graphics.MeasureString(line, this.Font);
                    e.Graphics.DrawString(line, this.Font, solidBrush, 5, Y);
                    Y += Convert.ToInt32(sizeF.Height);
                }
            }
            if (lines3 != null)
            {
                foreach (string line in lines3)
                {
                    SizeF sizeF;
                    sizeF = e.Graphics.MeasureString(line, this.Font);
                    e.Graphics.DrawString(line, this.Font, solidBrush, 5, Y);
                    Y += Convert.ToInt32(sizeF.Height);
                }
            }
            if (lines4 != null)
            {
                foreach (string line in lines4)
                {
                    SizeF sizeF;
                    sizeF = e.Graphics.MeasureString(line, this.Font);
                    e.Graphics.DrawString(line, this.Font, solidBrush, 5, Y);
                    Y += Convert.ToInt32(sizeF.Height);
                }
            }
            if (lines5 != null)
            {
                foreach (string line in lines5)
                {
                    SizeF sizeF;
                    sizeF = e.Graphics.MeasureString(line, this.Font);
                    e.Graphics.DrawString(line, this.Font, solidBrush, 5, Y);
                    Y += Convert.ToInt32(sizeF.Height);
                }
            }
            if (lines6 != null)
            {
                foreach (string line in lines6)
                {
                    SizeF sizeF;
                    sizeF = e.Graphics.MeasureString(line, this.Font);
                    e.Graphics.DrawString(line, this.Font, solidBrush, 5, Y);
                    Y += Convert.ToInt32(sizeF.Height);
                }
            }
            if (lines7 != null)
            {
                foreach (string line in lines7)
                {
                    SizeF sizeF;
                    sizeF = e.Graphics.MeasureString(line, this.Font);
                    e.Graphics.DrawString(line, this.Font, solidBrush, 5, Y);
                    Y += Convert.ToInt32(sizeF.Height);
                }
            }
            solidBrush.Dispose();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }
    }
}
