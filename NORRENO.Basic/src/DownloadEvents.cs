/*
 * Exports the device's event log to a workbook file, with a progress dialog showing the download.
 * Run builds an empty table with every header column, plus one table per visible event type
 * holding a chosen subset of those columns. It then shows a WaitProgressForm, passing Work and
 * End. Work calls GetEvents, which reads the event count, pulls events page by page into the
 * tables and saves them to the file. End raises Finish with the outcome. A cancel request from the
 * dialog, or setting Connection to null, sets the shared isCanceled flag that GetEvents checks
 * between pages.
 */
using System;
using System.Windows.Forms;
using SMAH1.Forms.Wait;
using NORRENO.Base;
using System.Data;
using NORRENO.Base.Fields.DownloadEvents;
using NORRENO.UI.Share;
using System.Threading;
using NORRENO.UI;
using System.Linq;
using System.Collections.Generic;

namespace NORRENO.Basic
{
    public class DownloadEvents:IDisposable
    {
        /// <summary>
        /// Owner window for the progress dialog; its width also sizes the dialog.
        /// </summary>
        Form form;
        bool disposed = false;
        ConnectionManager connection;
        public event EventHandler<FinishArgs> Finish;
        readonly string filename;
        /// <summary>
        /// Receives every converted event, with all header columns.
        /// </summary>
        DataTable dt;
        /// <summary>
        /// Only visible event types get an entry here and in dicInfo, both keyed by the same type.
        /// </summary>
        Dictionary<EventType, DataTable> dicTables;
        Dictionary<EventType, EventTypeInfo> dicInfo;

        /// <summary>
        /// Fields are assigned before the checks; a null form, or a null or empty filename, throws
        /// ArgumentNullException.
        /// </summary>
        public DownloadEvents(Form form, string filename)
        {
            this.form = form;
            this.filename = filename;
            if (form == null)
            {
                throw new ArgumentNullException("form");
            }
            if (string.IsNullOrEmpty(filename))
            {
                throw new ArgumentNullException("filename");
            }
        }

        public ConnectionManager Connection
        {
            set
            {
                // Assigning the current connection again does nothing; assigning null first flags
                // the run as canceled, so a running download stops at its next check.
                if (connection != value)
                {
                    if (value == null)
                    {
                        StopConnection();
                        connection = value;
                    }
                    else
                    {
                        connection = value;
                        StartConnection();
                    }
                }
            }
        }

        void StartConnection()
        {

        }

        void StopConnection()
        {
            isCanceled = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed == true)
            {
                return;
            }
            disposed = true;
        }

        public void Run()
        {
            string[] headers = Converter.GetHeaders();
            dt = new DataTable("Events");
            foreach (string h in headers)
            {
                dt.Columns.Add(h, typeof(string));
            }

            // Types are visited in ascending Index order when the per-type tables are built.
            EventTypeInfo[] infos = EventTypeInfo.EventTypeInfos.OrderBy(a => a.Index).ToArray();

            dicTables = new Dictionary<EventType, DataTable>();
            dicInfo = new Dictionary<EventType, EventTypeInfo>();
            foreach (EventTypeInfo info in infos)
            {
                if (info.IsVisible)
                {
                    DataTable dti = new DataTable(info.Title);
                    // HeadersIndex picks columns out of the full header list by position, so every
                    // index must be below headers.Length.
                    foreach (int index in info.HeadersIndex)
                    {
                        dti.Columns.Add(headers[index], typeof(string));
                    }

                    dicTables.Add(info.Field, dti);
                    dicInfo.Add(info.Field, info);
                }
            }

            // Cleared here so a cancel or disconnect from an earlier run does not stop this one at
            // once.
            isCanceled = false;
            wait = new WaitProgressForm(form, Work, End);
            // The dialog is made 90% as wide as the owner form, e.g. 600 pixels for a 667-pixel
            // form.
            wait.Width = form.Width * 90 / 100;
            wait.CancelWork += Wait_CancelWork;
            wait.Show();
        }

        void Work(WaitProgressForm wait)
        {
            // A false result from GetEvents marks the run as canceled; a true result never clears
            // a cancel already set.
            isCanceled |= !GetEvents(wait);
        }

