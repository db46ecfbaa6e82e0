/*
 * Settings menu control whose constructor only builds its designer layout.
 */
using System.Windows.Forms;

namespace Allevex.CalsaTix.Forms.Setup
{
    public partial class MenuSetupForm : UserControl
    {
        public MenuSetupForm()
        {
            InitializeComponent();
        }
    }
}
