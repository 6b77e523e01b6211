/*
 * Wraps one IOnlineForm child in a window: its view fills a panel, and the title and icon come
 * from the child's assembly. The con field is the shared state: null means not connected, and the
 * two buttons' Enabled flags mirror it through UpdateConnection. Connect asks ConnectionForm for
 * settings and starts a ConnectionManager. Only if Start succeeds does it keep the manager,
 * subscribe to Stopped and tell the child, in order, about the new connection, that it started and
 * that it is active. Disconnect and closing only call Stop, and all teardown runs in con_Stopped
 * on the UI thread.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace NORRENO.UI.Share
{
    /// <summary>
    /// Hosts an online module on its own: its view, and Connect / Disconnect for the device.
    /// </summary>
    public partial class OnlineBaseForm : Form
    {
        private IOnlineForm child;
        /// <summary>
        /// Last settings accepted in ConnectionForm and handed to the next one; these are kept even
        /// when Start then fails.
        /// </summary>
        private ConnectionInfo connectionInfo;
        /// <summary>
        /// Holds a manager only after its Start succeeded, and is cleared again in con_Stopped.
        /// </summary>
        private ConnectionManager con;

        public OnlineBaseForm(IOnlineForm child)
        {
            InitializeComponent();
            if (child == null) { throw new ArgumentNullException("child"); }
            this.child = child;
            child.SetMainForm(this);

            Assembly assembly = child.ChildExeAssembly();
            // Without an AssemblyTitleAttribute the window title is set to null.
            Text = assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title;
            // If icon extraction fails, the error is ignored and the form keeps its default icon.
            try { Icon = Icon.ExtractAssociatedIcon(assembly.Location); }
            catch { }

            Control ctlChild = child.ChildGetView();
            ctlChild.Dock = DockStyle.Fill;
            pnlChild.Controls.Add(ctlChild);
            // Starts disconnected, so only Connect is enabled.
            UpdateConnection();
        }

        private void UpdateConnection()
        {
            btnConnect.Enabled = con == null;
            btnDisconnect.Enabled = con != null;
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            ConnectionForm f = new ConnectionForm(connectionInfo);
            // Cancel leaves both connectionInfo and con unchanged.
            if (f.ShowDialog() != DialogResult.OK) return;
            connectionInfo = f.Connection;
            var cm = new ConnectionManager(connectionInfo);
            // On failure con stays null and the buttons are not changed.
            if (!cm.Start())
            {
                MessageBox.Show("Could not connect. Please check connections or password again.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            con = cm;
            // Subscribing only after a successful Start means a manager that failed to start never
            // reaches con_Stopped.
            con.Stopped += con_Stopped;
            UpdateConnection();
            child.ChildUpdateConnection(con);
            child.ChildSartedConnection();
            child.ChildActive();
        }

        private void con_Stopped(object sender, EventArgs e)
        {
            this.UIThreadInvoke(() =>
            {
                ((ConnectionManager)sender).Stopped -= con_Stopped;
                con = null;
                child.ChildUpdateConnection(null);
                child.ChildInactive();
                child.ChildFirstView();
                UpdateConnection();
            });
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            // Nothing changes here; the buttons and the child are updated only when Stopped fires.
            con?.Stop();
        }

        private void OnlineBaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is not cancelled here; a live connection is just asked to stop.
            con?.Stop();
        }
    }
}
