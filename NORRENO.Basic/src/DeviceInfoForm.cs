/*
 * Shows the serial, versions and clock of the connected device, and lets the user set the device
 * clock and start a firmware upload. The Connection and Active setters drive it. A read of device
 * info and date runs on a worker thread, and its results are applied on the UI thread through
 * UIThreadInvoke, which also enables the buttons and starts the clock timer. After that read the
 * shown clock is not fetched from the device again: each tick adds the stored device-to-PC offset
 * to the PC time. Clearing the connection or deactivating empties the fields, disables the buttons
 * and stops the timer.
 */
using NORRENO.Base;
using NORRENO.UI.Share;
using System;
using System.Windows.Forms;

namespace NORRENO.Basic
{
    public partial class DeviceInfoForm : Form, ITabPageBase
    {
        /// <summary>
        /// Same pattern as the dtSetDate CustomFormat, so the read-only text and the picker show
        /// dates alike.
        /// </summary>
        private const string DATE_FORMAT = "yyyy MMM dd";
        private const string TIME_FORMAT = "HH:mm:ss";
        private NORRENO.UI.Share.ConnectionManager connection = null;
        /// <summary>
        /// Device time minus PC time at the last read. For example, if the device reads 10:00:05
        /// while the PC is at 10:00:00, the offset is +5 s, and a tick at PC 10:01:00 shows
        /// 10:01:05.
        /// </summary>
        private TimeSpan dtDeviceDiff;
        private bool active = false;
        /// <summary>
        /// Kept after an upload starts so StopConnection can take the connection away from it.
        /// </summary>
        private UploadFirmware uf;
        /// <summary>
        /// Program version from the last successful read. The upload handler compares it with the
        /// selected file's version.
        /// </summary>
        private ushort currentVersion;

