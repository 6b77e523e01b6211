/*
 * Collects a ConnectionInfo in a dialog. The constructor fills the serial port list, copies in the
 * last connection if one is given, then validates. Every input change calls UpdateView, which
 * enables OK only when the chosen transport has a usable target and the password is four digits.
 * OK builds Connection from the serial port or from the IP and port and closes with
 * DialogResult.OK; Cancel leaves Connection null.
 */
using System;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace NORRENO.UI.Share
{
    /// <summary>
    /// Asks for the connection of one device action: a serial port or a TCP IP and port, and the
    /// 4-digit password, under the same checks as the main program's connection panel.
    /// </summary>
    public partial class ConnectionForm : Form
    {
        private static readonly Regex ipCheck = new Regex(@"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$");

        public ConnectionForm(ConnectionInfo last)
        {
            InitializeComponent();
            FillComboPorts();
            if (last != null)
            {
                txtPass.Text = last.Password;
                rbtnSerial.Checked = last.IsSerial;
                rbtnTCP.Checked = !last.IsSerial;
                if (last.IsSerial) cbxPort.Text = last.SerialPort;
                else { txtIp.Text = last.Ip; numPort.Value = last.Port; }
            }
            UpdateView();
        }

        public ConnectionInfo Connection { get; private set; }

        private void FillComboPorts()
        {
            cbxPort.Items.Clear();
            cbxPort.Items.AddRange(SerialPort.GetPortNames());
            // Selecting the first port raises SelectedIndexChanged, which runs UpdateView again.
            if (cbxPort.Items.Count > 0) cbxPort.SelectedIndex = 0;
        }

        private void UpdateView()
        {
            cbxPort.Enabled = rbtnSerial.Checked && cbxPort.Items.Count > 0;
            btnRefresh.Enabled = rbtnSerial.Checked;
            txtIp.Enabled = numPort.Enabled = rbtnTCP.Checked;
            bool state = rbtnSerial.Checked ? cbxPort.Items.Count > 0 : ipCheck.IsMatch(txtIp.Text);
            // Trim strips digits from both ends, so an empty remainder means all four characters
            // are digits: "0123" passes, while "12a4" leaves "a" and fails.
            bool passCheck = txtPass.Text.Length == 4 && txtPass.Text.Trim("0123456789".ToCharArray()).Length == 0;
            btnOK.Enabled = state && passCheck;
        }

        private void Input_Changed(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            FillComboPorts();
            UpdateView();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // numPort's maximum of 65535 keeps the cast to ushort in range.
            Connection = rbtnSerial.Checked ? new ConnectionInfo(txtPass.Text, cbxPort.Text)
                                            : new ConnectionInfo(txtPass.Text, txtIp.Text, (ushort)numPort.Value);
            DialogResult = DialogResult.OK;
        }
    }
}
