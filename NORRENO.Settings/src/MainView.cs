/*
 * Exposes the settings window to a host through IOfflineForm and IShareForm. MainView creates one
 * MainSubForm as a borderless, non-top-level control for the host to place, and forwards file and
 * device operations to it. Device operations switch off the connection's keep-alive sending for
 * their duration and restore the previous setting afterwards.
 */
using System.Reflection;
using System.Windows.Forms;
using NORRENO.Base;
using NORRENO.Settings.SubForms;
using NORRENO.UI.Share;
using SMAH1;
using SMAH1.Forms.Wait;

namespace NORRENO.Settings
{
    public class MainView : IOfflineForm, IShareForm
    {
        readonly MainSubForm form;

        #region Constructor Methods

        /// <summary>
        /// Showing the form here makes it visible as soon as the host adds the control returned by
        /// ChildGetView.
        /// </summary>
        public MainView()
        {
            form = new MainSubForm();
            form.FormBorderStyle = FormBorderStyle.None;
            form.TopLevel = false;
            form.Show();
        }

        #endregion Constructor Methods

        #region IChildeForm Members

        public Assembly ChildExeAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        public Control ChildGetView()
        {
            return form;
        }

        #endregion IChildeForm Members

        #region IShareForm Members

        public bool IsFixedSize()
        {
            return false;
        }

        /// <summary>
        /// The flags enable the four file and device buttons, matching the operations forwarded
        /// below.
        /// </summary>
        public OfflineBaseFormButton WhichButton()
        {
            return OfflineBaseFormButton.LoadFromDevice | OfflineBaseFormButton.LoadFromFile | OfflineBaseFormButton.SaveToFile | OfflineBaseFormButton.SendToDevice;
        }

        #region Implementation of IOfflineForm

        public string LoadFromFile(string filename, WaitProgressForm waitDlg)
        {
            return form.LoadFromFile(filename, waitDlg);
        }

        public string SaveToFile(string filename, WaitProgressForm waitDlg)
        {
            return form.SaveToFile(filename, waitDlg);
        }

        /// <summary>
        /// Keep-alive sending is off while the pages are read, and the caller's previous value is
        /// put back afterwards, so a caller that had it off keeps it off.
        /// </summary>
        public string LoadFromDevice(ConnectionManager connection, WaitProgressForm waitDlg)
        {
            var prev = connection.EnableSendKeepAlive;

            connection.EnableSendKeepAlive = false;

            var ret = form.LoadFromDevice(connection, waitDlg);

            connection.EnableSendKeepAlive = prev;

            return ret;
        }

        /// <summary>
        /// Same keep-alive handling as LoadFromDevice, around the write pass.
        /// </summary>
        public string SendToDevice(ConnectionManager connection, WaitProgressForm waitDlg)
        {
            var prev = connection.EnableSendKeepAlive;

            connection.EnableSendKeepAlive = false;


            var ret = form.SendToDevice(connection, waitDlg);
            connection.EnableSendKeepAlive = prev;

            return ret;

        }

        public string ExportExcel(string filename, WaitProgressForm waitDlg)
        {
            return "Not implement";
        }

        public string CustomProgressInternal(ConnectionManager connection, WaitProgressForm waitDlg, int code)
        {
            return string.Empty;
        }

        #endregion Implementation of IOfflineForm

        public void SetMainForm(Form frm)
        {
        }

        public void SetICustomProgress(ICustomProgress icp)
        {
        }

        #endregion IShareForm Members
    }
}
