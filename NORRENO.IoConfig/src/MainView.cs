/*
 * Adapts IoConfigForm to the host's IOfflineForm and IShareForm interfaces. It owns one form
 * instance, made borderless and non-top-level so the host can place it inside its own window
 * through ChildGetView. The file and device calls are forwarded to that form unchanged, and their
 * returned messages are passed back. WhichButton tells the host which actions to offer, and the
 * remaining members return fixed values.
 */
using NORRENO.UI.Share;
using SMAH1.Forms.Wait;
using System.Reflection;
using System.Windows.Forms;
using IOFB = NORRENO.UI.Share.OfflineBaseFormButton;

namespace NORRENO.IoConfig
{
    public class MainView: IOfflineForm, IShareForm
    {
        private readonly IoConfigForm form;

        public MainView()
        {
            form = new IoConfigForm();
            form.FormBorderStyle = FormBorderStyle.None;
            // A Form must have TopLevel set to false before it can be added as a child control;
            // WinForms throws otherwise.
            form.TopLevel = false;
            form.Show();
        }
        public Assembly ChildExeAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }
        public Control ChildGetView()
        {
            return form;
        }
        public bool IsFixedSize()
        {
            return false;
        }

        public IOFB WhichButton()
        {
            // One flag per action, combined with |.
            return IOFB.LoadFromFile | IOFB.SaveToFile | IOFB.SendToDevice | IOFB.LoadFromDevice | IOFB.ExportExcel;
        }
        public string LoadFromFile(string filename, WaitProgressForm waitDlg)
        {
            return form.LoadFromFile(filename, waitDlg);
        }
        public string SaveToFile(string filename, WaitProgressForm waitDlg)
        {
            return form.SaveToFile(filename, waitDlg);
        }
        public string LoadFromDevice(ConnectionManager connection, WaitProgressForm waitDlg)
        {
            return form.LoadFromDevice(connection, waitDlg);
        }
        public string SendToDevice(ConnectionManager connection, WaitProgressForm waitDlg)
        {
            return form.SendToDevice(connection, waitDlg);
        }
        public string ExportExcel(string filename, WaitProgressForm waitDlg)
        {
            return "Not implement";
        }
        public string CustomProgressInternal(ConnectionManager connection, WaitProgressForm waitDlg, int code)
        {
            return string.Empty;
        }

        public void SetMainForm(Form frm)
        {

        }
        public void SetICustomProgress(ICustomProgress icp)
        {

        }

    }
}
