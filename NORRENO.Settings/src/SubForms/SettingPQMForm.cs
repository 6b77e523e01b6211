/*
 * Builds a scrollable PQM settings page at runtime from the field descriptions of
 * FtuFieldSettingPQM. Each field gets one row with a caption, a clickable State value cell and a
 * unit label, and rows are grouped with optional group titles and separator lines. The
 * designer-placed template controls only supply positions and sizes, and are hidden afterwards.
 * All values live as raw integers in ffc: ShowValueinControls renders them scaled by DecimalPlace,
 * and clicking a cell opens a RangeForm whose result is written back into ffc before every cell is
 * redrawn. The ISubForm members copy ffc to and from saved options or the device connection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using SMAH1;
using NORRENO.Base;
using NORRENO.Base.File;
using NORRENO.UI.Share;
using NORRENO.UI.Share.SettingSubForms;
using NORRENO.UI.Controls;

namespace NORRENO.Settings.SubForms
{
    public partial class SettingPQMForm : Form, ISubForm
    {
        #region fields
        /// <summary>
        /// Shown in the cell of a HasDisable field whose raw value is 0. UpdateFieldRange compares
        /// the cell text against this constant to tell a disabled field from a number, so both uses
        /// must keep the same text.
        /// </summary>
        private const string DISABLE = "Disable";

        /// <summary>
        /// Holds the values being edited; every cell is drawn from it, and saving or writing to the
        /// device reads from it.
        /// </summary>
        private FtuFieldSettingPQM ffc;

        #endregion

        #region constructor(s)

        public SettingPQMForm()
        {
            InitializeComponent();

            // The flag is set again after each load and device read below.
            ffc = new FtuFieldSettingPQM() { CanChangeMultiParameter = true };

            // CreateForm must run first, because ShowValueinControls only finds the State cells
            // that CreateForm adds to panel1.
            CreateForm();
            ShowValueinControls();
        }

        #endregion

        #region members

        private void CreateForm()
        {
            // With the designer layout dy = 24 - 2 - 20 = 2 px between rows, and dx = 310 - 180 -
            // 125 = 5 px between caption and cell.
            int dy = lblTitleLast.Location.Y - lblTitleItemFirst.Location.Y -
                     lblTitleItemFirst.Size.Height;
            int dx = stateFirst.Location.X - lblTitleItemFirst.Location.X -
                     lblTitleItemFirst.Size.Width;

            // The templates stay in panel1. stateFirst has no Tag, so ShowValueinControls skips
            // it, while EmptyControls still sets its StateIndex to -1.
            lblTitleItemFirst.Visible = false;
            lblTitleGroupFirst.Visible = false;
            lblTitleLast.Visible = false;
            lblDimFirst.Visible = false;
            stateFirst.Visible = false;
            lblLine.Visible = false;

            List<FtuFieldSettingPQM.FieldInfo> fields = new List<FtuFieldSettingPQM.FieldInfo>();
            foreach (FtuFieldSettingPQM.Field f in EnumInfoBase<FtuFieldSettingPQM.Field>.GetFields())
            {
                fields.Add(FtuFieldSettingPQM.FieldInfoOf(f));
            }
            // Sorting by GroupIndex keeps each group contiguous, which the group-change test in
            // the loop below depends on.
            fields = fields.OrderBy(a => a.GroupIndex).ThenBy(a => (int)a.Field).ToList();

            // index counts rows across all groups. Row y positions and control names are derived
            // from it, so it must rise by exactly one per field.
            int index = -1;
            // Starts one below the smallest GroupIndex so that the first field always counts as a
            // new group and gets its title. An empty field list makes First throw.
            int groupIndex = fields.OrderBy(a => a.GroupIndex).Select(a => a.GroupIndex).First() - 1;
            foreach (FtuFieldSettingPQM.FieldInfo f in fields)
            {
                index++;

                if (groupIndex != f.GroupIndex)
                {
                    // No separator is drawn above the first group.
                    if (index != 0)
                        CreateLine(index, f, dx, dy);
                    groupIndex = f.GroupIndex;
                    CreateTitle(index, f, dx, dy);
                }
                CreateField(index, f, dx, dy);
            }
        }
        private void CreateLine(int index, FtuFieldSettingPQM.FieldInfo fi, int dx, int dy)
        {
            int x = lblLine.Location.X;
            // Rows sit at (index + GroupIndex) * 22 + 2, so each GroupIndex step pushes rows down
            // one slot, and the line goes in the slot just above. For example, with fields 0 to 2
            // in group 0 and field 3 in group 1, field 3 lands in slot 4 and the line in slot 3 at
            // y = 68.
            int y = (index + fi.GroupIndex - 1) * (lblTitleItemFirst.Size.Height + dy) + lblTitleItemFirst.Location.Y;
            // Centres the 2 px line in the 20 px row: 68 + |20 - 2| / 2 = 77.
            y += Math.Abs(lblTitleGroupFirst.Size.Height - lblLine.Size.Height) / 2;

            Label lblLine1;
            lblLine1 = new Label();
            lblLine1.Location = new System.Drawing.Point(x, y);
            lblLine1.Name = "lblLine" + index.ToString();
            lblLine1.Size = lblLine.Size;
            // Offsets of 5000 and 4000 put lines and titles after the field controls in tab order,
            // since those use index * 3 to index * 3 + 2.
            lblLine1.TabIndex = 5000 + (fi.GroupIndex + 1);
            lblLine1.Text = "";
            lblLine1.BackColor = lblLine.BackColor;
            lblLine1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            panel1.Controls.Add(lblLine1);
        }
        private void CreateTitle(int index, FtuFieldSettingPQM.FieldInfo fi, int dx, int dy)
        {
            // A group without a title still gets its row offset and separator; only the label is
            // skipped.
            if (string.IsNullOrEmpty(fi.GroupTitle))
                return;

            int x = lblTitleGroupFirst.Location.X;
            // The title shares the row of its group's first field but sits to its left, at the
            // template's X of 5 with width 170.
            int y = (index + fi.GroupIndex) * (lblTitleItemFirst.Size.Height + dy) + lblTitleItemFirst.Location.Y;

            Label lblTitle;
            lblTitle = new Label();
            lblTitle.Location = new System.Drawing.Point(x, y);
            lblTitle.Name = "lblT" + index.ToString();
            lblTitle.Size = lblTitleGroupFirst.Size;
            lblTitle.TabIndex = 4000 + (fi.GroupIndex + 1);
            lblTitle.Text = fi.GroupTitle;
            lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            lblTitle.BackColor = System.Drawing.SystemColors.ControlLight;

            panel1.Controls.Add(lblTitle);
        }
        private void CreateField(int index, FtuFieldSettingPQM.FieldInfo fi, int dx, int dy)
        {
            int x;
            int y = (index + fi.GroupIndex) * (lblTitleItemFirst.Size.Height + dy) + lblTitleItemFirst.Location.Y;
            //Title of Param
            x = lblTitleItemFirst.Location.X;
            Label lblPara;
            lblPara = new Label();
            lblPara.Location = new System.Drawing.Point(x, y);
            lblPara.Name = "lbl" + index.ToString();
            lblPara.Size = lblTitleItemFirst.Size;
            // Each row takes three consecutive tab stops: caption, value cell, unit.
            lblPara.TabIndex = index * 3;
            lblPara.Text = fi.ItemTitle;
            lblPara.TextAlign = ContentAlignment.MiddleRight;

            panel1.Controls.Add(lblPara);
            //state
            x = stateFirst.Location.X;
            State s = new State();
            s.Location = new System.Drawing.Point(x, y);
            s.Name = "stt" + index.ToString();
            s.Size = stateFirst.Size;
            s.TabIndex = index * 3 + 1;
            // The field's enum value is stored as an int. ShowValueinControls and State_Click cast
            // it back, and a null Tag marks a State that is not a field.
            s.Tag = (int)fi.Field;
            s.Text = "";
            s.Click += State_Click;
            // A single item whose Text ShowValueinControls rewrites with the formatted value;
            // StateIndex 0 selects it.
            s.Items.Add(new StateConfig() { BackColor = SystemColors.Info, ForeColor = SystemColors.InfoText, Text = "" });
            s.StateIndex = 0;

            panel1.Controls.Add(s);
            //dim
            x = lblDimFirst.Location.X;
            lblPara = new Label();
            lblPara.Location = new System.Drawing.Point(x, y);
            lblPara.Name = "dim" + index.ToString();
            lblPara.Size = lblDimFirst.Size;
            lblPara.TabIndex = index * 3 + 2;
            lblPara.Text = fi.Dim;
            lblPara.TextAlign = ContentAlignment.MiddleLeft;

            panel1.Controls.Add(lblPara);
        }
        #endregion

        #region ISubForm Members

        public Form View { get { return this; } }

        public void SaveToOption(LoadSaveSettingsVersion2.Options option)
        {
            option.PQM.CopyFrom(ffc);
        }
        public void LoadFromOption(LoadSaveSettingsVersion2.Options option)
        {
            ffc.CopyFrom(option.PQM);
            ffc.CanChangeMultiParameter = true;
            ShowValueinControls();
        }
        public void SaveToOption(LoadSaveSettingsVersion3.Options option)
        {
            option.PQM.CopyFrom(ffc);
        }
        public void LoadFromOption(LoadSaveSettingsVersion3.Options option)
        {
            ffc.CopyFrom(option.PQM);
            ffc.CanChangeMultiParameter = true;
            ShowValueinControls();
        }

        public bool ReadFromDevice(ConnectionManager con, FtuFieldInfo deviceVersion)
        {
            if (con == null) throw new ArgumentNullException("con");

            bool ret;
            ret = con.ReadFromDevice(ffc);
            ffc.CanChangeMultiParameter = true; // ReadFromDevice reset CanChangeMultiParameter to False
            // The cells are refreshed through UIThreadInvoke. After a failed read they are blanked
            // with StateIndex -1 instead of showing the previous values.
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
            return con.WriteToDevice(ffc);
        }

        #endregion

        #region local functions

        private void ShowValueinControls()
        {
            foreach (Object o in panel1.Controls)
            {
                State s = o as State;
                if (s == null) continue;
                if (s.Tag == null) continue;

                FtuFieldSettingPQM.Field ff;
                ff = (FtuFieldSettingPQM.Field)(int)s.Tag;
                FtuFieldSettingPQM.FieldInfo fi = FtuFieldSettingPQM.FieldInfoOf(ff);

                // For HasDisable fields a raw 0 means disabled rather than the number zero.
                if (fi.HasDisable && ffc[ff] == 0)
                {
                    s.Items[0].Text = DISABLE;
                }
                else
                {
                    // Raw 1234 with DecimalPlace 2 becomes 1234 / 100 = 12.34, formatted with "F2"
                    // as "12.34".
                    s.Items[0].Text = (ffc[ff] / Math.Pow(10.0, fi.DecimalPlace)).ToString("F" + fi.DecimalPlace.ToString());
                }

                s.StateIndex = 0;
            }
        }
        private void EmptyControls()
        {
            foreach (Object o in panel1.Controls)
            {
                State s = o as State;
                if (s == null) continue;

                s.StateIndex = -1;
            }
        }

        private void State_Click(object sender, EventArgs e)
        {
            State stt = sender as State;
            if (stt.Tag == null) return;

            FtuFieldSettingPQM.Field ff;
            ff = (FtuFieldSettingPQM.Field)(int)stt.Tag;
            FtuFieldSettingPQM.FieldInfo fi = FtuFieldSettingPQM.FieldInfoOf(ff);

            // The dialog edits ffc directly, so the cells are redrawn from ffc afterwards, whether
            // or not the user confirmed.
            UpdateFieldRange(stt, fi);

            ShowValueinControls();
        }
        private void UpdateFieldRange(State stt, FtuFieldSettingPQM.FieldInfo fi)
        {
            // scale is the fixed-point factor. With DecimalPlace 2 it is 100, so raw Min, Max and
            // Step values are divided by it for the dialog.
            int scale = (int)Math.Pow(10.0, fi.DecimalPlace);

            // Raw limits are turned into display units. For example, Min 50, Max 5000 and Step 10
            // with scale 100 give 0.50, 50.00 and 0.10.
            RangeForm f = new RangeForm()
            {
                Text = "Setting PQM",
                Text2 = fi.FullTitle,
                DecimalPlaces = fi.DecimalPlace,
                Minimum = (decimal)(fi.Min) / scale,
                Maximum = (decimal)(fi.Max) / scale,
                Increment = (decimal)(fi.Step) / scale,
                Dimention = fi.Dim,
                HasDisable = fi.HasDisable
            };
            //Set f.Value
            if (fi.HasDisable)
            {
                // The displayed text is the only record of the disabled state here, so it must
                // match DISABLE exactly.
                if (string.Compare(stt.Items[0].Text, DISABLE) == 0)
                {
                    f.IsDisable = true;
                    // A disabled field has no number of its own, so the dialog starts from
                    // Minimum.
                    f.Value = f.Minimum;
                }
                else
                {
                    f.IsDisable = false;
                    // The value is read back from the text ShowValueinControls wrote, using the
                    // same current culture for parsing as for formatting.
                    f.Value = Decimal.Parse(stt.Items[0].Text);
                }
            }
            else
            {
                f.Value = Decimal.Parse(stt.Items[0].Text);
            }
            //end set f.Value
            if (f.ShowDialog() == DialogResult.OK)
            {
                if (fi.HasDisable)
                {
                    if (f.IsDisable)
                    {
                        ffc[fi.Field] = 0;
                    }
                    else
                    {
                        // Converts back to the raw integer: 12.34 * 100 = 1234. A fractional
                        // remainder is truncated, and a result outside 0 to 65535 throws
                        // OverflowException.
                        ffc[fi.Field] = (ushort)(f.Value * scale);
                    }
                }
                else
                {
                    ffc[fi.Field] = (ushort)(f.Value * scale);
                }
            }
            // A form shown with ShowDialog is not disposed on close, so this releases it.
            f.Dispose();
        }

        #endregion
    }
}
