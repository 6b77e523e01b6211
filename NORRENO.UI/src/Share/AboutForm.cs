using System.Reflection;
using System.Windows.Forms;

namespace NORRENO.UI.Share
{
    /// <summary>
    /// Shows the title, version, description and copyright of a module's assembly.
    /// </summary>
    public partial class AboutForm : Form
    {
        public AboutForm(Assembly assembly)
        {
            InitializeComponent();
            // A missing attribute gives null, so the window text becomes just "About " and that
            // label shows nothing.
            string title = assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title;
            Text = "About " + title;
            lblTitle.Text = title;
            lblVersion.Text = "Version " + assembly.GetName().Version;
            lblDescription.Text = assembly.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description;
            lblCopyright.Text = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
        }
    }
}
