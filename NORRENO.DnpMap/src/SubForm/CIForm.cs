/*
 * Lets the user choose which counter-input fields to use and set Class 0, class and COS for each
 * one. The list box shows the fields not yet chosen. The grid is bound to dtDgv and shows the
 * chosen ones in order. dic records for every visible field title whether it is still in the list
 * box, and map converts titles to field numbers and back. Every move between the two controls
 * updates dic and the table, then calls UpdateListBox and UpdateDataTable. GetSelected and
 * SetSelected turn table rows into Cell objects and back.
 */
using NORRENO.Base.Fields.DnpMap;
using NORRENO.UI.Share;
using SMAH1;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NORRENO.Base;
using DataGridViewRadioButtonElements;
namespace NORRENO.DnpMap.SubForm
{
	public class CIForm : Form, IDragMove
	{
        private DragLbxDvgManager manager;
        private DataTable dtDgv;
        /// <summary>
        /// Keyed by title: true while the title sits in the list box, false while it is a grid row;
        /// the list box shows keys in this dictionary's order.
        /// </summary>
        private Dictionary<string, bool> dic;
        /// <summary>
        /// Title to field number and back; both directions use Dictionary.Add, so titles and
        /// numbers must each be unique.
        /// </summary>
        private Map<string, ushort> map;
        /// <summary>
        /// Maps the "Classes" column's byte values, as strings, to their descriptions; it is handed
        /// out by GetEnumColumnForMap.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> enumColForMap;
        private IContainer components;
        private Button btnLbx2Dgv;
        private Button btnDgv2Lbx;
        private ListBox lbx;
        private DataGridView dgv;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewCheckBoxColumn Column3;
        private DataGridViewRadioButtonColumn Column4;
        private DataGridViewCheckBoxColumn Column5;

		public CIForm()
		{
			this.InitializeComponent();
			this.Text = EnumInfoBase<CellType>.GetFieldDescription(CellType.CounterInput);
			// Value is cast to byte so it matches the byte-typed "Classes" table column that
			// Column4 is bound to.
			var list = Enum.GetNames(typeof(ClassType)).Select(x => new { Name = EnumInfoBase<ClassType>.GetFieldDescription((ClassType)Enum.Parse(typeof(ClassType), x)), Value = (byte)Enum.Parse(typeof(ClassType), x) }).ToList();
			this.Column4.DataSource = list;
			this.Column4.MaxDisplayedItems = list.Count;
			this.Column4.NotifyItemsCollectionChanged();
			this.manager = new DragLbxDvgManager(this.dgv, this.lbx, this, new int[]
			{
				1,
				0
			});
			this.dic = new Dictionary<string, bool>();
			this.map = new Map<string, ushort>();
			this.dtDgv = new DataTable(this.Text);
			this.dtDgv.Columns.Add("Index", typeof(int));
			this.dtDgv.Columns.Add("Name", typeof(string));
			this.dtDgv.Columns.Add("Class 0", typeof(bool));
			this.dtDgv.Columns.Add("Classes", typeof(byte));
			this.dtDgv.Columns.Add("COS", typeof(bool));
			this.enumColForMap = new Dictionary<string, Dictionary<string, string>>();
			Dictionary<string, string> dicCmb = new Dictionary<string, string>();
			foreach (ClassType classType in EnumInfoBase<ClassType>.GetFields())
			{
				dicCmb.Add(((byte)classType).ToString(), EnumInfoBase<ClassType>.GetFieldDescription(classType));
			}
			this.enumColForMap.Add("Classes", dicCmb);
			// Only visible fields become choices, and each starts as available; a repeated title
			// would throw from Dictionary.Add.
			foreach (FtuFieldEventCounterInputExtend.Field field in EnumInfoBase<FtuFieldEventCounterInputExtend.Field>.GetFields())
			{
				FtuFieldEventCounterInputExtend.FieldInfo fieldInfo = FtuFieldEventCounterInputExtend.FieldInfoOf(field);
				if (fieldInfo.IsVisible)
				{
					this.dic.Add(fieldInfo.Title, true);
					this.map.Add(fieldInfo.Title, (ushort)field);
				}
			}
			this.dgv.EnabledChanged += delegate(object s, EventArgs e)
			{
				if (this.dgv.Enabled)
				{
					this.dgv.PerformLayout();
				}
			};
			// The table is bound before the list and the index numbers are built, so the grid
			// shows the table's rows.
			this.dgv.DataSource = this.dtDgv;
			this.UpdateListBox();
			this.UpdateDataTable();
		}

		/// <summary>
		/// IndexOutput comes from the row's position in the table, not from the grid's sort order;
		/// the third row gets 2.
		/// </summary>
		public Cell[] GetSelected()
		{
			List<Cell> cells = new List<Cell>();
			ushort index = 0;
			foreach (DataRow row in this.dtDgv.Rows)
			{
				// The cast works because DataRow2Cell always builds a Cell.
				Cell cell = (Cell)this.DataRow2Cell(row);
				cell.IndexOutput = index;
				cells.Add(cell);
				index++;
			}
			return cells.ToArray();
		}

