/*
 * Shows the device's event counters as rows of title, value and unit in one list. UpdateView asks
 * the connection for device info, picks the counter block by HMI version, reads it on a new
 * thread, builds the rows there and passes them to the UI thread to replace the list. EventChanged
 * only reruns that update, and Reset has nothing to clear because the form keeps no paging state.
 */
using NORRENO.Base;
using NORRENO.UI.Share;
using SMAH1;
using System;
using System.Threading;
using System.Windows.Forms;

namespace NORRENO.Basic
{
    /// <summary>
    /// The device's event counters: FtuFieldEventCounterInput for HMI 2.0 and 2.1, the extended
    /// counters for later versions.
    /// </summary>
    public partial class EventCounterInputForm : Form, IEventView
    {
        /// <summary>
        /// Copied into a local at the start of each read, so one update uses one connection
        /// throughout even if the setter runs during the read.
        /// </summary>
        private NORRENO.UI.Share.ConnectionManager connection = null;

        public EventCounterInputForm()
        {
            InitializeComponent();
        }

        public NORRENO.UI.Share.ConnectionManager Connection
        {
            set { this.connection = value; }
        }

        /// <summary>
        /// Reads on a worker thread and fills the list on the UI thread; a failed read leaves it
        /// empty.
        /// </summary>
        public void UpdateView()
        {
            new Thread(() =>
            {
                ConnectionManager con = this.connection;
                FtuFieldInfo ffi = con == null ? null : con.GetDeviceInfo(true);
                ListViewItem[] items = null;
                // For example, HMI 2.0 or 2.1 takes the older block and shows every field, while
                // 2.2, 3.0 or 1.x falls to the extended block. A null device info, from no
                // connection or a failed query, leaves items null.
                if (ffi != null && ffi.HmiVersionMajor == 2 && ffi.HmiVersionMinor <= 1)
                {
                    FtuFieldEventCounterInput ffe = new FtuFieldEventCounterInput();
                    if (con.ReadFromDevice(ffe))
                    {
                        var fields = EnumInfoBase<FtuFieldEventCounterInput.Field>.GetFields();
                        items = new ListViewItem[fields.Count];
                        for (int i = 0; i < fields.Count; i++)
                        {
                            var fi = FtuFieldEventCounterInput.FieldInfoOf(fields[i]);
                            items[i] = new ListViewItem(new string[] { fi.Title, ffe[fields[i]].ToString(), fi.Dim });
                        }
                    }
                }
                else if (ffi != null)
                {
                    FtuFieldEventCounterInputExtend ffe = new FtuFieldEventCounterInputExtend();
                    if (con.ReadFromDevice(ffe))
                    {
                        var lst = new System.Collections.Generic.List<ListViewItem>();
                        foreach (var fld in EnumInfoBase<FtuFieldEventCounterInputExtend.Field>.GetFields())
                        {
                            var fi = FtuFieldEventCounterInputExtend.FieldInfoOf(fld);
                            // Only the extended block filters rows, so hidden fields are not
                            // listed and the row count can be below the field count.
                            if (fi.IsVisible)
                                lst.Add(new ListViewItem(new string[] { fi.Title, ffe[fld].ToString(), fi.Dim }));
                        }
                        items = lst.ToArray();
                    }
                }
                // An InvalidOperationException from the hand-off to the UI thread is swallowed, so
                // the worker ends quietly and the rows are dropped.
                try
                {
                    this.UIThreadInvoke(() =>
                    {
                        // The list is cleared even when items is null, so a failed read shows an
                        // empty list rather than stale values.
                        EmptyControls();
                        if (items != null)
                            lvEvents.Items.AddRange(items);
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
        }
    }
}
