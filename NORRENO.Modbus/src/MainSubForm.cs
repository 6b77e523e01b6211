/*
 * Hosts the serial settings (baud rate, parity, stop bits, data bits) and an embedded FeederForm,
 * and carries out loading from a file, saving to a file and sending to a device. Load fills the
 * combo boxes from enum descriptions and creates the FeederForm, so all three jobs need Load to
 * have run first. Each job copies settings between the controls and a ConnectionConfiguration plus
 * a ReadingCell, touching the controls only inside UIThreadInvoke, and reports progress on the
 * wait dialog. An empty returned string means success; any other text is the error message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using NORRENO.UI.Share;
using SMAH1.Forms.Wait;
using SMAH1;
using NORRENO.Base.Fields.ModbusReading;
using NORRENO.Modbus.Properties;
using NORRENO.Base.File;
namespace NORRENO.Modbus
{
    public partial class MainSubForm : Form
    {
        public MainSubForm()
        {
            InitializeComponent();
            Icon = Resources.Modbus;

            #region "~ Set Form Title Text ~"
            // The configuration name is appended to the title, e.g. a configuration "Release"
            // gives "NORRENO-Modbus : Release"; if the attribute is missing or empty, or reading
            // it throws, the title stays as designed.
            string assemblyConfiguration = string.Empty;
            try
            {
                var executingAssembly = Assembly.GetExecutingAssembly();
                foreach (var attribute in executingAssembly.GetCustomAttributes(true))
                {
                    var cad = attribute as AssemblyConfigurationAttribute;
                    if (cad != null)
                    {
                        assemblyConfiguration = cad.Configuration;
                        break;
                    }
                }
            }
            catch
            {
                assemblyConfiguration = string.Empty;
            }
            if (!string.IsNullOrEmpty(assemblyConfiguration))
            {
                this.Text = string.Format("{0} : {1}", this.Text, assemblyConfiguration);
            }
            #endregion
        }

        #region "~ Form Events ~"
        private void MainSubForm_Load(object sender, EventArgs e)
        {
            // Items are added in GetFieldsDescription order, while the load and save code maps a
            // combo index straight to GetFields()[index], so both must list the fields in the same
            // order.
            foreach (string des in EnumInfoBase<BaudRate>.GetFieldsDescription())
            {
                cbxBaudrate.Items.Add(des);
            }
            foreach (string des in EnumInfoBase<Parity>.GetFieldsDescription())
            {
                cbxParity.Items.Add(des);
            }
            foreach (string des in EnumInfoBase<StopBits>.GetFieldsDescription())
            {
                cbxStopBit.Items.Add(des);
            }
            // Each default selects the entry at that index in the description order; the baud rate
            // list needs at least seven entries or setting index 6 throws.
            cbxBaudrate.SelectedIndex = 6;
            cbxParity.SelectedIndex = 0;
            cbxStopBit.SelectedIndex = 0;
            cbxDataBit.SelectedIndex = 0;

            cfgForm = new FeederForm();
            cfgForm.Name = "frmConfig";
            cfgForm.Dock = DockStyle.Fill;
            cfgForm.FormBorderStyle = FormBorderStyle.None;
            // TopLevel must be false before the FeederForm is parented to pnl, because a top-level
            // form cannot be a child control.
            cfgForm.TopLevel = false;
            cfgForm.Parent = pnl;
            cfgForm.Show();
            pnl.Controls.Add(cfgForm);
        }
        #endregion

        public string LoadFromFile(string filename, WaitProgressForm waitDlg)
        {
            ConnectionConfiguration cc = new ConnectionConfiguration();
            ReadingCell rc = new ReadingCell();

            // Progress runs in three steps: file read, connection settings shown, feeder settings
            // shown. If the read fails, the dialog stays at 0 and the controls keep their values.
            waitDlg.Maximum = 3;
            waitDlg.Value = 0;

            if (!LoadSaveModbus.Load(filename, cc, rc))
            {
                return "Load failed.";
            }
            waitDlg.Maximum = 3;
            waitDlg.Value = 1;

            this.UIThreadInvoke(() =>
                {
                    // Finds the field equal to the loaded value and selects the same index in the
                    // combo box; if none matches, the current selection is kept.
                    for (int i = 0; i < EnumInfoBase<BaudRate>.GetFields().Count; i++)
                    {
                        if (EnumInfoBase<BaudRate>.GetFields()[i] == cc.BaudRate)
                        {
                            cbxBaudrate.SelectedIndex = i;
                            break;
                        }
                    }
                    for (int i = 0; i < EnumInfoBase<Parity>.GetFields().Count; i++)
                    {
                        if (EnumInfoBase<Parity>.GetFields()[i] == cc.Parity)
                        {
                            cbxParity.SelectedIndex = i;
                            break;
                        }
                    }
                    for (int i = 0; i < EnumInfoBase<StopBits>.GetFields().Count; i++)
                    {
                        if (EnumInfoBase<StopBits>.GetFields()[i] == cc.StopBits)
                        {
                            cbxStopBit.SelectedIndex = i;
                            break;
                        }
                    }
                    // Data bits are matched by parsing each item's text as a byte, so a loaded 8
                    // selects the item "8".
                    SelectInCombobox(cbxDataBit, cc.DataBits);
                });

            waitDlg.Maximum = 3;
            waitDlg.Value = 2;

            this.UIThreadInvoke(() =>
            {
                cfgForm.LoadFrom(rc);
            });

            waitDlg.Maximum = 3;
            waitDlg.Value = 3;
            return string.Empty;
        }

        public string SaveToFile(string filename, WaitProgressForm waitDlg)
        {
            waitDlg.Maximum = 3;
            waitDlg.Value = 0;

            ConnectionConfiguration cc = new ConnectionConfiguration();
            ReadingCell rc = new ReadingCell();

            // The file is only written after both the connection settings and the feeder cell have
            // been copied from the controls.
            this.UIThreadInvoke(() =>
                {
                    cc.BaudRate = EnumInfoBase<BaudRate>.GetFields()[cbxBaudrate.SelectedIndex];
                    cc.Parity = EnumInfoBase<Parity>.GetFields()[cbxParity.SelectedIndex];
                    cc.StopBits = EnumInfoBase<StopBits>.GetFields()[cbxStopBit.SelectedIndex];
                    // In a DropDownList box, Text is the selected item, so this parses the chosen
                    // data bit value, e.g. "8".
                    cc.DataBits = byte.Parse(cbxDataBit.Text);
                });

            waitDlg.Maximum = 3;
            waitDlg.Value = 1;

            this.UIThreadInvoke(() =>
            {
                cfgForm.SaveTo(rc);
            });
            
            waitDlg.Maximum = 3;
            waitDlg.Value = 2;

            if (!LoadSaveModbus.Save(filename, cc, rc))
            {
                // On failure the dialog stays at step 2.
                return "Save failed.";
            }
            
            waitDlg.Maximum = 3;
            waitDlg.Value = 3;
            return string.Empty;
        }

        public string SendToDevice(ConnectionManager connection, WaitProgressForm waitDlg)
        {
            ConnectionConfiguration cc = new ConnectionConfiguration();
            // Only one ReadingCell is sent, holding this form's feeder, though the sender takes a
            // list.
            var rcs = new List<ReadingCell>();
            
            this.UIThreadInvoke(() =>
                {
                    cc.BaudRate = EnumInfoBase<BaudRate>.GetFields()[cbxBaudrate.SelectedIndex];
                    cc.Parity = EnumInfoBase<Parity>.GetFields()[cbxParity.SelectedIndex];
                    cc.StopBits = EnumInfoBase<StopBits>.GetFields()[cbxStopBit.SelectedIndex];
                    cc.DataBits = byte.Parse(cbxDataBit.Text);

                    ReadingCell rc = new ReadingCell();
                    cfgForm.SaveTo(rc);

                    rcs.Add(rc);
                });
            
            SendToDevice stdv = new SendToDevice()
            {
                Connection = connection,
                ModbusConnection = cc,
                ModbusFeeders = rcs,
                ErrorMessage = string.Empty,
            };
            // Progress here follows the sender's own step count and messages instead of the fixed
            // three steps used for files.
            stdv.SendingState += (s, arg) =>
            {
                waitDlg.Maximum = arg.StepCount;
                waitDlg.Value = arg.Step;
                waitDlg.Message = arg.Message;
            };
            stdv.Send();
            // ErrorMessage starts empty and is returned as Send leaves it.
            return stdv.ErrorMessage;
        }

        private void SelectInCombobox(ComboBox cbx, byte value)
        {
            // If no item parses to value, the selection stays unchanged; an item whose text is not
            // a byte makes byte.Parse throw.
            for ( int i = 0; i < cbx.Items.Count; i++)
            {
                if (byte.Parse(cbx.Items[i].ToString()) == value)
                {
                    cbx.SelectedIndex = i;
                    return;
                }
            }
        }
    }
}
