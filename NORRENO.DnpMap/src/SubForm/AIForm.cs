/*
 * Lets the user pick which analog input fields are used, in what order, and with what settings. A
 * list box holds the titles still free, and a grid bound to dtDgv holds the chosen ones with Class
 * 0, class, COS, scale and deadband. The dic flags keep each title on one side, and map converts
 * between titles and numeric field indexes. Every move updates dic and the table, then calls
 * UpdateListBox and UpdateDataTable in that order. SetSelected loads a Cell array into this state,
 * and GetSelected reads it back.
 */
using NORRENO.UI.Share;
using static NORRENO.Base.FtuFieldReadOnly;
using NORRENO.Base.Fields.DnpMap;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SMAH1.Forms.DataGridViewComponent;
using SMAH1;

namespace NORRENO.DnpMap.SubForm
{
    public class AIForm : Form, IDragMove
    {
        /// <summary>
        /// Created with the grid, the list and this form, so drags between the two controls reach
        /// the IDragMove methods below.
        /// </summary>
        DragLbxDvgManager manager;

        /// <summary>
        /// Backing table of the grid. Column positions 0 to 6 (Index, Name, Class 0, Classes, COS,
        /// Scale, Deadband) are used by number in Cell2DataRow and DataRow2Cell.
        /// </summary>
        DataTable dtDgv;
        /// <summary>
        /// Title to flag: true means the title is listed in lbx, and false means it has a row in
        /// dtDgv.
        /// </summary>
        Dictionary<string, bool> dic;
        Map<string, ushort> map;

        /// <summary>
        /// Maps a column name to the enum's numeric value as text and its description, for example
        /// "Classes" to each ClassType byte and its label.
        /// </summary>
        Dictionary<string, Dictionary<string, string>> enumColForMap;

