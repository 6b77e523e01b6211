/*
 * Edits one ReadingCell: an active flag, a byte order and 24 measured quantities, each edited by
 * its own borderless CommandForm hosted in pnlParameters. The constructor builds the CommandForms
 * and pairs each with a list box row through MyItem, and selecting a row shows only that row's
 * form. LoadFrom and SaveTo copy the cell's fields to and from the forms by list index, so the
 * order fixed by the titles array must match the field order in both methods. SaveTo also derives
 * VnV from which quantities are active, and the wizard can overwrite the byte order and any
 * quantity.
 */
using NORRENO.Base.Fields.ModbusReading;
using NORRENO.Modbus.Wizard;
using System.Collections.Generic;
using System;
using System.Windows.Forms;
namespace NORRENO.Modbus
{
    public partial class FeederForm : Form
    {
        /// <summary>
        /// Holds one MyItem per quantity in the same order as lbxParameters.Items, so index i means
        /// the same quantity in the list box, in LoadFrom and SaveTo, and in the Tag of its
        /// CommandForm.
        /// </summary>
        private List<MyItem> lstParameter = new List<MyItem>();
        public FeederForm()
        {
            this.InitializeComponent();
            // Index 0 is Little-Endian. LoadFrom, SaveTo and the wizard all map 0 to LittleEndian and
            // 1 to BigEndian.
            this.cbxByteOrder.SelectedIndex = 0;
            // The order of these 24 titles fixes every index used below: 0 to 2 are V1 to V3, 3 to
            // 5 are I1 to I3, and so on up to 23 for THDI3.
            string[] titles = new string[]
            {
                "V1",
                "V2",
                "V3",
                "I1",
                "I2",
                "I3",
                "P1",
                "P2",
                "P3",
                "Q1",
                "Q2",
                "Q3",
                "S1",
                "S2",
                "S3",
                "PF1",
                "PF2",
                "PF3",
                "THDV1",
                "THDV2",
                "THDV3",
                "THDI1",
                "THDI2",
                "THDI3"
            };
            for (int i = 0; i < titles.Length; i++)
            {
                CommandForm commandForm = new CommandForm();
                commandForm.Name = "command" + i;
                commandForm.Dock = DockStyle.Fill;
                commandForm.FormBorderStyle = FormBorderStyle.None;
                // A form must stop being top-level before it can be parented to a panel, because
                // WinForms rejects a top-level form as a child control.
                commandForm.TopLevel = false;
                commandForm.Parent = this.pnlParameters;
                // Each form is shown once and then hidden again after it is added, so all 24 start
                // hidden and only the one chosen in the list box is later made visible.
                commandForm.Show();
                this.pnlParameters.Controls.Add(commandForm);
                commandForm.Hide();
                // The list box displays MyItem.ToString, so the row reads "V1" or "V1 (Active)".
                MyItem myItem = new MyItem(titles[i], commandForm);
                this.lstParameter.Add(myItem);
                this.lbxParameters.Items.Add(myItem);
                // The index stored in Tag lets CommandForm_ChangeActivated find this form's list
                // box row.
                commandForm.Tag = i;
                commandForm.ChangeActivated += new EventHandler(this.CommandForm_ChangeActivated);
            }
            // The check box starts unchecked, so the panel, byte order and wizard start disabled.
            this.UpdateFormView();
        }
        public void LoadFrom(ReadingCell rc)
        {
            // Any byte order other than LittleEndian selects index 1.
            this.chbxActive.Checked = (rc.Status.Act == ActState.Enable);
            this.cbxByteOrder.SelectedIndex = ((rc.Status.Endian == ByteOrder.LittleEndian) ? 0 : 1);
            // Each line pairs an index from the titles array with the ReadingCell field of the
            // same name; reordering the titles without reordering these lines would load values
            // into the wrong forms.
            this.lstParameter[0].View.LoadFrom(rc.V1);
            this.lstParameter[1].View.LoadFrom(rc.V2);
            this.lstParameter[2].View.LoadFrom(rc.V3);
            this.lstParameter[3].View.LoadFrom(rc.I1);
            this.lstParameter[4].View.LoadFrom(rc.I2);
            this.lstParameter[5].View.LoadFrom(rc.I3);
            this.lstParameter[6].View.LoadFrom(rc.P1);
            this.lstParameter[7].View.LoadFrom(rc.P2);
            this.lstParameter[8].View.LoadFrom(rc.P3);
            this.lstParameter[9].View.LoadFrom(rc.Q1);
            this.lstParameter[10].View.LoadFrom(rc.Q2);
            this.lstParameter[11].View.LoadFrom(rc.Q3);
            this.lstParameter[12].View.LoadFrom(rc.S1);
            this.lstParameter[13].View.LoadFrom(rc.S2);
            this.lstParameter[14].View.LoadFrom(rc.S3);
            this.lstParameter[15].View.LoadFrom(rc.PF1);
            this.lstParameter[16].View.LoadFrom(rc.PF2);
            this.lstParameter[17].View.LoadFrom(rc.PF3);
            this.lstParameter[18].View.LoadFrom(rc.THDV1);
            this.lstParameter[19].View.LoadFrom(rc.THDV2);
            this.lstParameter[20].View.LoadFrom(rc.THDV3);
            this.lstParameter[21].View.LoadFrom(rc.THDI1);
            this.lstParameter[22].View.LoadFrom(rc.THDI2);
            this.lstParameter[23].View.LoadFrom(rc.THDI3);
        }
        public void SaveTo(ReadingCell rc)
        {
            rc.Status.Act = (this.chbxActive.Checked ? ActState.Enable : ActState.Disable);
            rc.Status.Endian = ((this.cbxByteOrder.SelectedIndex == 0) ? ByteOrder.LittleEndian : ByteOrder.BigEndian);
            // VnV is reset first and stays Line_Line when no quantity is active, because none of the
            // branches below apply.
            rc.Status.VnV = VnV.Line_Line;
            // Uses the same index-to-field pairing as LoadFrom; the two lists must stay in step.
            this.lstParameter[0].View.SaveTo(rc.V1);
            this.lstParameter[1].View.SaveTo(rc.V2);
            this.lstParameter[2].View.SaveTo(rc.V3);
            this.lstParameter[3].View.SaveTo(rc.I1);
            this.lstParameter[4].View.SaveTo(rc.I2);
            this.lstParameter[5].View.SaveTo(rc.I3);
            this.lstParameter[6].View.SaveTo(rc.P1);
            this.lstParameter[7].View.SaveTo(rc.P2);
            this.lstParameter[8].View.SaveTo(rc.P3);
            this.lstParameter[9].View.SaveTo(rc.Q1);
            this.lstParameter[10].View.SaveTo(rc.Q2);
            this.lstParameter[11].View.SaveTo(rc.Q3);
            this.lstParameter[12].View.SaveTo(rc.S1);
            this.lstParameter[13].View.SaveTo(rc.S2);
            this.lstParameter[14].View.SaveTo(rc.S3);
            this.lstParameter[15].View.SaveTo(rc.PF1);
            this.lstParameter[16].View.SaveTo(rc.PF2);
            this.lstParameter[17].View.SaveTo(rc.PF3);
            this.lstParameter[18].View.SaveTo(rc.THDV1);
            this.lstParameter[19].View.SaveTo(rc.THDV2);
            this.lstParameter[20].View.SaveTo(rc.THDV3);
            this.lstParameter[21].View.SaveTo(rc.THDI1);
            this.lstParameter[22].View.SaveTo(rc.THDI2);
            this.lstParameter[23].View.SaveTo(rc.THDI3);
            // voltageActive is true if any of indices 0 to 2 (V1 to V3) is active. otherActive
            // covers indices 3 to 23, which include THDV1 to THDV3. So if only V2 and PF1 are
            // active, VnV is Modbus_Modbus; if only THDV1 is active, VnV is Line_Modbus.
            bool voltageActive = false;
            // Both scans stop at the first active entry, since only whether any entry is active
            // matters.
            for (int i = 0; i < 3; i++)
            {
                if (this.lstParameter[i].View.IsActive)
                {
                    voltageActive = true;
                    break;
                }
            }
            bool otherActive = false;
            for (int i = 3; i < this.lstParameter.Count; i++)
            {
                if (this.lstParameter[i].View.IsActive)
                {
                    otherActive = true;
                    break;
                }
            }
            if (voltageActive && otherActive)
            {
                rc.Status.VnV = VnV.Modbus_Modbus;
                return;
            }
            if (voltageActive && !otherActive)
            {
                rc.Status.VnV = VnV.Modbus_Line;
                return;
            }
            if (!voltageActive && otherActive)
            {
                rc.Status.VnV = VnV.Line_Modbus;
            }
        }
        private void chbxActive_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateFormView();
        }
        private void UpdateFormView()
        {
            // Everything except the Active check box follows its state; the values stay in the
            // forms while disabled and SaveTo still writes them.
            this.pnl.Enabled = this.chbxActive.Checked;
            this.cbxByteOrder.Enabled = this.chbxActive.Checked;
            this.btnWizard.Enabled = this.chbxActive.Checked;
        }
        private void FeederForm_Load(object sender, EventArgs e)
        {
            // Selecting row 0 raises SelectedIndexChanged, which shows the V1 form; until then
            // every form is hidden.
            this.lbxParameters.SelectedIndex = 0;
        }
        private void CommandForm_ChangeActivated(object sender, EventArgs e)
        {
            CommandForm commandForm = sender as CommandForm;
            if (commandForm == null)
            {
                return;
            }
            // Tag was set to the list index in the constructor, so the unboxing cast yields this
            // form's row.
            int index = (int)commandForm.Tag;
            // Assigning the item to its own slot makes the ListBox re-read ToString and redraw the
            // row, so the " (Active)" suffix follows the form's new state.
            this.lbxParameters.Items[index] = this.lbxParameters.Items[index];
        }
        private void lbxParameters_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows only the form at the selected index; with no selection (index -1) every form
            // is hidden.
            for (int i = 0; i < this.lstParameter.Count; i++)
            {
                if (i == this.lbxParameters.SelectedIndex)
                {
                    this.lstParameter[i].View.Show();
                }
                else
                {
                    this.lstParameter[i].View.Hide();
                }
            }
        }
        private void btnWizard_Click(object sender, EventArgs e)
        {
            WizardForm wizardForm = new WizardForm();
            // A cancelled or closed wizard changes nothing on this form.
            if (wizardForm.ShowDialog() != DialogResult.OK)
            {
                wizardForm.Dispose();
                return;
            }
            IWizard resultWizard = wizardForm.ResultWizard;
            // Only the byte order and the quantities come from the wizard; the Active check box is
            // left as it is.
            this.cbxByteOrder.SelectedIndex = ((resultWizard.Endian == ByteOrder.LittleEndian) ? 0 : 1);
            ReadingParameter[] parameters = resultWizard.GetParameters();
            // parameters[i] goes to the quantity at list index i, so the array follows the titles
            // order; a null entry leaves that quantity as it was, and more than 24 entries would
            // index past lstParameter.
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i] != null)
                {
                    this.lstParameter[i].View.LoadFrom(parameters[i]);
                }
            }
            wizardForm.Dispose();
        }
       
        /// <summary>
        /// Pairs a list box title with its CommandForm; the list box shows it through ToString.
        /// </summary>
        private class MyItem
        {
            public string Title { get; protected set; }
            public CommandForm View { get; protected set; }
            public MyItem(string title, CommandForm frm)
            {
                Title = title;
                View = frm;
            }

            public override string ToString()
            {
                return Title + (View.IsActive ? " (Active)" : "");
            }
        }
    }
}