		public void SetSelected(Cell[] cells)
		{
			this.UIThreadInvoke(delegate
			{
				// Keys are copied first so the dictionary is not changed while its own key
				// collection is being enumerated.
				foreach (string key in new List<string>(this.dic.Keys))
				{
					this.dic[key] = true;
				}
				this.dtDgv.Rows.Clear();
				foreach (Cell cell in cells)
				{
					// Throws KeyNotFoundException if a cell's MapIndex is not one of the visible
					// fields.
					string title = this.map.Reverse[cell.MapIndex];
					this.dic[title] = false;
					DataRow row = this.Cell2DataRow(title, cell);
					this.dtDgv.Rows.Add(row);
				}
				this.UpdateListBox();
				this.UpdateDataTable();
			});
		}

		/// <summary>
		/// Returns the bound table itself, so callers see the same rows the grid shows.
		/// </summary>
		public DataTable GetTableSelected()
		{
			return this.dtDgv;
		}

		public Dictionary<string, Dictionary<string, string>> GetEnumColumnForMap()
		{
			return this.enumColForMap;
		}

        /// <summary>
        /// Rebuilds the list from dic. The old selected index is kept when it still fits: with
        /// index 4 and only 4 items left, nothing is selected.
        /// </summary>
        private void UpdateListBox()
        {
            lbx.BeginUpdate();
            var idx = lbx.SelectedIndex;
            lbx.Items.Clear();
            foreach (var name in dic.Keys)
            {
                if (dic[name])
                    lbx.Items.Add(name);
            }
            if (idx < lbx.Items.Count)
                lbx.SelectedIndex = idx;
            lbx.EndUpdate();
        }

        /// <summary>
        /// Renumbers the Index column to each row's table position, 0 to n-1; the string is
        /// converted to the int column type. The remove paths read this column to find the table
        /// row.
        /// </summary>
        private void UpdateDataTable()
        {
            for (int i = 0; i < dtDgv.Rows.Count; i++)
            {
                dtDgv.Rows[i][0] = i.ToString();
            }
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        }
        /// <summary>
        /// Index 0 is a placeholder that UpdateDataTable replaces.
        /// </summary>
        private DataRow Cell2DataRow(string title, ICounterInputState state)
        {
            var row = dtDgv.NewRow();
            row[0] = 0;
            row[1] = title;
            row[2] = state.Class0;
            row[3] = (byte)state.Class;
            row[4] = state.COS;
            return row;
        }
        /// <summary>
        /// Throws if the title is not in map or if a cell holds DBNull, since the casts need real
        /// values.
        /// </summary>
        private ICounterInputState DataRow2Cell(DataRow row)
        {
            var state = new Cell();
            state.MapIndex = map.Forward[row[1].ToString()];
            state.Class0 = (bool)row[2];
            state.Class = (ClassType)((byte)row[3]);
            state.COS = (bool)row[4];
            return state;
        }
        /// <summary>
        /// MultiSelect is off, so at most one row is selected; the Index cell finds its table row
        /// even when the grid is sorted.
        /// </summary>
        private void btnDgv2Lbx_Click(object sender, EventArgs e)
        {
            if (dgv.SelectedRows.Count == 0)
                return;
            var row = dgv.SelectedRows[0];
            var title = row.Cells[1].Value.ToString();
            dic[title] = true;
            dtDgv.Rows.RemoveAt(int.Parse(row.Cells[0].Value.ToString()));
            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// Adds the selected list item at the end of the grid with a new Cell's default settings.
        /// </summary>
        private void btnLbx2Dgv_Click(object sender, EventArgs e)
        {
            var idx = lbx.SelectedIndex;
            if (idx >= 0)
            {
                var title = lbx.Items[idx].ToString();
                dic[title] = false;
                var row = Cell2DataRow(title, new Cell());
                dtDgv.Rows.Add(row);
                UpdateListBox();
                UpdateDataTable();
            }
        }
        private void lbx_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 when the point is not over an item.
            var idx = lbx.IndexFromPoint(e.Location);
            if (idx != -1)
            {
                var title = lbx.Items[idx].ToString();
                dic[title] = false;
                var row = Cell2DataRow(title, new Cell());
                dtDgv.Rows.Add(row);
                UpdateListBox();
                UpdateDataTable();
            }
        }

        /// <summary>
        /// srcIndex is a list box position; a dstIndex of -1 appends, any other value inserts at
        /// that table position.
        /// </summary>
        public void MoveLbx2Dgv(int srcIndex, int dstIndex)
        {
            var title = lbx.Items[srcIndex].ToString();
            dic[title] = false;
            var row = Cell2DataRow(title, new Cell());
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
            var title = dtDgv.Rows[srcIndex][1].ToString();
            dic[title] = true;
            dtDgv.Rows.RemoveAt(srcIndex);
            UpdateListBox();
            UpdateDataTable();
        }

