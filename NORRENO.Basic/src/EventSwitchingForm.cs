/*
 * Shows the device's switching records one page at a time, each row giving a running number, a
 * timestamp, whether the switch closed or opened, and whether it was operated locally or remotely.
 * The buttons and Reset change a zero-based page field. UpdateView copies that field, reads the
 * page on a worker thread, and has the UI thread clear the list, relabel the page and add the
 * rows.
 */
using NORRENO.Base;
using NORRENO.UI.Share;
using System;
using System.Threading;
using System.Windows.Forms;

namespace NORRENO.Basic
{
    /// <summary>
    /// The device's switching events, one page of FtuFieldEventSwitching.RECORD_PER_PAGE records
    /// at a time.
    /// </summary>
    public partial class EventSwitchingForm : Form, IEventView
    {
        private NORRENO.UI.Share.ConnectionManager connection = null;
        private ushort page = 0;

        public EventSwitchingForm()
        {
            InitializeComponent();
        }

        public NORRENO.UI.Share.ConnectionManager Connection
        {
            set { this.connection = value; }
        }

        /// <summary>
        /// Reads the current page on a worker thread and fills the list on the UI thread; a failed
        /// read leaves it empty.
        /// </summary>
        public void UpdateView()
        {
            // Taken before the thread starts, so the read, the label and the numbering agree even
            // if a click changes the field during the read.
            ushort p = this.page;
            new Thread(() =>
            {
                ConnectionManager con = this.connection;
                FtuFieldEventSwitching ffe = new FtuFieldEventSwitching(p);
                // No connection is treated like a failed read: the list is emptied and only the
                // label changes.
                bool success = con != null && con.ReadFromDevice(ffe);
                try
                {
                    this.UIThreadInvoke(() =>
                    {
                        EmptyControls();
                        lblPage.Text = "Page " + (p + 1);
                        if (!success)
                            return;
                        for (int i = 0; i < ffe.Count; i++)
                        {
                            FtuFieldEventSwitching.Record r = ffe[i];
                            // Numbering runs across pages. If RECORD_PER_PAGE were 20, page index
                            // 1 with i of 4 gives 1*20+4+1 = 25.
                            lvEvents.Items.Add(new ListViewItem(new string[] {
                                (p * FtuFieldEventSwitching.RECORD_PER_PAGE + i + 1).ToString(),
                                r.DateTime.ToString("yyyy/MM/dd HH:mm:ss"),
                                r.IsClose ? "Close" : "Open",
                                r.IsLocal ? "Local" : "Remote" }));
                        }
                    });
                }
                catch (InvalidOperationException) { }
            }).Start();
        }

        public void EventChanged()
        {
            UpdateView();
        }

        public void EmptyControls()
        {
            lvEvents.Items.Clear();
        }

        public void Reset()
        {
            // This does not reread the device; the label is set directly so it is correct before
            // the next update.
            this.page = 0;
            lblPage.Text = "Page 1";
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            // Page 0 is the floor, which keeps the unsigned page from wrapping.
            if (this.page == 0)
                return;
            this.page--;
            UpdateView();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // This advances without a bound; the read decides what the new page shows.
            this.page++;
            UpdateView();
        }
    }
}
