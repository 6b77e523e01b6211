/*
 * Dialog that edits one number within Minimum to Maximum, with an optional check box that turns
 * the value off.
 */
using System;
using System.Windows.Forms;

namespace NORRENO.UI.Share.SettingSubForms
{
    /// <summary>
    /// Asks for one number of a setting within its range; with HasDisable the value can be turned
    /// off instead (IsDisable).
    /// </summary>
    public partial class RangeForm : Form
    {
        public RangeForm()
        {
            InitializeComponent();
        }

        public string Text2 { get { return lblText2.Text; } set { lblText2.Text = value; } }
        /// <summary>
        /// Set Minimum and Maximum before Value, because NumericUpDown throws
        /// ArgumentOutOfRangeException for a Value outside its range.
        /// </summary>
        public decimal Minimum { get { return num.Minimum; } set { num.Minimum = value; } }
        public decimal Maximum { get { return num.Maximum; } set { num.Maximum = value; } }
        public decimal Increment { get { return num.Increment; } set { num.Increment = value; } }
        public decimal Value { get { return num.Value; } set { num.Value = value; } }
        public int DecimalPlaces { get { return num.DecimalPlaces; } set { num.DecimalPlaces = value; } }
        public string Dimention { get { return lblDim.Text; } set { lblDim.Text = value; } }
        /// <summary>
        /// Only shows or hides the check box; IsDisable can still be read and set while it is
        /// hidden.
        /// </summary>
        public bool HasDisable { set { chkDisable.Visible = value; } }
        public bool IsDisable { get { return chkDisable.Checked; } set { chkDisable.Checked = value; } }

        private void chkDisable_CheckedChanged(object sender, EventArgs e)
        {
            // Checking greys out the number box but keeps its Value.
            num.Enabled = !chkDisable.Checked;
        }
    }
}
