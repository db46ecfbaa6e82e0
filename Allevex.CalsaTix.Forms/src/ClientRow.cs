/*
 * Shows a client as a wrapped "ID. Name" block capped at two lines, followed by a barcode block.
 * Each setter rebuilds its block and calls UpdateRow to resize, and OnPaintBackground draws both
 * blocks.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Allevex.CalsaTix.Forms
{
    #region Class ClientRow
    /// <summary>
    /// Строка списка клиентов
    /// </summary>
    public class ClientRow : RowControl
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
        /// Maximum number of name lines. UpdateRow and OnPaintBackground both apply it, so the
        /// drawn lines match the height.
        /// </summary>
        int lines1MaxLength = 2;

        string clientID = "";
        public string ClientID
        {
            get { return clientID; }
            set {
                clientID = value;
                // The ID and name setters build the same text from both current values, so
                // assignment order does not matter. An empty ID leaves just the name.
                if (clientID != "")
                {
                    lines1 = Allevex.CalsaTix.Forms.DataModule.DevideString(clientID + ". "+ clientName, Font, Width - 10, true);
                }
                else
                {
                    lines1 = Allevex.CalsaTix.Forms.DataModule.DevideString(clientName, Font, Width - 10, true);
                }
                UpdateRow();
            }
        }

        string clientName = "";
        public string ClientName
        {
            get { return clientName; }
            set {
                clientName = value;

                if (clientID != "")
                {
                    lines1 = Allevex.CalsaTix.Forms.DataModule.DevideString(clientID + ". " + clientName, Font, Width - 10, true);
                }
                else
                {
                    lines1 = Allevex.CalsaTix.Forms.DataModule.DevideString(clientName, Font, Width - 10, true);
                }
                UpdateRow();
            }
        }

        string clientBarcode = "";
        public string ClientBarcode
        {
            get { return clientBarcode; }
            set
            {
                clientBarcode = value;
                // The "ШК: " prefix is added even when the barcode is empty, so unlike ArtRow an
                // empty value does not hide this block.
                lines2 = Allevex.CalsaTix.Forms.DataModule.DevideString("ШК: " + clientBarcode, Font, Width - 10, true);
                UpdateRow();
            }
        }

        string[] lines1 = null;
        string[] lines2 = null;

        public ClientRow()
        {
            InitializeComponent();
        }

        public override void UpdateRow()
        {
            int innerHeigth = 0;
            using (Graphics g = this.CreateGraphics())
            {
                SizeF lineSize = g.MeasureString("Test", this.Font);
                // Each block's line count is multiplied by the sample height and rounded on its
                // own before the two are added. Example: 3 name lines capped to 2 plus 1 barcode
                // line at 13.6 pixels give 27 + 14 = 41, so Height is 51.
                innerHeigth = Convert.ToInt32((lines1 == null ? 0 : (lines1.Length>lines1MaxLength?lines1MaxLength:lines1.Length)) * lineSize.Height) + Convert.ToInt32((lines2 == null ? 0 : lines2.Length) * lineSize.Height);
            }
            Height = innerHeigth == 0 ? 0 : innerHeigth + 10;
            Invalidate();
        }
        /// <summary>
        /// Text starts 5 pixels from the left and top, inside the 10 pixels UpdateRow adds to the
        /// height.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Вызываем событие предка
            base.OnPaintBackground(e);

            SolidBrush drawBrush = new SolidBrush(ForeColor);
            // Инициализируем даные для рисования
            int left = 5;
            int top = 5;
            // linecount counts every name line, but only the first lines1MaxLength are drawn and
            // move top down. The barcode therefore starts right under the visible name lines.
            int linecount = 0;
            if (lines1 != null)
            {
                foreach (string line in lines1)
                {
                    if (linecount < lines1MaxLength)
                    {
                        // Узнаем размер строки для отрисовки
                        SizeF lineSize = e.Graphics.MeasureString(line, Font);
                        // Рисуем строку
                        e.Graphics.DrawString(line, Font, drawBrush, (float)left, (float)top);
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
                    e.Graphics.DrawString(line, Font, drawBrush, (float)left, (float)top);
                    // На следующую строку
                    top += Convert.ToInt32(lineSize.Height);
                }
            }
            drawBrush.Dispose();
        }
    }
    #endregion
}
