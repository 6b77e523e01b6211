// Stand-in for the maker's SMAH1 library: its wait dialog (SMAH1.Forms.Wait.WaitProgressForm),
// written from its callers in this repo.
using System;
using System.Threading;
using System.Windows.Forms;

namespace SMAH1.Forms.Wait
{
    /// <summary>
    /// Once shown, runs work on a background thread; when work returns, closes and calls end on
    /// the UI thread. Message, Maximum and Value may be set from the work thread.
    /// </summary>
    public partial class WaitProgressForm : Form
    {
        private readonly Action<WaitProgressForm> work;
        private readonly Action end;

        public event EventHandler CancelWork;

        public WaitProgressForm(Form owner, Action<WaitProgressForm> work, Action end, bool showCancel = true)
        {
            InitializeComponent();
            Owner = owner;
            this.work = work;
            this.end = end;
            btnCancel.Visible = showCancel;
        }

        public string Message
        {
            get { return lblMessage.Text; }
            set { OnUI(() => lblMessage.Text = value); }
        }

        public int Maximum
        {
            get { return progressBar.Maximum; }
            set { OnUI(() => progressBar.Maximum = value); }
        }

        public int Value
        {
            get { return progressBar.Value; }
            set { OnUI(() => progressBar.Value = Math.Min(Math.Max(value, progressBar.Minimum), progressBar.Maximum)); }
        }

        private void OnUI(Action action)
        {
            if (InvokeRequired) Invoke(action);
            else action();
        }

        private void WaitProgressForm_Shown(object sender, EventArgs e)
        {
            new Thread(() =>
            {
                try { work(this); }
                finally { BeginInvoke((Action)(() => { Close(); end?.Invoke(); })); }
            }) { IsBackground = true }.Start();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CancelWork?.Invoke(this, EventArgs.Empty);
        }
    }
}
