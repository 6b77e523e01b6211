/*
 * A Windows Forms settings page that builds its rows of communication parameters at runtime from
 * the field metadata of FtuFieldSettingCommunicationExtend, using the hidden designer controls
 * only as position and size templates. One FtuFieldSettingCommunicationExtend instance holds all
 * values: loading from option objects or reading from a device copies into it, and saving or
 * writing to a device copies out of it. ShowValueinControls repaints the generated State controls
 * from that instance, finding each field through the number stored in the control's Tag. Clicking
 * a State opens an IP, range or option dialog chosen by the field's metadata, stores the result in
 * the shared instance and repaints. The constructor's order matters: the designer controls must
 * exist before CreateForm measures them, and the rows must exist before values are shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using NORRENO.Base;
using NORRENO.Base.File;
using NORRENO.UI.Controls;
using NORRENO.UI.Share;
using NORRENO.UI.Share.SettingSubForms;
using SMAH1;

namespace NORRENO.Settings.SubForms
{
    public class SettingCommunicationForm : Form, ISubForm
    {
        /// <summary>
        /// The single value holder shared by every method here; the State controls only mirror it
        /// and never hold the values themselves.
        /// </summary>
        private FtuFieldSettingCommunicationExtend ffc;

        public SettingCommunicationForm()
        {
            this.InitializeComponent();

            this.ffc = new FtuFieldSettingCommunicationExtend();
            this.ffc.CanChangeMultiParameter = true;
            this.CreateForm();
            this.ShowValueinControls();
        }

        private void CreateForm()
        {
            // The gap between rows comes from two designer rows: 24 - 2 - 20 = 2 pixels, so the
            // row pitch used by the layout methods is 20 + 2 = 22. The horizontal gap dx is 310 -
            // 2... more exactly 310 - 180 - 125 = 5.
            int dy = this.lblTitleLast.Location.Y - this.lblTitleItemFirst.Location.Y - this.lblTitleItemFirst.Size.Height;
            int dx = this.stateFirst.Location.X - this.lblTitleItemFirst.Location.X - this.lblTitleItemFirst.Size.Width;

            // The templates stay in panel1.Controls after being hidden; stateFirst has no Tag, so
            // ShowValueinControls and State_Click pass over it.
            this.lblTitleItemFirst.Visible = false;
            this.lblTitleGroupFirst.Visible = false;
            this.lblTitleLast.Visible = false;
            this.lblDimFirst.Visible = false;
            this.stateFirst.Visible = false;
            this.lblLine.Visible = false;

            List<FtuFieldSettingCommunicationExtend.FieldInfo> fields = new List<FtuFieldSettingCommunicationExtend.FieldInfo>();
            foreach (FtuFieldSettingCommunicationExtend.Field field in EnumInfoBase<FtuFieldSettingCommunicationExtend.Field>.GetFields())
            {
                fields.Add(FtuFieldSettingCommunicationExtend.FieldInfoOf(field));
            }
            // Reserved fields get no row; sorting by group and then by numeric field value keeps
            // each group's fields next to each other.
            fields = fields.Where(a => !a.IsReserve).OrderBy(a => a.GroupIndex).ThenBy(a => (int)a.Field).ToList();

            int index = -1;
            // Starting one below the smallest group index makes the first field always open a
            // group. If every field is reserved the list is empty and First() throws
            // InvalidOperationException.
            int oldGroupIndex = fields.OrderBy(a => a.GroupIndex).Select(a => a.GroupIndex).First() - 1;
            foreach (FtuFieldSettingCommunicationExtend.FieldInfo fi in fields)
            {
                // index counts visible rows, not fields, and feeds both the y position and the tab
                // order.
                index++;

                if (oldGroupIndex != fi.GroupIndex)
                {
                    // The first group gets no separator above it; every later group does.
                    if (index != 0)
                    {
                        this.CreateLine(index, fi, dx, dy);
                    }

                    oldGroupIndex = fi.GroupIndex;
                    this.CreateTitle(index, fi, dx, dy);
                }

                // Only the first byte of an IP address gets a row, showing the whole address; the
                // other IP fields undo the increment and take no row.
                if (!fi.IsIP || fi.IsIPFirstByte)
                {
                    this.CreateField(index, fi, dx, dy);
                }
                else
                {
                    index--;
                }
            }
        }

        private void CreateLine(int index, FtuFieldSettingCommunicationExtend.FieldInfo fi, int dx, int dy)
        {
            int x = this.lblLine.Location.X;
            // Each step in GroupIndex adds one extra slot, and the separator uses the slot just
            // above its group's first row. With pitch 22, top 2 and slot 3, the line lands at 3 *
            // 22 + 2 = 68.
            int y = ((index + fi.GroupIndex - 1) * (this.lblTitleItemFirst.Size.Height + dy)) + this.lblTitleItemFirst.Location.Y;
            // This centres the 2-pixel line within a 20-pixel row: (20 - 2) / 2 = 9, moving the
            // example from 68 to 77.
            y += (Math.Abs(this.lblTitleGroupFirst.Size.Height - this.lblLine.Size.Height) / 2);

            Label lbl = new Label();
            lbl.Location = new System.Drawing.Point(x, y);
            lbl.Name = "lblLine" + index.ToString();
            lbl.Size = this.lblLine.Size;
            // Separator tab indices start at 5000 and title indices at 4000, which keeps them
            // after the field controls, numbered from index * 3.
            lbl.TabIndex = 5000 + (fi.GroupIndex + 1);
            lbl.Text = "";
            lbl.BackColor = this.lblLine.BackColor;
            lbl.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            panel1.Controls.Add(lbl);
        }

        private void CreateTitle(int index, FtuFieldSettingCommunicationExtend.FieldInfo fi, int dx, int dy)
        {
            // A group with no title gets no title label, but its rows are still laid out with the
            // extra group slot.
            if (string.IsNullOrEmpty(fi.GroupTitle))
            {
                return;
            }

            int x = this.lblTitleGroupFirst.Location.X;

            // The title uses the same slot as the group's first field row, sitting at the left of
            // it at x = 5 while the item label starts at x = 180.
            int y = ((index  + fi.GroupIndex) * (this.lblTitleItemFirst.Size.Height + dy)) + this.lblTitleItemFirst.Location.Y;

            Label lbl = new Label();
            lbl.Location = new System.Drawing.Point(x, y);
            lbl.Name = "lblT" + index.ToString();
            lbl.Size = this.lblTitleGroupFirst.Size;
            lbl.TabIndex = 4000 + (fi.GroupIndex + 1);
            lbl.Text = fi.GroupTitle;
            lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl.BackColor = System.Drawing.SystemColors.ControlLight;
            panel1.Controls.Add(lbl);
        }

        private void CreateField(int index, FtuFieldSettingCommunicationExtend.FieldInfo fi, int dx, int dy)
        {
            int x = 0;
            int y = ((index  + fi.GroupIndex) * (this.lblTitleItemFirst.Size.Height + dy)) + this.lblTitleItemFirst.Location.Y;

            {
                x = this.lblTitleItemFirst.Location.X;
                Label lbl = new Label();
                lbl.Location = new System.Drawing.Point(x, y);
                lbl.Name = "lbl" + index.ToString();
                lbl.Size = this.lblTitleItemFirst.Size;
                // Each row uses three tab indices in turn: label 3i, State 3i + 1, dimension 3i +
                // 2.
                lbl.TabIndex = index * 3;
                // Removing the " (Byte 1)" suffix lets an IP row's label name the whole address.
                lbl.Text = fi.ItemTitle.Replace(" (Byte 1)", "");
                lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                panel1.Controls.Add(lbl);
            }

            {
                x = this.stateFirst.Location.X;
                State stt = new State();
                stt.Location = new System.Drawing.Point(x, y);
                stt.Name = "stt" + index.ToString();
                stt.Size = this.stateFirst.Size;
                stt.TabIndex = (index * 3) + 1;
                // The field number in Tag is the only link between a control and its value.
                // ShowValueinControls and State_Click cast it back to the field enum.
                stt.Tag = (int)fi.Field;
                stt.Text = "";
                stt.Click += this.State_Click;

                // A numeric field gets one item whose text shows the value. An option field gets
                // one item per choice, so StateIndex equals the stored value.
                if (fi.Items.Count == 0)
                {
                    stt.Items.Add(new StateConfig() { BackColor = SystemColors.Info, ForeColor = SystemColors.InfoText, Text = "" });
                }
                else
                {
                    for (int i = 0; i < fi.Items.Count; i++)
                    {
                        stt.Items.Add(new StateConfig() { BackColor = SystemColors.Info, ForeColor = SystemColors.InfoText, Text = fi.Items[i] });
                    }
                }
                stt.StateIndex = 0;
                panel1.Controls.Add(stt);
            }

            {
                x = this.lblDimFirst.Location.X;
                Label lbl = new Label();
                lbl.Location = new System.Drawing.Point(x, y);
                lbl.Name = "dim" + index.ToString();
                lbl.Size = this.lblDimFirst.Size;
                lbl.TabIndex = (index * 3) + 2;
                lbl.Text = fi.Dim;
                lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                panel1.Controls.Add(lbl);
            }
        }

        public Form View
        {
            get
            {
                return this;
            }
        }

        public void SaveToOption(LoadSaveSettingsVersion2.Options option)
        {
            // Only the shared instance is copied out; anything typed into the controls is already
            // in it, because every edit writes there.
            option.Communication.CopyFrom(this.ffc);
        }

        public void LoadFromOption(LoadSaveSettingsVersion2.Options option)
        {
            // After copying in, the flag is set again as in the constructor, and the controls are
            // repainted to match.
            this.ffc.CopyFrom(option.Communication);
            this.ffc.CanChangeMultiParameter = true;
            this.ShowValueinControls();
        }

        public void SaveToOption(LoadSaveSettingsVersion3.Options option)
        {
            option.Communication.CopyFrom(this.ffc);
        }

        public void LoadFromOption(LoadSaveSettingsVersion3.Options option)
        {
            this.ffc.CopyFrom(option.Communication);
            this.ffc.CanChangeMultiParameter = true;
            this.ShowValueinControls();
        }

        public bool ReadFromDevice(ConnectionManager con, FtuFieldInfo deviceVersion)
        {
            if (con == null)
            {
                throw new ArgumentNullException("con");
            }

            bool ret = true;
            // Devices with HMI version 2.0 or 2.1 use the plain FtuFieldSettingCommunication
            // layout. A failed read in that branch leaves the shared values as they were.
            if (deviceVersion.HmiVersionMajor == 2 && deviceVersion.HmiVersionMinor <= 1)
            {
                FtuFieldSettingCommunication field = new FtuFieldSettingCommunication();
                ret = con.ReadFromDevice(field);
                if (ret)
                {
                    this.ffc.CopyFrom(field);
                }

                this.ffc.CanChangeMultiParameter = true;
            }
            else
            {
                // Newer versions read straight into the shared instance.
                ret = con.ReadFromDevice(this.ffc);
                this.ffc.CanChangeMultiParameter = true;
            }

            // Control updates go through UIThreadInvoke. On a failed read every State is blanked
            // rather than left showing earlier values.
            this.UIThreadInvoke(() =>
            {
                if (ret)
                {
                    this.ShowValueinControls();
                }
                else
                {
                    this.EmptyControls();
                }
            });

            return ret;
        }

        public bool WriteToDevice(ConnectionManager con, FtuFieldInfo deviceVersion)
        {
            bool ret = true;
            // The same version test as in reading: 2.0 and 2.1 receive a copy in the older layout,
            // and newer versions receive the extended instance.
            if (deviceVersion.HmiVersionMajor == 2 && deviceVersion.HmiVersionMinor <= 1)
            {
                FtuFieldSettingCommunication field = new FtuFieldSettingCommunication();
                field.CopyFrom(this.ffc);
                ret = con.WriteToDevice(field);
            }
            else
            {
                ret = con.WriteToDevice(this.ffc);
            }

            return ret;
        }

        private void ShowValueinControls()
        {
            // Every control in the panel is visited; only State controls with a Tag, meaning
            // generated rows, are updated.
            foreach (Control ci in panel1.Controls)
            {
                State st = ci as State;
                if (st == null)
                {
                    continue;
                }

                if (st.Tag == null)
                {
                    continue;
                }

                FtuFieldSettingCommunicationExtend.Field field = (FtuFieldSettingCommunicationExtend.Field)(int)st.Tag;
                FtuFieldSettingCommunicationExtend.FieldInfo fieldInfo = FtuFieldSettingCommunicationExtend.FieldInfoOf(field);
                // IP fields have a row only for the first byte, where the whole four-byte address
                // is shown as text. Other IP fields fall to the default branch and are skipped.
                if (fieldInfo.IsIP)
                {
                    switch (field)
                    {
                        case FtuFieldSettingCommunicationExtend.Field.TcpIpIpAddressByte1:
                            st.Items[0].Text = ConvertIpToText(this.ffc.IpAddress);
                            st.StateIndex = 0;
                            break;
                        case FtuFieldSettingCommunicationExtend.Field.TcpIpSubnetMaskByte1:
                            st.Items[0].Text = ConvertIpToText(this.ffc.SubnetMask);
                            st.StateIndex = 0;
                            break;
                        case FtuFieldSettingCommunicationExtend.Field.TcpIpGatewayByte1:
                            st.Items[0].Text = ConvertIpToText(this.ffc.Gateway);
                            st.StateIndex = 0;
                            break;
                        default:
                            break;
                    }

                    continue;
                }

                if (fieldInfo.Items.Count == 0)
                {
                    // Numeric fields show their raw value as text in their single item;
                    // UpdateFieldRange later parses that text back.
                    st.Items[0].Text = this.ffc[field].ToString();
                    st.StateIndex = 0;
                }
                else
                {
                    // For option fields the stored value is the choice index; a value of 2, for
                    // example, selects the third item.
                    st.StateIndex = this.ffc[field];
                }
            }
        }

        private static string ConvertIpToText(byte[] p)
        {
            if (p == null) { return ""; }
            if (p.Length < 4) { return ""; }
            return string.Format("{0}.{1}.{2}.{3}", p[0], p[1], p[2], p[3]);
        }

        private void EmptyControls()
        {
            // Runs after a failed device read; the hidden template State gets the same index as
            // the generated ones.
            foreach (Control ci in panel1.Controls)
            {
                State st = ci as State;
                if (st != null)
                {
                    st.StateIndex = -1;
                }
            }
        }

        private void State_Click(object sender, EventArgs e)
        {
            State stt = sender as State;
            // The handler is attached only to generated States, so sender is a State; the Tag
            // check still guards against untagged ones.
            if (stt.Tag != null)
            {
                FtuFieldSettingCommunicationExtend.FieldInfo fi = FtuFieldSettingCommunicationExtend.FieldInfoOf((FtuFieldSettingCommunicationExtend.Field)(int)stt.Tag);
                // The metadata decides the dialog: IP fields get the address editor, fields
                // without items get a numeric range, and fields with items get a choice list.
                if (fi.IsIP)
                {
                    this.UpdateFieldIp(stt, fi);
                }
                else if (fi.Items.Count == 0)
                {
                    this.UpdateFieldRange(stt, fi);
                }
                else
                {
                    this.UpdateFieldOption(stt, fi);
                }

                // The repaint runs whether the dialog was accepted or cancelled; a cancel leaves
                // the shared values unchanged, so it repaints the same state.
                this.ShowValueinControls();
            }
        }

        private void UpdateFieldRange(State stt, FtuFieldSettingCommunicationExtend.FieldInfo fi)
        {
            RangeForm fr = new RangeForm();
            fr.Text = "Setting Communication";
            fr.Text2 = fi.FullTitle;
            fr.Minimum = fi.Min;
            fr.Maximum = fi.Max;
            fr.Increment = fi.Step;
            // The starting value is parsed from the text that ShowValueinControls wrote, so this
            // relies on that text being a number.
            fr.Value = int.Parse(stt.Items[0].Text);
            fr.Dimention = fi.Dim;

            if (fr.ShowDialog() == DialogResult.OK)
            {
                // The cast to ushort expects the dialog to keep the value within Min and Max.
                this.ffc[fi.Field] = (ushort)fr.Value;
            }
            fr.Dispose();
        }

        private void UpdateFieldOption(State stt, FtuFieldSettingCommunicationExtend.FieldInfo fi)
        {
            OptionForm fo = new OptionForm();
            fo.Text = "Setting Communication";
            fo.Text2 = fi.FullTitle;
            fo.Dim = fi.Dim;
            // The dialog lists the same choices as the State, so its selected index maps directly
            // to the stored value.
            foreach (StateConfig ci in stt.Items)
            {
                fo.Items.Add(ci.Text);
            }
            fo.SelectedIndex = stt.StateIndex;

            if (fo.ShowDialog() == DialogResult.OK)
            {
                this.ffc[fi.Field] = (ushort)fo.SelectedIndex;
            }
            fo.Dispose();
        }

        private void UpdateFieldIp(State stt, FtuFieldSettingCommunicationExtend.FieldInfo fi)
        {
            IPForm ipForm = new IPForm();
            ipForm.Text = "Setting Communication";
            ipForm.Text2 = fi.ItemTitle.Replace(" (Byte 1)", "");

            // The dialog starts from the current address bytes of whichever of the three addresses
            // this row stands for.
            switch (fi.Field)
            {
                case FtuFieldSettingCommunicationExtend.Field.TcpIpIpAddressByte1:
                    ipForm.Value = this.ffc.IpAddress;
                    break;
                case FtuFieldSettingCommunicationExtend.Field.TcpIpSubnetMaskByte1:
                    ipForm.Value = this.ffc.SubnetMask;
                    break;
                case FtuFieldSettingCommunicationExtend.Field.TcpIpGatewayByte1:
                    ipForm.Value = this.ffc.Gateway;
                    break;
                default:
                    break;
            }

            // The address is stored only when the dialog returns OK; otherwise the old bytes stay.
            if (ipForm.ShowDialog() == DialogResult.OK)
            {
                switch (fi.Field)
                {
                    case FtuFieldSettingCommunicationExtend.Field.TcpIpIpAddressByte1:
                        this.ffc.IpAddress = ipForm.Value;
                        break;
                    case FtuFieldSettingCommunicationExtend.Field.TcpIpSubnetMaskByte1:
                        this.ffc.SubnetMask = ipForm.Value;
                        break;
                    case FtuFieldSettingCommunicationExtend.Field.TcpIpGatewayByte1:
                        this.ffc.Gateway = ipForm.Value;
                        break;
                    default:
                        break;
                }
            }
            ipForm.Dispose();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblLine = new System.Windows.Forms.Label();
            this.lblTitleGroupFirst = new System.Windows.Forms.Label();
            this.lblDimFirst = new System.Windows.Forms.Label();
            this.lblTitleLast = new System.Windows.Forms.Label();
            this.lblTitleItemFirst = new System.Windows.Forms.Label();
            this.stateFirst = new NORRENO.UI.Controls.State();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.lblLine);
            this.panel1.Controls.Add(this.lblTitleGroupFirst);
            this.panel1.Controls.Add(this.lblDimFirst);
            this.panel1.Controls.Add(this.lblTitleLast);
            this.panel1.Controls.Add(this.lblTitleItemFirst);
            this.panel1.Controls.Add(this.stateFirst);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(510, 228);
            this.panel1.TabIndex = 4;
            // 
            // lblLine
            // 
            this.lblLine.BackColor = System.Drawing.SystemColors.ControlText;
            this.lblLine.Location = new System.Drawing.Point(9, 58);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(470, 2);
            this.lblLine.TabIndex = 13;
            this.lblLine.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTitleGroupFirst
            // 
            this.lblTitleGroupFirst.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTitleGroupFirst.Location = new System.Drawing.Point(5, 2);
            this.lblTitleGroupFirst.Name = "lblTitleGroupFirst";
            this.lblTitleGroupFirst.Size = new System.Drawing.Size(170, 20);
            this.lblTitleGroupFirst.TabIndex = 12;
            this.lblTitleGroupFirst.Text = "Title";
            this.lblTitleGroupFirst.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDimFirst
            // 
            this.lblDimFirst.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblDimFirst.Location = new System.Drawing.Point(426, 2);
            this.lblDimFirst.Name = "lblDimFirst";
            this.lblDimFirst.Size = new System.Drawing.Size(65, 20);
            this.lblDimFirst.TabIndex = 11;
            this.lblDimFirst.Text = "DIM";
            this.lblDimFirst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTitleLast
            // 
            this.lblTitleLast.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTitleLast.Location = new System.Drawing.Point(5, 24);
            this.lblTitleLast.Name = "lblTitleLast";
            this.lblTitleLast.Size = new System.Drawing.Size(295, 20);
            this.lblTitleLast.TabIndex = 10;
            this.lblTitleLast.Text = "Title";
            this.lblTitleLast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTitleItemFirst
            // 
            this.lblTitleItemFirst.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTitleItemFirst.Location = new System.Drawing.Point(180, 2);
            this.lblTitleItemFirst.Name = "lblTitleItemFirst";
            this.lblTitleItemFirst.Size = new System.Drawing.Size(125, 20);
            this.lblTitleItemFirst.TabIndex = 8;
            this.lblTitleItemFirst.Text = "Title";
            this.lblTitleItemFirst.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // stateFirst
            // 
            this.stateFirst.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.stateFirst.Cursor = System.Windows.Forms.Cursors.Hand;
            this.stateFirst.Location = new System.Drawing.Point(310, 2);
            this.stateFirst.Name = "stateFirst";
            this.stateFirst.Size = new System.Drawing.Size(110, 20);
            this.stateFirst.TabIndex = 9;
            // 
            // SettingCommunicationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 252);
            this.Controls.Add(this.panel1);
            this.Name = "SettingCommunicationForm";
            this.Text = "Communication";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;

        #endregion
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// The labels and stateFirst are layout templates: CreateForm reads their positions and
        /// sizes and then hides them, and panel1 scrolls the generated rows.
        /// </summary>
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.Label lblTitleGroupFirst;
        private System.Windows.Forms.Label lblDimFirst;
        private System.Windows.Forms.Label lblTitleLast;
        private System.Windows.Forms.Label lblTitleItemFirst;
        private UI.Controls.State stateFirst;
    }
}
