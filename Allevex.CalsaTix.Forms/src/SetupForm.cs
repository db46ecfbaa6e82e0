/*
 * Settings screen that holds only a bold, centred title label docked along the top. It is built in
 * InitializeComponent and has no other behaviour.
 */
using System.Windows.Forms;

namespace Allevex.CalsaTix.Forms
{
    public class SetupForm : UserControl
    {
        private System.Windows.Forms.Label TitleLabel;

        public SetupForm()
        {
            InitializeComponent();
        }
        #region Components

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The components container stays null in the code shown, so only the base control is
        /// released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label is docked to the top, so its width follows the control's, and DPI auto-scaling
        /// from a 96 DPI base resizes everything on other screens.
        /// </summary>
        private void InitializeComponent()
        {
            TitleLabel = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // TitleLabel
            // 
            TitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            TitleLabel.Font = new System.Drawing.Font("Tahoma", 11, System.Drawing.FontStyle.Bold);
            TitleLabel.Location = new System.Drawing.Point(0, 0);
            TitleLabel.Name = "TitleLabel";
            TitleLabel.Size = new System.Drawing.Size(181, 20);
            TitleLabel.Text = "Настройки";
            TitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SetupForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(TitleLabel);
            Name = "SetupForm";
            Size = new System.Drawing.Size(181, 229);
            ResumeLayout(false);

        }

        #endregion
    }
}
