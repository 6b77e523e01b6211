/*
 * Declares what every child form exposes: its view control and its assembly, plus a setter for the
 * main form.
 */
using System.Windows.Forms;
using System.Reflection;

namespace NORRENO.UI.Share
{
    public interface IShareForm
    {
        Control ChildGetView();

        Assembly ChildExeAssembly();

        void SetMainForm(Form frm);
    }
}
