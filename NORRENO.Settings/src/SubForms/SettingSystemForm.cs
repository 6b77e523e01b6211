/*
 * Builds the System settings page at runtime, one row per FtuFieldSettingSystem field in enum
 * order, from hidden designer templates. Each row has a caption, a clickable State cell and a unit
 * label. The cells hold lists of option texts, and the raw value in ffc is used directly as the
 * selected item index. The Password field is always shown masked and is edited through PassForm.
 * Clicking a cell opens the matching dialog, stores the choice in ffc and then redraws every cell.
 * The ISubForm members copy ffc to and from saved options and the device.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using NORRENO.UI.Share;
using NORRENO.UI.Share.SettingSubForms;
using NORRENO.UI.Controls;
using NORRENO.Base;
using SMAH1;
using NORRENO.Base.File;

namespace NORRENO.Settings.SubForms
{
    public partial class SettingSystemForm : Form, ISubForm
    {
        #region fields

        private FtuFieldSettingSystem ffc;

        #endregion

        #region constructor(s)

        public SettingSystemForm()
        {
            InitializeComponent();

            // The flag is set again after each load and device read below.
            ffc = new FtuFieldSettingSystem() { CanChangeMultiParameter = true };

            CreateForm();
            ShowValueinControls();
        }

        #endregion

        #region members

        private void CreateForm()
        {
            // With the designer layout dy = 2 and dx = 5. CreateField steps x with dx, giving 180,
            // then 180 + 125 + 5 = 310 for the cell, then 310 + 110 + 5 = 425 for the unit.
            int dy = lblTitleLast.Location.Y - lblTitleItemFirst.Location.Y -
                     lblTitleItemFirst.Size.Height;
            int dx = stateFirst.Location.X - lblTitleItemFirst.Location.X -
                     lblTitleItemFirst.Size.Width;

            lblTitleItemFirst.Visible = false;
            lblTitleGroupFirst.Visible = false;
            lblTitleLast.Visible = false;
            lblDimFirst.Visible = false;
            stateFirst.Visible = false;
            lblLine.Visible = false;

            // There is no grouping here: rows follow the order GetFields returns, one per field.
            int index = -1;
            foreach (FtuFieldSettingSystem.Field f in EnumInfoBase<FtuFieldSettingSystem.Field>.GetFields())
            {
                index++;

                FtuFieldSettingSystem.FieldInfo fi = FtuFieldSettingSystem.FieldInfoOf(f);
                CreateField(index, fi, dx, dy);
            }
        }
        private void CreateField(int index, FtuFieldSettingSystem.FieldInfo fi, int dx, int dy)
        {
            int x;
            // For example, index 3 gives y = 3 * (20 + 2) + 2 = 68.
            int y = index * (lblTitleItemFirst.Size.Height + dy) + lblTitleItemFirst.Location.Y;
            //Title of Param
            x = lblTitleItemFirst.Location.X;
            Label lblPara;
            lblPara = new Label();
            lblPara.Location = new System.Drawing.Point(x, y);
            lblPara.Name = "lbl" + index.ToString();
            lblPara.Size = lblTitleItemFirst.Size;
            lblPara.TabIndex = index * 3;
            lblPara.Text = fi.Title;
            lblPara.TextAlign = ContentAlignment.MiddleRight;

            panel1.Controls.Add(lblPara);
            //state
            x += lblTitleItemFirst.Size.Width + dx;
            State s = new State();
            s.Location = new System.Drawing.Point(x, y);
            s.Name = "stt" + index.ToString();
            s.Size = stateFirst.Size;
            s.TabIndex = index * 3 + 1;
            // The enum value is kept as an int, and a null Tag marks a State that is not a field,
            // such as the hidden template.
            s.Tag = (int)fi.Field;
            s.Text = "";
            s.Click += State_Click;
            // A field without option texts gets one blank item. Otherwise item i carries option i,
            // so that StateIndex equals the raw value stored in ffc.
            if (fi.Items.Count == 0)
                s.Items.Add(new StateConfig() { BackColor = SystemColors.Info, ForeColor = SystemColors.InfoText, Text = "" });
            else
                for (int i = 0; i < fi.Items.Count; i++)
                {
                    s.Items.Add(new StateConfig()
                    {
                        BackColor = SystemColors.Info,
                        ForeColor = SystemColors.InfoText,
                        Text = fi.Items[i]
                    });
                }
            s.StateIndex = 0;

            panel1.Controls.Add(s);
            //dim
            x += stateFirst.Size.Width + dx;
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
            option.System.CopyFrom(ffc);
        }
        public void LoadFromOption(LoadSaveSettingsVersion2.Options option)
        {
            ffc.CopyFrom(option.System);
            ffc.CanChangeMultiParameter = true;
            ShowValueinControls();
        }
        public void SaveToOption(LoadSaveSettingsVersion3.Options option)
        {
            option.System.CopyFrom(ffc);
        }
        public void LoadFromOption(LoadSaveSettingsVersion3.Options option)
        {
            ffc.CopyFrom(option.System);
            ffc.CanChangeMultiParameter = true;
            ShowValueinControls();
        }
        public bool ReadFromDevice(ConnectionManager con, FtuFieldInfo deviceVersion)
        {
            if (con == null) throw new ArgumentNullException("con");

            bool ret;
            ret = con.ReadFromDevice(ffc);
            ffc.CanChangeMultiParameter = true; // ReadFromDevice reset CanChangeMultiParameter to False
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

                FtuFieldSettingSystem.Field ff;
                ff = (FtuFieldSettingSystem.Field)s.Tag;

                if (ff == FtuFieldSettingSystem.Field.Password)
                {
                    // The password value is never shown; only the mask text goes into the single
                    // item.
                    s.Items[0].Text = "****";
                    s.StateIndex = 0;
                }
                else
                {
                    // The raw value selects the option text directly; for example, a raw 2 shows
                    // the third item.
                    s.StateIndex = ffc[ff];
                }
            }
        }
        private void EmptyControls()
        {
            foreach (Object o in panel1.Controls)
            {
                State s = o as State;
                if (s == null) continue;

                // -1 leaves every cell with no item selected after a failed device read.
                s.StateIndex = -1;
            }
        }

        private void State_Click(object sender, EventArgs e)
        {
            State stt = sender as State;
            if (stt.Tag == null) return;

            FtuFieldSettingSystem.Field ff;
            ff = (FtuFieldSettingSystem.Field)stt.Tag;
            FtuFieldSettingSystem.FieldInfo fi = FtuFieldSettingSystem.FieldInfoOf(ff);

            if (ff == FtuFieldSettingSystem.Field.Password)
                UpdateFieldPassword();
            else
                UpdateFieldOption(stt, fi);

            ShowValueinControls();
        }
        private void UpdateFieldPassword()
        {
            PassForm f = new PassForm()
            {
                Text = "Setting System"
            };
            if (f.ShowDialog() == DialogResult.OK)
            {
                // The password is stored as a 16-bit number, so the text must parse as 0 to 65535;
                // otherwise UInt16.Parse throws.
                ffc[FtuFieldSettingSystem.Field.Password] = UInt16.Parse(f.Password);
            }
            f.Dispose();
        }
        private void UpdateFieldOption(State stt, FtuFieldSettingSystem.FieldInfo fi)
        {
            OptionForm f = new OptionForm()
            {
                Text = "Setting System",
                Text2 = fi.Title,
                Dim = fi.Dim
            };
            // The dialog offers the same texts as the cell, in the same order, so its index maps
            // straight back to a raw value.
            foreach (StateConfig s in stt.Items)
                f.Items.Add(s.Text);
            f.SelectedIndex = stt.StateIndex;
            if (f.ShowDialog() == DialogResult.OK)
            {
                // The chosen index becomes the raw value, keeping the index-equals-value rule that
                // ShowValueinControls relies on.
                ffc[fi.Field] = (UInt16)f.SelectedIndex;
            }
            f.Dispose();
        }

        #endregion
    }
}
