/*
 * Shows a document type as one wrapped text block. Either setter rebuilds lines1 from both the
 * current ID and name and calls UpdateRow, which sizes the control. OnPaintBackground then draws
 * the block.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Allevex.CalsaTix.Forms
{
    public class DocTypeRow : RowControl
    {
        #region Components

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// components is never created here, so Dispose only reaches the base call.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DocTypeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DocTypeControl";
            this.ResumeLayout(false);

        }
        #endregion

        string docTypeID = "";
        public string DocTypeID
        {
            get { return docTypeID; }
            set {
                docTypeID = value;
                // A non-empty ID is prefixed as "ID. Name": ID "3" and name "Sale" give "3. Sale".
                // An empty ID shows the name alone. Both setters build the same text, so setting
                // ID and name in either order gives the same lines.
                if (docTypeID!= "")
                {
                    lines1 = Allevex.CalsaTix.Forms.DataModule.DevideString(docTypeID + ". "+ docTypeName, Font, Width - 10, true);
                }
                else
                {
                    lines1 = Allevex.CalsaTix.Forms.DataModule.DevideString(docTypeName, Font, Width - 10, true);
                }
                UpdateRow();
            }
        }

        string docTypeName = "";
        /// <summary>
        /// Наименование типа документа
        /// </summary>
        public string DocTypeName
        {
            get
            {
                return docTypeName;
            }
            set
            {
                docTypeName = value;
                if (docTypeID != "")
                {
                    lines1 = Allevex.CalsaTix.Forms.DataModule.DevideString(docTypeID + ". " + docTypeName, Font, Width - 10, true);
                }
                else
                {
                    lines1 = Allevex.CalsaTix.Forms.DataModule.DevideString(docTypeName, Font, Width - 10, true);
                }
                UpdateRow();
            }
        }

        string[] lines1 = null;

        public DocTypeRow()
        {
            InitializeComponent();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {            
            // Вызываем событие предка
            base.OnPaintBackground(e);            
            
            // Инициализируем даные для рисования
            int left = 5;
            int top = 5;
            // Nothing beyond the background is drawn until a setter has filled lines1.
            if (lines1 == null) return;
            SolidBrush drawBrush = new SolidBrush(ForeColor);
            foreach (string line in lines1)
            {
                // Узнаем размер строки для отрисовки
                SizeF lineSize = e.Graphics.MeasureString(line, Font);
                // Рисуем строку
                e.Graphics.DrawString(line, Font, drawBrush, left, top);
                // На следующую строку
                top += Convert.ToInt32(lineSize.Height);
            }
            drawBrush.Dispose();
        }

        /// <summary>
        /// Multiplies the line count by the unrounded sample height and rounds the product.
        /// Example: 2 lines at 13.6 pixels give 27, so Height is 37. lines1 is null only before
        /// either setter has run, which gives height 0.
        /// </summary>
        public override void UpdateRow()
        {
            int innerHeigth = 0;
            using (Graphics g = this.CreateGraphics())
            {
                SizeF lineSize = g.MeasureString("Test", this.Font);
                innerHeigth = Convert.ToInt32((lines1 == null ? 0 : lines1.Length) * lineSize.Height);
            }
            Height = innerHeigth == 0 ? 0 : innerHeigth + 10;
            Invalidate();
        }
    }
}