        public DeviceInfoForm()
        {
            InitializeComponent();
            // Starts with empty fields, the pickers set to PC time and all three buttons disabled
            // until a read succeeds.
            EmptyControls();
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

        /// <summary>
        /// There is no equality check, so setting the same instance again repeats StartConnection.
        /// </summary>
        public NORRENO.UI.Share.ConnectionManager Connection
        {
            set
            {
                connection = value;
                if (connection == null)
                    StopConnection();
                else
                    StartConnection();
            }
        }

        /// <summary>
        /// Turning it off keeps serial and versions (tempClear) but blanks the date and time and
        /// stops the ticking clock.
        /// </summary>
        public bool Active
        {
            get { return this.active; }
            set
            {
                this.active = value;
                if (active)
                    UpdateView();
                else
                {
                    EmptyControls(true);
                    StopTimer();
                }
            }
        }

        bool ITabPageBase.Enabled
        {
            get { return this.Enabled; }
        }
        #endregion

        /// <summary>
        /// The device calls run off the UI thread. Every control write is marshalled back through
        /// UIThreadInvoke.
        /// </summary>
        protected void UpdateView()
        {
            new System.Threading.Thread(() =>
            {
                FtuFieldInfo ffi = null;
                FtuFieldDate ffd = new FtuFieldDate();

                // Any failed step turns this false, and the later steps are skipped.
                bool success = true;

                // The connection can be cleared from the UI thread while this worker runs, so it
                // is taken into a local and checked again before the clock read.
                ConnectionManager con = connection;
                success &= con != null;
                if (success)
                {
                    ffi = con.GetDeviceInfo(false);
                    success &= ffi != null;
                }
                con = connection;
                success &= con != null;
                if (success)
                {
                    // The date is preset before the read. The result of ReadFromDevice is not
                    // checked, so whatever ffd holds afterwards is shown and used for the offset.
                    ffd.DateTime = new DateTime(2000, 1, 1);
                    con.ReadFromDevice(ffd);
                    
                    this.UIThreadInvoke(() => {
                        txtSerial.Text = ffi.Serial;
                        // X2 gives two hex digits, so versions 0x12 and 0x3 show as "12 - 03".
                        txtVerProg.Text = string.Format("{0:X2} - {1:X2}", ffi.ProgramVersion, ffi.AnalogVersion);
                        txtVerHmi.Text = string.Format("{0}.{1}", ffi.HmiVersionMajor, ffi.HmiVersionMinor);
                        txtDate.Text = ffd.DateTime.ToString(DATE_FORMAT);
                        txtTime.Text = ffd.DateTime.ToString(TIME_FORMAT);

                        // Taken when the callback runs, after the read, so the read's delay is
                        // folded into the offset.
                        dtDeviceDiff = ffd.DateTime - DateTime.Now;
                        dtSetTime.Value = ffd.DateTime;
                        dtSetDate.Value = ffd.DateTime;
                        StartTimer();

                        btnNow.Enabled = true;
                        btnSet.Enabled = true;
                        btnUploadFirmware.Enabled = true;

                        // The cast keeps only the low 8 bits of ProgramVersion before
                        // ConvertFromBCD.
                        this.currentVersion = WorkFunctions.ConvertFromBCD((byte)ffi.ProgramVersion);
                    });
                }
                else
                {
                    this.UIThreadInvoke(() =>
                    {
                        // Reached when there is no connection or GetDeviceInfo returned null. The
                        // buttons stay disabled.
                        EmptyControls();
                    });
                }

            }).Start();
        }

        private void StartTimer()
        {
            tmrClock.Enabled = true;
        }

        private void StopTimer()
        {
            tmrClock.Enabled = false;
        }

        /// <summary>
        /// With tempClear the serial and version texts stay. In every case the pickers are reset to
        /// PC time through btnNow_Click.
        /// </summary>
        private void EmptyControls(bool tempClear = false)
        {
            if (!tempClear)
            {
                txtSerial.Text = string.Empty;
                txtVerProg.Text = string.Empty;
                txtVerHmi.Text = string.Empty;
            }
            txtDate.Text = string.Empty;
            txtTime.Text = string.Empty;

            btnNow_Click(btnNow, EventArgs.Empty);
            btnNow.Enabled = false;
            btnSet.Enabled = false;
            btnUploadFirmware.Enabled = false;
        }

        #region Connection Control
        private void StartConnection()
        {
            // Clears the previous device's values first, so none remain while the new read runs or
            // while the form is inactive.
            EmptyControls();
            if (active)
            {
                UpdateView();
            }
        }

        private void StopConnection()
        {
            // Detaches a running upload from the connection that is going away.
            if (uf != null)
                uf.Connection = null;

            EmptyControls();
            StopTimer();
        }
        #endregion
        #region GUI Events
        /// <summary>
        /// Runs on the UI thread, so the two-second wait and the device round trip freeze the form
        /// meanwhile. An exception is shown to the user and the timer runs again.
        /// </summary>
        private void btnSet_Click(object sender, EventArgs e)
        {
            try
            {
                if (btnSet.Enabled)
                {
                    DateTime dtDate = dtSetDate.Value;
                    DateTime dtTime = dtSetTime.Value;
                    // The date part comes from dtSetDate and the hours, minutes and seconds from
                    // dtSetTime. Milliseconds are dropped.
                    DateTime dt = new DateTime(dtDate.Year, dtDate.Month, dtDate.Day, dtTime.Hour, dtTime.Minute, dtTime.Second);

                    FtuFieldDate ffd = new FtuFieldDate() { DateTime = dt };

                    if (connection != null)
                    {
                        // If the write fails, the timer stays stopped. It is restarted only after
                        // a successful read-back or in the catch block.
                        StopTimer();

                        if (connection.WriteToDevice(ffd))
                        {
                            // The clock is read back after the wait, so the form shows the
                            // device's own clock rather than the value that was sent.
                            System.Threading.Thread.Sleep(2000);
                            if (connection != null)
                            {
                                ffd.DateTime = new DateTime(2000, 1, 1);
                                connection.ReadFromDevice(ffd);

                                dtDeviceDiff = ffd.DateTime - DateTime.Now;
                                txtDate.Text = ffd.DateTime.ToString(DATE_FORMAT);
                                txtTime.Text = ffd.DateTime.ToString(TIME_FORMAT);
                                dtSetTime.Value = ffd.DateTime;
                                dtSetDate.Value = ffd.DateTime;
                                StartTimer();
                            }
                        }
                        else
                            MessageBox.Show("Set date-time failed.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Resumes the clock display with the offset it last held.
                StartTimer();
            }
        }

        private void btnNow_Click(object sender, EventArgs e)
        {
            DateTime dt = DateTime.Now;
            dtSetTime.Value = dt;
            dtSetDate.Value = dt;
        }

        /// <summary>
        /// Fires every 1000 ms, as set in the designer.
        /// </summary>
        private void tmrClock_Tick(object sender, EventArgs e)
        {
            DateTime dt = DateTime.Now + dtDeviceDiff;
            txtDate.Text = dt.ToString(DATE_FORMAT);
            txtTime.Text = dt.ToString(TIME_FORMAT);
        }

        private void btnUploadFirmware_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Upload Device Firmware";
            ofd.Filter = "Binary files|*.bin|All files|*.*";

            if (ofd.ShowDialog() != DialogResult.OK)
                return;

            try
            {
                // UploadFirmware reads the selected file's version. If it equals currentVersion,
                // the method returns before Finish is hooked or Run is called.
                this.uf = new UploadFirmware(this.MainForm, ofd.FileName);
                this.uf.Connection = this.connection;
                if(this.uf.ProgramVersion == currentVersion)
                {
                    MessageBox.Show("The current firmware is the same with the selected firmware.", "Upload Canceled");
                    return;
                }
                this.uf.Finish += (s, args) =>
                {
                    if (args.IsSuccess)
                    {
                        // After a successful upload the connection is stopped.
                        if (connection != null)
                            connection.Stop();
                    }
                    else
                    {
                        MessageBox.Show(
                            string.Format("Upload firmware has Error (code {0}).", args.ErrorCode),
                            "Upload Failed",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error
                        );
                    }
                };

                this.uf.Run();
            }
            catch(Exception ex)
            {
                // Covers exceptions from creating or starting the upload. The Finish handler
                // reports the upload's own error codes.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
