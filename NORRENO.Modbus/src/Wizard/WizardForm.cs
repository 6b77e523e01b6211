/*
 * Dialog that lets the user pick one of the device wizard pages, shows it embedded in a panel, and
 * on OK exposes the chosen page as ResultWizard. The constructor creates the pages, Load embeds
 * them, and the combo box switches between them. The combo box item indices match lstForm indices.
 */
using NORRENO.Base.Fields.ModbusReading;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NORRENO.Modbus.Wizard
{
    /// <summary>
    /// Each page is both a Form and an IWizard, and WizardForm casts back to Form to embed it.
    /// </summary>
    public interface IWizard
    {
        void Show();
        void Hide();
        ReadingParameter[] GetParameters();
        ByteOrder Endian { get; }
    }
    public partial class WizardForm : Form 
    {
        public IWizard ResultWizard { get; protected set; }

        List<IWizard> lstForm = new List<IWizard>();
        public WizardForm()
        {
            InitializeComponent();
            ResultWizard = null;
            lstForm.Add(new MashhadTadbirW106Form());
            lstForm.Add(new MashhadTadbirTdl104Form());
        }

        private void WizardForm_Load(object sender, EventArgs e)
        {

            int i = 0;
            foreach (IWizard wizard in lstForm)
            {
                Form frm = wizard as Form;
                i++;
                frm.Name = "frm" + i.ToString();
                frm.Dock = DockStyle.Fill;
                frm.FormBorderStyle = FormBorderStyle.None;
                // TopLevel must be false before the form gets a parent, since WinForms rejects a
                // top-level form as a child control.
                frm.TopLevel = false;
                frm.Parent = pnl;
                frm.Show();

                pnl.Controls.Add(frm);
                frm.Hide();
                cbxFrom.Items.Add(frm.Text);
            }
            // Setting the index fires SelectedIndexChanged, which shows the first page and hides
            // the rest.
            cbxFrom.SelectedIndex = 0;
        }

        private void cbxFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < lstForm.Count; i++)
            {
                if (i == cbxFrom.SelectedIndex)
                    lstForm[i].Show();
                else
                    lstForm[i].Hide();
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the dialog when it was opened with ShowDialog.
            // ResultWizard stays null on Cancel.
            ResultWizard = lstForm[cbxFrom.SelectedIndex];
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

    }
}
