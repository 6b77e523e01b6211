/*
 * Main window of the integration tool. It places each child form's view in a shared panel, lists
 * the children in a side list box, and shows only the view that is selected there. It also holds a
 * single ConnectionManager, opened over a serial port or TCP with a four-digit password, and
 * pushes it to every IOnlineForm child when it starts and removes it when it stops. File, device,
 * Excel and custom operations of the selected IOfflineForm run inside a WaitProgressForm while
 * this form is disabled. Closing while connected is deferred: the form first stops the connection,
 * and then closes itself from the Stopped handler.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NORRENO.UI.Share;
using SMAH1.Forms.Wait;

namespace NORRENO.Integrate
{
    public partial class MainForm : Form, ICustomProgress
    {
        /// <summary>
        /// Child forms in the same order as the list box items, so lbx.SelectedIndex indexes this
        /// array directly.
        /// </summary>
        private Child[]                             childs;
        /// <summary>
        /// Live connection. It is null while disconnected, and set only after a successful Start in
        /// btnConnect_Click.
        /// </summary>
        private NORRENO.UI.Share.ConnectionManager     con;
        /// <summary>
        /// Set by MainForm_FormClosing so that con_Stopped closes the form once the connection has
        /// stopped, instead of resetting the UI.
        /// </summary>
        private bool                                clossing = false;
        /// <summary>
        /// Progress dialog of the operation that is currently running. Each completion callback
        /// sets it back to null.
        /// </summary>
        private WaitProgressForm                    waitDlg = null;
        private System.Text.RegularExpressions.Regex ipCheck;

        public MainForm()
        {
            InitializeComponent();
            ipCheck = new System.Text.RegularExpressions.Regex(@"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$");

            // Ends the application context when this window closes, rather than relying on the
            // form being the main form.
            this.FormClosed += (s, e) => { MyApplicationContext.Instance.Quit(); };

            childs = MyApplicationContext.Instance.ChildForms;
            SetTitleIcon(Assembly.GetExecutingAssembly());
            // Connect and Disconnect share one spot, and UpdateConnection shows exactly one of
            // them at a time.
            btnDisconnect.Location  = btnConnect.Location;
            btnDisconnect.Visible   = false;
        }

        /// <summary>
        /// Builds the caption as the assembly title, with " : " and the build configuration
        /// appended when that configuration is non-empty. For example, it gives "Title : Debug".
        /// Every lookup failure is swallowed, and a failed icon extraction keeps the default icon.
        /// </summary>
        private void SetTitleIcon(System.Reflection.Assembly assembly)
        {
            string title = "";
            try
            {
                title = (assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), true).SingleOrDefault() as AssemblyTitleAttribute)?.Title;
            }
            catch { }
            string cfg = string.Empty;
            try
            {
                // The configuration comes from the executing assembly, not from the assembly
                // parameter. Only the first AssemblyConfigurationAttribute found is used.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(true);
                foreach (var attr in attributes)
                {
                    var configAttr = attr as AssemblyConfigurationAttribute;
                    if (configAttr != null)
                    {
                        cfg = configAttr.Configuration;
                        break;
                    }
                }
            }
            catch { cfg = string.Empty; }
            if (!string.IsNullOrEmpty(cfg))
                this.Text = string.Format("{0} : {1}", title, cfg);
            else
                this.Text = title;

            try
            {
                this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(assembly.Location);
            }
            catch { }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Checking this fires rbtn_CheckedChanged, which runs UpdateView before the ports are
            // listed.
            rbtnSerial.Checked = true;
            foreach (var item in childs)
            {
                System.Windows.Forms.Control child_view = item.Form.ChildGetView();
                child_view.Dock = DockStyle.Fill;
                child_view.Size = pnl.ClientSize; // sized before its handles exist: Mono recurses when a nested form grows from zero size
                pnl.Controls.Add(child_view);
                child_view.Parent = pnl;
                // Show then hide makes the view create its controls now while staying hidden until
                // it is selected in the list box.
                child_view.Show();
                child_view.Visible = false;
                // The item is added in the same loop iteration as its view, which keeps list index
                // and childs index aligned.
                lbx.Items.Add(item);
                // A child can implement both interfaces. Only offline children receive this form
                // as their ICustomProgress callback.
                IOfflineForm off_frm = item.Form as IOfflineForm;
                if (off_frm != null)
                {
                    off_frm.SetMainForm(this);
                    off_frm.SetICustomProgress(this);
                }
                IOnlineForm onl_frm = item.Form as IOnlineForm;
                if (onl_frm != null)
                {
                    onl_frm.SetMainForm(this);
                }
            }
            if(lbx.Items.Count > 0) {
                // Selecting the first child fires lbx_SelectedIndexChanged, which shows its view
                // and sets the bottom buttons.
                lbx.SelectedIndex = 0;
            }

            FillComboPorts();
            // Starts in the disconnected layout, which also reruns UpdateView now that the port
            // list is filled.
            UpdateConnection(false, false);
        }

        /// <summary>
        /// Hides every view and deactivates every online child, then shows the selected one. An
        /// offline child chooses the bottom buttons through its OfflineBaseFormButton flags.
        /// Otherwise the buttons are hidden and the child is activated as an online form.
        /// </summary>
        private void lbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbx.SelectedIndex >= 0)
            {
                foreach (var item in childs)
                {
                    IOnlineForm frm = item.Form as IOnlineForm;
                    if (frm != null)
                        frm.ChildInactive();
                    item.Form.ChildGetView().Visible = false;
                }
                IShareForm form = childs[lbx.SelectedIndex].Form;
                form.ChildGetView().Visible = true;

                IOfflineForm frmOffline = form as IOfflineForm;
                if (frmOffline != null)
                {
                    var btn = frmOffline.WhichButton();
                    // Each button is visible only if its flag is set. For example, flags
                    // LoadFromFile|SaveToFile show just the two file buttons.
                    btnLoadFile.Visible     = (btn & OfflineBaseFormButton.LoadFromFile)      == OfflineBaseFormButton.LoadFromFile;
                    btnSaveFile.Visible     = (btn & OfflineBaseFormButton.SaveToFile)        == OfflineBaseFormButton.SaveToFile;
                    btnLoadDevice.Visible   = (btn & OfflineBaseFormButton.LoadFromDevice)    == OfflineBaseFormButton.LoadFromDevice;
                    btnSendDevice.Visible   = (btn & OfflineBaseFormButton.SendToDevice)      == OfflineBaseFormButton.SendToDevice;
                    btnExportExcel.Visible  = (btn & OfflineBaseFormButton.ExportExcel)        == OfflineBaseFormButton.ExportExcel;
                }
                else
                {
                    btnLoadFile.Visible     = false;
                    btnSaveFile.Visible     = false;
                    btnLoadDevice.Visible   = false;
                    btnSendDevice.Visible   = false;
                    btnExportExcel.Visible  = false;
                    (form as IOnlineForm).ChildActive();
                }
            }
        }

        /// <summary>
        /// Lists the current serial port names and selects the first one. The combo is disabled
        /// when no port exists.
        /// </summary>
        private void FillComboPorts()
        {
            cbxPort.Items.Clear();
            foreach (var item in SerialPort.GetPortNames())
            {
                cbxPort.Items.Add(item);
            }
            if (cbxPort.Items.Count > 0)
            {
                // This selection fires cbxPort_SelectedIndexChanged and therefore UpdateView.
                cbxPort.SelectedIndex = 0;
            }
            cbxPort.Enabled = cbxPort.Items.Count > 0;
        }

        /// <summary>
        /// Enables the serial or TCP inputs for the checked mode, and computes whether the chosen
        /// endpoint and the password are usable. It then passes that result to Connect, Load From
        /// Device and Send To Device. Every input-change handler and UpdateConnection(false, …)
        /// routes through here.
        /// </summary>
        private void UpdateView()
        {
            bool state = false;
            if (rbtnSerial.Checked)
            {
                cbxPort.Enabled     = cbxPort.Items.Count > 0;
                btnRefresh.Enabled  = true;

                lblIp.Enabled       = false;
                lblPort.Enabled     = false;
                txtIp.Enabled       = false;
                numPort.Enabled     = false;

                // If the shown port name no longer exists in the system list, it refills the combo
                // and recomputes. The second pass finds the name because the refilled combo holds
                // only current names, or it skips this check because the combo is disabled when
                // empty.
                if(cbxPort.Enabled) {
                    var item    = cbxPort.Text;
                    bool find   = false;
                    foreach (var port in SerialPort.GetPortNames())
                    {
                        if (port.Equals(item))
                        {
                            find = true;
                            break;
                        }
                    }
                    if (!find) {
                        FillComboPorts();
                        UpdateView();
                        return;
                    }
                }
                // In serial mode the endpoint counts as valid whenever at least one port is
                // listed.
                state = cbxPort.Items.Count > 0;
            }
            if (rbtnTCP.Checked)
            {
                cbxPort.Enabled     = false;
                btnRefresh.Enabled  = false;

                lblIp.Enabled       = true;
                lblPort.Enabled     = true;
                txtIp.Enabled       = true;
                numPort.Enabled     = true;

                // In TCP mode the IP text must match ipCheck. The port value is always in range
                // because numPort is limited to 0–65535.
                state = !string.IsNullOrEmpty(txtIp.Text) && ipCheck.IsMatch(txtIp.Text);
            }
            // The password must be exactly four characters, and all of them digits. Trimming
            // digits from both ends leaves nothing only for an all-digit string: "0042" trims to
            // "", while "12a4" trims to "a".
            bool passCheck = (!string.IsNullOrEmpty(txtPass.Text)) && (txtPass.Text.Length == 4) && (txtPass.Text.Trim(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' }).Length == 0);
            UpdateButtonEnableState(state && passCheck);
        }

        private void UpdateButtonEnableState(bool state)
        {
            btnConnect.Enabled      = state;
            btnLoadDevice.Enabled   = state;
            btnSendDevice.Enabled   = state;
        }

        private void txtPass_TextChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void cbxPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void rbtn_CheckedChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void txtIp_TextChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// Re-lists the ports while keeping the previously selected name if it still exists, then
        /// drops the list open so the user sees the result.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // The selected name is captured before FillComboPorts, because refilling resets the
            // selection to the first port.
            string selectedText = string.Empty;
            if (cbxPort.SelectedIndex >= 0)
            {
                selectedText = cbxPort.Text;
            }
            FillComboPorts();
            if (!string.IsNullOrEmpty(selectedText))
            {
                int i = 0;
                foreach (var item in cbxPort.Items)
                {
                    if (item.Equals(selectedText))
                    {
                        cbxPort.SelectedIndex = i;
                        break;
                    }
                    ++i;
                }
            }
            if (cbxPort.Enabled)
                cbxPort.DroppedDown = true;
        }

        /// <summary>
        /// Reruns UpdateView so that btnConnect.Enabled reflects the current inputs, and proceeds
        /// only when they are valid.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            UpdateView();
            if (btnConnect.Enabled)
            {
                // Offline and device buttons stay disabled for the whole attempt and are
                // re-enabled at the end, whatever the outcome.
                btnLoadFile.Enabled     = false;
                btnSaveFile.Enabled     = false;
                btnLoadDevice.Enabled   = false;
                btnSendDevice.Enabled   = false;
                btnExportExcel.Enabled  = false;
                try
                {
                    // Shows the connecting state: Connect is visible but disabled and the
                    // connection inputs are locked, while the manager is built and started.
                    UpdateConnection(true, true);
                    con = new NORRENO.UI.Share.ConnectionManager(rbtnSerial.Checked ? new NORRENO.UI.Share.ConnectionInfo (txtPass.Text, cbxPort.Text) :
                                                                                   new NORRENO.UI.Share.ConnectionInfo(txtPass.Text, txtIp.Text, (ushort)numPort.Value));
                    // Events are subscribed only after a successful Start. The online children
                    // then receive the manager and are told that the connection started.
                    if (con.Start())
                    {
                        con.PasswordChanged += con_PasswordChanged;
                        con.Stopped += con_Stopped;

                        UpdateConnection(true, false);
                        foreach (var item in childs)
                        {
                            IOnlineForm frm = item.Form as IOnlineForm;
                            if (frm != null)
                            {
                                frm.ChildUpdateConnection(con);
                                frm.ChildSartedConnection();
                            }
                        }
                    }
                    else
                    {
                        UpdateConnection(false, false);
                        con = null;
                    }
                }
                catch
                {
                    UpdateConnection(false, false);
                    con = null;
                }
                btnLoadFile.Enabled     = true;
                btnSaveFile.Enabled     = true;
                btnLoadDevice.Enabled   = true;
                btnSendDevice.Enabled   = true;
                btnExportExcel.Enabled  = true;
            }
        }

        /// <summary>
        /// Runs whenever the connection stops, and marshals all its work to the UI thread. It
        /// resets the UI, detaches the online children and unsubscribes from the manager. Then it
        /// either finishes a deferred close or returns the children to their first view and
        /// re-enables the buttons.
        /// </summary>
        private void con_Stopped(object sender, EventArgs e)
        {
            this.UIThreadInvoke(() =>
            {
                UpdateConnection(false, false);
                foreach (var item in childs)
                {
                    IOnlineForm frm = item.Form as IOnlineForm;
                    if (frm != null)
                    {
                        frm.ChildUpdateConnection(null);
                        frm.ChildInactive();
                    }
                }
                if (con != null)
                {
                    con.PasswordChanged -= con_PasswordChanged;
                    con.Stopped         -= con_Stopped;
                }
                // The stopped manager is kept locally because con is cleared before the close path
                // still needs WaitFinishReadWrite.
                var stoppedCon  = con;
                con             = null;
                // Reached after MainForm_FormClosing cancelled a close. con is now null, so the
                // next Close passes FormClosing.
                if (clossing)
                {
                    if (stoppedCon.WaitFinishReadWrite)
                    {
                        // A background thread polls every 200 ms until pending reads and writes
                        // finish, waits another 200 ms, and then closes on the UI thread.
                        new System.Threading.Thread(() =>
                        {
                            while (stoppedCon.WaitFinishReadWrite) { System.Threading.Thread.Sleep(200); }
                            System.Threading.Thread.Sleep(200);
                            this.UIThreadInvoke(() =>
                            {
                                Close();
                            });
                        }).Start();
                    }
                    else
                        BeginInvoke(new Action(Close)); // after FormClosing returns: under Mono a Close inside it skips FormClosed
                }
                else
                {
                    foreach (var item in childs)
                    {
                        IOnlineForm frm = item.Form as IOnlineForm;
                        if (frm != null)
                        {
                            frm.ChildFirstView();
                        }
                    }
                    btnLoadFile.Enabled     = true;
                    btnSaveFile.Enabled     = true;
                    btnLoadDevice.Enabled   = true;
                    btnSendDevice.Enabled   = true;
                    btnExportExcel.Enabled  = true;
                }
            });
        }

        /// <summary>
        /// Mirrors a password change reported by the manager into the password box. Setting the
        /// text also reruns UpdateView.
        /// </summary>
        private void con_PasswordChanged(object sender, EventArgs e)
        {
            this.UIThreadInvoke(() =>
            {
                if (con != null)
                {
                    // Zero-pads to four digits, so a password of 42 is shown as "0042" and still
                    // passes the length check in UpdateView.
                    txtPass.Text = con.Password.ToString("D4");
                }
            });
        }

        /// <summary>
        /// Starts a disconnect. The UI is reset later in con_Stopped, which also re-enables the
        /// buttons disabled here.
        /// </summary>
        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            if (con != null)
            {
                btnLoadFile.Enabled     = false;
                btnSaveFile.Enabled     = false;
                btnLoadDevice.Enabled   = false;
                btnSendDevice.Enabled   = false;
                btnExportExcel.Enabled  = false;
                foreach (var item in childs)
                {
                    IOnlineForm frm = item.Form as IOnlineForm;
                    if (frm != null)
                    {
                        frm.ChildInactive();
                    }
                }
                // Stop is expected to raise Stopped; MainForm_FormClosing also relies on this path
                // to finish a deferred close.
                con.Stop();
            }
        }

        /// <summary>
        /// Three layouts are used. (true, true) means connecting: Connect is shown but disabled.
        /// (true, false) means connected: Disconnect is shown. (false, false) means disconnected:
        /// Connect is shown and enabled. Password and connection inputs are locked while
        /// stateConnect is true, and online child views are enabled only then.
        /// </summary>
        private void UpdateConnection(bool stateConnect, bool connecting)
        {
            if(connecting) {
                btnConnect.Visible      = stateConnect;
                btnDisconnect.Visible   = !stateConnect;
                btnConnect.Enabled      = false;
            } else {
                btnConnect.Visible      = !stateConnect;
                btnDisconnect.Visible   = stateConnect;
                btnConnect.Enabled      = true;
            }
            txtPass.Enabled         = !stateConnect;
            gbxConnection.Enabled   = !stateConnect;
            foreach (var item in childs)
            {
                IOnlineForm frm = item.Form as IOnlineForm;
                if (frm != null)
                    frm.ChildGetView().Enabled = stateConnect;
            }

            // When disconnected, UpdateView recomputes whether Connect may be enabled, overriding
            // the unconditional true set above.
            if (!stateConnect)
                UpdateView();
        }

        /// <summary>
        /// Lets only digits and backspace (character code 8) into the password box. Every other key
        /// is swallowed and beeps.
        /// </summary>
        private void txtPass_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsDigit(e.KeyChar);
            if (e.Handled)
            {
                if (e.KeyChar == 8)
                    e.Handled = false;
            }
            if (e.Handled)
                System.Media.SystemSounds.Beep.Play();
        }

        /// <summary>
        /// While connected, cancels this close, marks the deferred close and disconnects.
        /// con_Stopped closes the form again once the connection has stopped.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (con != null)
            {
                clossing    = true;
                btnDisconnect.PerformClick();
                e.Cancel    = true;
            }
        }

        /// <summary>
        /// Asks for a file and runs the selected offline child's LoadFromFile in a progress dialog.
        /// A non-empty message returned by the child is shown as an error after the dialog
        /// completes.
        /// </summary>
        private void btnLoadFile_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;
            IOfflineForm frmOffline = childs[lbx.SelectedIndex].Form as IOfflineForm;
            if (frmOffline != null)
            {
                OpenFileDialog op = new OpenFileDialog()
                {
                    Title   = "Open",
                    Filter  = "All files|*.*",
                };
                if (op.ShowDialog() == DialogResult.OK)
                {
                    // The first delegate does the work and stores the child's message in msg. The
                    // second runs on completion, re-enables this form and reports msg.
                    waitDlg = new WaitProgressForm(this, (dlg) =>
                    {
                        dlg.Message = "Load ...";
                        msg = frmOffline.LoadFromFile(op.FileName, dlg);
                    },
                    () =>
                    {
                        Enabled = true;
                        waitDlg = null;
                        if (!string.IsNullOrEmpty(msg))
                        {
                            MessageBox.Show(msg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }, false);
                    this.Enabled = false;
                    // The dialog takes 90% of this form's width with integer division. For
                    // example, a width of 1120 gives 1008.
                    waitDlg.Width = Width * 90 / 100;
                    waitDlg.Show();
                }
            }
        }

        /// <summary>
        /// Same flow as btnLoadFile_Click, but with a save dialog and the child's SaveToFile.
        /// </summary>
        private void btnSaveFile_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;
            IOfflineForm frmOffline = childs[lbx.SelectedIndex].Form as IOfflineForm;
            if (frmOffline != null)
            {
                SaveFileDialog sv = new SaveFileDialog()
                {
                    Title   = "Save",
                    Filter  = "All files|*.*",
                };
                if (sv.ShowDialog() == DialogResult.OK)
                {
                    waitDlg = new WaitProgressForm(this, (dlg) => {
                        dlg.Message = "Save ...";
                        msg = frmOffline.SaveToFile(sv.FileName, dlg);
                    },
                    () =>
                    {
                        this.Enabled = true;
                        waitDlg = null;
                        if (!string.IsNullOrEmpty(msg))
                        {
                            MessageBox.Show(msg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }, false);
                    this.Enabled = false;
                    waitDlg.Width = Width * 90 / 100;
                    waitDlg.Show();
                }
            }
        }

        /// <summary>
        /// Sends the selected child's data through the live connection if one exists. Otherwise it
        /// builds a ConnectionManager from the current inputs and leaves any starting of it to the
        /// child, because Start is not called here.
        /// </summary>
        private void btnSendDevice_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;
            IOfflineForm frmOffline = childs[lbx.SelectedIndex].Form as IOfflineForm;
            if (frmOffline != null)
            {
                // The ad-hoc manager uses the same serial or TCP choice and password as
                // btnConnect_Click.
                ConnectionManager cm = con ?? new NORRENO.UI.Share.ConnectionManager(rbtnSerial.Checked ? new NORRENO.UI.Share.ConnectionInfo(txtPass.Text, cbxPort.Text) :
                                                                                                       new NORRENO.UI.Share.ConnectionInfo(txtPass.Text, txtIp.Text, (ushort)numPort.Value));
                waitDlg = new WaitProgressForm(this, (dlg) => {
                    dlg.Message = "Send ...";
                    msg = frmOffline.SendToDevice(cm, dlg);
                },
                () =>
                {
                    this.Enabled = true;
                    waitDlg = null;
                    if (!string.IsNullOrEmpty(msg))
                    {
                        MessageBox.Show(msg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }, false);
                this.Enabled = false;
                waitDlg.Width = Width * 90 / 100;
                waitDlg.Show();
            }
        }

        /// <summary>
        /// Mirror of btnSendDevice_Click that calls the child's LoadFromDevice with the live or
        /// ad-hoc connection.
        /// </summary>
        private void btnLoadDevice_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;
            IOfflineForm frmOffline = childs[lbx.SelectedIndex].Form as IOfflineForm;
            if (frmOffline != null)
            {
                ConnectionManager cm = con ?? new NORRENO.UI.Share.ConnectionManager(rbtnSerial.Checked ? new NORRENO.UI.Share.ConnectionInfo(txtPass.Text, cbxPort.Text) :
                                                                                                       new NORRENO.UI.Share.ConnectionInfo(txtPass.Text, txtIp.Text, (ushort)numPort.Value));
                waitDlg = new WaitProgressForm(this, (dlg) => {
                    dlg.Message = "Load ...";
                    msg = frmOffline.LoadFromDevice(cm, dlg);
                },
                () =>
                {
                    this.Enabled = true;
                    waitDlg = null;
                    if (!string.IsNullOrEmpty(msg))
                    {
                        MessageBox.Show(msg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }, false);
                this.Enabled = false;
                waitDlg.Width = Width * 90 / 100;
                waitDlg.Show();
            }
        }

        /// <summary>
        /// Same flow as btnSaveFile_Click, with the dialog filtered to .xlsx files and the child's
        /// ExportExcel.
        /// </summary>
        private void btnExportExcel_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;
            IOfflineForm frmOffline = childs[lbx.SelectedIndex].Form as IOfflineForm;
            if (frmOffline != null)
            {
                SaveFileDialog sv = new SaveFileDialog()
                {
                    Title   = "Save",
                    Filter  = "Excel files|*.xlsx",
                };
                if (sv.ShowDialog() == DialogResult.OK)
                {
                    waitDlg = new WaitProgressForm(this, (dlg) => {
                        dlg.Message = "Export Excel ...";
                        msg = frmOffline.ExportExcel(sv.FileName, dlg);
                    },
                    () =>
                    {
                        this.Enabled = true;
                        waitDlg = null;
                        if (!string.IsNullOrEmpty(msg))
                        {
                            MessageBox.Show(msg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }, false);
                    this.Enabled = false;
                    waitDlg.Width = Width * 90 / 100;
                    waitDlg.Show();
                }
            }
        }

        /// <summary>
        /// ICustomProgress callback handed to offline children in MainForm_Load. It runs the
        /// selected child's CustomProgressInternal with the given code in a progress dialog, using
        /// the live connection or an ad-hoc one built from the inputs.
        /// </summary>
        public void CustomProgress(int code)
        {
            // The code is passed to the child without being checked; its meaning is defined by the
            // child that calls this method.
            string msg = string.Empty;
            IOfflineForm frmOffline = childs[lbx.SelectedIndex].Form as IOfflineForm;
            if (frmOffline != null)
            {
                ConnectionManager cm = con ?? new NORRENO.UI.Share.ConnectionManager(rbtnSerial.Checked ? new NORRENO.UI.Share.ConnectionInfo(txtPass.Text, cbxPort.Text) :
                                                                                                       new NORRENO.UI.Share.ConnectionInfo(txtPass.Text, txtIp.Text, (ushort)numPort.Value));
                waitDlg = new WaitProgressForm(this, (dlg) => {
                    dlg.Message = "...";
                    msg = frmOffline.CustomProgressInternal(cm, dlg, code);
                },
                () =>
                {
                    this.Enabled = true;
                    waitDlg = null;
                    if (!string.IsNullOrEmpty(msg))
                    {
                        MessageBox.Show(msg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }, false);
                this.Enabled = false;
                waitDlg.Width = Width * 90 / 100;
                waitDlg.Show();
            }
        }

    }
}