        public void MoveLbx2Lbx(int srcIndex, int dstIndex)
        {
        }

        /// <summary>
        /// Copies the values into a new row before removing the old one. dstIndex counts positions
        /// after the removal: in A B C D E, moving 1 to 3 gives A C D B E.
        /// </summary>
        public void MoveDgv2Dgv(int srcIndex, int dstIndex)
        {
            var row = dtDgv.NewRow();
            var oldRow = dtDgv.Rows[srcIndex];
            for(int i = 0;i < dtDgv.Columns.Count;i++)
            {
                row[i] = oldRow[i];
            }
            dtDgv.Rows.RemoveAt(srcIndex);
            if (dstIndex == -1)
                dtDgv.Rows.Add(row);
            else
                dtDgv.Rows.InsertAt(row, dstIndex);
            UpdateDataTable();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each grid column binds to a table column through DataPropertyName. Index and Name are
        /// read-only, so only Class 0, class and COS can be edited.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.btnLbx2Dgv = new Button();
            this.btnDgv2Lbx = new Button();
            this.lbx = new ListBox();
            this.dgv = new DataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewCheckBoxColumn();
            this.Column4 = new DataGridViewRadioButtonColumn();
            this.Column5 = new DataGridViewCheckBoxColumn();
            ((ISupportInitialize)this.dgv).BeginInit();
            this.SuspendLayout();
            // 
            // btnLbx2Dgv
            // 
            this.btnLbx2Dgv.Location = new Point(297, 223);
            this.btnLbx2Dgv.Name = "btnLbx2Dgv";
            this.btnLbx2Dgv.Size = new Size(50, 40);
            this.btnLbx2Dgv.TabIndex = 6;
            this.btnLbx2Dgv.Text = ">";
            this.btnLbx2Dgv.UseVisualStyleBackColor = true;
            this.btnLbx2Dgv.Click += new EventHandler(this.btnLbx2Dgv_Click);
            // 
            // btnDgv2Lbx
            // 
            this.btnDgv2Lbx.Location = new Point(297, 163);
            this.btnDgv2Lbx.Name = "btnDgv2Lbx";
            this.btnDgv2Lbx.Size = new Size(50, 40);
            this.btnDgv2Lbx.TabIndex = 5;
            this.btnDgv2Lbx.Text = "<";
            this.btnDgv2Lbx.UseVisualStyleBackColor = true;
            this.btnDgv2Lbx.Click += new EventHandler(this.btnDgv2Lbx_Click);
            // 
            // lbx
            // 
            this.lbx.AllowDrop = true;
            this.lbx.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbx.FormattingEnabled = true;
            this.lbx.Location = new Point(11, 15);
            this.lbx.Name = "lbx";
            this.lbx.Size = new Size(280, 420);
            this.lbx.TabIndex = 4;
            this.lbx.MouseDoubleClick += new MouseEventHandler(this.lbx_MouseDoubleClick);
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = SystemColors.Info;
            this.dgv.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new DataGridViewColumn[]
            {
                this.Column1,
                this.Column2,
                this.Column3,
                this.Column4,
                this.Column5
            });
            this.dgv.Location = new Point(353, 15);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new Size(671, 420);
            this.dgv.TabIndex = 7;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "Index";
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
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
            this.Column3.Resizable = DataGridViewTriState.True;
            this.Column3.SortMode = DataGridViewColumnSortMode.Automatic;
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
            // CIForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1036, 450);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.btnLbx2Dgv);
            this.Controls.Add(this.btnDgv2Lbx);
            this.Controls.Add(this.lbx);
            this.Name = "CIForm";
            this.Text = "CIForm";
            ((ISupportInitialize)this.dgv).EndInit();
            this.ResumeLayout(false);
        }
	}
    /// <summary>
    /// Two-way lookup kept in step by Add: Forward goes from T1 to T2 and Reverse from T2 to T1.
    /// </summary>
    public class Map<T1, T2>
    {
        /// <summary>
        /// Wraps one dictionary; reading a missing key throws KeyNotFoundException.
        /// </summary>
        public class Indexer<T3, T4>
        {
            private Dictionary<T3, T4> _dictionary;
            public Indexer(Dictionary<T3, T4> dictionary)
            {
                _dictionary = dictionary;
            }
            public T4 this[T3 index]
            {
                get { return _dictionary[index]; }
                set { _dictionary[index] = value; }
            }
        }

        private Dictionary<T1, T2> _forward = new Dictionary<T1, T2>();
        private Dictionary<T2, T1> _reverse = new Dictionary<T2, T1>();

        public Map()
        {
            Forward = new Indexer<T1, T2>(_forward);
            Reverse = new Indexer<T2, T1>(_reverse);
        }
        public void Add(T1 t1, T2 t2)
        {
            _forward.Add(t1, t2);
            _reverse.Add(t2, t1);
        }
        public Indexer<T1, T2> Forward { get; private set; }
        public Indexer<T2, T1> Reverse { get; private set; }
    }
}
