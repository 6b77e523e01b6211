/*
 * Edits one Modbus reading parameter: up to ten hex command bytes, the expected response length,
 * and where the value sits in the response with its length, decimal places and sign mode. LoadFrom
 * copies a ReadingParameter into the controls and SaveTo writes them back. The byte-box handlers
 * fill gaps with "00", so the entered command stays contiguous from the first box. The Active
 * checkbox enables the editing panel and raises ChangeActivated through UpdateFormView.
 */
namespace NORRENO.Modbus
{
    using ModbusReading = NORRENO.Base.Fields.ModbusReading;
    using System;
    using System.Windows.Forms;

    public partial class CommandForm : Form
    {
        /// <summary>
        /// Ten command byte boxes in order; the index is the byte position in the command.
        /// </summary>
        private HexTextBox[] byteBoxes;

        public CommandForm()
        {
            this.InitializeComponent();
            // Raises ChangeActivated here too, but no handler can be attached before the
            // constructor returns.
            this.UpdateFormView();
            this.byteBoxes = new HexTextBox[] { this.ht1, this.ht2, this.ht3, this.ht4, this.ht5, this.ht6, this.ht7, this.ht8, this.ht9, this.ht10 };
            for (int i = 0; i < this.byteBoxes.Length; i++)
            {
                this.byteBoxes[i].TextChanged += new EventHandler(this.ht_TextChanged);
            }
            for (int j = 0; j < this.byteBoxes.Length; j++)
            {
                this.byteBoxes[j].Leave += new EventHandler(this.ht_Leave);
            }
            this.cbxValueLength.SelectedIndex = 3;
            this.cbxValueSigned.SelectedIndex = 0;
            this.cbxValueDecimalPlace.SelectedIndex = 1;
        }

        private void chbxActive_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateFormView();
        }

        /// <summary>
        /// Clears every box first so bytes past CommandLength from an earlier load do not remain,
        /// then writes each used byte as two uppercase hex digits (3 becomes "03"). Filling in
        /// ascending order means each previous box already has text, so ht_TextChanged adds
        /// nothing.
        /// </summary>
        public void LoadFrom(ModbusReading.ReadingParameter rp)
        {
            this.chbxActive.Checked = rp.Act == ModbusReading.ActState.Enable;
            for (int i = 0; i < this.byteBoxes.Length; i++)
            {
                this.byteBoxes[i].Text = string.Empty;
            }
            for (int j = 0; j < rp.CommandLength; j++)
            {
                this.byteBoxes[j].Text = rp.Command[j].ToString("X2");
            }
            this.numResponseLength.Value = rp.ResponseLength;
            this.numValueStart.Value = rp.ResponseAnswerStart;
            // An item is selected only if its text equals the stored number; otherwise the earlier
            // selection stays.
            this.SelectInCombobox(this.cbxValueLength, rp.ResponseAnswerLength);
            this.SelectInCombobox(this.cbxValueDecimalPlace, rp.ResponseAnswerDecimalPlace);
            this.cbxValueSigned.SelectedIndex = (rp.ResponseAnswerSigned == ModbusReading.Signed.OnlyPositive) ? 0 : 1;
        }

        private void OnChangeActivated()
        {
            if (this.changeActivated != null)
            {
                this.changeActivated(this, new EventArgs());
            }
        }