        public AIForm()
        {
            InitializeComponent();
            
            Text = EnumInfoBase<Base.Fields.DnpMap.CellType>.GetFieldDescription(CellType.AnalogInput);

            // Value is cast to byte to match the "Classes" column type, so the bound radio cells
            // compare equal to the stored values. Scale below does the same with ushort.
            var cTypes = Enum.GetNames(typeof(ClassType)).Select(x => new { Name = EnumInfoBase<ClassType>.GetFieldDescription((ClassType)Enum.Parse(typeof(ClassType), x)), Value = (byte)Enum.Parse(typeof(ClassType), x) }).ToList();
            Column4.DataSource = cTypes;
            Column4.MaxDisplayedItems = cTypes.Count;
            Column4.NotifyItemsCollectionChanged();

            var scales = Enum.GetNames(typeof(ScaleValues)).Select(x => new { Name = EnumInfoBase<ScaleValues>.GetFieldDescription((ScaleValues)Enum.Parse(typeof(ScaleValues), x)), Value = (ushort)Enum.Parse(typeof(ScaleValues), x) }).ToList();
            Column6.DataSource = scales;
            Column6.MaxDisplayedItems = scales.Count;
            Column6.NotifyItemsCollectionChanged();

            manager = new DragLbxDvgManager(dgv, lbx, this, new int[2] { 1, 0 });
            this.dic = new Dictionary<string, bool>();
            map = new Map<string, ushort>();

            dtDgv = new DataTable(this.Text);
            dtDgv.Columns.Add("Index", typeof(int));
            dtDgv.Columns.Add("Name", typeof(string));
            dtDgv.Columns.Add("Class 0", typeof(bool));
            dtDgv.Columns.Add("Classes", typeof(byte));
            dtDgv.Columns.Add("COS", typeof(bool));
            dtDgv.Columns.Add("Scale", typeof(ushort));
            dtDgv.Columns.Add("Deadband", typeof(int));

            enumColForMap = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> dicCmb = new Dictionary<string, string>();
            foreach (var item in EnumInfoBase<ClassType>.GetFields())
            {
                dicCmb.Add(((byte)item).ToString(), EnumInfoBase<ClassType>.GetFieldDescription(item));
            }
            enumColForMap.Add("Classes", dicCmb);
            dicCmb = new Dictionary<string, string>();
            foreach (var item in EnumInfoBase<ScaleValues>.GetFields())
            {
                dicCmb.Add(((ushort)item).ToString(), EnumInfoBase<ScaleValues>.GetFieldDescription(item));
            }
            enumColForMap.Add("Scale", dicCmb);

            // Every AnalogInputField starts out free. A repeated title would make Dictionary.Add
            // throw.
            foreach (var field in EnumInfoBase<AnalogInputField>.GetFields())
            {
                var info = FieldInfoOf(field);
                this.dic.Add(info.Title, true);
                this.map.Add(info.Title, (ushort)field);
            }

            // Forces a fresh layout whenever the grid becomes enabled again.
            dgv.EnabledChanged += (s, e) =>
            {
                if (dgv.Enabled) this.dgv.PerformLayout();
            };
            dgv.DataSource = dtDgv;
            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// Walks dtDgv in table order, not in the grid's sorted view order, so IndexOutput is 0, 1,
        /// 2 in that order.
        /// </summary>
        public Cell[] GetSelected()
        {
            List<Cell> cells = new List<Cell>();
            ushort index = 0;
            foreach (DataRow row in dtDgv.Rows)
            {
                var cell = (Cell)DataRow2Cell(row);
                cell.IndexOutput = index;
                cells.Add(cell);
                index++;
            }
            return cells.ToArray();
        }

        /// <summary>
        /// Replaces the whole selection: all titles are marked free, then each cell's title is
        /// looked up by MapIndex, marked taken, and appended in array order.
        /// </summary>
        public void SetSelected(Cell[] cells)
        {
            this.UIThreadInvoke(() =>
            {
                // Enumerates a copy of the keys because values in dic are reassigned inside the
                // loop.
                foreach (var key in new List<string>(this.dic.Keys))
                {
                    this.dic[key] = true;
                }

                dtDgv.Rows.Clear();
                foreach (var cell in cells)
                {
                    string title = map.Reverse[cell.MapIndex];
                    this.dic[title] = false;
                    dtDgv.Rows.Add(Cell2DataRow(title, cell));
                }

                UpdateListBox();
                UpdateDataTable();
            });
        }

        /// <summary>
        /// Returns the live table behind the grid, so edits through it show up in the grid.
        /// </summary>
        public DataTable GetTableSelected()
        {
            return dtDgv;
        }

        public Dictionary<string, Dictionary<string, string>> GetEnumColumnForMap()
        {
            return enumColForMap;
        }
        
        /// <summary>
        /// Rebuilds the list from the true entries of dic and keeps the old selected position if it
        /// still fits. For example, index 5 with only 5 items left is not restored.
        /// </summary>
        void UpdateListBox()
        {            
            lbx.BeginUpdate();
            var index = lbx.SelectedIndex;
            lbx.Items.Clear();
            foreach (var item in dic.Keys)
            {
                if (dic[item]) lbx.Items.Add(item);
            }
            if (index < lbx.Items.Count) lbx.SelectedIndex = index;
            lbx.EndUpdate();
        }

        /// <summary>
        /// Renumbers Index as 0 to n-1, so each row's Index cell equals its position in dtDgv. The
        /// removals in btnDgv2Lbx_Click and MoveDgv2Lbx depend on this.
        /// </summary>
        void UpdateDataTable()
        {
            for (int i = 0; i < dtDgv.Rows.Count; i++)
            {
                dtDgv.Rows[i][0] = i.ToString();
            }
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;//避免行修改后,Index显示不全
        }

        /// <summary>
        /// Returns a detached row that the caller must add. The Index of 0 is a placeholder until
        /// UpdateDataTable runs.
        /// </summary>
        DataRow Cell2DataRow(string title ,IAnalogInputState state)
        {
            var row = dtDgv.NewRow();
            row[0] = 0;
            row[1] = title;
            row[2] = state.Class0;
            row[3] = (byte)state.Class;
            row[4] = state.COS;
            row[5] = (ushort)state.Scale;
            row[6] = state.Deadband;
            return row;
        }

        /// <summary>
        /// The title in column 1 must be a key of map.Forward. The enum columns are unboxed to
        /// their stored byte or ushort before casting to the enum.
        /// </summary>
        IAnalogInputState DataRow2Cell(DataRow row)
        {
            var cell = new Cell();
            cell.MapIndex = map.Forward[row[1].ToString()];
            cell.Class0 = (bool)row[2];
            cell.Class = (ClassType)(byte)row[3];
            cell.COS = (bool)row[4];
            cell.Scale = (ScaleValues)(ushort)row[5];
            // Deadband is parsed as ushort, and the grid column is limited to 0..65535 to fit that
            // range; a cleared cell holds DBNull and gives the default 0.
            cell.Deadband = row[6] == DBNull.Value ? (ushort)0 : ushort.Parse(row[6].ToString());
            return cell;
        }

        /// <summary>
        /// MultiSelect is off, so at most one row is selected. Its Index cell locates the table row
        /// even when the grid is sorted.
        /// </summary>
        private void btnDgv2Lbx_Click(object sender, EventArgs e)
        {
            if (dgv.SelectedRows.Count == 0)
                return;

            var row = dgv.SelectedRows[0];
            string title = row.Cells[1].Value.ToString();
            dic[title] = true;
            
            dtDgv.Rows.RemoveAt(int.Parse(row.Cells[0].Value.ToString()));
            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// Appends the selected free title with the default settings of a new Cell.
        /// </summary>
        private void btnLbx2Dgv_Click(object sender, EventArgs e)
        {
            var index = lbx.SelectedIndex;
            if (index < 0)
                return;

            string title = lbx.Items[index].ToString();
            dic[title] = false;
            var row = Cell2DataRow(title, new Cell());
            dtDgv.Rows.Add(row);

            UpdateListBox();
            UpdateDataTable();
        }

        private void lbx_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // NoMatches is returned when the click is below the last item.
            var index = lbx.IndexFromPoint(e.Location);
            if (index == ListBox.NoMatches)
                return;

            string title = lbx.Items[index].ToString();
            dic[title] = false;
            var row = Cell2DataRow(title, new Cell());
            dtDgv.Rows.Add(row);

            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// A dstIndex of -1 appends, and any other value inserts at that table position.
        /// </summary>
        public void MoveLbx2Dgv(int srcIndex, int dstIndex)
        {
            string title = lbx.Items[srcIndex].ToString();
            dic[title] = false;
            var row = Cell2DataRow(title, new Cell());
            if (dstIndex == -1)
            {
                dtDgv.Rows.Add(row);
            }
            else
            {
                dtDgv.Rows.InsertAt(row, dstIndex);
            }

            UpdateListBox();
            UpdateDataTable();
        }

        public void MoveDgv2Lbx(int srcIndex, int dstIndex)
        {
            // The grid may be sorted: its Index cell gives the row's place in the table.
            srcIndex = int.Parse(dgv.Rows[srcIndex].Cells[0].Value.ToString());
            string title = dtDgv.Rows[srcIndex][1].ToString();
            dic[title] = true;
            
            dtDgv.Rows.RemoveAt(srcIndex);

            UpdateListBox();
            UpdateDataTable();
        }

        public void MoveLbx2Lbx(int srcIndex, int dstIndex)
        {
            
        }

        /// <summary>
        /// Copies the values into a new row before removing the source, then inserts at dstIndex
        /// counted after the removal. For example, row 1 to 3 in five rows ends at position 3 of
        /// the new order.
        /// </summary>
        public void MoveDgv2Dgv(int srcIndex, int dstIndex)
        {
            var temp = dtDgv.NewRow();
            var src = dtDgv.Rows[srcIndex];
            for (int i = 0; i < dtDgv.Columns.Count; i++)
            {
                temp[i] = src[i];
            }
            dtDgv.Rows.RemoveAt(srcIndex);

            if (dstIndex == -1)
            {
                dtDgv.Rows.Add(temp);
            }
            else
            {
                dtDgv.Rows.InsertAt(temp, dstIndex);
            }
            
            UpdateDataTable();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each column's DataPropertyName must match a dtDgv column name, so renaming one requires
        /// changing the other.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnLbx2Dgv = new System.Windows.Forms.Button();
            this.btnDgv2Lbx = new System.Windows.Forms.Button();
            this.lbx = new System.Windows.Forms.ListBox();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column4 = new DataGridViewRadioButtonElements.DataGridViewRadioButtonColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column6 = new DataGridViewRadioButtonElements.DataGridViewRadioButtonColumn();
            this.Column7 = new SMAH1.Forms.DataGridViewComponent.DataGridViewNumTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // btnLbx2Dgv
            // 
            this.btnLbx2Dgv.Location = new System.Drawing.Point(297, 223);
            this.btnLbx2Dgv.Name = "btnLbx2Dgv";
            this.btnLbx2Dgv.Size = new System.Drawing.Size(50, 40);
            this.btnLbx2Dgv.TabIndex = 6;
            this.btnLbx2Dgv.Text = ">";
            this.btnLbx2Dgv.UseVisualStyleBackColor = true;
            this.btnLbx2Dgv.Click += new System.EventHandler(this.btnLbx2Dgv_Click);
            // 
            // btnDgv2Lbx
            // 
            this.btnDgv2Lbx.Location = new System.Drawing.Point(297, 163);
            this.btnDgv2Lbx.Name = "btnDgv2Lbx";
            this.btnDgv2Lbx.Size = new System.Drawing.Size(50, 40);
            this.btnDgv2Lbx.TabIndex = 5;
            this.btnDgv2Lbx.Text = "<";
            this.btnDgv2Lbx.UseVisualStyleBackColor = true;
            this.btnDgv2Lbx.Click += new System.EventHandler(this.btnDgv2Lbx_Click);
            // 
            // lbx
            // 
            this.lbx.AllowDrop = true;
            this.lbx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbx.FormattingEnabled = true;
            this.lbx.Location = new System.Drawing.Point(11, 15);
            this.lbx.Name = "lbx";
            this.lbx.Size = new System.Drawing.Size(280, 420);
            this.lbx.TabIndex = 4;
            this.lbx.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbx_MouseDoubleClick);
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Info;
            this.dgv.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7});
            this.dgv.Location = new System.Drawing.Point(353, 15);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new System.Drawing.Size(671, 420);
            this.dgv.TabIndex = 7;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "Index";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column1.HeaderText = "Index";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 50;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "Name";
            this.Column2.HeaderText = "Name";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 200;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "Class 0";
            this.Column3.HeaderText = "Class 0";
            this.Column3.Name = "Column3";
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column3.Width = 50;
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "Classes";
            this.Column4.DisplayMember = "Name";
            this.Column4.HeaderText = "Other Classes";
            this.Column4.Name = "Column4";
            this.Column4.ValueMember = "Value";
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "COS";
            this.Column5.HeaderText = "COS";
            this.Column5.Name = "Column5";
            this.Column5.Width = 45;
            // 
            // Column6
            // 
            this.Column6.DataPropertyName = "Scale";
            this.Column6.DisplayMember = "Name";
            this.Column6.HeaderText = "Scale";
            this.Column6.Name = "Column6";
            this.Column6.ValueMember = "Value";
            this.Column6.Width = 55;
            // 
            // Column7
            // 
            this.Column7.DataPropertyName = "Deadband";
            this.Column7.DecimalPlaces = 0;
            this.Column7.HeaderText = "Deadband";
            this.Column7.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Column7.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.Column7.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.Column7.Name = "Column7";
            this.Column7.Width = 75;
            // 
            // AIForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1036, 450);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.btnLbx2Dgv);
            this.Controls.Add(this.btnDgv2Lbx);
            this.Controls.Add(this.lbx);
            this.Name = "AIForm";
            this.Text = "AIForm";
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnLbx2Dgv;
        private System.Windows.Forms.Button btnDgv2Lbx;
        private System.Windows.Forms.ListBox lbx;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column3;
        /// <summary>
        /// Column4 and Column6 show the Name and store the Value of the lists set in the
        /// constructor.
        /// </summary>
        private DataGridViewRadioButtonElements.DataGridViewRadioButtonColumn Column4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column5;
        private DataGridViewRadioButtonElements.DataGridViewRadioButtonColumn Column6;
        private SMAH1.Forms.DataGridViewComponent.DataGridViewNumTextBoxColumn Column7;
    }
}
