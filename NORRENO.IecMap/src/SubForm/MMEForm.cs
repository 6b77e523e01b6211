/*
 * Lets the user move analog-input field titles from a list box into a grid, and edit each grid
 * row's GI, G1 to G8, Cyclic, Scale and Deadband settings; it also converts between grid rows and
 * Cell objects. Three pieces of state work together. `dic` marks whether a title is still offered
 * in the list box, `map` pairs each title with the field's numeric value used as Cell.MapIndex,
 * and `dtDgv` is the grid's data source. Each move, whether by button, double-click or a drag
 * callback, first updates `dic` and `dtDgv`. It then calls UpdateListBox to rebuild the list and
 * UpdateDataTable to renumber the Index column, which later moves rely on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NORRENO.Base;
using NORRENO.Base.Fields.IecMap;
using NORRENO.UI.Share;
using SMAH1;
using SMAH1.Forms.DataGridViewComponent;

namespace NORRENO.IecMap.SubForm
{
    public partial class MMEForm : Form, IDragMove
    {
        /// <summary>
        /// Built in the constructor with this form as its IDragMove target, so the Move* methods
        /// below receive the drag results.
        /// </summary>
        DragLbxDvgManager manager;

        DataTable dtDgv;
        /// <summary>
        /// Title to availability: true means the title is listed in the list box, false means it is
        /// a row in the grid.
        /// </summary>
        Dictionary<string, bool> dic;
        /// <summary>
        /// Looked up through Forward (title to number) in DataRow2Cell and through Reverse (number
        /// to title) in SetSelected.
        /// </summary>
        Map<string, ushort> map;

        /// <summary>
        /// Column name mapped to (numeric value as string, description); only "Scale" is filled,
        /// and GetEnumColumnForMap hands it out.
        /// </summary>
        Dictionary<string, Dictionary<string, string>> enumColForMap;

        public MMEForm()
        {
            InitializeComponent();

            Text = EnumInfoBase<CellType>.GetFieldDescription(CellType.MME);

            // Property names Name and Value match Column15's DisplayMember and ValueMember, so the
            // grid shows descriptions and stores the ushort value.
            var source =
                Enum.GetNames(typeof(ScaleValues))
                .Select(x => new { Name = EnumInfoBase<ScaleValues>.GetFieldDescription((ScaleValues)Enum.Parse(typeof(ScaleValues), x)), Value = (ushort)Enum.Parse(typeof(ScaleValues), x) })
                .ToList();
            Column15.DataSource = source;
            Column15.MaxDisplayedItems = source.Count();
            Column15.NotifyItemsCollectionChanged();

            manager = new DragLbxDvgManager(dgv, lbx, this, new int[] { 1, 0 });

            dic = new Dictionary<string, bool>();

            map = new Map<string, ushort>();

            dtDgv = new DataTable(Text);
            // Column order matters: Cell2DataRow and DataRow2Cell address cells by position, with
            // Index at 0 and Name at 1.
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
            dtDgv.Columns.Add("Cyclic", typeof(bool));
            dtDgv.Columns.Add("Scale", typeof(ushort));
            dtDgv.Columns.Add("Deadband", typeof(int));          

            enumColForMap = new Dictionary<string, Dictionary<string, string>>();

            Dictionary<string, string> dicCmb = new Dictionary<string, string>();
            foreach (ScaleValues variant in EnumInfoBase<ScaleValues>.GetFields())
            {
                // Select時の値を保証するため数値からの文字列に直しておく必要がある
                dicCmb.Add(((byte)variant).ToString(), EnumInfoBase<ScaleValues>.GetFieldDescription(variant));
            }
            enumColForMap.Add("Scale", dicCmb);

            // Every AnalogInputField starts as available; a duplicated title would make
            // Dictionary.Add throw here.
            foreach (FtuFieldReadOnly.AnalogInputField analogInput in EnumInfoBase<FtuFieldReadOnly.AnalogInputField>.GetFields())
            {
                var fieldInfo = FtuFieldReadOnly.FieldInfoOf(analogInput);

                dic.Add(fieldInfo.Title, true);
                map.Add(fieldInfo.Title, (ushort)analogInput);
            }

            // Re-runs layout when the grid is enabled again.
            dgv.EnabledChanged += (s, e) =>
            {
                if (dgv.Enabled) dgv.PerformLayout();
            };

            dgv.DataSource = dtDgv;

            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// IndexOutput follows table order, not the Index cell: three rows give 0, 1, 2 even if the
        /// grid is shown sorted.
        /// </summary>
        public Cell[] GetSelected()
        {
            var cells = new List<Cell>();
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

        /// <summary>
        /// Replaces the whole selection: every title is first marked available, then each cell's
        /// title is taken off the list. A cell's MapIndex must be one registered in the
        /// constructor.
        /// </summary>
        public void SetSelected(Cell[] cells)
        {
            this.UIThreadInvoke(() =>
            {
                // Iterates a copy of the keys so the assignments below do not change the
                // dictionary while its own key collection is being enumerated.
                foreach (string title in new List<string>(dic.Keys))
                {
                    dic[title] = true;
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
        /// リレーテーブルジェネレーター表示用のDataTableを取得します
        /// </summary>
        /// <returns>リレーテーブルジェネレーター表示用のDataTable</returns>
        public DataTable GetTableSelected()
        {
            // This is the live table, so later edits in the form show up in it.
            return dtDgv;
        }
        
        public Dictionary<string, Dictionary<string, string>> GetEnumColumnForMap()
        {
            return enumColForMap;
        }

        #region UpdateRecords

        /// <summary>
        /// Rebuilds the list from `dic` and tries to keep the old selected position: with index 5
        /// and only 5 items left, no item is selected.
        /// </summary>
        void UpdateListBox()
        {
            lbx.BeginUpdate();

            var index = lbx.SelectedIndex;
            lbx.Items.Clear();
            foreach (string key in dic.Keys)
            {
                if (dic[key])
                {
                    lbx.Items.Add(key);
                }
            }

            if (index < lbx.Items.Count)
            {
                lbx.SelectedIndex = index;
            }

            lbx.EndUpdate();
        }

        /// <summary>
        /// Renumbers Index to match table positions, e.g. after row 1 of 0, 1, 2 is removed, the
        /// rows 0, 2 become 0, 1. btnDgv2Lbx_Click and MoveDgv2Lbx rely on this to find the table
        /// row behind a grid row.
        /// </summary>
        void UpdateDataTable()
        {
            for (int i = 0; i < dtDgv.Rows.Count; i++)
            {
                dtDgv.Rows[i][0] = i.ToString();
            }
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        }
        #endregion

        #region SupportFunctionsForState

        /// <summary>
        /// Writes values by column position into a new, unattached row; Index is given 0 until
        /// UpdateDataTable renumbers it.
        /// </summary>
        DataRow Cell2DataRow(string title, IMME state)
        {
            DataRow row = dtDgv.NewRow();

            int i = 0;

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
            row[i++] = state.Cyclic;
            row[i++] = (ushort)state.Scale;
            row[i] = state.Deadband;

            return row;
        }
        /// <summary>
        /// Starts at column 1, skipping Index; the Name cell must be a title known to `map`.
        /// IndexOutput is left for GetSelected to set.
        /// </summary>
        IMME DataRow2Cell(DataRow row)
        {
            var cell = new Cell();

            int i = 1;

            cell.MapIndex = map.Forward[row[i].ToString()]; i++;
            cell.GI = (bool)row[i]; i++;
            cell.G1 = (bool)row[i]; i++;
            cell.G2 = (bool)row[i]; i++;
            cell.G3 = (bool)row[i]; i++;
            cell.G4 = (bool)row[i]; i++;
            cell.G5 = (bool)row[i]; i++;
            cell.G6 = (bool)row[i]; i++;
            cell.G7 = (bool)row[i]; i++;
            cell.G8 = (bool)row[i]; i++;
            cell.Cyclic = (bool)row[i]; i++;
            cell.Scale = (ScaleValues)(ushort)row[i]; i++;
            // Deadband goes through its string form because the DataTable column is int; a cleared
            // cell holds DBNull and gives the default 0.
            cell.Deadband = row[i] == DBNull.Value ? (ushort)0 : ushort.Parse(row[i].ToString());

            return cell;
        }

        #endregion

        /// <summary>
        /// Uses the row's Index cell rather than its grid position, so a sorted grid still removes
        /// the matching table row.
        /// </summary>
        void btnDgv2Lbx_Click(object sender, EventArgs e)
        {
            if (dgv.SelectedRows.Count == 0) return;
            DataGridViewRow dgvRow = dgv.SelectedRows[0];
            string title = dgvRow.Cells[1].Value.ToString();
            dic[title] = true;
            dtDgv.Rows.RemoveAt(int.Parse(dgvRow.Cells[0].Value.ToString()));

            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// The new row takes a default Cell's settings and is appended at the end.
        /// </summary>
        void btnLbx2Dgv_Click(object sender, EventArgs e)
        {
            int i = lbx.SelectedIndex;
            if (i >= 0)
            {
                string title = lbx.Items[i].ToString();
                dic[title] = false;

                DataRow row = Cell2DataRow(title, new Cell());
                dtDgv.Rows.Add(row);

                UpdateListBox();
                UpdateDataTable();
            }
        }

        /// <summary>
        /// Same effect as the &gt; button, but for the item under the mouse; a double-click on
        /// empty space gives -1 and does nothing.
        /// </summary>
        void lbx_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int i = lbx.IndexFromPoint(e.Location);
            if (i != -1)
            {
                string title = lbx.Items[i].ToString();
                dic[title] = false;
                DataRow row = Cell2DataRow(title, new Cell());
                dtDgv.Rows.Add(row);
                UpdateListBox();
                UpdateDataTable();
            }
        }

        #region IDragMove Members

        /// <summary>
        /// A dstIndex of -1 appends the row; any other value inserts it at that table position.
        /// </summary>
        public void MoveLbx2Dgv(int srcIndex, int dstIndex)
        {
            string title = lbx.Items[srcIndex].ToString();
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
            // Column 1 holds the title, which becomes available in the list box again.
            string title = dtDgv.Rows[srcIndex][1].ToString();
            dic[title] = true;
            dtDgv.Rows.RemoveAt(srcIndex);
            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// The list order always comes from `dic`, so reordering inside the list box has no effect.
        /// </summary>
        public void MoveLbx2Lbx(int srcIndex, int dstIndex)
        {
            //処理なし
        }

        /// <summary>
        /// Values are copied into a fresh row while the source row is still in the table; dstIndex
        /// is applied after the removal. Example: in three rows, moving 0 to 2 leaves two rows,
        /// then inserts at 2, which is the end. Only renumbering follows, since the list box is
        /// unchanged.
        /// </summary>
        public void MoveDgv2Dgv(int srcIndex, int dstIndex)
        {
            System.Data.DataRow rowToMove = dtDgv.NewRow();
            System.Data.DataRow rowSrc = dtDgv.Rows[srcIndex];
            for (int i = 0; i < dtDgv.Columns.Count; i++)
            {
                rowToMove[i] = rowSrc[i];
            }
            dtDgv.Rows.RemoveAt(srcIndex);
            if (dstIndex == -1)
            {
                dtDgv.Rows.Add(rowToMove);
            }
            else
            {
                dtDgv.Rows.InsertAt(rowToMove, dstIndex);
            }
            UpdateDataTable();
        }

        #endregion
    }
}