        /// <summary>
        /// Returns true only when the download ran without cancel or failure and the workbook was
        /// written; any false result means no file is saved.
        /// </summary>
        bool GetEvents(WaitProgressForm wait)
        {
            bool failed = false;
            Converter converter = new Converter();
            wait.Message = "Read Count";
            // Placeholder range until the real event count is known; the empty-device branch fills
            // it with 1000.
            wait.Maximum = 1000;
            wait.Value = 0;

            FtuFieldDownloadEventsStart start = new FtuFieldDownloadEventsStart();
            if (connection == null)
            {
                return false;
            }
            if (isCanceled == true)
            {
                return false;
            }
            // This read fills Count and PageSize; a null connection, a cancel or a failed read
            // ends without contacting the device again.
            if (connection.ReadFromDevice(start) == false)
            {
                return false;
            }

            if (start.Count > 0)
            {
                wait.Message = string.Format("Start Download {0} Event" + (start.Count > 1 ? "s" : ""), start.Count);
                Thread.Sleep(500);
                wait.Maximum = start.Count;

                // Steps one page at a time; with Count 25 and PageSize 10, i takes 0, 10 and 20
                // and count is 10, 10 and 5, showing 0%, 40% and 80%.
                for (int i = 0; i < start.Count && isCanceled == false; i += start.PageSize)
                {
                    int count = Math.Min(start.PageSize, start.Count - i);

                    wait.Message = string.Format("Download Progress: {0:F0}%", i * 100.0f / start.Count);
                    wait.Value = i;
                    Thread.Sleep(100);

                    FtuFieldDownloadEventsRead read = new FtuFieldDownloadEventsRead();
                    // Checked again before every page, so a disconnect or cancel during the loop
                    // counts as a failed download.
                    if (connection == null || isCanceled == true || connection.ReadFromDevice(read) == false)
                    {
                        failed = true;
                        break;
                    }
                    for (int j = 0; j < count; j++)
                    {
                        // Each event sits at j times STRUCT_SIZE bytes into the page buffer; i + j
                        // is its index in the whole log.
                        DnpEvent rcev = new DnpEvent(read.Data, j * FtuFieldDownloadEventsRead.STRUCT_SIZE);
                        var converted = converter.Convert(i + j, rcev);
                        EventType eType = converted.Item1;
                        string[] data = converted.Item2;
                        // Events that convert to no fields are left out of every table.
                        if (data == null || data.Length <= 0)
                        {
                            continue;
                        }

                        List<object> objs = new List<object>();
                        foreach (string d in data)
                        {
                            objs.Add(d);
                        }
                        // Values fill columns by position, so data may not hold more entries than
                        // there are headers.
                        dt.Rows.Add(objs.ToArray());

                        // Types that are not visible have no table, so their events appear only in
                        // the full table.
                        if (dicTables.ContainsKey(eType))
                        {
                            DataTable dti = dicTables[eType];
                            EventTypeInfo info = dicInfo[eType];
                            objs = new List<object>();
                            for (int k = 0; k < info.HeadersIndex.Length; k++)
                            {
                                // Copies the selected columns of this event, in HeadersIndex
                                // order, to match the columns built in Run.
                                objs.Add(data[info.HeadersIndex[k]]);
                            }
                            dti.Rows.Add(objs.ToArray());
                        }
                    }
                }
                if (failed)
                {
                    wait.Message = "Download Failed";
                    Thread.Sleep(500);
                }
                else
                {
                    wait.Message = "Finish download";
                    Thread.Sleep(500);
                }
                // Sent after a failed download too whenever a connection is still set; its result
                // is not checked.
                FtuFieldDownloadEventsFinish finish = new FtuFieldDownloadEventsFinish();
                if (connection != null)
                {
                    wait.Message = "Close connection";
                    connection.ReadFromDevice(finish);
                }
            }
            else
            {
                // Fills the bar against the 1000 placeholder; no finish request is sent, and the
                // workbook is still written with header-only tables.
                wait.Value = 1000;
                wait.Message = "No Events Available";
            }

            // Folds a failed page read into the cancel flag, so a failure both skips the save and
            // makes the result false.
            isCanceled |= failed;
            Thread.Sleep(500);
            if (!isCanceled)
            {
                wait.Message = "Save File";
                // The full table is added first, then one table per visible type.
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                foreach (DataTable dti in dicTables.Values)
                {
                    ds.Tables.Add(dti);
                }
                ExportExcel2007.ExportDataSet(ds, filename);
            }
            return isCanceled == false;
        }

        void Wait_CancelWork(object sender, EventArgs e)
        {
            isCanceled = true;
        }

        bool isCanceled;

        /// <summary>
        /// Clears the dialog reference and marks the object disposed before reporting; success is
        /// reported only when no cancel or failure was recorded.
        /// </summary>
        void End()
        {
            wait = null;
            Dispose(true);
            OnFinish(isCanceled == false);
        }

        void OnFinish(bool isSuccess)
        {
            if (Finish != null)
            {
                Finish(this, new FinishArgs(isSuccess));
            }
        }

        WaitProgressForm wait;

        /// <summary>
        /// Finish carries only whether the export succeeded.
        /// </summary>
        public class FinishArgs : EventArgs
        {
            public bool IsSuccess { get; private set; }
            public FinishArgs(bool isSuccess)
            {
                IsSuccess = isSuccess;
            }
        }
    }
}
