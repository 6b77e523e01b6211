/*
 * Lets the user choose which analog output fields go into a map, and in what order, with unused
 * field titles in a list box and chosen ones as rows of a grid. dic records for each title whether
 * it is still in the list (true) or already in the grid (false), and map links each title to its
 * numeric field value. Every move between the two controls flips the dic flag, adds or removes a
 * DataTable row, then calls UpdateListBox and UpdateDataTable so both views are rebuilt from that
 * state. GetSelected and SetSelected convert between the table rows and Cell objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using NORRENO.Base;
using NORRENO.Base.Fields.DnpMap;
using NORRENO.UI.Share;
using SMAH1;
using SMAH1.Forms;

namespace NORRENO.DnpMap.SubForm
{
	public partial class AOForm : Form, IDragMove
	{
		/// <summary>
		/// Created once with both controls and this form; drag moves are carried out by the public
		/// Move methods below, where a destination of -1 means append.
		/// </summary>
		private DragLbxDvgManager manager;

		/// <summary>
		/// Backs the grid with the columns Index, Name and Class 0, which Cell2DataRow and
		/// DataRow2Cell read and write by position 0 to 2.
		/// </summary>
		private DataTable dtDgv;

		/// <summary>
		/// True while a title is offered in the list box, false once it has a row in the table.
		/// </summary>
		private Dictionary<string, bool> dic;
		private Map<string, ushort> map;

		/// <summary>
		/// Maps a column name to value-to-text pairs and is handed out by GetEnumColumnForMap; this
		/// form adds no entries.
		/// </summary>
		private Dictionary<string, Dictionary<string, string>> enumColForMap;

		public AOForm()
		{
			InitializeComponent();
			this.Text = EnumInfoBase<CellType>.GetFieldDescription(CellType.AnalogOutput);

			manager = new DragLbxDvgManager(dgv, lbx, this, new int[] { 1, 0 });

			// Init map
			dic = new Dictionary<string, bool>();
			map = new Map<string, ushort>();
			// Init datatable
			dtDgv = new DataTable(Text);
			dtDgv.Columns.Add("Index", typeof(int));
			dtDgv.Columns.Add("Name", typeof(string));
			dtDgv.Columns.Add("Class 0", typeof(bool));

			enumColForMap = new Dictionary<string, Dictionary<string, string>>();

			// Init FtuFieldSetting
			foreach (FtuFieldSettingAnalogOutput.Field field in EnumInfoBase<FtuFieldSettingAnalogOutput.Field>.GetFields())
			{
				FtuFieldSettingAnalogOutput.FieldInfo f = FtuFieldSettingAnalogOutput.FieldInfoOf(field);
				// Dictionary.Add throws on a repeated key, so every field must have a distinct
				// FullTitle.
				dic.Add(f.FullTitle, true);
				map.Add(f.FullTitle, (ushort)field);
			}

			dgv.EnabledChanged += (s, e) => { if (dgv.Enabled) dgv.PerformLayout(); };
			dgv.DataSource = dtDgv;

			// update controls
			UpdateListBox();
			UpdateDataTable();
		}

		/// <summary>
		/// Rows are read in table order, not grid display order, so IndexOutput is each row's
		/// position in dtDgv (0, 1, 2, ...) even while the grid is sorted.
		/// </summary>
		public Cell[] GetSelected()
		{
			List<Cell> cells = new List<Cell>();
			ushort index = 0;
			foreach (DataRow row in dtDgv.Rows)
			{
				Cell newCell = (Cell)DataRow2Cell(row);
				newCell.IndexOutput = index;
				cells.Add(newCell);
				index++;
			}
			return cells.ToArray();
		}
		/// <summary>
		/// Replaces the whole selection: every title goes back to the list first, then each cell's
		/// title is found through map.Reverse by its MapIndex and given a table row in array order.
		/// </summary>
		public void SetSelected(Cell[] cells)
		{
			this.UIThreadInvoke(() =>
			{
				// Loops over a copy of the keys so the dictionary is not written while its own key
				// collection is being enumerated.
				foreach (string title in new List<string>(dic.Keys))
					dic[title] = true;

				dtDgv.Rows.Clear();
				foreach (Cell cell in cells)
				{
					string title = map.Reverse[cell.MapIndex];
					dic[title] = false;
					DataRow row = Cell2DataRow(title, cell);
					dtDgv.Rows.Add(row);
				}

				// update controls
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

		/// <summary>
		/// Rebuilds the list from the titles flagged true and restores the old selection position
		/// if it is still in range; with item 5 selected and only 4 items left, the selection stays
		/// as Clear left it.
		/// </summary>
		private void UpdateListBox()
		{
			lbx.BeginUpdate();
			int index = lbx.SelectedIndex;
			lbx.Items.Clear();
			foreach (string key in dic.Keys)
				if (dic[key])
					lbx.Items.Add(key);
			if (index < lbx.Items.Count)
				lbx.SelectedIndex = index;
			lbx.EndUpdate();
		}
		/// <summary>
		/// Renumbers the Index column to each row's table position, so after any insert or removal
		/// the rows read 0, 1, 2, ... again; the handlers parse this value back into a table index.
		/// </summary>
		private void UpdateDataTable()
		{
			for (int i = 0; i < dtDgv.Rows.Count; i++)
				dtDgv.Rows[i][0] = i.ToString();
			dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
		}

		private DataRow Cell2DataRow(string title, IAnalogOutputState state)
		{
			DataRow row = dtDgv.NewRow();
			// Placeholder only; UpdateDataTable overwrites it once the row is in the table.
			row[0] = 0;
			row[1] = title;
			row[2] = state.Class0;
			return row;
		}
		private IAnalogOutputState DataRow2Cell(DataRow row)
		{
			IAnalogOutputState cell = new Cell();
			// The Name column holds the title, which map.Forward turns back into the field value.
			cell.MapIndex = map.Forward[row[1].ToString()];
			cell.Class0 = (bool)row[2];
			return cell;
		}

		private void btnDgv2Lbx_Click(object sender, EventArgs e)
		{
			if (dgv.SelectedRows.Count == 0)
				return;

			DataGridViewRow row = dgv.SelectedRows[0];
			string key = row.Cells[1].Value.ToString();
			dic[key] = true;
			// The Index cell holds the row's position in dtDgv, so the right table row is removed
			// even if the grid shows a sorted order.
			dtDgv.Rows.RemoveAt(int.Parse(row.Cells[0].Value.ToString()));

			// update controls
			UpdateListBox();
			UpdateDataTable();
		}
		private void btnLbx2Dgv_Click(object sender, EventArgs e)
		{
			int index = lbx.SelectedIndex;
			if (index < 0)
				return;

			string key = lbx.Items[index].ToString();
			dic[key] = false;
			DataRow row = Cell2DataRow(key, new Cell());
			dtDgv.Rows.Add(row);

			// update controls
			UpdateListBox();
			UpdateDataTable();
		}

		private void lbx_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// IndexFromPoint returns -1 when the double-click is not on an item, and then nothing
			// moves.
			int index = lbx.IndexFromPoint(e.Location);
			if (index != -1)
			{
				string key = lbx.Items[index].ToString();
				dic[key] = false;
				DataRow row = Cell2DataRow(key, new Cell());
				dtDgv.Rows.Add(row);

				// update controls
				UpdateListBox();
				UpdateDataTable();
			}
		}

		public void MoveLbx2Dgv(int srcIndex, int dstIndex)
		{
			string key = lbx.Items[srcIndex].ToString();
			dic[key] = false;
			DataRow row = Cell2DataRow(key, new Cell() );
			if (dstIndex == -1)
				dtDgv.Rows.Add(row);
			else
				dtDgv.Rows.InsertAt(row, dstIndex);

			// update controls
			UpdateListBox();
			UpdateDataTable();
		}
		public void MoveDgv2Lbx(int srcIndex, int dstIndex)
		{
			// The grid may be sorted: its Index cell gives the row's place in the table.
			srcIndex = int.Parse(dgv.Rows[srcIndex].Cells[0].Value.ToString());
			string key = dtDgv.Rows[srcIndex][1].ToString();
			dic[key] = true;
			dtDgv.Rows.RemoveAt(srcIndex);

			// update controls
			UpdateListBox();
			UpdateDataTable();
		}
		public void MoveLbx2Lbx(int srcIndex, int dstIndex)
		{
		}
		/// <summary>
		/// Copies the row's values into a new row, removes the original, then inserts the copy;
		/// dstIndex counts positions after the removal, so in a five-row table srcIndex 1 and
		/// dstIndex 3 leave four rows and the copy lands at position 3. The list box is not
		/// refreshed because no title changes side.
		/// </summary>
		public void MoveDgv2Dgv(int srcIndex, int dstIndex)
		{
			DataRow drInsert = dtDgv.NewRow();
			DataRow drRemove = dtDgv.Rows[srcIndex];

			for (int i = 0; i < dtDgv.Columns.Count; i++)
				drInsert[i] = drRemove[i];
			dtDgv.Rows.RemoveAt(srcIndex);

			if (dstIndex == -1)
				dtDgv.Rows.Add(drInsert);
			else
				dtDgv.Rows.InsertAt(drInsert, dstIndex);

			// update controls
			UpdateDataTable();
		}
	}
}
