/*
 * Lets the user choose which CDC fields go into a mapping and set SBO on each. Every field title
 * starts in the list box. Moving a title into the grid adds a row to dtDgv and marks it taken in
 * dic, and moving it back reverses this. Each move ends with UpdateListBox, which rebuilds the
 * list from dic, and UpdateDataTable, which renumbers the Index column that later row lookups rely
 * on. GetSelected turns grid rows into Cell objects through map, and SetSelected rebuilds both
 * views from saved cells.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NORRENO.Base;
using NORRENO.Base.Fields.IecMap;
using NORRENO.UI.Share;
using SMAH1;

namespace NORRENO.IecMap.SubForm
{
	/// <summary>
	/// 双点信息映射界面
	/// </summary>
	public class CDCForm : Form, IDragMove
	{
		DragLbxDvgManager manager;
		DataTable dtDgv;
		/// <summary>
		/// True means the title is still offered in the list box and false means it is a grid row;
		/// keys are never added or removed after construction, only flipped.
		/// </summary>
		Dictionary<string, bool> dic;
		/// <summary>
		/// Forward turns a title into its field value as ushort, and Reverse turns a stored
		/// MapIndex back into the title.
		/// </summary>
		Map<string, ushort> map;//为了出去字符串和ID之间的映射存在的map
		Dictionary<string, Dictionary<string, string>> enumColForMap;
		public CDCForm()
		{
			// Must run first, because dgv and lbx are created there and used by every line below.
			InitializeComponent();
			Text = EnumInfoBase<CellType>.GetFieldDescription(CellType.CDC);
			manager = new DragLbxDvgManager(dgv, lbx, this, new int[] { 1, 0 });
			dic = new Dictionary<string, bool>();
			map = new Map<string, ushort>();
			dtDgv = new DataTable(Text);
			dtDgv.Columns.Add("Index", typeof(int));
			dtDgv.Columns.Add("Name", typeof(string));
			dtDgv.Columns.Add("SBO", typeof(bool));
			enumColForMap = new Dictionary<string, Dictionary<string, string>>();
			// Each field fills dic and map under the same title, so two fields sharing a Title
			// would make dic.Add throw.
			foreach (CdcField field in EnumInfoBase<CdcField>.GetFields()) {
				var info=CdcFieldInfo.Of(field);
				dic.Add(info.Title, true);
				map.Add(info.Title,(ushort)field);
			}
			dgv.EnabledChanged+= (s,e)=>{
				if (dgv.Enabled) {
					dgv.PerformLayout();
				} 
			};
			// The designer columns pick up Index, Name and SBO through their DataPropertyName.
			dgv.DataSource = dtDgv;
			UpdateListBox();
			UpdateDataTable();
		}
		#region IWinFormControl
		/// <summary>
		/// Row order in dtDgv becomes IndexOutput starting at 0, so three rows give cells numbered
		/// 0, 1 and 2.
		/// </summary>
		public Cell[] GetSelected()
		{
			var cells=new List<Cell>();
			ushort index=0;
			foreach (DataRow row in dtDgv.Rows) {
				var cell = (Cell)DataRow2Cell(row);
				cell.IndexOutput = index;
				cells.Add(cell);
				index++;
			}
			return cells.ToArray();
		}
		
		public void SetSelected(Cell[] cells)
		{
			// Every title is made available and the table is emptied, then each cell takes its
			// title out of the list and adds a row in array order; the keys are copied first
			// because the loop writes to dic.
			this.UIThreadInvoke(() => {
			               	foreach (var item in new List<string>(dic.Keys)) {
			               		dic[item] = true;
			               	}
			               	dtDgv.Rows.Clear();
			               	foreach (var cell in cells) {
			               		var title=map.Reverse[cell.MapIndex];
			               		dic[title] = false;
			               		var row = Cell2DataRow(title, cell);
			               		dtDgv.Rows.Add(row);
			               	}
			               	UpdateListBox();
			               	UpdateDataTable();
			               });
		}

		public DataTable GetTableSelected()
		{
			return dtDgv;
		}
		
		public Dictionary<string, Dictionary<string, string>> GetEnumColumnForMap()
		{
			return enumColForMap;
		}
		#endregion
		#region 帮手函数
		void UpdateListBox()
		{
			lbx.BeginUpdate();
			var index = lbx.SelectedIndex;
			lbx.Items.Clear();
			foreach (var item in dic.Keys)
			{
				if (dic[item])
					lbx.Items.Add(item);
			}
			
			// Keeps the old position when it still fits: if item 2 of five moved to the grid, four
			// remain and item 2 is now the next title; a previous -1 also passes and leaves
			// nothing selected.
			if ( index< lbx.Items.Count) {
				lbx.SelectedIndex = index;
			}
			lbx.EndUpdate();
		}
		void UpdateDataTable()
		{
			// Renumbers Index as 0..n-1 after every insert or removal; the grid-to-list paths read
			// this value as the table position, so a stale number would remove the wrong row.
			for (int i = 0; i < dtDgv.Rows.Count; i++) {
				dtDgv.Rows[i][0] = i.ToString();
			}
			dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
		}
		
		DataRow Cell2DataRow(string title, ICDC state)
		{
			var row = dtDgv.NewRow();
			int i = 0;
			// Index gets a placeholder 0 here, and UpdateDataTable writes the real value once the
			// row is in the table.
			row[i] = 0; i++;
			row[i] = title; i++;
			row[i] = state.SBO; i++;
			return row;
		}
		
		ICDC DataRow2Cell(DataRow row)
		{
			ICDC cell = new Cell();
			// Starts at column 1 to skip Index; the Name is turned back into the field id through
			// map.Forward.
			int i = 1;
			cell.MapIndex = map.Forward[row[i].ToString()]; i++;
			cell.SBO = (bool)row[i]; i++;
			return cell;
		}
		#endregion
		#region 事件处理
		void BtnDgv2LbxClick(object sender, EventArgs e)
		{
			if (dgv.SelectedRows.Count == 0)
				return;
			var row = dgv.SelectedRows[0];
			//去掉选定的，加入到左边的列表
			var title = row.Cells[1].Value.ToString();
			dic[title] = true;
			// The Index cell, not the grid position, picks the table row, so this still works when
			// the grid is sorted.
			dtDgv.Rows.RemoveAt(int.Parse(row.Cells[0].Value.ToString()));
			//为了序号能正确更新出来
			UpdateListBox();
			UpdateDataTable();
		}
		void BtnLbx2DgvClick(object sender, EventArgs e)
		{
			var index = lbx.SelectedIndex;
			if (index >= 0) {
				var title = lbx.Items[index].ToString();
				dic[title] = false;
				// A fresh Cell supplies the default SBO for the new row.
				var row = Cell2DataRow(title, new Cell());
				dtDgv.Rows.Add(row);
				//为了序号能正确更新出来
				UpdateListBox();
				UpdateDataTable();
			}
		}
		void LbxMouseDoubleClick(object sender, MouseEventArgs e)
		{
			var index = lbx.IndexFromPoint(e.Location);
			// IndexFromPoint gives -1 when the double-click is not over an item.
			if (index != -1) {
				var title = lbx.Items[index].ToString();
				dic[title] = false;
				var row = Cell2DataRow(title, new Cell());
				dtDgv.Rows.Add(row);
				//为了序号能正确更新出来
				UpdateListBox();
				UpdateDataTable();
			}
		}
		
		#endregion

		#region 拖拽功能
		public void MoveLbx2Dgv(int srcIndex, int dstIndex)
		{
			var title = lbx.Items[srcIndex].ToString();
			dic[title] = false;
			var row = Cell2DataRow(title, new Cell());
			// dstIndex -1 appends at the end; any other value inserts before that table row.
			if (dstIndex == -1) {
				dtDgv.Rows.Add(row);
			} else {
				dtDgv.Rows.InsertAt(row, dstIndex);
			}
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
			//为了序号能正确更新出来
			UpdateListBox();
			UpdateDataTable();
		}
		public void MoveLbx2Lbx(int srcIndex, int dstIndex)
		{
		}
		public void MoveDgv2Dgv(int srcIndex, int dstIndex)
		{
			// Values are copied before the row is removed, then placed at dstIndex counted after
			// the removal: rows A B C D E with srcIndex 1 and dstIndex 3 become A C D B E.
			var newRow = dtDgv.NewRow();
			var src = dtDgv.Rows[srcIndex];
			for (int i = 0; i < dtDgv.Columns.Count; i++) {
				newRow[i] = src[i];
			}
			dtDgv.Rows.RemoveAt(srcIndex);
			if (dstIndex == -1) {
				dtDgv.Rows.Add(newRow);
			} else {
				dtDgv.Rows.InsertAt(newRow, dstIndex);
			}
			//为了序号能正确更新出来
			UpdateDataTable();
		}
		#endregion

		#region Designer
		private System.ComponentModel.IContainer components;
		private Button btnLbx2Dgv;
		private Button btnDgv2Lbx;
		private ListBox lbx;
		private DataGridView dgv;
		/// <summary>
		/// These columns bind to Index, Name and SBO; only the SBO column is left editable.
		/// </summary>
		private DataGridViewTextBoxColumn Column1;
		private DataGridViewTextBoxColumn Column2;
		private DataGridViewCheckBoxColumn Column12;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The Text set near the end is replaced by the constructor with the CDC description.
		/// </summary>
		private void InitializeComponent()
		{
			var alternatingStyle = new DataGridViewCellStyle();
			var indexStyle = new DataGridViewCellStyle();
			btnLbx2Dgv = new Button();
			btnDgv2Lbx = new Button();
			lbx = new ListBox();
			dgv = new DataGridView();
			Column1 = new DataGridViewTextBoxColumn();
			Column2 = new DataGridViewTextBoxColumn();
			Column12 = new DataGridViewCheckBoxColumn();
			((System.ComponentModel.ISupportInitialize)dgv).BeginInit();
			SuspendLayout();
			// 
			// btnLbx2Dgv
			// 
			btnLbx2Dgv.Location = new Point(297, 223);
			btnLbx2Dgv.Name = "btnLbx2Dgv";
			btnLbx2Dgv.Size = new Size(50, 40);
			btnLbx2Dgv.TabIndex = 6;
			btnLbx2Dgv.Text = ">";
			btnLbx2Dgv.UseVisualStyleBackColor = true;
			btnLbx2Dgv.Click += BtnLbx2DgvClick;
			// 
			// btnDgv2Lbx
			// 
			btnDgv2Lbx.Location = new Point(297, 163);
			btnDgv2Lbx.Name = "btnDgv2Lbx";
			btnDgv2Lbx.Size = new Size(50, 40);
			btnDgv2Lbx.TabIndex = 5;
			btnDgv2Lbx.Text = "<";
			btnDgv2Lbx.UseVisualStyleBackColor = true;
			btnDgv2Lbx.Click += BtnDgv2LbxClick;
			// 
			// lbx
			// 
			lbx.AllowDrop = true;
			lbx.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			lbx.FormattingEnabled = true;
			lbx.Location = new Point(11, 15);
			lbx.Name = "lbx";
			lbx.Size = new Size(280, 420);
			lbx.TabIndex = 4;
			lbx.MouseDoubleClick += LbxMouseDoubleClick;
			// 
			// dgv
			// 
			dgv.AllowUserToAddRows = false;
			dgv.AllowUserToDeleteRows = false;
			alternatingStyle.BackColor = SystemColors.Info;
			dgv.AlternatingRowsDefaultCellStyle = alternatingStyle;
			dgv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dgv.Columns.AddRange(new DataGridViewColumn[] { Column1, Column2, Column12 });
			dgv.Location = new Point(353, 15);
			dgv.MultiSelect = false;
			dgv.Name = "dgv";
			dgv.RowHeadersVisible = false;
			dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgv.Size = new Size(671, 420);
			dgv.TabIndex = 7;
			// 
			// Column1
			// 
			Column1.DataPropertyName = "Index";
			indexStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			Column1.DefaultCellStyle = indexStyle;
			Column1.HeaderText = "Index";
			Column1.Name = "Column1";
			Column1.ReadOnly = true;
			Column1.Width = 50;
			// 
			// Column2
			// 
			Column2.DataPropertyName = "Name";
			Column2.HeaderText = "Name";
			Column2.Name = "Column2";
			Column2.ReadOnly = true;
			Column2.Width = 160;
			// 
			// Column12
			// 
			Column12.DataPropertyName = "SBO";
			Column12.HeaderText = "SBO";
			Column12.Name = "Column12";
			Column12.Width = 40;
			// 
			// CDCForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(1036, 450);
			Controls.Add(dgv);
			Controls.Add(btnLbx2Dgv);
			Controls.Add(btnDgv2Lbx);
			Controls.Add(lbx);
			Name = "CDCForm";
			Text = "AIForm";
			((System.ComponentModel.ISupportInitialize)dgv).EndInit();
			ResumeLayout(false);
		}
		#endregion
	}
}
