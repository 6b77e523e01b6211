/*
 * Exposes MainSubForm to the host through IShareForm and IOfflineForm. The constructor creates the
 * form once as a borderless, non-top-level control and shows it, which raises its Load event so
 * the combo boxes and FeederForm exist before any job is called. ChildGetView hands that same
 * instance to the host to embed, and the load, save and send jobs pass straight through to it.
 */
using NORRENO.Base.Fields.ModbusReading;
using NORRENO.Base.File;
using NORRENO.UI.Share;
using SMAH1.Forms.Wait;
using System.Windows.Forms;
using System.Reflection;
using NORRENO.Modbus.Properties;

namespace NORRENO.Modbus
{
    public class MainView : IOfflineForm, IShareForm
    {
        /// <summary>
        /// The single form instance for the view's lifetime; every call goes to it.
        /// </summary>
        readonly MainSubForm form;
        #region "~ Function ~"
        public MainView()
        {
            form = new MainSubForm();
            form.FormBorderStyle = FormBorderStyle.None;
            form.TopLevel = false;               
            form.Show();
        }
        #endregion


        #region "~ Interface IShareForm ~"
        public Assembly ChildExeAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        public Control ChildGetView()
        {
            return form;
        }

        /// <summary>
        /// Tells the host not to resize the view.
        /// </summary>
        public bool IsFixedSize()
        {
            return true;
        }

        public OfflineBaseFormButton WhichButton()
        {
            // Shows the buttons of the jobs this view implements.
            return OfflineBaseFormButton.LoadFromFile | OfflineBaseFormButton.SaveToFile | OfflineBaseFormButton.SendToDevice;
        }

        #endregion

        #region "~ Interface IOfflineForm ~"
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
            return "Not implement";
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

        #endregion
    }
}
