/*
 * Builds the I/O settings page at run time: the designer's controls in panel1 serve only as hidden
 * templates for position and size, and each shown field gets one row made of a title label, a
 * clickable State and a unit label, arranged in groups with optional group titles and separator
 * lines. All values live in the single ffc object, so loading options or reading the device copies
 * into it, saving or writing copies out of it, and ShowValueinControls repaints every tagged State
 * from it. Clicking a State opens a range dialog or an option dialog, stores the result in ffc,
 * then repaints. CanChangeMultiParameter is set to true again after every copy into ffc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using NORRENO.UI.Controls;
using NORRENO.UI.Share;
using NORRENO.Base;
using NORRENO.Base.File;
using NORRENO.UI.Share.SettingSubForms;
using SMAH1;

namespace NORRENO.Settings.SubForms
{
    public partial class SettingIOForm : Form, ISubForm
    {
        /// <summary>
        /// Holds the current value of every I/O field; the controls only display it, and each
        /// change goes through the indexer before a repaint.
        /// </summary>
        private FtuFieldSettingIO ffc;

        /// <summary>
        /// InitializeComponent must run before CreateForm, which reads the template controls'
        /// geometry, and ffc must exist before ShowValueinControls reads from it.
        /// </summary>
        public SettingIOForm()
        {
            InitializeComponent();

            ffc = new FtuFieldSettingIO();
            ffc.CanChangeMultiParameter = true;
            CreateForm();
            ShowValueinControls();

        }

        private void CreateForm()
        {
            // With the designer layout, diffY is the gap between rows, 24 - 2 - 20 = 2, so each
            // row is 20 + 2 = 22 pixels apart.
            int diffY = lblTitleLast.Location.Y - lblTitleItemFirst.Location.Y - lblTitleItemFirst.Size.Height;
            int diffX = stateFirst.Location.X - lblTitleItemFirst.Location.X - lblTitleItemFirst.Size.Width;

            // The templates stay in panel1.Controls; stateFirst has no Tag, so the repaint loop
            // skips it.
            lblTitleItemFirst.Visible = false;
            lblTitleGroupFirst.Visible = false;
            lblTitleLast.Visible = false;
            lblDimFirst.Visible = false;
            stateFirst.Visible = false;
            lblLine.Visible = false;

            List<FtuFieldSettingIO.FieldInfo> lstFieldInfo = new List<FtuFieldSettingIO.FieldInfo>();
            foreach (FtuFieldSettingIO.Field field in EnumInfoBase<FtuFieldSettingIO.Field>.GetFields()) 
                lstFieldInfo.Add(FtuFieldSettingIO.FieldInfoOf(field));

            // Fields are ordered by group, then by enum value, and this order sets both the row
            // positions and the tab order.
            lstFieldInfo = lstFieldInfo.Where(a => a.Show).OrderBy(a => a.GroupIndex).ThenBy(a => (int)a.Field).ToList();

            int index = -1;
            // Starting one below the smallest GroupIndex makes the first field open a group; if no
            // field is shown, First throws InvalidOperationException.
            int groupIndex = lstFieldInfo.OrderBy(a => a.GroupIndex).Select(a => a.GroupIndex).First() - 1;
            foreach (FtuFieldSettingIO.FieldInfo fi in lstFieldInfo)
            {
                index++;
                if (groupIndex != fi.GroupIndex)
                {
                    // Only later groups get a separator line, so none is drawn above the first
                    // group.
                    if (index != 0)
                    {
                        CreateLine(index, fi, diffX, diffY);
                    }

                    groupIndex = fi.GroupIndex;
                    CreateTitle(index, fi, diffX, diffY);
                }
                CreateField(index, fi, diffX, diffY);
            }
        }

        private void CreateLine(int index, FtuFieldSettingIO.FieldInfo fi, int dx, int dy)
        {
            int x = lblLine.Location.X;
            // Fields sit in row index + GroupIndex, and the line goes one row above that. For
            // example, index 3 and GroupIndex 1 give row 3, so y = 3 * 22 + 2 = 68, plus |20 - 2|
            // / 2 = 9, which is 77.
            int y = (index + fi.GroupIndex - 1) * (lblTitleItemFirst.Size.Height + dy) + lblTitleItemFirst.Location.Y;
            y += Math.Abs(lblTitleGroupFirst.Size.Height - lblLine.Size.Height) / 2;

            Label lbl = new Label();
            lbl.Location = new System.Drawing.Point(x, y);
            lbl.Name = "lblLine" + index.ToString();
            lbl.Size = lblLine.Size;
            // The 5000 range for lines and 4000 for titles keep them apart from field tab indexes,
            // which are index * 3 to index * 3 + 2.
            lbl.TabIndex = 5000 + fi.GroupIndex + 1;
            lbl.Text = "";
            lbl.BackColor = lblLine.BackColor;
            lbl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

            panel1.Controls.Add(lbl);

        }

        private void CreateTitle(int index, FtuFieldSettingIO.FieldInfo fi, int dx, int dy)
        {
            // An empty group title skips the label, but the field rows still shift by GroupIndex.
            if (string.IsNullOrEmpty(fi.GroupTitle)) return;

            int x = lblTitleGroupFirst.Location.X;
            // The title is placed in the same row as the group's first field, to the left of the
            // field's title label.
            int y = (index + fi.GroupIndex) * (lblTitleItemFirst.Size.Height + dy) + lblTitleItemFirst.Location.Y;

            Label lbl = new Label();
            lbl.Location = new System.Drawing.Point(x, y);
            lbl.Name = "lblT" + index.ToString();
            lbl.Size = lblTitleGroupFirst.Size;
            lbl.TabIndex = 4000 + fi.GroupIndex + 1;
            lbl.Text = fi.GroupTitle;
            lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl.BackColor = SystemColors.ControlLight;

            panel1.Controls.Add(lbl);
        }

        private void CreateField(int index, FtuFieldSettingIO.FieldInfo fi, int dx, int dy)
        {
            int x = 0;
            int y = (index + fi.GroupIndex) * (lblTitleItemFirst.Size.Height + dy) + lblTitleItemFirst.Location.Y;
            x = lblTitleItemFirst.Location.X;
            Label lbl = new Label();
            lbl.Location = new System.Drawing.Point(x, y);
            lbl.Name = "lbl" + index.ToString();
            lbl.Size = lblTitleItemFirst.Size;
            lbl.TabIndex = index * 3;
            lbl.Text = fi.ItemTitle;
            lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            panel1.Controls.Add(lbl);


            x = stateFirst.Location.X;
            State stt = new State();
            stt.Location = new System.Drawing.Point(x, y);
            stt.Name = "stt" + index.ToString();
            stt.Size = stateFirst.Size;
            stt.TabIndex = index * 3 + 1;
            // The Tag stores the field as an int; ShowValueinControls and State_Click cast it back
            // to select the value in ffc.
            stt.Tag = (int)fi.Field;
            stt.Text = "";
            stt.Click += new EventHandler(State_Click);
            // A field with no items is a free numeric value shown as text in one state; otherwise
            // each item is one state, and the stored value is the state index.
            if (fi.Items.Count == 0)
            {
                stt.Items.Add(new StateConfig() { BackColor = SystemColors.Info, ForeColor = SystemColors.InfoText, Text = "" });
            }
            else
            {
                for (int k = 0; k < fi.Items.Count; k++)
                {
                    stt.Items.Add(new StateConfig()
                    {
                        BackColor = SystemColors.Info,
                        ForeColor = SystemColors.InfoText,
                        Text =  fi.Items[k] 
                    }

                    );
                }
            }
            // This index is only a starting point; ShowValueinControls sets the real value from
            // ffc.
            stt.StateIndex = 0;
            panel1.Controls.Add(stt);

            x = lblDimFirst.Location.X;
            lbl = new Label();
            lbl.Location = new System.Drawing.Point(x, y);
            lbl.Name = "dim" + index.ToString();
            lbl.Size = lblDimFirst.Size;
            lbl.TabIndex = index * 3 + 2;
            lbl.Text = fi.Dim;
            lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            panel1.Controls.Add(lbl);

        }

        #region ISubForm
        public Form View
        {
            get { return this; }
        }

        /// <summary>
        /// The Version2 and Version3 overloads do the same copies, each for its own options type.
        /// </summary>
        public void SaveToOption(LoadSaveSettingsVersion2.Options option)
        {
            option.IO.CopyFrom(this.ffc);
        }
        public void LoadFromOption(LoadSaveSettingsVersion2.Options option)
        {
            this.ffc.CopyFrom(option.IO);
            // Set again after CopyFrom so a loaded IO object cannot leave the flag turned off.
            this.ffc.CanChangeMultiParameter = true;
            ShowValueinControls();
        }


        public void SaveToOption(LoadSaveSettingsVersion3.Options option)
        {
            option.IO.CopyFrom(this.ffc);
        }
        public void LoadFromOption(LoadSaveSettingsVersion3.Options option)
        {
            this.ffc.CopyFrom(option.IO);
            this.ffc.CanChangeMultiParameter = true;
            ShowValueinControls();
        }

        /// <summary>
        /// Read value from device
        /// </summary>
        /// <param name="con">Connection</param>
        /// <param name="deviceVersion">Device version </param>
        /// <returns></returns>
        public bool ReadFromDevice(ConnectionManager con, FtuFieldInfo deviceVersion)
        {
            // The device read fills ffc directly, and the controls are then updated through
            // UIThreadInvoke so they change on the UI thread.
            if (con == null) throw new ArgumentNullException("con");
            bool ret = con.ReadFromDevice(ffc);
            ffc.CanChangeMultiParameter = true;

            this.UIThreadInvoke(() =>
            {
                if (ret)
                {
                    ShowValueinControls();
                }
                else
                {
                    EmptyControls();
                }
            });

            // Returns the result of the read; on failure the States are blanked, but ffc keeps
            // whatever the read left in it.
            return ret;
        }

        /// <summary>
        /// Write value to device
        /// </summary>
        /// <param name="con">Connection</param>
        /// <param name="deviceVersion">Device version </param>
        /// <returns></returns>
        public bool WriteToDevice(ConnectionManager con, FtuFieldInfo deviceVersion)
        {
            // Sends the current ffc values as they are; it relies on the last repaint having
            // matched what the user sees.
            return con.WriteToDevice(ffc);
        }
        #endregion

        #region Show value
        /// <summary>
        /// For a numeric field, the value is written as the text of its single state; for an option
        /// field, the value becomes the StateIndex.
        /// </summary>
        private void ShowValueinControls()
        {
            foreach (object obj in panel1.Controls)
            {
                State stt = obj as State;
                if (stt != null)
                {
                    if (stt.Tag != null)
                    {
                        FtuFieldSettingIO.Field field = (FtuFieldSettingIO.Field)(int)stt.Tag;
                        if (FtuFieldSettingIO.FieldInfoOf(field).Items.Count == 0)
                        {
                            stt.Items[0].Text = this.ffc[field].ToString();
                            stt.StateIndex = 0;
                        }
                        else
                        {
                            stt.StateIndex = this.ffc[field];
                        }
                    }
                }
            }
        }
        #endregion

        #region Empty value
        /// <summary>
        /// An index of -1 blanks every State, including the hidden template, without changing ffc.
        /// </summary>
        private void EmptyControls()
        {
            foreach (object obj in panel1.Controls)
            {
                State stt = obj as State;
                if (stt != null)
                {
                    stt.StateIndex = -1;
                }
            }
        }
        #endregion

        #region State_Click
        /// <summary>
        /// The field's item count decides which dialog opens, and the repaint runs even if the
        /// dialog is cancelled.
        /// </summary>
        private void State_Click(object sender, EventArgs e)
        {
            State stt = sender as State;
            if (stt.Tag != null)
            {
                FtuFieldSettingIO.FieldInfo fi = FtuFieldSettingIO.FieldInfoOf((FtuFieldSettingIO.Field)(int)stt.Tag);
                if (fi.Items.Count == 0)
                {
                    UpdateFieldRange(stt, fi);
                }
                else
                {
                    UpdateFieldOption(stt, fi);
                }
                ShowValueinControls();
            }

        }

        private void UpdateFieldRange(State stt, FtuFieldSettingIO.FieldInfo fi)
        {
            RangeForm frm = new RangeForm();
            frm.Text = "Setting I/O";
            frm.Text2 = fi.FullTitle;
            frm.Minimum = fi.Min;
            frm.Maximum = fi.Max;
            frm.Increment = fi.Step;
            // The start value is parsed from the State's text, so it depends on
            // ShowValueinControls having written a plain integer there.
            frm.Value = int.Parse(stt.Items[0].Text);
            frm.Dimention = fi.Dim;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The dialog's value is cast to ushort to match the type stored in ffc.
                this.ffc[fi.Field] = (ushort)frm.Value;
            }
            // ShowDialog does not dispose the form on close, so it is disposed here once the
            // result has been read.
            frm.Dispose();
        }

        private void UpdateFieldOption(State stt, FtuFieldSettingIO.FieldInfo fi)
        {
            OptionForm frm = new OptionForm();
            frm.Text = "Setting I/O";
            frm.Text2 = fi.FullTitle;
            frm.Dim = fi.Dim;

            // The dialog's choices are copied from the State's items, so a choice's position
            // equals the value stored in ffc.
            foreach (StateConfig sc in stt.Items)
            {
                frm.Items.Add(sc.Text);
            }

            frm.SelectedIndex = stt.StateIndex;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                this.ffc[fi.Field] = (ushort)frm.SelectedIndex;
            }
            frm.Dispose();
        }
        #endregion
    }
}
