/*
 * Draws one item in a list. Each public setter stores its value, rewraps only its own display
 * block through DataModule.DevideString and calls UpdateRow straight away. UpdateRow resizes the
 * control from the summed line counts and invalidates it. OnPaintBackground then draws the five
 * blocks in a fixed order: name, barcode, price, attribute 1, attribute 2. Wrapping happens inside
 * the setters at the current Width and Font, so resizing the control later only recounts the
 * stored lines and does not rewrap them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Allevex.CalsaTix.Forms
{
    /// <summary>
    /// Строка списка товаров
    /// </summary>
    public class ArtRow : RowControl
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

        #region private data
        /// <summary>
        /// Cap on item-name lines, applied by both UpdateRow and OnPaintBackground. A longer name
        /// is cut to its first 3 wrapped lines; the barcode, price and attribute blocks are never
        /// capped.
        /// </summary>
        const int artNameMaxLength = 3;
        /// <summary>
        /// Уникальный идентификатор товара
        /// </summary>
        private string artID = "";
        /// <summary>
        /// Наименование товара
        /// </summary>
        private string artName = "";
        /// <summary>
        /// Штрихкод
        /// </summary>
        private string artBarcode = "";
        /// <summary>
        /// Цена
        /// </summary>
        private string artPrice = "";

        /// <summary>
        /// Значение атрибута 1
        /// </summary>
        private string artAttr1Value = "";        
        /// <summary>
        /// Значение атрибута 2
        /// </summary>
        private string artAttr2Value = "";


        /// <summary>
        /// Название атрибута 1
        /// </summary>
        private string artAttr1Name = "";
        /// <summary>
        /// Название атрибута 2
        /// </summary>
        private string artAttr2Name = "";
        /// <summary>
        /// Выводимые строки Наименование
        /// </summary>
        private string[] lines1 = null;
        /// <summary>
        /// Выводимые строки Штрихкод
        /// </summary>
        private string[] lines2 = null;
        /// <summary>
        /// Выводимые строки Цена
        /// </summary>
        private string[] lines3 = null;

        public object Art;

        /// <summary>
        /// Выводимые строки Атрибут 1
        /// </summary>
        private string[] lines4 = null;
        /// <summary>
        /// Выводимые строки Атрибут 2
        /// </summary>
        private string[] lines5 = null;
        #endregion

        /// <summary>
        /// Уникальный идентификатор товара
        /// </summary>
        public string ArtID
        {
            get { return artID; }
            set { artID = value; }
        }

        /// <summary>
        /// Наименование товара
        /// </summary>
        public string ArtName
        {
            get
            {
                return artName;
            }
            set
            {
                artName = value;
                // An empty name sets lines1 to null, so the block takes no space. Any other value
                // is wrapped now, at the current width less 10.
                lines1 = artName == "" ? null : Allevex.CalsaTix.Forms.DataModule.DevideString(artName, Font, Width - 10, true);
                // UpdateRow runs on every assignment, so setting several properties resizes the
                // row once for each of them.
                UpdateRow();
            }
        }
        /// <summary>
        /// Штрихкод
        /// </summary>
        public string ArtBarcode
        {
            get
            {
                return artBarcode;
            }
            set
            {
                artBarcode = value;
                lines2 = artBarcode == "" ? null : Allevex.CalsaTix.Forms.DataModule.DevideString(artBarcode, Font, Width - 10, true);
                UpdateRow();
            }
        }
        public string ArtPrice
        {
            get
            {
                return artPrice;
            }
            set
            {
                artPrice = value;
                // The "Цена: " prefix is added only to a non-empty price, so an empty price hides
                // the whole line.
                lines3 = artPrice == "" ? null : Allevex.CalsaTix.Forms.DataModule.DevideString("Цена: " + artPrice, Font, Width - 10, true);
                UpdateRow();
            }
        }
        public string ArtAttr1Value
        {
            get
            {
                return artAttr1Value;
            }
            set
            {
                artAttr1Value = value;
                // The text is built through the ArtAttr1Name getter, so an empty name shows as
                // "A1". An empty value hides the block whatever its name.
                lines4 = artAttr1Value == "" ? null : Allevex.CalsaTix.Forms.DataModule.DevideString(ArtAttr1Name + ": "+artAttr1Value, Font, Width - 10, true);
                UpdateRow();
            }
        }

        public string ArtAttr2Value
        {
            get
            {
                return artAttr2Value;
            }
            set
            {
                artAttr2Value = value;
                lines5 = artAttr2Value == "" ? null : Allevex.CalsaTix.Forms.DataModule.DevideString(ArtAttr2Name + ": "+artAttr2Value, Font, Width - 10, true);
                UpdateRow();
            }
        }

        public string ArtAttr1Name
        {
            // Falls back to "A1" when no name has been set; the attribute line shows this
            // fallback.
            get { return artAttr1Name == "" ? "A1" : artAttr1Name; }
            set
            {
                artAttr1Name = value;
                // Rebuilds lines4 with the current value, so name and value can be set in either
                // order with the same result.
                lines4 = artAttr1Value == "" ? null : Allevex.CalsaTix.Forms.DataModule.DevideString(ArtAttr1Name + ": " + artAttr1Value, Font, Width - 10, true);
                UpdateRow();
            }
        }

        public string ArtAttr2Name
        {
            // Falls back to "A2"; the setter rebuilds lines5 the same way as attribute 1.
            get { return artAttr2Name == "" ? "A2" : artAttr2Name; }
            set
            {
                artAttr2Name = value;
                lines5 = artAttr2Value == "" ? null : Allevex.CalsaTix.Forms.DataModule.DevideString(ArtAttr2Name + ": " + artAttr2Value, Font, Width - 10, true);
                UpdateRow();
            }
        }

        public double FontRatio = 1.0;
        public ArtRow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds up the visible lines of all five blocks, with the name capped at artNameMaxLength,
        /// then multiplies by the rounded height of a sample string. Example: 5 name lines, 1
        /// barcode line, 1 price line and no attributes at 14 pixels give (3 + 1 + 1) * 14 = 70, so
        /// Height becomes 80. A row with nothing set gets height 0.
        /// </summary>
        public override void UpdateRow()
        {
            int innerHeigth = 0;
            using (Graphics g = this.CreateGraphics())
            {
                SizeF lineSize = g.MeasureString("Test", this.Font);
                innerHeigth = (lines1 == null ? 0 : (lines1.Length > artNameMaxLength ? artNameMaxLength : lines1.Length));
                innerHeigth += (lines2 == null ? 0 : (lines2.Length));
                innerHeigth += (lines3 == null ? 0 : (lines3.Length));
                innerHeigth += (lines4 == null ? 0 : (lines4.Length));
                innerHeigth += (lines5 == null ? 0 : (lines5.Length));
                innerHeigth *= Convert.ToInt32(lineSize.Height);
            }
            Height = innerHeigth == 0 ? 0 : innerHeigth + 10;            
            Invalidate();
        }
        /// <summary>
        /// Draws each non-null block downward from 5 pixels. Each line moves down by its own
        /// measured height, and the 10 extra pixels from UpdateRow leave room above and below.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Вызываем событие предка
            base.OnPaintBackground(e);

            SolidBrush drawBrush = new SolidBrush(ForeColor);
            // Инициализируем даные для рисования
            int top = 5;
            // linecount keeps rising past the cap, but only the first artNameMaxLength name lines
            // are drawn or move top down. This keeps the painted text in step with the height
            // UpdateRow set.
            int linecount = 0;
            if (lines1 != null)
            {
                foreach (string line in lines1)
                {
                    if (linecount < artNameMaxLength)
                    {
                        // Узнаем размер строки для отрисовки
                        SizeF lineSize = e.Graphics.MeasureString(line, Font);
                        // Рисуем строку
                        e.Graphics.DrawString(line, Font, drawBrush, 5, top);
                        // На следующую строку
                        top += Convert.ToInt32(lineSize.Height);
                    }
                    linecount++;
                }
            }
            if (lines2 != null)
            {
                foreach (string line in lines2)
                {
                    // Узнаем размер строки для отрисовки
                    SizeF lineSize = e.Graphics.MeasureString(line, Font);
                    // Рисуем строку
                    e.Graphics.DrawString(line, Font, drawBrush, 5, top);
                    // На следующую строку
                    top += Convert.ToInt32(lineSize.Height);
                }
            }
            if (lines3 != null)
            {
                foreach (string line in lines3)
                {
                    // Узнаем размер строки для отрисовки
                    SizeF lineSize = e.Graphics.MeasureString(line, Font);
                    // Рисуем строку
                    e.Graphics.DrawString(line, Font, drawBrush, 5, top);
                    // На следующую строку
                    top += Convert.ToInt32(lineSize.Height);
                }
            }
            if (lines4 != null)
            {
                foreach (string line in lines4)
                {
                    // Узнаем размер строки для отрисовки
                    SizeF lineSize = e.Graphics.MeasureString(line, Font);
                    // Рисуем строку
                    e.Graphics.DrawString(line, Font, drawBrush, 5, top);
                    // На следующую строку
                    top += Convert.ToInt32(lineSize.Height);
                }
            }
            if (lines5 != null)
            {
                foreach (string line in lines5)
                {
                    // Узнаем размер строки для отрисовки
                    SizeF lineSize = e.Graphics.MeasureString(line, Font);
                    // Рисуем строку
                    e.Graphics.DrawString(line, Font, drawBrush, 5, top);
                    // На следующую строку
                    top += Convert.ToInt32(lineSize.Height);
                }
            }
            drawBrush.Dispose();
        }
    }
}
