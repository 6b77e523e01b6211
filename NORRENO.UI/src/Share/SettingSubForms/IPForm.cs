/*
 * Shows a dialog whose four numeric fields hold the bytes of an IPv4 address or mask, read and
 * written together through Value.
 */
using System.Windows.Forms;

namespace NORRENO.UI.Share.SettingSubForms
{
    /// <summary>
    /// Asks for an IPv4 address (or mask) as four bytes.
    /// </summary>
    public partial class IPForm : Form
    {
        public IPForm()
        {
            InitializeComponent();
        }

        public string Text2 { get { return lblText2.Text; } set { lblText2.Text = value; } }

        public byte[] Value
        {
            // Each read builds a new array, so changing it leaves the fields unchanged.
            get { return new byte[] { (byte)num1.Value, (byte)num2.Value, (byte)num3.Value, (byte)num4.Value }; }
            // The array needs at least four elements; element 0 goes to num1.
            set { num1.Value = value[0]; num2.Value = value[1]; num3.Value = value[2]; num4.Value = value[3]; }
        }
    }
}
