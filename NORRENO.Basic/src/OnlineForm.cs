/*
 * Hosts the digital input view in a panel and polls the device's read-only status on a background
 * thread while the tab is active and a connection is set. Setting Active or Connection either
 * starts the poller or clears the view, and the poller checks both fields on each pass, ending by
 * itself when either is gone. Each reading is handed to the UI thread, which shows it only if the
 * read succeeded and the tab is still active and connected.
 */
using NORRENO.Base;
using NORRENO.Basic.SubForms;
using NORRENO.UI.Share;
using System;
using System.Threading;
using System.Windows.Forms;

namespace NORRENO.Basic
{
    /// <summary>
    /// The live view: while active with a connection, reads the device's read-only status again
    /// and again and hands each reading to the digital input view.
    /// </summary>
    public partial class OnlineForm : Form, ITabPageBase
    {
        /// <summary>
        /// This pause in milliseconds follows each read, so one cycle lasts the read time plus one
        /// second.
        /// </summary>
        private const int READ_INTERVAL = 1000;
        private NORRENO.UI.Share.ConnectionManager connection = null;
        /// <summary>
        /// The poller reads this field without a lock; clearing it ends the loop at its next check,
        /// after the current read and sleep.
        /// </summary>
        private bool active = false;
        private Thread reader;
        private OnlineDigitalInputForm digitalInput;

        public OnlineForm()
        {
            InitializeComponent();
            // The view is embedded as a borderless child form filling the panel. TopLevel must be
            // false before the form can be added to another control's collection.
            digitalInput = new OnlineDigitalInputForm();
            digitalInput.Dock = DockStyle.Fill;
            digitalInput.FormBorderStyle = FormBorderStyle.None;
            digitalInput.TopLevel = false;
            pnlMain.Controls.Add(digitalInput);
            digitalInput.Show();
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
            set
            {
                connection = value;
                // Null clears the view, and a running poller sees the null on its next pass and
                // exits. A new connection starts polling only if the tab is active.
                if (connection == null)
                    EmptyControls();
                else if (active)
                    StartRead();
            }
        }

        public bool Active
        {
            get { return this.active; }
            set
            {
                this.active = value;
                // Turning the tab off only clears the view; the poller stops itself when it next
                // checks this field.
                if (active)
                    StartRead();
                else
                    EmptyControls();
            }
        }

        bool ITabPageBase.Enabled
        {
            get { return this.Enabled; }
        }
        #endregion

        private void EmptyControls()
        {
            digitalInput.EmptyControls();
        }

        /// <summary>
        /// One reader at a time; it ends by itself once the tab is inactive or disconnected.
        /// </summary>
        private void StartRead()
        {
            // A live reader is left running, so quick toggling does not start a second loop; the
            // reader picks up the current connection field on each pass.
            if (connection == null || (reader != null && reader.IsAlive))
                return;
            // It is a background thread, so an unfinished loop does not keep the process alive at
            // exit.
            reader = new Thread(ReadLoop) { IsBackground = true };
            reader.Start();
        }

        private void ReadLoop()
        {
            // An InvalidOperationException from the UI hand-off ends the loop quietly.
            try
            {
                while (active)
                {
                    ConnectionManager con = connection;
                    if (con == null)
                        break;
                    FtuFieldReadOnly ffr = new FtuFieldReadOnly();
                    bool success = con.ReadFromDevice(ffr);
                    this.UIThreadInvoke(() =>
                    {
                        // This is checked again on the UI thread because Active or Connection may
                        // have changed while the read was in flight; a stale reading clears the
                        // view instead.
                        if (success && active && connection != null)
                            digitalInput.UpdateView(ffr);
                        else
                            EmptyControls();
                    });
                    Thread.Sleep(READ_INTERVAL);
                }
            }
            catch (InvalidOperationException) { }
        }

        private void btnBatteryTest_Click(object sender, EventArgs e)
        {
            if (connection == null)
                return;
            // This runs on the UI thread. On success it tells the digital input view, and on
            // failure it shows an error box.
            if (connection.WriteToDevice(FtuFieldCommand.BatteryTest))
                digitalInput.BatteryTestRan();
            else
                MessageBox.Show("Battery test failed.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
