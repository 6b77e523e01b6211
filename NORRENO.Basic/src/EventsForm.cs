/*
 * Hosts three event sub-forms inside pnlMain as a tab page, with three push buttons choosing which
 * one is visible. Buttons and sub-forms are paired by index: btns[i] selects subs[i], and
 * CreateForm labels each button with its form's Text. The Connection setter hands the connection
 * to every sub-view and subscribes to its EventOccured, which is passed on only to visible
 * sub-views. The page also clears all events on the device and exports them to a file through
 * DownloadEvents.
 */
using NORRENO.Basic.SubForms;
using NORRENO.Base;
using NORRENO.UI.Controls;
using NORRENO.UI.Share;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace NORRENO.Basic
{
    public partial class EventsForm : Form, ITabPageBase
    {
        private List<IEventView> subs = new List<IEventView>();
        private List<PushButton> btns = new List<PushButton>();
        private NORRENO.UI.Share.ConnectionManager connection = null;
        private bool active = false;
        private DownloadEvents de;

        public EventsForm()
        {
            InitializeComponent();
            this.btns.Add(this.pbtn1);
            this.btns.Add(this.pbtn2);
            this.btns.Add(this.pbtn3);
            this.pbtn1.Click += pbtn_Click;
            this.pbtn2.Click += pbtn_Click;
            this.pbtn3.Click += pbtn_Click;

            this.CreateForm();
        }

        /// <summary>
        /// Loops over subs.Count while indexing btns, so both lists must have the same length. Only
        /// the sub-form whose button is the sender is shown and refreshed. Any other sender hides
        /// all of them.
        /// </summary>
        private void pbtn_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.subs.Count; i++)
            {
                bool found = sender == this.btns[i];
                this.subs[i].Visible = found;
                this.btns[i].Selected = found;

                if (this.subs[i].Visible)
                    this.subs[i].UpdateView();
            }
        }

        private void EventsForm_Load(object sender, EventArgs e)
        {
            // Selects the first sub-form when the page loads.
            this.pbtn_Click(this.pbtn1, new EventArgs());
        }

        #region Create Form

        private void CreateForm()
        {
            // Starts at -1 because it is incremented at the top of the loop, so the first form
            // gets index 0.
            int i = -1;
            Form[] forms = new Form[]
            {
                new EventCounterInputForm(),
                new EventSwitchingForm(),
                new EventFaultCurrentForm()
            };
            foreach (Form form in forms)
            {
                i++;
                form.Dock = DockStyle.Fill;
                form.FormBorderStyle = FormBorderStyle.None;
                // A top-level form cannot be added to a control collection, so this must be
                // cleared before the Add below.
                form.TopLevel = false;

                this.pnlMain.Controls.Add(form);
                form.Parent = this.pnlMain;
                form.Show();

                this.btns[i].Text = form.Text;
                // Each form class must implement IEventView, or the list holds null in its slot.
                this.subs.Add(form as IEventView);
            }

        }

        #endregion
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
                // StopConnection unhooks this.connection, so it must run before the field is
                // replaced. The same instance is ignored here.
                if (this.connection != value)
                {
                    if (value == null)
                    {
                        this.StopConnection();
                        this.connection = value;
                    }
                    else
                    {
                        if (this.connection != null)
                            this.StopConnection();
                        this.connection = value;
                        this.StartConnection();
                    }
                }
                // Runs even when the connection is unchanged, so sub-views always hold the current
                // instance.
                foreach (IEventView view in this.subs)
                {
                    view.Connection = this.connection;
                }
            }
        }

        public bool Active
        {
            get { return this.active; }
            set
            {
                this.active = value;
                // Turning it off only clears the flag; the sub-forms keep their content.
                if(this.active)
                {
                    this.UpdateView();
                }
            }
        }

        bool ITabPageBase.Enabled
        {
            get { return this.Enabled; }
        }
        #endregion
        /// <summary>
        /// Checks active and connection on the worker thread. The selected sub-view's UpdateView is
        /// then called from that thread, while pbtn_Click calls it from the UI thread.
        /// </summary>
        private void UpdateView()
        {
            new Thread(() =>
            {
                if (!this.active)
                    return;

                if (this.connection != null)
                {
                    for (int i = 0; i < this.subs.Count; i++)
                    {
                        if (this.btns[i].Selected)
                            this.subs[i].UpdateView();
                    }
                }
            }).Start();
        }

        #region Connection Control
        private void StartConnection()
        {
            this.connection.EventOccured += this.Connection_EventOccured;
            if (this.active)
            {
                this.UIThreadInvoke(() =>
                {
                    // Reselects the first sub-form on the UI thread, which refreshes it, and then
                    // starts the worker refresh.
                    this.pbtn_Click(this.pbtn1, new EventArgs());    
                    UpdateView();
                });
            }
        }

        private void StopConnection()
        {
            // Unhooks the old connection's event before the setter drops it.
            this.connection.EventOccured -= this.Connection_EventOccured;

            // Detaches a running download from the connection that is going away.
            if (this.de != null)
                this.de.Connection = null;

            this.EmptyControls();
            foreach (var form in subs)
            {
                form.Reset();
            }
        }

        private void Connection_EventOccured(object sender, EventArgs e)
        {
            if(this.active)
            {
                try
                {
                    // EventOccured may be raised off the UI thread, so the loop is marshalled. An
                    // InvalidOperationException from that call is ignored.
                    this.UIThreadInvoke(() =>
                    {
                        for (int i = 0; i < this.subs.Count; i++)
                        {
                            if (this.subs[i].Visible)
                            {
                                this.subs[i].EventChanged();
                            }
                        }
                    });
                }
                catch (InvalidOperationException) { }
            }
        }
        #endregion
        private void EmptyControls()
        {
            foreach (var form in this.subs)
            {
                form.EmptyControls();
            }
        }

        private void btnClearEvent_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure to clear all events?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;

            new Thread(() =>
            {
                if (!this.active)
                    return;

                // The button is disabled on the UI thread during the write. The result of
                // WriteToDevice is ignored, and the view is refreshed afterwards.
                FtuFieldCommand ffc = FtuFieldCommand.ClearEvent;

                this.UIThreadInvoke(() => {
                    btnClearEvent.Enabled = false;
                });

                if (this.connection != null)
                    this.connection.WriteToDevice(ffc);

                this.UIThreadInvoke(() => {
                    btnClearEvent.Enabled = true;
                });

                this.UpdateView();
            }).Start();
        }

        private void btnDownloadAllEvent_Click(object sender, EventArgs e)
        {
            SaveFileDialog sv = new SaveFileDialog();
            sv.Title = "Download All Events";
            sv.Filter = "Excel 2007 Files|*.xlsx|All files|*.*";

            if (sv.ShowDialog() != DialogResult.OK)
                return;

            try
            {
                // An existing file is removed first. A failed download also deletes the file, so
                // no partial export is left.
                if (File.Exists(sv.FileName))
                    File.Delete(sv.FileName);

                // Kept in a field so StopConnection can detach it while it runs.
                this.de = new DownloadEvents(this.MainForm, sv.FileName);
                this.de.Connection = this.connection;
                this.de.Finish += (s, args) =>
                {
                    if (!args.IsSuccess)
                        File.Delete(sv.FileName);
                };
                this.de.Run();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
