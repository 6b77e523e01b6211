/*
 * Hosts a child view inside a window with a bottom row of buttons and routes each button to the
 * child's matching operation. The constructor links the child back to this form and sets the title
 * and icon from the child's assembly. On Load, the view is docked into the panel, only the buttons
 * the child's flags select are shown, and the window is resized around the view. Each handler asks
 * for a file or a connection, disables the form, and runs the child operation in a
 * WaitProgressForm whose completion callback re-enables the form and shows any non-empty returned
 * string as an error.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SMAH1.Forms.Wait;
using System.Reflection;

namespace NORRENO.UI.Share
{
    public partial class OfflineBaseForm : Form, ICustomProgress
    {
        /// <summary>
        /// Set once in the constructor after a null check, so every handler can call it without
        /// testing.
        /// </summary>
        private IOfflineForm child;
        /// <summary>
        /// Last connection accepted in a ConnectionForm. It starts null, is shared by both device
        /// buttons and CustomProgress, and is handed to each new ConnectionForm.
        /// </summary>
        private ConnectionInfo connectionInfo;
        /// <summary>
        /// The progress dialog currently running, or null once its completion callback has run.
        /// </summary>
        private WaitProgressForm waitDlg;

        public OfflineBaseForm(IOfflineForm child)
        {
            InitializeComponent();
            if (child == null) { throw new ArgumentNullException("child"); }
            this.child = child;
            // The child receives this form and its ICustomProgress interface before any other
            // call, which gives it a way to start CustomProgress later.
            child.SetMainForm(this);
            child.SetICustomProgress(this);

            // The title and icon come from the child's assembly, not this UI assembly.
            SetTitleIcon(child.ChildExeAssembly());
        }

        private void OfflineBaseForm_Load(object sender, EventArgs e)
        {
            Control ctlChild = child.ChildGetView();
            // The view's own designed size, taken before docking lays it out to the panel.
            Size childSize = ctlChild.Size;
            // Fill docking makes the view follow the panel, which is anchored on all four sides,
            // when the window is resized.
            ctlChild.Dock = DockStyle.Fill;
            pnlChild.Controls.Add(ctlChild);

            // Each button is visible only if its bit is set in the combined flags, so
            // About|LoadFromFile shows just those two. Hidden buttons keep their fixed positions,
            // so gaps remain in the row.
            OfflineBaseFormButton cb = child.WhichButton();
            btnAbout.Visible = (cb & OfflineBaseFormButton.About) == OfflineBaseFormButton.About;
            btnLoadFile.Visible = (cb & OfflineBaseFormButton.LoadFromFile) == OfflineBaseFormButton.LoadFromFile;
            btnSaveFile.Visible = (cb & OfflineBaseFormButton.SaveToFile) == OfflineBaseFormButton.SaveToFile;
            btnLoadDevice.Visible = (cb & OfflineBaseFormButton.LoadFromDevice) == OfflineBaseFormButton.LoadFromDevice;
            btnSendDevice.Visible = (cb & OfflineBaseFormButton.SendToDevice) == OfflineBaseFormButton.SendToDevice;
            btnExportExcel.Visible = (cb & OfflineBaseFormButton.ExportExcel) == OfflineBaseFormButton.ExportExcel;

            // The difference between the panel and the view's own designed size is how much the
            // window must shrink or grow. Example: panel 1060x478, view 800x400 gives margins
            // 260x78, so a 1084x531 client area becomes 824x453 in outer size terms.
            int widthMargin = pnlChild.Size.Width - childSize.Width;
            int heightMargin = pnlChild.Size.Height - childSize.Height;
            Size tmp = Size;
            // Size is the outer window size, so only the margins are subtracted and borders and
            // the button row keep their space. MinimumSize (900x550) clamps the result, which Mono
            // leaves to the caller, so a small view can leave empty panel space.
            Size = new Size(Math.Max(tmp.Width - widthMargin, MinimumSize.Width), Math.Max(tmp.Height - heightMargin, MinimumSize.Height));

            // This runs after the resize, so a fixed-size child keeps the fitted size but loses
            // maximizing and border resizing.
            if (child.IsFixedSize()) { MaximizeBox = false; FormBorderStyle = FormBorderStyle.FixedSingle; }
        }

        private void SetTitleIcon(Assembly assembly)
        {
            //--- SetTitle ---
            string titleAttribute = "";
            // If there is no title attribute, the ?. gives null. If SingleOrDefault throws because
            // there are several, the catch leaves the empty string.
            try { titleAttribute = (assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), true).SingleOrDefault() as AssemblyTitleAttribute)?.Title; }
            catch { }

            string version = string.Empty;
            try
            {
                // The suffix is read from the executing assembly, not the child's, and the loop
                // stops at the first AssemblyConfigurationAttribute it finds.
                object[] all = Assembly.GetExecutingAssembly().GetCustomAttributes(true);
                foreach (object one in all)
                {
                    AssemblyConfigurationAttribute ac = one as AssemblyConfigurationAttribute;
                    if (ac != null)
                    {
                        version = ac.Configuration;
                        break;
                    }
                }
            }
            catch { version = string.Empty; }

            // With title "Tool" and configuration "Release" this gives "Tool : Release". An empty
            // configuration leaves only the title.
            if (!String.IsNullOrEmpty(version)) { this.Text = string.Format("{0} : {1}", titleAttribute, version); }
            else { this.Text = titleAttribute; }
          
            //--- SetIcon ---
            try
            {
                // Any failure to read the icon from the assembly file leaves the form's current
                // icon unchanged.
                Icon = Icon.ExtractAssociatedIcon(assembly.Location);
            }
            catch { }
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            // ShowDialog does not dispose the form it shows, so it is disposed here after it
            // closes.
            AboutForm about = new AboutForm(child.ChildExeAssembly());
            about.ShowDialog();
            about.Dispose();
        }

        private void btnLoadFile_Click(object sender, EventArgs e)
        {
            // msg is shared by both lambdas: the first stores the child's result, and the second
            // reads it after the work ends.
            string msg = string.Empty;
            OpenFileDialog op = new OpenFileDialog();
            op.Title = "Open";
            op.Filter = "All files|*.*";
            // If the dialog is cancelled, nothing runs and the form stays enabled.
            if (op.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                waitDlg = new WaitProgressForm(this,
                    (WaitProgressForm dlg) =>
                    {
                        dlg.Message = "Load ...";
                        msg = child.LoadFromFile(op.FileName, dlg);
                    },
                    () =>
                    {
                        Enabled = true;
                        waitDlg = null;
                        if (!String.IsNullOrEmpty(msg)) { MessageBox.Show(msg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    }, false);
                // The form is disabled before the dialog is shown, so no second operation can
                // start. Only the completion callback enables it again.
                Enabled = false;
                // Integer arithmetic truncates, so a 1084-pixel-wide form gives a 975-pixel dialog
                // (97560 / 100).
                waitDlg.Width = this.Width * 90 / 100;
                waitDlg.Show();
            }
        }

        private void btnSaveFile_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;
            SaveFileDialog sv = new SaveFileDialog();
            sv.Title = "Save";
            sv.Filter = "All files|*.*";
            if (sv.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                waitDlg = new WaitProgressForm(this,
                    (WaitProgressForm dlg) =>
                    {
                        dlg.Message = "Save ...";
                        msg = child.SaveToFile(sv.FileName, dlg);
                    },
                    () =>
                    {
                        Enabled = true;
                        waitDlg = null;
                        if (!String.IsNullOrEmpty(msg)) { MessageBox.Show(msg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    }, false);
                Enabled = false;
                waitDlg.Width = this.Width * 90 / 100;
                waitDlg.Show();
            }
        }

        private void btnSendDevice_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;
            // The dialog is seeded with the last accepted connection. Cancelling leaves
            // connectionInfo unchanged and starts nothing.
            ConnectionForm f = new ConnectionForm(connectionInfo);
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The connection is stored before the send runs, so the next dialog receives it
                // even if this operation returns an error.
                connectionInfo = f.Connection;
                // A new ConnectionManager is built for each operation from the chosen settings.
                ConnectionManager cm = new ConnectionManager(connectionInfo);
                waitDlg = new WaitProgressForm(this,
                    (WaitProgressForm dlg) =>
                    {
                        dlg.Message = "Send ...";
                        msg = child.SendToDevice(cm, dlg);
                    },
                    () =>
                    {
                        Enabled = true;
                        waitDlg = null;
                        if (!String.IsNullOrEmpty(msg)) { MessageBox.Show(msg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    }, false);
                Enabled = false;
                waitDlg.Width = this.Width * 90 / 100;
                waitDlg.Show();
            }
            // The connection dialog is disposed on both the OK and cancel paths.
            f.Dispose();
        }

        private void btnLoadDevice_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;
            // Same flow as sending: choose a connection, keep it for later, then run the child's
            // load inside the progress dialog.
            ConnectionForm f = new ConnectionForm(connectionInfo);
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                connectionInfo = f.Connection;
                ConnectionManager cm = new ConnectionManager(connectionInfo);
                waitDlg = new WaitProgressForm(this,
                    (WaitProgressForm dlg) =>
                    {
                        dlg.Message = "Load ...";
                        msg = child.LoadFromDevice(cm, dlg);
                    },
                    () =>
                    {
                        Enabled = true;
                        waitDlg = null;
                        if (!String.IsNullOrEmpty(msg)) { MessageBox.Show(msg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    }, false);
                Enabled = false;
                waitDlg.Width = this.Width * 90 / 100;
                waitDlg.Show();
            }
            f.Dispose();
        }

        private void btnExportExcel_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;
            SaveFileDialog op = new SaveFileDialog();
            op.Title = "Save";
            // Only the .xlsx pattern is offered. The chosen path goes to the child unchanged.
            op.Filter = "Excel files|*.xlsx";
            if (op.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                waitDlg = new WaitProgressForm(this,
                    (WaitProgressForm dlg) =>
                    {
                        dlg.Message = "Load ...";
                        msg = child.ExportExcel(op.FileName, dlg);
                    },
                    () =>
                    {
                        Enabled = true;
                        waitDlg = null;
                        if (!String.IsNullOrEmpty(msg)) { MessageBox.Show(msg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    }, false);
                Enabled = false;
                waitDlg.Width = this.Width * 90 / 100;                
                waitDlg.Show();
            }
        }

        /// <summary>
        /// Reached through the ICustomProgress reference given to the child in the constructor. It
        /// follows the same connection and progress flow as the device buttons and passes code
        /// unchanged to CustomProgressInternal, so the child decides what code selects.
        /// </summary>
        public void CustomProgress(int code)
        {
            string msg = string.Empty;
            // This shares connectionInfo with the device buttons, so a connection chosen there is
            // offered here too.
            ConnectionForm f = new ConnectionForm(connectionInfo);
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                connectionInfo = f.Connection;
                ConnectionManager cm = new ConnectionManager(connectionInfo);
                waitDlg = new WaitProgressForm(this,
                    (WaitProgressForm dlg) =>
                    {
                        dlg.Message = "...";
                        msg = child.CustomProgressInternal(cm, dlg, code);
                    },
                    () =>
                    {
                        Enabled = true;
                        waitDlg = null;
                        if (!String.IsNullOrEmpty(msg)) { MessageBox.Show(msg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    }, false);
                Enabled = false;
                // The dialog is sized to 90% of the form's width, as in the button handlers.
                waitDlg.Width = this.Width * 90 / 100;
                waitDlg.Show();
            }
            f.Dispose();
        }
    }
}
