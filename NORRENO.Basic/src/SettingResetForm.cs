/*
 * Each of the three buttons shows an OK/Cancel warning and, on OK, sends one restore command to
 * the device through the ConnectionManager the host hands in via Connection. The write runs on a
 * new thread while the whole form is disabled, and a failed write is reported in an error box. The
 * host-set Active flag and the connection both gate the send: if the page is inactive or no
 * connection was set, a confirmed request is dropped without any message.
 */
using NORRENO.Base;
using NORRENO.UI.Share;
using System;
using System.Threading;
using System.Windows.Forms;

namespace NORRENO.Basic
{
    /// <summary>
    /// Restores the device's system, function IO or communication settings to their defaults,
    /// each after a confirmation.
    /// </summary>
    public partial class SettingResetForm : Form, ITabPageBase
    {
        /// <summary>
        /// Set only through the write-only Connection property; while it is null, confirmed
        /// restores do nothing.
        /// </summary>
        private NORRENO.UI.Share.ConnectionManager connection = null;
        private bool active = false;

        public SettingResetForm()
        {
            InitializeComponent();
        }

        #region Properties
        public System.Windows.Forms.Form View
        {
            get { return this; }
        }

        public System.Windows.Forms.Form MainForm
        {
            get;
            set;
        }

        public NORRENO.UI.Share.ConnectionManager Connection
        {
            set { this.connection = value; }
        }

        public bool Active
        {
            get { return this.active; }
            set { this.active = value; }
        }

        /// <summary>
        /// Explicit implementation so the interface reports the form's own Enabled, which
        /// SendCommand turns off while a write runs.
        /// </summary>
        bool ITabPageBase.Enabled
        {
            get { return this.Enabled; }
        }
        #endregion

        private void btnRestoreSystem_Click(object sender, EventArgs e)
        {
            SendCommand("system settings", FtuFieldCommand.RestoreSettingSystem);
        }

        private void btnRestoreIo_Click(object sender, EventArgs e)
        {
            SendCommand("function IO settings", FtuFieldCommand.RestoreSettingFunctionIo);
        }

        private void btnRestoreCommunication_Click(object sender, EventArgs e)
        {
            SendCommand("communication settings", FtuFieldCommand.RestoreSettingCommunication);
        }

        /// <summary>
        /// The command is sent on a worker thread with the buttons disabled meanwhile, as
        /// EventsForm's Clear Event does; a failure is reported.
        /// </summary>
        private void SendCommand(string what, FtuFieldCommand ffc)
        {
            // Only a Cancel result returns here; OK goes on to the send.
            if (MessageBox.Show("Are you sure to restore " + what + "?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;

            new Thread(() =>
            {
                // Checked on the worker thread, so the state at send time counts; returning here
                // leaves the form enabled and shows nothing.
                if (!this.active || this.connection == null)
                    return;

                this.UIThreadInvoke(() => { this.Enabled = false; });
                bool success = this.connection != null && this.connection.WriteToDevice(ffc);
                // The form is re-enabled before any error box, so it is usable again whatever the
                // outcome.
                this.UIThreadInvoke(() =>
                {
                    this.Enabled = true;
                    if (!success)
                        MessageBox.Show("Restore " + what + " failed.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                });
            }).Start();
        }
    }
}
