using System;
using System.Windows.Forms;

namespace NORRENO.UI.Share.SettingSubForms
{
    /// <summary>
    /// Asks for a new device password: four digits, so it always parses as UInt16 (0000-9999).
    /// </summary>
    public partial class PassForm : Form
    {
        public PassForm()
        {
            InitializeComponent();
        }

        public string Password { get { return txtPass.Text; } }

        private void txtPass_TextChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = txtPass.Text.Length == 4 && txtPass.Text.Trim("0123456789".ToCharArray()).Length == 0;
        }
    }
}
