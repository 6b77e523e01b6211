/*
 * Builds, at runtime, an editor for the analog output settings of one group. The designer controls
 * act as hidden templates that give positions, sizes and colours, and each metadata field gets a
 * row made of a title label, a clickable State control and a dimension label. All values live in
 * one settings object: loading from options, reading from the device and dialog edits all write
 * into it, and ShowValueinControls then repaints every tagged State control from it. Saving and
 * device writes read that object, never the controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SMAH1;
using NORRENO.Base;
using NORRENO.Base.File;
using NORRENO.UI.Controls;
using NORRENO.UI.Share;
using NORRENO.UI.Share.SettingSubForms;

namespace NORRENO.Settings.SubForms
{
    public partial class SettingAnalogOutputForm : Form, ISubForm
    {
        /// <summary>
        /// Text shown for a range field whose raw value is 0 when the field can be disabled.
        /// UpdateFieldRange compares the displayed text against it to tell whether the field is
        /// currently disabled, so the two uses must match.
        /// </summary>
        private const string DISABLE = "Disable";
        /// <summary>
        /// Picks which of the four AnalogOutputG slots the load and save methods use; any other
        /// value makes them throw.
        /// </summary>
        private Groups group;
        /// <summary>
        /// Holds the raw integer value of every field. Controls only mirror it and are rebuilt from
        /// it after each change.
        /// </summary>
        private FtuFieldSettingAnalogOutput ffc;
        public SettingAnalogOutputForm(Groups group)
        {
            InitializeComponent();
            this.group = group;
            Text = string.Format("{0}: {1}", Text, EnumInfoBase<Groups>.GetFieldDescription(group, 0));
            // CanChangeMultiParameter is set again after every CopyFrom and device read below, so
            // those places must stay in step with this one.
            ffc = new FtuFieldSettingAnalogOutput(group) { CanChangeMultiParameter = true };

            // CreateForm must run first because ShowValueinControls only fills State controls that
            // carry a field Tag, and only CreateForm makes those.
            CreateForm();
            ShowValueinControls();
        }
        private void CreateForm()
        {
            #region declare
            // Gaps between template controls give the spacing. With the designer values, dy = 24 -
            // 2 - 20 = 2, so each row is 20 + 2 = 22 pixels apart; dx = 310 - 180 - 125 = 5.
            int dy = lblTitleLast.Location.Y - lblTitleItemFirst.Location.Y - lblTitleItemFirst.Size.Height;
            int dx = stateFirst.Location.X - lblTitleItemFirst.Location.X - lblTitleItemFirst.Size.Width;
            // Templates stay in panel1 but hidden. stateFirst has no Tag, so ShowValueinControls
            // skips it, though EmptyControls still resets it.
            lblTitleItemFirst.Visible = false;
            lblTitleGroupFirst.Visible = false;
            lblTitleLast.Visible = false;
            lblDimFirst.Visible = false;
            stateFirst.Visible = false;
            lblLine.Visible = false;
            #endregion

            var fields = new List<FtuFieldSettingAnalogOutput.FieldInfo>();
            foreach (FtuFieldSettingAnalogOutput.Field field in EnumInfoBase<FtuFieldSettingAnalogOutput.Field>.GetFields())
            {
                fields.Add(FtuFieldSettingAnalogOutput.FieldInfoOf(field));
            }
            // Sorting by GroupIndex and then by enum value keeps each group contiguous, which the
            // group-change test in the loop below depends on.
            fields = fields.OrderBy(a => a.GroupIndex).ThenBy(a => (int)a.Field).ToList();

            var index = -1;
            // Starts one below the smallest GroupIndex so the first field always counts as a new
            // group and gets a title. First() throws if the enum has no fields.
            var groupIndex = fields.OrderBy(a => a.GroupIndex).Select(a => a.GroupIndex).First() - 1;
            foreach (FtuFieldSettingAnalogOutput.FieldInfo fi in fields)
            {
                index++;
                // Row position is index + GroupIndex, so each new group leaves one empty row when
                // GroupIndex values go up by one. A separator goes into that empty row before
                // every group except the first.
                if (groupIndex != fi.GroupIndex)
                {
                    if (index != 0)
                        CreateLine(index, fi, dx, dy);
                    groupIndex = fi.GroupIndex;
                    CreateTitle(index, fi, dx, dy);
                }
                CreateField(index, fi, dx, dy);
            }
        }
        private void CreateLine(int index, FtuFieldSettingAnalogOutput.FieldInfo fi, int dx, int dy)
        {
            var x = lblLine.Location.X;

            // The line sits one row above the group's title row. Example with row pitch 22 and top
            // 2: if group 0 has three fields, group 1 starts at index 3, so the line row is 3, y =
            // 3 * 22 + 2 = 68, plus |20 - 2| / 2 = 9, giving 77. That centres the 2-pixel line in
            // a 20-pixel row.
            var y = (index + fi.GroupIndex - 1) * (lblTitleItemFirst.Size.Height + dy) + lblTitleItemFirst.Location.Y;
            y += Math.Abs(lblTitleGroupFirst.Size.Height - lblLine.Size.Height) / 2;
            Label lblT = new Label();
            lblT.Location = new System.Drawing.Point(x, y);
            lblT.Name = "lblLine" + index.ToString();
            lblT.Size = lblLine.Size;
            // TabIndex values from 4000 and 5000 keep titles and lines after all field controls,
            // which use index * 3, +1 and +2.
            lblT.TabIndex = 5000 + (fi.GroupIndex + 1);
            lblT.Text = "";
            lblT.BackColor = lblLine.BackColor;
            lblT.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;

            panel1.Controls.Add(lblT);
        }
        private void CreateTitle(int index, FtuFieldSettingAnalogOutput.FieldInfo fi, int dx, int dy)
        {
            // An empty group title adds no label, but the row offset for the group still applies.
            if (string.IsNullOrEmpty(fi.GroupTitle))
                return;
            var x = lblTitleGroupFirst.Location.X;
            // The title shares a row with the group's first field, placed to the left of the item
            // label.
            var y = (index + fi.GroupIndex)* (lblTitleItemFirst.Size.Height + dy) + lblTitleItemFirst.Location.Y;

            Label lblT = new Label();
            lblT.Location = new System.Drawing.Point(x, y);
            lblT.Name = "lblT" + index.ToString();
            lblT.Size = lblTitleGroupFirst.Size;
            lblT.TabIndex = 4000 + (fi.GroupIndex + 1);
            lblT.Text = fi.GroupTitle;
            lblT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblT.BackColor = System.Drawing.SystemColors.ControlLight;

            panel1.Controls.Add(lblT);
        }
        private void CreateField(int index, FtuFieldSettingAnalogOutput.FieldInfo fi, int dx, int dy)
        {
            var x = 0;
            var y = (index + fi.GroupIndex) * (lblTitleItemFirst.Size.Height + dy) + lblTitleItemFirst.Location.Y;

            x = lblTitleItemFirst.Location.X;
            Label lblT = new Label();
            lblT.Location = new System.Drawing.Point(x, y);
            lblT.Name = "lbl" + index.ToString();
            lblT.Size = lblTitleItemFirst.Size;
            lblT.TabIndex = index * 3;
            lblT.Text = fi.ItemTitle;
            lblT.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            panel1.Controls.Add(lblT);

            x = stateFirst.Location.X;
            State stt = new State();
            stt.Location = new System.Drawing.Point(x, y);
            stt.Name = "stt" + index.ToString();
            stt.Size = stateFirst.Size;
            stt.TabIndex = index * 3 + 1;
            // The field enum is stored as an int. ShowValueinControls and State_Click cast it back
            // to find the field's metadata.
            stt.Tag = (int)fi.Field;
            stt.Text = "";
            stt.Click += new EventHandler(State_Click);
            // A field with no option items is a numeric range field, so it gets one display item
            // whose text is rewritten with the value. Otherwise each option becomes one item and
            // its index equals the stored raw value.
            if (fi.Items.Count == 0)
            {
                stt.Items.Add(new StateConfig() { BackColor = System.Drawing.SystemColors.Info, ForeColor = System.Drawing.SystemColors.InfoText, Text = "" });
            }
            else
            {
                for (int i = 0; i < fi.Items.Count; i++)
                {
                    stt.Items.Add(new StateConfig() { BackColor = System.Drawing.SystemColors.Info, ForeColor = System.Drawing.SystemColors.InfoText, Text = fi.Items[i] });
                }
            }
            // Placeholder selection until ShowValueinControls sets the real state.
            stt.StateIndex = 0;

            panel1.Controls.Add(stt);

            x = lblDimFirst.Location.X;
            lblT = new Label();
            lblT.Location = new System.Drawing.Point(x, y);
            lblT.Name = "dim" + index.ToString();
            lblT.Size = lblDimFirst.Size;
            lblT.TabIndex = index * 3 + 2;
            lblT.Text = fi.Dim;
            lblT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            panel1.Controls.Add(lblT);
        }

        #region ISubForm Members

        public Form View
        {
            get { return this; }
        }

        public void SaveToOption(LoadSaveSettingsVersion2.Options option)
        {
            switch (group)
            {
                case Groups.Group1: option.AnalogOutputG1.CopyFrom(ffc); break;
                case Groups.Group2: option.AnalogOutputG2.CopyFrom(ffc); break;
                case Groups.Group3: option.AnalogOutputG3.CopyFrom(ffc); break;
                case Groups.Group4: option.AnalogOutputG4.CopyFrom(ffc); break;
                default: throw new Exception("Not support group!");
            }
        }

        public void LoadFromOption(LoadSaveSettingsVersion2.Options option)
        {
            switch (group)
            {
                case Groups.Group1: ffc.CopyFrom(option.AnalogOutputG1); break;
                case Groups.Group2: ffc.CopyFrom(option.AnalogOutputG2); break;
                case Groups.Group3: ffc.CopyFrom(option.AnalogOutputG3); break;
                case Groups.Group4: ffc.CopyFrom(option.AnalogOutputG4); break;
                default: throw new Exception("Not support group!");
            }
            // Re-applied after CopyFrom, then the controls are refreshed from the loaded values.
            ffc.CanChangeMultiParameter = true;
            ShowValueinControls();
        }

        public void SaveToOption(LoadSaveSettingsVersion3.Options option)
        {
            switch (group)
            {
                case Groups.Group1: option.AnalogOutputG1.CopyFrom(ffc); break;
                case Groups.Group2: option.AnalogOutputG2.CopyFrom(ffc); break;
                case Groups.Group3: option.AnalogOutputG3.CopyFrom(ffc); break;
                case Groups.Group4: option.AnalogOutputG4.CopyFrom(ffc); break;
                default: throw new Exception("Not support group!");
            }
        }

        public void LoadFromOption(LoadSaveSettingsVersion3.Options option)
        {
            switch (group)
            {
                case Groups.Group1: ffc.CopyFrom(option.AnalogOutputG1); break;
                case Groups.Group2: ffc.CopyFrom(option.AnalogOutputG2); break;
                case Groups.Group3: ffc.CopyFrom(option.AnalogOutputG3); break;
                case Groups.Group4: ffc.CopyFrom(option.AnalogOutputG4); break;
                default: throw new Exception("Not support group!");
            }
            ffc.CanChangeMultiParameter = true;
            ShowValueinControls();
        }

        public bool ReadFromDevice(ConnectionManager con, FtuFieldInfo deviceVersion)
        {
            if (con == null) throw new ArgumentNullException("con");
            // The device read runs on the calling thread, and only the control updates are
            // marshalled to the UI thread. On failure the controls are blanked rather than left
            // showing old values.
            var ret = con.ReadFromDevice(ffc);
            ffc.CanChangeMultiParameter = true;
            this.UIThreadInvoke(() =>
                {
                    if (ret)
                        ShowValueinControls();
                    else
                        EmptyControls();
                });
            return ret;
        }

        public bool WriteToDevice(ConnectionManager con, FtuFieldInfo deviceVersion)
        {
            // Writes ffc as it stands. It is already current because every dialog edit writes
            // straight into it.
            return con.WriteToDevice(ffc);
        }

        #endregion
        private void ShowValueinControls()
        {
            foreach (Control c in panel1.Controls)
            {
                State stt = c as State;
                if (stt != null && stt.Tag != null)
                {
                    FtuFieldSettingAnalogOutput.Field field = (FtuFieldSettingAnalogOutput.Field)(int)stt.Tag;
                    FtuFieldSettingAnalogOutput.FieldInfo fi = FtuFieldSettingAnalogOutput.FieldInfoOf(field);
                    if (fi.Items.Count == 0)
                    {
                        // For a field that can be disabled, a raw 0 means disabled and is shown as
                        // DISABLE instead of a number.
                        if (fi.HasDisable && ffc[field] == 0)
                        {
                            stt.Items[0].Text = DISABLE;
                            stt.StateIndex = 0;
                        }
                        else
                        {
                            // Scales the raw integer by the decimal places. For example, raw 1234
                            // with DecimalPlace 2 gives 1234 / 100 = 12.34, shown as "12.34" by
                            // format F2.
                            stt.Items[0].Text = (ffc[field] / (Math.Pow(10, fi.DecimalPlace))).ToString("F" + fi.DecimalPlace.ToString());
                            stt.StateIndex = 0;
                        }
                    }
                    else
                        stt.StateIndex = (int)ffc[field];
                }
            }
        }
        private void EmptyControls()
        {
            foreach (Control c in panel1.Controls)
            {
                State stt = c as State;
                if (stt != null)
                {
                    // Index -1 clears the selection so no value is shown.
                    stt.StateIndex = -1;
                }
            }
        }
        private void State_Click(object sender, EventArgs e)
        {
            State stt = sender as State;
            if (stt.Tag != null)
            {
                FtuFieldSettingAnalogOutput.FieldInfo fi = FtuFieldSettingAnalogOutput.FieldInfoOf((FtuFieldSettingAnalogOutput.Field)(int)stt.Tag);
                if (fi.Items.Count == 0)
                {
                    UpdateFieldRange(stt, fi);
                }
                else
                {
                    UpdateFieldOption(stt, fi);
                }
                // Repaints all controls from ffc, including after a cancelled dialog.
                ShowValueinControls();
            }
        }
        private void UpdateFieldRange(State stt, FtuFieldSettingAnalogOutput.FieldInfo fi)
        {
            // Metadata limits are raw integers. For example, DecimalPlace 1 gives scale 10, so Min
            // 0 and Max 500 become 0 to 50.0 in the dialog.
            var scale = (int)Math.Pow(10, fi.DecimalPlace);
            RangeForm dlg = new RangeForm()
            {
                Text = "Setting Analog Output",
                Text2 = fi.FullTitle,
                DecimalPlaces = fi.DecimalPlace,
                Minimum = fi.Min / (decimal)(scale),
                Maximum = fi.Max / (decimal)(scale),
                Increment = fi.Step / (decimal)(scale),
                Dimention = fi.Dim,
                HasDisable = fi.HasDisable
            };
            if (fi.HasDisable)
            {
                // The disabled state is read back from the displayed text set by
                // ShowValueinControls.
                if (string.Compare(stt.Items[0].Text, DISABLE) == 0)
                {
                    dlg.IsDisable = true;
                    dlg.Value = dlg.Minimum;
                }
                else
                {
                    dlg.IsDisable = false;
                    // Parses text produced by ToString("F…") under the same current culture, so
                    // the round trip matches.
                    dlg.Value = decimal.Parse(stt.Items[0].Text);
                }
            }
            else
            {
                dlg.Value = decimal.Parse(stt.Items[0].Text);
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (fi.HasDisable)
                {
                    if (dlg.IsDisable)
                        ffc[fi.Field] = 0;
                    else
                        ffc[fi.Field] = (ushort)(dlg.Value * scale);
                }
                else
                {
                    ffc[fi.Field] = (ushort)(dlg.Value * scale);
                }
            }
            // Needed because a form shown with ShowDialog is not disposed when it closes.
            dlg.Dispose();
        }
        private void UpdateFieldOption(State stt, FtuFieldSettingAnalogOutput.FieldInfo fi)
        {
            OptionForm dlg = new OptionForm()
            {
                Text = "Setting Analog Output",
                Text2 = fi.FullTitle,
                Dim = fi.Dim
            };
            foreach (StateConfig c in stt.Items)
            {
                dlg.Items.Add(c.Text);
            }
            // Preselects the option matching the current raw value.
            dlg.SelectedIndex = stt.StateIndex;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The chosen index becomes the raw value, mirroring how ShowValueinControls maps
                // the raw value to StateIndex.
                ffc[fi.Field] = (ushort)dlg.SelectedIndex;
            }
            dlg.Dispose();
        }
    }
}
