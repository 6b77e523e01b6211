/*
 * Lets the user choose which visible fields of FtuFieldEventCounterInputExtend.Field go into an
 * ordered output list, and set the GI and G1 to G4 flags for each. Titles not yet chosen sit in
 * the list box. Chosen titles are rows of a DataTable bound to the grid, and dic records which
 * side each title is on. The buttons, a list box double-click and the public Move methods shift
 * titles between the two sides or reorder the table, and every move ends by renumbering the
 * table's Index column. SetSelected loads Cells into this state, GetSelected reads them back, and
 * map turns titles into field indexes and back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NORRENO.Base;
using NORRENO.Base.Fields.IecMap;
using NORRENO.UI.Share;
using SMAH1;

namespace NORRENO.IecMap.SubForm
{
    public class MITForm : Form, IDragMove
    {
        private DragLbxDvgManager manager;
        private DataTable dtDgv;
        /// <summary>
        /// A value of true means the title is offered in the list box; false means it is a row of
        /// dtDgv.
        /// </summary>
        private Dictionary<string, bool> dic;
        private Map<string, ushort> map;
        private Dictionary<string, Dictionary<string, string>> enumColForMap;
        private IContainer components = null;
        private Button btnLbx2Dgv;
        private Button btnDgv2Lbx;
        private ListBox lbx;
        private DataGridView dgv;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewCheckBoxColumn Column3;
        private DataGridViewCheckBoxColumn Column4;
        private DataGridViewCheckBoxColumn Column5;
        private DataGridViewCheckBoxColumn Column6;
        private DataGridViewCheckBoxColumn Column7;

        public MITForm()
        {
            this.InitializeComponent();

            Text = EnumInfoBase<CellType>.GetFieldDescription(CellType.MIT);

            manager = new DragLbxDvgManager(this.dgv, this.lbx, this, new int[] { 1, 0 });

            //init names.
            dic = new Dictionary<string, bool>();
            map = new Map<string, ushort>();

            //map.Forward.Dictionary name -> field index
            //map.Reverse.Dictionary field index -> name
            //dic key->name value->is enabled.

            dtDgv = new DataTable(Text);
            // Cell2DataRow and DataRow2Cell address these columns by position, so their order must
            // stay Index, Name, GI, G1 to G4.
            this.dtDgv.Columns.Add("Index", typeof(int));
            this.dtDgv.Columns.Add("Name", typeof(string));
            this.dtDgv.Columns.Add("GI", typeof(bool));
            this.dtDgv.Columns.Add("G1", typeof(bool));
            this.dtDgv.Columns.Add("G2", typeof(bool));
            this.dtDgv.Columns.Add("G3", typeof(bool));
            this.dtDgv.Columns.Add("G4", typeof(bool));

            enumColForMap = new Dictionary<string, Dictionary<string, string>>();

            // Each visible field title is entered once, as available. A second field with the same
            // title would make dic.Add throw.
            foreach (FtuFieldEventCounterInputExtend.Field field in EnumInfoBase<FtuFieldEventCounterInputExtend.Field>.GetFields())
            {
                var info = FtuFieldEventCounterInputExtend.FieldInfoOf(field);

                //not visible field, don't add in list.
                if (!info.IsVisible)
                    continue;

                dic.Add(info.Title, true);
                map.Add(info.Title, (ushort)field);
            }

            this.dgv.EnabledChanged += (s, e) => 
            {
                if (this.dgv.Enabled)
                    this.dgv.PerformLayout();
            };
            this.dgv.DataSource = this.dtDgv;

            // The table is still empty here, so the list box ends up showing every visible title.
            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// Rows are read in table order, not in the grid's sorted order, so IndexOutput runs 0, 1,
        /// 2 and so on down the table.
        /// </summary>
        public Cell[] GetSelected()
        {
            List<Cell> cells = new List<Cell>();
            ushort index = 0;

            foreach (DataRow row in dtDgv.Rows)
            {
                // DataRow2Cell always builds a Cell, so this cast holds.
                var cell = (Cell)DataRow2Cell(row);
                cell.IndexOutput = index;
                cells.Add(cell);

                index++;
            }

            return cells.ToArray();
        }

        /// <summary>
        /// Replaces the whole selection. Every title is first marked available, then the table is
        /// rebuilt in the order of cells, and each title found through map.Reverse from a cell's
        /// MapIndex is taken out of the list box.
        /// </summary>
        public void SetSelected(Cell[] cells)
        {
            this.UIThreadInvoke(() =>
            {
                foreach (var key in new List<string>(dic.Keys))
                {
                    dic[key] = true;
                }

                dtDgv.Rows.Clear();

                foreach (var cell in cells)
                {
                    var title = map.Reverse[cell.MapIndex];
                    dic[title] = false;

                    var row = Cell2DataRow(title, cell);
                    dtDgv.Rows.Add(row);
                }

                UpdateListBox();
                UpdateDataTable();
            });

        }

        /// <summary>
        /// Returns the form's own bound table, so changes made by the caller show in the grid.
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
        /// The list box is rebuilt from dic, keeping only titles marked available. The old selected
        /// position is restored only while it is still below the new item count. For example, if
        /// index 4 was selected and only 4 items remain, nothing is reselected.
        /// </summary>
        private void UpdateListBox()
        {
            lbx.BeginUpdate();
            int selectedIndex = lbx.SelectedIndex;

            lbx.Items.Clear();
            foreach (string key in dic.Keys)
            {
                if (dic[key]) lbx.Items.Add(key);
            }

            if (selectedIndex < lbx.Items.Count) 
                lbx.SelectedIndex = selectedIndex;
            lbx.EndUpdate();
        }

        private void UpdateDataTable()
        {
            // Writes each row's table position into Index. The grid may be sorted, so btnDgv2Lbx
            // and MoveDgv2Lbx use this cell to find the matching table row. Every add, remove or
            // move must therefore be followed by this call.
            for (int i = 0; i < dtDgv.Rows.Count; i++)
            {
                dtDgv.Rows[i][0] = i.ToString();
            }

            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        }

        private DataRow Cell2DataRow(string title, IMIT state)
        {
            DataRow row = dtDgv.NewRow();

            int i = 0;
            // Index is a placeholder here and is set by the next UpdateDataTable call.
            row[i] = 0; i++;
            row[i] = title; i++;
            row[i] = state.GI; i++;
            row[i] = state.G1; i++;
            row[i] = state.G2; i++;
            row[i] = state.G3; i++;
            row[i] = state.G4; i++;

            return row;
        }

        private IMIT DataRow2Cell(DataRow row)
        {
            IMIT item = new Cell();
            // Starts at column 1 because Index is only the row's position. The Name cell is turned
            // back into a field index through map.Forward.
            int i = 1;
            item.MapIndex = map.Forward[row[i].ToString()]; i++;
            item.GI = (bool)row[i]; i++;
            item.G1 = (bool)row[i]; i++;
            item.G2 = (bool)row[i]; i++;
            item.G3 = (bool)row[i]; i++;
            item.G4 = (bool)row[i]; i++;
            return item;
        }

        private void btnDgv2Lbx_Click(object sender, EventArgs e)
        {
            if (this.dgv.SelectedRows.Count == 0)
            {
                return;
            }

            // The grid allows only one selected row, so this is the whole selection.
            DataGridViewRow selectedRow = this.dgv.SelectedRows[0];

            string title = selectedRow.Cells[1].Value.ToString();
            dic[title] = true;

            // The Index cell gives the table position of the selected row even when the grid is
            // sorted.
            dtDgv.Rows.RemoveAt(int.Parse(selectedRow.Cells[0].Value.ToString()));

            UpdateListBox();
            UpdateDataTable();
        }

        private void btnLbx2Dgv_Click(object sender, EventArgs e)
        {
            int index = lbx.SelectedIndex;
            if (index >= 0)
            {
                var name = lbx.Items[index].ToString();
                // A new row takes its flag values from a freshly constructed Cell.
                dic[name] = false;

                var row = Cell2DataRow(name, new Cell());
                dtDgv.Rows.Add(row);

                UpdateListBox();
                UpdateDataTable();
            }
        }

        private void lbx_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // IndexFromPoint gives -1 when the click is not on an item, and that case is ignored.
            int index = lbx.IndexFromPoint(e.Location);
            if (index != -1)
            {
                var name = lbx.Items[index].ToString();
                dic[name] = false;

                var row = Cell2DataRow(name, new Cell());
                dtDgv.Rows.Add(row);

                UpdateListBox();
                UpdateDataTable();
            }
        }

        public void MoveLbx2Dgv(int srcIndex, int dstIndex)
        {
            string key = lbx.Items[srcIndex].ToString();
            dic[key] = false;

            var row = Cell2DataRow(key, new Cell());
            // A dstIndex of -1 appends the row; any other value inserts the row at that table
            // position.
            if (dstIndex == -1)
                dtDgv.Rows.Add(row);
            else
                dtDgv.Rows.InsertAt(row, dstIndex);

            UpdateListBox();
            UpdateDataTable();

        }

        public void MoveDgv2Lbx(int srcIndex, int dstIndex)
        {
            // The grid may be sorted: its Index cell gives the row's place in the table.
            srcIndex = int.Parse(dgv.Rows[srcIndex].Cells[0].Value.ToString());
            var key = dtDgv.Rows[srcIndex][1].ToString();
            dic[key] = true;

            dtDgv.Rows.RemoveAt(srcIndex);

            UpdateListBox();
            UpdateDataTable();
        }

        public void MoveLbx2Lbx(int srcIndex, int dstIndex)
        {

        }

        public void MoveDgv2Dgv(int srcIndex, int dstIndex)
        {
            // The values are copied into a new row before the source row is removed. dstIndex is
            // applied after the removal. For example, with 4 rows, moving row 0 to dstIndex 2
            // removes it, leaves 3 rows, and inserts it back at position 2.
            DataRow dstRow = dtDgv.NewRow();
            DataRow srcRow = dtDgv.Rows[srcIndex];

            for (int i = 0; i < dtDgv.Columns.Count; i++)
            {
                dstRow[i] = srcRow[i];
            }

            dtDgv.Rows.RemoveAt(srcIndex);

            if (dstIndex == -1)
                dtDgv.Rows.Add(dstRow);//作为末行插入
            else
                dtDgv.Rows.InsertAt(dstRow, dstIndex);//插入到指定行

            UpdateDataTable();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Each grid column is bound to a dtDgv column through DataPropertyName,
        /// and only whole single rows can be selected.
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
            this.Column4 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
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
            this.Column2.Width = 160;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "GI";
            this.Column3.HeaderText = "CGI";
            this.Column3.Name = "Column3";
            this.Column3.Width = 35;
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "G1";
            this.Column4.HeaderText = "G1";
            this.Column4.Name = "Column4";
            this.Column4.Width = 30;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "G2";
            this.Column5.HeaderText = "G2";
            this.Column5.Name = "Column5";
            this.Column5.Width = 30;
            // 
            // Column6
            // 
            this.Column6.DataPropertyName = "G3";
            this.Column6.HeaderText = "G3";
            this.Column6.Name = "Column6";
            this.Column6.Width = 30;
            // 
            // Column7
            // 
            this.Column7.DataPropertyName = "G4";
            this.Column7.HeaderText = "G4";
            this.Column7.Name = "Column7";
            this.Column7.Width = 30;
            // 
            // MITForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1036, 450);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.btnLbx2Dgv);
            this.Controls.Add(this.btnDgv2Lbx);
            this.Controls.Add(this.lbx);
            this.Name = "MITForm";
            this.Text = "AIForm";
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
