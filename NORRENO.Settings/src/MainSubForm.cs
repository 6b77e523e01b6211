/*
 * Hosts eight settings pages in one window and moves their values between the pages, settings
 * files and a connected device. MainSubForm embeds each page's view in a scrolling panel and lists
 * the page titles in a list box whose indices match the panel's control order, so selecting an
 * item shows the page at the same index. File load tries the version-2 format first and falls back
 * to version 3, while save always writes version 3; page values are read and written on the UI
 * thread. Device transfers go through LoadSaveDevice, which walks the pages in order, reports
 * progress through ProgressEventArgs and leaves any failure text in ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NORRENO.Base;
using NORRENO.Base.File;
using NORRENO.Settings.Properties;
using NORRENO.Settings.SubForms;
using NORRENO.UI.Share;
using SMAH1.Forms.Wait;

namespace NORRENO.Settings
{
    public partial class MainSubForm : Form
    {
        /// <summary>
        /// The order of this list fixes both the list box order and the panel control order; the
        /// selection handler relies on the two matching.
        /// </summary>
        readonly List<ISubForm> lstPages = new List<ISubForm>();

        public MainSubForm()
        {
            InitializeComponent();
            Icon = Resources.Setting;

            #region add title extension - configuration

            // If the assembly carries a build configuration name, it is appended to the title,
            // e.g. "NORRENO-Settings : Debug". Any failure leaves the title unchanged.
            string configuration = string.Empty;
            try
            {
                var attrs = Assembly.GetExecutingAssembly().GetCustomAttributes(true);
                foreach (var a in attrs)
                {
                    if (a is AssemblyConfigurationAttribute)
                    {
                        configuration = ((AssemblyConfigurationAttribute)a).Configuration;
                        break;
                    }
                }
            }
            catch
            {
                configuration = string.Empty;
            }
            if (!string.IsNullOrEmpty(configuration))
            {
                Text = $"{Text} : {configuration}";
            }
            #endregion

            lstPages.Add(new SettingSystemForm());
            lstPages.Add(new SettingIOForm());
            lstPages.Add(new SettingPQMForm());
            lstPages.Add(new SettingAnalogOutputForm(Groups.Group1));
            lstPages.Add(new SettingAnalogOutputForm(Groups.Group2));
            lstPages.Add(new SettingAnalogOutputForm(Groups.Group3));
            lstPages.Add(new SettingAnalogOutputForm(Groups.Group4));
            lstPages.Add(new SettingCommunicationForm());
        }

        void MainSubForm_Load(object sender, EventArgs e)
        {
            // Both collections are cleared first so that list index and panel control index start
            // together at zero and stay aligned.
            panel1.Hide();
            panel1.Controls.Clear();
            lsb.Items.Clear();

            foreach (var ifrm in lstPages)
            {
                // Each view becomes a borderless child that fills the panel; TopLevel must be
                // false before a Form can be added to another control's Controls.
                var frm = ifrm.View;
                frm.Dock = DockStyle.Fill;
                frm.FormBorderStyle = FormBorderStyle.None;
                frm.TopLevel = false;
                panel1.Controls.Add(frm);
                lsb.Items.Add(frm.Text);
                frm.Parent = panel1;
                frm.Show();
            }
            // Setting the index raises SelectedIndexChanged, which hides every page but the first;
            // this needs at least one page, as an empty list box rejects index 0.
            lsb.SelectedIndex = 0;
        }

        void lsb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every page is hidden and then only the one at the selected index is shown, e.g.
            // index 3 shows the first analog output page; the range check covers index -1 when the
            // selection is cleared.
            panel1.Hide();
            foreach (var o in panel1.Controls)
            {
                var c = o as Control;
                if (c != null) c.Visible = false;
            }
            if (lsb.SelectedIndex >= 0 && lsb.SelectedIndex < panel1.Controls.Count)
            {
                panel1.Controls[lsb.SelectedIndex].Visible = true;
            }
            panel1.Show();

        }

        void btnAbout_Click(object sender, EventArgs e)
        {
            AboutForm f = new AboutForm(Assembly.GetExecutingAssembly());
            f.ShowDialog();
        }


        #region shareOption

        /// <summary>
        /// Returns an empty string on success or a short error text, stepping the wait dialog 0, 1,
        /// 2 as the file is parsed and then applied. The version-3 reader runs only when the
        /// version-2 reader returns null, so at most one options object is non-null below.
        /// </summary>
        public string LoadFromFile(string filename, WaitProgressForm waitDlg)
        {
            waitDlg.Message = "Load Settings from File";
            waitDlg.Maximum = 2;
            waitDlg.Value = 0;

            LoadSaveSettingsVersion2.Options optv2 = null;
            LoadSaveSettingsVersion3.Options optv3 = null;

            optv2 = LoadSaveSettingsVersion2.Load(filename);
            if (optv2 == null)
            {
                optv3 = LoadSaveSettingsVersion3.Load(filename);
            }
            waitDlg.Maximum = 2;
            waitDlg.Value = 1;

            if (optv2 == null && optv3 == null)
            {
                return "Load failed.";
            }

            // Pages are controls, so options are applied through UIThreadInvoke; each page
            // receives whichever version was read.
            this.UIThreadInvoke(() =>
            {
                foreach (var f in lstPages)
                {
                    if (optv2 != null)
                    {
                        f.LoadFromOption(optv2);
                    }
                    if (optv3 != null)
                    {
                        f.LoadFromOption(optv3);
                    }
                }
            });
            waitDlg.Maximum = 2;
            waitDlg.Value = 2;
            return string.Empty;
        }

        /// <summary>
        /// Every page fills the same version-3 options object on the UI thread before it is
        /// written, and a false result from the writer becomes the returned error text.
        /// </summary>
        public string SaveToFile(string filename, WaitProgressForm waitDlg)
        {
            waitDlg.Message = "Save Settings to File";
            waitDlg.Maximum = 2;
            waitDlg.Value = 0;

            LoadSaveSettingsVersion3.Options opt = new LoadSaveSettingsVersion3.Options();
            this.UIThreadInvoke(() =>
            {
                foreach (var f in lstPages)
                {
                    f.SaveToOption(opt);
                }
            });
            waitDlg.Maximum = 2;
            waitDlg.Value = 1;

            if (!LoadSaveSettingsVersion3.Save(filename, opt))
            {
                return "Save failed.";
            }
            waitDlg.Maximum = 2;
            waitDlg.Value = 2;
            return string.Empty;
        }

        /// <summary>
        /// Builds the device worker on the UI thread but runs the transfer on the calling thread,
        /// mapping each progress event's Index and Count onto the wait dialog. ErrorMessage starts
        /// empty, so an empty result means no step reported a failure.
        /// </summary>
        public string SendToDevice(ConnectionManager connection, WaitProgressForm waitDlg)
        {
            waitDlg.Message = "Send Settings to Device";
            LoadSaveDevice lsd = null;
            this.UIThreadInvoke(() =>
            {
                lsd = new LoadSaveDevice(lstPages.AsReadOnly())
                {
                    ErrorMessage = string.Empty,
                    Connection = connection
                };
            });
            lsd.Progress += (s, prg) =>
            {
                waitDlg.Maximum = prg.Count;
                waitDlg.Value = prg.Index;
            };
            lsd.Save();
            return lsd.ErrorMessage;
        }

        public string LoadFromDevice(ConnectionManager connection, WaitProgressForm waitDlg)
        {
            waitDlg.Message = "Load Settings from Device";
            LoadSaveDevice lsd = null;
            this.UIThreadInvoke(() =>
            {
                lsd = new LoadSaveDevice(lstPages.AsReadOnly())
                {
                    ErrorMessage = string.Empty,
                    Connection = connection
                };
            });
            lsd.Progress += (s, prg) =>
            {
                waitDlg.Maximum = prg.Count;
                waitDlg.Value = prg.Index;
            };
            lsd.Load();
            return lsd.ErrorMessage;
        }


        #endregion
    }

    /// <summary>
    /// Runs one read or write pass over the pages; the caller sets Connection before Load or Save,
    /// and ErrorMessage holds the failure text.
    /// </summary>
    public class LoadSaveDevice
    {
        readonly ReadOnlyCollection<ISubForm> forms;

        public LoadSaveDevice(ReadOnlyCollection<ISubForm> forms)
        {
            this.forms = forms;
        }

        public ConnectionManager Connection { get; set; }

        public string ErrorMessage { get; set; }

        public void Load()
        {
            InternalLoadSave(ReadData);
        }

        public void Save()
        {
            InternalLoadSave(WriteData);
        }

        /// <summary>
        /// A connection that was not already open is started here and stopped in finally, so one
        /// opened by the caller stays open. A failed start sets ret false but still reaches the
        /// version read, and its message is kept because that read only writes ErrorMessage when it
        /// is empty. Exceptions are not rethrown; their message replaces ErrorMessage.
        /// </summary>
        void InternalLoadSave(InternalLoadSaveFunc func)
        {
            bool ret = true;
            bool selfStart = false;
            try
            {
                var conn = Connection;
                if (!conn.IsConnected)
                {
                    if (conn.Start())
                    {
                        selfStart = true;
                    }
                    else
                    {
                        ret = false;
                        ErrorMessage = "Could not connect. Please check connections or password again.";
                    }
                }

                // Progress counts one step for the version read plus one per page; with eight
                // pages it reports 0 of 9 here, then 1 of 9 through 8 of 9 after each page.
                OnProgress(new ProgressEventArgs(0, forms.Count + 1));

                // The device version is read once and handed to every page step.
                var deviceVersion = new FtuFieldInfo();
                ret &= conn.ReadFromDevice(deviceVersion);
                if (!ret && string.IsNullOrEmpty(ErrorMessage))
                {
                    ErrorMessage = "Read (device version) failed.";
                }


                // A failing page is retried once. If the retry also fails, ret becomes false and
                // the remaining pages are skipped; if it succeeds, the first attempt's error text
                // is cleared.
                for (int i = 0; i < forms.Count && ret; ++i)
                {
                    if (ret && !func(conn, forms[i], deviceVersion))
                    {
                        ret &= func(conn, forms[i], deviceVersion);
                        if (ret) ErrorMessage = string.Empty;
                    }
                    OnProgress(new ProgressEventArgs(i + 1, forms.Count + 1));
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
            finally
            {
                if (selfStart)
                {
                    Connection.Stop();
                }
            }
        }

        /// <summary>
        /// On failure the page is named in ErrorMessage, which InternalLoadSave clears again if the
        /// retry succeeds.
        /// </summary>
        bool ReadData(ConnectionManager con, ISubForm form, FtuFieldInfo deviceVersion)
        {
            if (!form.ReadFromDevice(con, deviceVersion))
            {
                ErrorMessage = "Read (" + form.Text + ") failed.";
                return false;
            }
            return true;
        }

        bool WriteData(ConnectionManager con, ISubForm form, FtuFieldInfo deviceVersion)
        {
            if (!form.WriteToDevice(con, deviceVersion))
            {
                ErrorMessage = "Write (" + form.Text + ") failed.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shared signature that lets InternalLoadSave run either ReadData or WriteData.
        /// </summary>
        delegate bool InternalLoadSaveFunc(ConnectionManager con, ISubForm form, FtuFieldInfo deviceVersion);

        public event EventHandler<ProgressEventArgs> Progress;

        protected virtual void OnProgress(ProgressEventArgs e)
        {
            if (Progress != null) Progress(this, e);
        }
    }

    /// <summary>
    /// Index is the number of finished steps and Count the total, as set by InternalLoadSave.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public int Index { get; private set; }

        public int Count { get; private set; }

        public int IndexInSource { get; private set; }

        public ProgressEventArgs(int index, int count)
        {
            Index = index;
            Count = count;
        }
    }
}
