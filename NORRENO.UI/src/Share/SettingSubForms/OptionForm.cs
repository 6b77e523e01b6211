using System.Windows.Forms;

namespace NORRENO.UI.Share.SettingSubForms
{
    /// <summary>
    /// Asks for one choice of a setting from its option texts; SelectedIndex is the chosen item.
    /// </summary>
    public partial class OptionForm : Form
    {
        public OptionForm()
        {
            InitializeComponent();
        }

        public string Text2 { get { return lblText2.Text; } set { lblText2.Text = value; } }
        public string Dim { get { return lblDim.Text; } set { lblDim.Text = value; } }
        public ComboBox.ObjectCollection Items { get { return cbx.Items; } }
        public int SelectedIndex { get { return cbx.SelectedIndex; } set { cbx.SelectedIndex = value; } }
    }
}
