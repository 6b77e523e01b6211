/*
 * Lets the user pick digital inputs for the MSP cell type by moving their titles between a list
 * box of available inputs and a grid of chosen ones, each grid row carrying GI, G1 to G8 and
 * Invert flags. The constructor reads every DigitalInputField, storing its title in dic (true
 * means the title is still in the list box) and in map, which pairs the title with the field's
 * ushort value in both directions. Each move flips the title's flag in dic, adds or removes a
 * table row, then calls UpdateListBox to rebuild the list from dic and UpdateDataTable to renumber
 * the Index column. GetSelected and SetSelected convert between table rows and Cell objects
 * through map.
 */
using NORRENO.Base.Fields.IecMap;
using NORRENO.UI.Share;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NORRENO.IecMap.SubForm
{
    using SMAH1;
    using DataGridView = System.Windows.Forms.DataGridView;

    public class MSPForm : System.Windows.Forms.Form, NORRENO.UI.Share.IDragMove
    {
        public MSPForm()
        {
            InitializeComponent();
            this.Text = SMAH1.EnumInfoBase<CellType>.GetFieldDescription(CellType.MSP);
            manager = new DragLbxDvgManager(dgv, lbx, this, new int[] { 1, 0 });
            dic = new Dictionary<string, bool>();
            map = new Map<string, ushort>();
            // The grid is bound to this table, and Cell2DataRow and DataRow2Cell read and write
            // its columns by position, so the column order here must stay in step with both
            // methods.
            dtDgv = new DataTable(this.Text);
            dtDgv.Columns.Add("Index", typeof(int));
            dtDgv.Columns.Add("Name", typeof(string));
            dtDgv.Columns.Add("GI", typeof(bool));
            dtDgv.Columns.Add("G1", typeof(bool));
            dtDgv.Columns.Add("G2", typeof(bool));
            dtDgv.Columns.Add("G3", typeof(bool));
            dtDgv.Columns.Add("G4", typeof(bool));
            dtDgv.Columns.Add("G5", typeof(bool));
            dtDgv.Columns.Add("G6", typeof(bool));
            dtDgv.Columns.Add("G7", typeof(bool));
            dtDgv.Columns.Add("G8", typeof(bool));
            dtDgv.Columns.Add("Invert", typeof(bool));

            enumColForMap = new Dictionary<string, Dictionary<string, string>>();
            // Every field starts out available; two fields with the same title would make dic.Add
            // or map.Add throw.
            foreach (NORRENO.Base.FtuFieldReadOnly.DigitalInputField item in SMAH1.EnumInfoBase<NORRENO.Base.FtuFieldReadOnly.DigitalInputField>.GetFields())
            {
                NORRENO.Base.FtuFieldReadOnly.DigitalInputFieldInfo info = NORRENO.Base.FtuFieldReadOnly.FieldInfoOf(item);
                dic.Add(info.ItemTitle, true);
                map.Add(info.ItemTitle, (ushort)item);
            }

            // Re-lays out the grid whenever it becomes enabled again.
            dgv.EnabledChanged += (s, e) =>
            {
                if (dgv.Enabled)
                {
                    dgv.PerformLayout();
                }
            };

            dgv.DataSource = dtDgv;
            // The list box is filled only after dic is complete; on an empty table UpdateDataTable
            // only sets the row sizing mode.
            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// Converts rows in table order, numbering IndexOutput from zero, so three rows yield
        /// outputs 0, 1 and 2; a Name cell with no entry in map throws from the dictionary lookup.
        /// </summary>
        public Cell[] GetSelected()
        {
            List<Cell> cells = new List<Cell>();
            ushort index = 0;
            foreach (DataRow row in dtDgv.Rows)
            {
                Cell cell = (Cell)DataRow2Cell(row);
                cell.IndexOutput = index++;
                cells.Add(cell);
            }
            return cells.ToArray();
        }

        /// <summary>
        /// Marks every title available, empties the table, then takes each cell's title back out of
        /// the list and adds its row in the given order; a MapIndex with no matching field throws
        /// from map.Reverse.
        /// </summary>
        public void SetSelected(Cell[] cells)
        {
            this.UIThreadInvoke(() =>
            {
                foreach (string item in new List<string>(dic.Keys))
                {
                    dic[item] = true;
                }
                dtDgv.Rows.Clear();
                foreach (Cell cell in cells)
                {
                    string title = map.Reverse[cell.MapIndex];
                    dic[title] = false;
                    DataRow row = Cell2DataRow(title, cell);
                    dtDgv.Rows.Add(row);
                }
                UpdateListBox();
                UpdateDataTable();
            });
        }

        /// <summary>
        /// Returns the live table bound to the grid, so changes made through it show in the grid.
        /// </summary>
        public System.Data.DataTable GetTableSelected()
        {
            return dtDgv;
        }

        public Dictionary<string, Dictionary<string, string>> GetEnumColumnForMap()
        {
            return enumColForMap;
        }

        #region for ListBox

        /// <summary>
        /// Rebuilds the list from dic in its key order, keeping only titles flagged true.
        /// </summary>
        private void UpdateListBox()
        {
            lbx.BeginUpdate();
            int index = lbx.SelectedIndex;
            lbx.Items.Clear();
            foreach (string item in dic.Keys)
            {
                if (dic[item])
                {
                    lbx.Items.Add(item);
                }
            }
            // The old selection position is kept if still in range: with item 3 selected and moved
            // out, the item now at 3 becomes selected; if the list shrank to 3 or fewer items the
            // selection is lost.
            if (index < lbx.Items.Count)
            {
                lbx.SelectedIndex = index;
            }
            lbx.EndUpdate();
        }

        #endregion

        #region for DataGridView

        /// <summary>
        /// Builds a detached row without adding it; the Index value 0 is a placeholder that
        /// UpdateDataTable overwrites once the row is in the table.
        /// </summary>
        DataRow Cell2DataRow(string title, IMSP state)
        {
            DataRow row = dtDgv.NewRow();
            int index = 0;
            row[index] = 0; index++;
            row[index] = title; index++;
            row[index] = state.GI; index++;
            row[index] = state.G1; index++;
            row[index] = state.G2; index++;
            row[index] = state.G3; index++;
            row[index] = state.G4; index++;
            row[index] = state.G5; index++;
            row[index] = state.G6; index++;
            row[index] = state.G7; index++;
            row[index] = state.G8; index++;
            row[index] = state.Invert;

            return row;
        }
        /// <summary>
        /// Starts at column 1 because the Index column is not part of the cell; the bool casts need
        /// every flag cell to hold a value, which rows from Cell2DataRow do.
        /// </summary>
        IMSP DataRow2Cell(DataRow row)
        {
            IMSP state = new Cell();
            int index = 1;
            state.MapIndex = map.Forward[row[index].ToString()]; index++;
            state.GI = (bool)row[index]; index++;
            state.G1 = (bool)row[index]; index++;
            state.G2 = (bool)row[index]; index++;
            state.G3 = (bool)row[index]; index++;
            state.G4 = (bool)row[index]; index++;
            state.G5 = (bool)row[index]; index++;
            state.G6 = (bool)row[index]; index++;
            state.G7 = (bool)row[index]; index++;
            state.G8 = (bool)row[index]; index++;
            state.Invert = (bool)row[index];

            return state;
        }

        #endregion

        #region handle selected item between listbox and datagridview

        private void btnDgv2Lbx_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected.
            if (dgv.SelectedRows.Count == 0) return;
            var row = dgv.SelectedRows[0];
            string title = row.Cells[1].Value.ToString();
            dic[title] = true;
            // The Index cell equals the row's table position because UpdateDataTable renumbers
            // after every change, which keeps this valid even when the grid is sorted.
            dtDgv.Rows.RemoveAt(int.Parse(row.Cells[0].Value.ToString()));
            UpdateListBox();
            UpdateDataTable();
        }

        private void btnLbx2Dgv_Click(object sender, EventArgs e)
        {
            int index = lbx.SelectedIndex;
            if (index >= 0)
            {
                string title = lbx.Items[index].ToString();
                dic[title] = false;
                // A new Cell supplies the default flags for the added row.
                DataRow row = Cell2DataRow(title, new Cell());
                dtDgv.Rows.Add(row);
                UpdateListBox();
                UpdateDataTable();
            }
        }

        private void lbx_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // IndexFromPoint gives -1 when the double-click is not on an item.
            int index = lbx.IndexFromPoint(e.Location);
            if (index != -1)
            {
                string title = lbx.Items[index].ToString();
                dic[title] = false;
                DataRow row = Cell2DataRow(title, new Cell());
                dtDgv.Rows.Add(row);
                UpdateListBox();
                UpdateDataTable();
            }
        }

        public void MoveLbx2Dgv(int srcIndex, int dstIndex)
        {
            string title = lbx.Items[srcIndex].ToString();
            dic[title] = false;
            DataRow row = Cell2DataRow(title, new Cell());
            // A destination of -1 appends; otherwise the row is inserted before the row at
            // dstIndex.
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
        /// Unlike MoveDgv2Lbx, srcIndex is used directly as a table position.
        /// </summary>
        public void MoveDgv2Dgv(int srcIndex, int dstIndex)
        {
            DataRow tgt = dtDgv.NewRow();
            DataRow src = dtDgv.Rows[srcIndex];
            // Values are copied before removal because a row removed from a DataTable is detached
            // and its values can no longer be read.
            for (int i = 0; i < dtDgv.Columns.Count; i++)
            {
                tgt[i] = src[i];
            }
            dtDgv.Rows.RemoveAt(srcIndex);
            if (dstIndex == -1)
            {
                dtDgv.Rows.Add(tgt);
            }
            else
            {
                dtDgv.Rows.InsertAt(tgt, dstIndex);
            }
            UpdateDataTable();
        }

        /// <summary>
        /// Writes each row's table position into the Index column, so positions 0, 1, 2 show as 0,
        /// 1, 2; the string is converted to the column's int type by the table.
        /// </summary>
        private void UpdateDataTable()
        {
            for (int i = 0; i < dtDgv.Rows.Count; i++)
            {
                dtDgv.Rows[i][0] = i.ToString();
            }
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        }

        #endregion

        #region 窗口UI
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Grid columns bind to table columns through DataPropertyName; Index and Name are
        /// read-only and users cannot add or delete grid rows, so rows change only through the move
        /// methods and SetSelected.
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
            this.Column8 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column9 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column10 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column11 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column13 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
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
            this.Column7,
            this.Column8,
            this.Column9,
            this.Column10,
            this.Column11,
            this.Column13});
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
            this.Column3.HeaderText = "GI";
            this.Column3.Name = "Column3";
            this.Column3.Width = 30;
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
            // Column8
            // 
            this.Column8.DataPropertyName = "G5";
            this.Column8.HeaderText = "G5";
            this.Column8.Name = "Column8";
            this.Column8.Width = 30;
            // 
            // Column9
            // 
            this.Column9.DataPropertyName = "G6";
            this.Column9.HeaderText = "G6";
            this.Column9.Name = "Column9";
            this.Column9.Width = 30;
            // 
            // Column10
            // 
            this.Column10.DataPropertyName = "G7";
            this.Column10.HeaderText = "G7";
            this.Column10.Name = "Column10";
            this.Column10.Width = 30;
            // 
            // Column11
            // 
            this.Column11.DataPropertyName = "G8";
            this.Column11.HeaderText = "G8";
            this.Column11.Name = "Column11";
            this.Column11.Width = 30;
            // 
            // Column13
            // 
            this.Column13.DataPropertyName = "Invert";
            this.Column13.HeaderText = "Invert";
            this.Column13.Name = "Column13";
            this.Column13.Width = 50;
            // 
            // MSPForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1036, 450);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.btnLbx2Dgv);
            this.Controls.Add(this.btnDgv2Lbx);
            this.Controls.Add(this.lbx);
            this.Name = "MSPForm";
            this.Text = "AIForm";
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region 私有成员
        DragLbxDvgManager manager;
        /// <summary>
        /// Rows chosen by the user, in output order.
        /// </summary>
        DataTable dtDgv;
        /// <summary>
        /// Title to availability: true while the title is in the list box, false while it has a row
        /// in the grid.
        /// </summary>
        Dictionary<string, bool> dic;
        /// <summary>
        /// Title to DigitalInputField value and back, used to turn rows into cells and cells into
        /// rows.
        /// </summary>
        Map<string, ushort> map;
        Dictionary<string, Dictionary<string, string>> enumColForMap;
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnLbx2Dgv;
        private System.Windows.Forms.Button btnDgv2Lbx;
        private System.Windows.Forms.ListBox lbx;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column5;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column6;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column7;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column8;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column9;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column10;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column11;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column13;
    }

    #region map
    /// <summary>
    /// Two-way lookup kept in a pair of dictionaries, one for each direction.
    /// </summary>
    public class Map<T1, T2>
    {
        public Map()
        {
            // Each indexer wraps the same dictionary object rather than a copy, so entries added
            // later are visible through it; the field initializers have already created both
            // dictionaries at this point.
            Forward = new Indexer<T1, T2>(_forward);
            Reverse = new Indexer<T2, T1>(_reverse);
        }

        /// <summary>
        /// Writes both directions, so a key repeated on either side throws from Dictionary.Add.
        /// </summary>
        public void Add(T1 t1, T2 t2)
        {
            _forward.Add(t1, t2);
            _reverse.Add(t2, t1);
        }

        public Indexer<T1, T2> Forward { get; private set; }
        public Indexer<T2, T1> Reverse { get; private set; }

        public class Indexer<T3, T4>
        {
            private Dictionary<T3, T4> _dictionary;
            public Indexer(Dictionary<T3, T4> dictionary)
            {
                _dictionary = dictionary;
            }
            /// <summary>
            /// Reading a missing key throws KeyNotFoundException; setting writes only this
            /// indexer's direction.
            /// </summary>
            public T4 this[T3 index]
            {
                get { return _dictionary[index]; }
                set { _dictionary[index] = value; }
            }
        }

        private Dictionary<T1, T2> _forward = new Dictionary<T1, T2>();
        private Dictionary<T2, T1> _reverse = new Dictionary<T2, T1>();
    }
    #endregion
}
