/*
 * Lets the user pick which MDP fields become output cells, each with GI, G1 to G8 and Invert
 * flags. Titles still available sit in the list box; chosen ones are rows of dtDgv, which is bound
 * to the grid. Every move updates dic and dtDgv first, then calls UpdateListBox to rebuild the
 * list and UpdateDataTable to renumber the Index column. Cell2DataRow and DataRow2Cell convert
 * between rows and cells, and map converts titles to field numbers and back. The drag manager is
 * given this form, and the public Move methods take a source index and a destination index, where
 * -1 means append.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NORRENO.Base;
using NORRENO.Base.Fields.IecMap;
using NORRENO.UI.Share;
using SMAH1;
using System.Data;

namespace NORRENO.IecMap.SubForm
{
    public partial class MDPForm : Form, IDragMove
    {
        DragLbxDvgManager manager;

        /// <summary>
        /// Column order matters: Cell2DataRow and DataRow2Cell read and write cells by position,
        /// not by name.
        /// </summary>
        DataTable dtDgv;

        /// <summary>
        /// Keyed by field title: true while the title is offered in the list box, false while it is
        /// a grid row.
        /// </summary>
        Dictionary<string, bool> dic;

        /// <summary>
        /// Forward maps a title to its MdpField value as ushort; Reverse maps a stored MapIndex
        /// back to its title.
        /// </summary>
        Map<string, ushort> map;

        /// <summary>
        /// Key: columnName, Value: <Key: dataColumnValue, Value: displayText>
        /// </summary>
        Dictionary<string, Dictionary<string, string>> enumColForMap;

        public MDPForm()
        {
            InitializeComponent();
            this.Text = EnumInfoBase<CellType>.GetFieldDescription(CellType.MDP);
            manager = new DragLbxDvgManager(dgv, lbx, this, new int[] { 1, 0 });
            dic = new Dictionary<string, bool>();
            map = new Map<string, ushort>();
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
            // Each MdpField adds one title, which starts as available; two fields with the same
            // title would make dic.Add throw.
            foreach (MdpField field in EnumInfoBase<MdpField>.GetFields())
            {
                MdpFieldInfo info = MdpFieldInfo.Of(field);
                dic.Add(info.Title, true);
                map.Add(info.Title, (ushort)field);
            }
            dgv.EnabledChanged += (s, e) =>
            {
                if (dgv.Enabled)
                {
                    dgv.PerformLayout();
                }
            };
            // Binding happens after the columns exist, so the designer columns can attach through
            // their DataPropertyName values.
            dgv.DataSource = dtDgv;
            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// IndexOutput follows the row order in dtDgv, not the grid's display order; three rows
        /// give 0, 1 and 2.
        /// </summary>
        public Cell[] GetSelected()
        {
            List<Cell> cells = new List<Cell>();
            ushort index = 0;
            foreach (DataRow row in dtDgv.Rows)
            {
                Cell cell = (Cell)DataRow2Cell(row);
                cell.IndexOutput = index;
                cells.Add(cell);
                index++;
            }
            return cells.ToArray();
        }

        public void SetSelected(Cell[] cells)
        {
            // Runs on the UI thread because it changes bound controls. Every MapIndex must be one
            // of the field values registered in the constructor.
            this.UIThreadInvoke(() =>
            {
                // Loops over a copy of the keys, so assigning values does not disturb the
                // enumeration.
                foreach (var item in new List<string>(dic.Keys))
                {
                    dic[item] = true;
                }
                dtDgv.Rows.Clear();
                foreach (Cell cell in cells)
                {
                    var title = map.Reverse[cell.MapIndex];
                    dic[title] = false;
                    DataRow row = Cell2DataRow(title, cell);
                    dtDgv.Rows.Add(row);
                }
                UpdateListBox();
                UpdateDataTable();
            });
        }

        /// <summary>
        /// Returns the live bound table, not a copy.
        /// </summary>
        public DataTable GetTableSelected()
        {
            return dtDgv;
        }

        /// <summary>
        /// <Key: columnName, Value: <Key: dataColumnValue, Value: displayText>>
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> GetEnumColumnForMap()
        {
            return enumColForMap;
        }

        private void UpdateListBox()
        {
            lbx.BeginUpdate();
            // Keeps the selection at the same position when possible. If index 5 was selected and
            // only 5 items remain, nothing is reselected.
            var index = lbx.SelectedIndex;
            lbx.Items.Clear();
            foreach (var item in dic.Keys)
            {
                if (dic[item])
                {
                    lbx.Items.Add(item);
                }
            }
            if (index < lbx.Items.Count)
            {
                lbx.SelectedIndex = index;
            }
            lbx.EndUpdate();
        }

        /// <summary>
        /// Rewrites Index as 0..n-1 so that each row's Index equals its position in dtDgv.
        /// btnDgv2Lbx_Click and MoveDgv2Lbx depend on this when they remove a row by its Index.
        /// </summary>
        private void UpdateDataTable()
        {
            for (int i = 0; i < dtDgv.Rows.Count; i++)
            {
                dtDgv.Rows[i][0] = i.ToString();
            }
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        }

        private DataRow Cell2DataRow(string title, IMDP state)
        {
            DataRow row = dtDgv.NewRow();
            var i = 0;
            // The placeholder 0 is replaced with the row's position by UpdateDataTable.
            row[i++] = 0;
            row[i++] = title;
            row[i++] = state.GI;
            row[i++] = state.G1;
            row[i++] = state.G2;
            row[i++] = state.G3;
            row[i++] = state.G4;
            row[i++] = state.G5;
            row[i++] = state.G6;
            row[i++] = state.G7;
            row[i++] = state.G8;
            row[i++] = state.Invert;
            return row;
        }

        private IMDP DataRow2Cell(DataRow row)
        {
            IMDP cell = new Cell();
            // Starts at column 1 to skip Index; the Name column is converted back to the field
            // number through map.Forward.
            var i = 1;
            cell.MapIndex = map.Forward[row[i++].ToString()];
            cell.GI = (bool)row[i++];
            cell.G1 = (bool)row[i++];
            cell.G2 = (bool)row[i++];
            cell.G3 = (bool)row[i++];
            cell.G4 = (bool)row[i++];
            cell.G5 = (bool)row[i++];
            cell.G6 = (bool)row[i++];
            cell.G7 = (bool)row[i++];
            cell.G8 = (bool)row[i++];
            cell.Invert = (bool)row[i++];
            return cell;
        }

        private void btnDgv2Lbx_Click(object sender, EventArgs e)
        {
            if (dgv.SelectedRows.Count == 0) return;
            DataGridViewRow row = dgv.SelectedRows[0];
            var title = row.Cells[1].Value.ToString();
            dic[title] = true;
            // Removes the row by its Index cell rather than its grid position, so the correct row
            // is removed even if the grid is sorted.
            dtDgv.Rows.RemoveAt(int.Parse(row.Cells[0].Value.ToString()));
            UpdateListBox();
            UpdateDataTable();
        }

        private void btnLbx2Dgv_Click(object sender, EventArgs e)
        {
            int index = lbx.SelectedIndex;
            if (index >= 0)
            {
                var title = lbx.Items[index].ToString();
                dic[title] = false;
                // A new Cell supplies the default flag values for the added row.
                DataRow row = Cell2DataRow(title, new Cell());
                dtDgv.Rows.Add(row);
                UpdateListBox();
                UpdateDataTable();
            }
        }

        private void lbx_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Returns -1 when the double-click is not on an item.
            int index = lbx.IndexFromPoint(e.Location);
            if (index != -1)
            {
                var title = lbx.Items[index].ToString();
                dic[title] = false;
                DataRow row = Cell2DataRow(title, new Cell());
                dtDgv.Rows.Add(row);
                UpdateListBox();
                UpdateDataTable();
            }
        }

        public void MoveLbx2Dgv(int srcIndex, int dstIndex)
        {
            var title = lbx.Items[srcIndex].ToString();
            dic[title] = false;
            DataRow row = Cell2DataRow(title, new Cell());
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
        /// Here srcIndex is used directly as a position in dtDgv. The values are copied into a
        /// fresh row before the source row is removed. Because the removal shifts later rows up,
        /// moving A to 2 in A,B,C,D gives B,C,A,D.
        /// </summary>
        public void MoveDgv2Dgv(int srcIndex, int dstIndex)
        {
            DataRow newRow = dtDgv.NewRow();
            DataRow srcRow = dtDgv.Rows[srcIndex];
            for (int i = 0; i < dtDgv.Columns.Count; i++)
            {
                newRow[i] = srcRow[i];
            }
            dtDgv.Rows.RemoveAt(srcIndex);
            if (dstIndex == -1)
            {
                dtDgv.Rows.Add(newRow);
            }
            else
            {
                dtDgv.Rows.InsertAt(newRow, dstIndex);
            }
            UpdateDataTable();
        }
    }
}
