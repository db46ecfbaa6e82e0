/*
 * Designer layout for the settings menu control. InitializeComponent creates one button captioned
 * "Общие" with a fixed position, size, Tahoma 11 font and set fill and border colours, adds it to
 * the control, and scales by DPI from a 96-DPI design.
 */
namespace Allevex.CalsaTix.Forms.Setup
{
    partial class MenuSetupForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.BaseSetupButton = new Allevex.Compact.Forms.Button();
            this.SuspendLayout();
            // 
            // BaseSetupButton
            // 
            this.BaseSetupButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(213)))), ((int)(((byte)(231)))));
            this.BaseSetupButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(149)))), ((int)(((byte)(193)))));
            this.BaseSetupButton.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.BaseSetupButton.Location = new System.Drawing.Point(25, 16);
            this.BaseSetupButton.Name = "BaseSetupButton";
            this.BaseSetupButton.Size = new System.Drawing.Size(101, 49);
            this.BaseSetupButton.TabIndex = 0;
            this.BaseSetupButton.Text = "Общие";
            // 
            // MenuSetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.BaseSetupButton);
            this.Name = "MenuSetupForm";
            this.ResumeLayout(false);

        }

        #endregion

        private Allevex.Compact.Forms.Button BaseSetupButton;
    }
}
