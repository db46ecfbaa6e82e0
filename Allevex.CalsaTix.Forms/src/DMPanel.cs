/*
 * Panel that stores navigation and input flags for a screen and raises Showed when it is displayed
 * through its own Show. This class only stores the flags: CanMove, HasBack and NeedBackOnEscape
 * start true, and the rest start false.
 */
using System.Windows.Forms;
using System;
using Microsoft.WindowsCE.Forms;
namespace Allevex.CalsaTix.Forms
{
    public class DMPanel : Panel
    {
        public event EventHandler Showed;
        private bool canMove = true;
        private bool hasBack = true;
        private bool needBackOnEscape = true;
        public bool CanMove
        {
            set
            {
                canMove = value;
            }
            get
            {
                return canMove;
            }
        }

        public bool CanScan { get; set; }
        public bool HasOK { get; set; }
        public bool HasBack
        {
            set { hasBack = value; }
            get { return hasBack; }
        }

        public bool HasFilter{get;set;}

        public bool HasMenu{get;set;}

        public bool NeedBackOnEscape
        {
            set { needBackOnEscape = value; }
            get { return needBackOnEscape; }
        }
        public bool NeedOKOnEnter { get; set; }

        public DMPanel() :
            base()
        {
            HasOK = false;
            CanScan = false;
            InitializeComponent();            

        }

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
        }

        #endregion


        protected virtual void OnShowed(EventArgs e)
        {
            if (Showed != null)
                Showed(this, e);
        }

        /// <summary>
        /// Hides Control.Show with new, so a call made through a Panel or Control reference skips
        /// these steps. It shows the panel, re-enables it and brings it above its siblings, and
        /// only then raises Showed. Handlers therefore see a visible, enabled, front-most panel.
        /// </summary>
        public new void Show()
        {
            base.Show();            
            Enable();
            this.BringToFront();
            OnShowed(new EventArgs());
        }

        /// <summary>
        /// Enable and Disable write Enabled only when the value actually changes.
        /// </summary>
        public void Enable()
        {
            if (!this.Enabled)
                this.Enabled = true;
        }

        public void Disable()
        {
            if (this.Enabled)
                this.Enabled = false;
        }
    }
}