        /// <summary>
        /// Leaving an empty box whose next box holds text puts "00" in it. The loop skips the last
        /// box because it has no next box.
        /// </summary>
        private void ht_Leave(object sender, EventArgs e)
        {
            HexTextBox box = sender as HexTextBox;
            for (int i = 0; i < (this.byteBoxes.Length - 1); i++)
            {
                if (this.byteBoxes[i] == box)
                {
                    bool hasTextNext = !string.IsNullOrEmpty(this.byteBoxes[i + 1].Text);
                    bool hasTextCurrent = !string.IsNullOrEmpty(this.byteBoxes[i].Text);
                    if (!hasTextCurrent && hasTextNext)
                    {
                        // This assignment fires ht_TextChanged for this box, which can fill
                        // earlier empty boxes in turn.
                        this.byteBoxes[i].Text = "00";
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// When box i (from the second box onward) gets text while box i-1 is empty, box i-1
        /// becomes "00". That assignment raises TextChanged on box i-1, so the fill runs back to
        /// the first box. For example, typing in ht4 with ht1 to ht3 empty fills ht3, then ht2,
        /// then ht1.
        /// </summary>
        private void ht_TextChanged(object sender, EventArgs e)
        {
            HexTextBox box = sender as HexTextBox;
            for (int i = 1; i < this.byteBoxes.Length; i++)
            {
                if (this.byteBoxes[i] == box)
                {
                    bool hasTextCurrent = !string.IsNullOrEmpty(this.byteBoxes[i].Text);
                    bool hasTextPrevious = !string.IsNullOrEmpty(this.byteBoxes[i - 1].Text);
                    if (hasTextCurrent && !hasTextPrevious)
                    {
                        this.byteBoxes[i - 1].Text = "00";
                    }
                    break;
                }
            }
        }

        public bool IsActive
        {
            get
            {
                return this.chbxActive.Checked;
            }
        }

        /// <summary>
        /// Parses each item's text as a byte and selects the first item equal to value. byte.Parse
        /// throws on an item that is not a number in 0 to 255.
        /// </summary>
        private void SelectInCombobox(ComboBox cbx, byte value)
        {
            for (int i = 0; i < cbx.Items.Count; i++)
            {
                if (byte.Parse(cbx.Items[i].ToString()) == value)
                {
                    cbx.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// All ten boxes are written into rp.Command, with empty boxes written as 0, so Command
        /// must hold at least ten entries.
        /// </summary>
        public void SaveTo(ModbusReading.ReadingParameter rp)
        {
            rp.Act = this.chbxActive.Checked ? ModbusReading.ActState.Enable : ModbusReading.ActState.Disable;
            for (int i = 0; i < this.byteBoxes.Length; i++)
            {
                if (string.IsNullOrEmpty(this.byteBoxes[i].Text))
                {
                    rp.Command[i] = 0;
                }
                else
                {
                    rp.Command[i] = byte.Parse(this.byteBoxes[i].Text, System.Globalization.NumberStyles.HexNumber);
                }
            }
            // CommandLength becomes the index of the first empty box, or 10 if none is empty. For
            // example, "01", "03", then empty gives 2.
            rp.CommandLength = (byte) this.byteBoxes.Length;
            for (int j = 0; j < this.byteBoxes.Length; j++)
            {
                if (string.IsNullOrEmpty(this.byteBoxes[j].Text))
                {
                    rp.CommandLength = (byte) j;
                    break;
                }
            }
            rp.ResponseLength = (byte) this.numResponseLength.Value;
            rp.ResponseAnswerStart = (byte) this.numValueStart.Value;
            // The combobox text is parsed, so it must be a plain number in byte range.
            rp.ResponseAnswerLength = byte.Parse(this.cbxValueLength.Text);
            rp.ResponseAnswerDecimalPlace = byte.Parse(this.cbxValueDecimalPlace.Text);
            rp.ResponseAnswerSigned = (this.cbxValueSigned.SelectedIndex == 0) ? ModbusReading.Signed.OnlyPositive : ModbusReading.Signed.PositiveNegative;
        }

        private void UpdateFormView()
        {
            this.pnl.Enabled = this.chbxActive.Checked;
            this.OnChangeActivated();
        }

        /// <summary>
        /// Explicit accessors forward to the private changeActivated event, which OnChangeActivated
        /// raises.
        /// </summary>
        public event EventHandler ChangeActivated
        {
            add
            {
                this.changeActivated += value;
            }
            remove
            {
                this.changeActivated -= value;
            }
        }

        private event EventHandler changeActivated;
    }
}
