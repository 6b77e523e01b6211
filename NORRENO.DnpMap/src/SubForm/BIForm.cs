/*
 * Lets the user choose which digital input fields go into a map and set, per chosen field, its
 * Class 0 flag, one other event class, COS and Invert. Unused titles sit in a list box and chosen
 * ones are rows of a DataTable bound to the grid; dic marks each title as available (true) or
 * placed (false), and map links titles to numeric field values. Each button, double-click or drag
 * move updates dic and the table, then rebuilds both controls through UpdateListBox and
 * UpdateDataTable. GetSelected turns the rows into Cell objects in table order, SetSelected does
 * the reverse, and enumColForMap supplies display text for the stored class values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using NORRENO.Base;
using NORRENO.Base.Fields.DnpMap;
using NORRENO.UI.Share;
using SMAH1;
using SMAH1.Forms;

namespace NORRENO.DnpMap.SubForm
{
    public partial class BIForm : Form, IDragMove
    {
        /// <summary>
        /// Created with the grid, list box and this form; drag moves arrive as the public Move
        /// methods with source and destination indexes, -1 as destination meaning append.
        /// </summary>
        private DragLbxDvgManager manager;

        /// <summary>
        /// Columns Index, Name, Class 0, Classes, COS and Invert are read and written by position 0
        /// to 5 in Cell2DataRow and DataRow2Cell, so their order here must match those methods.
        /// </summary>
        private DataTable dtDgv;

        /// <summary>
        /// True while a title is still offered in the list box, false once it has a row in the
        /// table.
        /// </summary>
        private Dictionary<string, bool> dic;
        private Map<string, ushort> map;

        /// <summary>
        /// Holds one entry, under the table column name "Classes", that turns a stored class byte
        /// back into its description text.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> enumColForMap;

        public BIForm()
        {
            InitializeComponent();
            this.Text = EnumInfoBase<CellType>.GetFieldDescription(CellType.DigitalInput);

            // Init 'Class' Items
            var list = Enum.GetNames(typeof(ClassType)).Select(x => new { Name = EnumInfoBase<ClassType>.GetFieldDescription((ClassType)Enum.Parse(typeof(ClassType), x)), Value = (byte)Enum.Parse(typeof(ClassType), x) }).ToList();
            // Each choice pairs a class description with its value as a byte, the same type as the
            // Classes table column that the radio column binds to through ValueMember.
            Column4.DataSource = list;
            // Lets every class choice be shown at once.
            Column4.MaxDisplayedItems = list.Count;
            Column4.NotifyItemsCollectionChanged();

            // Init manager
            manager = new DragLbxDvgManager(dgv, lbx, this, new int[] { 1, 0 });

            // Init map
            dic = new Dictionary<string, bool>();
            map = new Map<string, ushort>();
            // Init datatable
            dtDgv = new DataTable(Text);
            dtDgv.Columns.Add("Index", typeof(int));
            dtDgv.Columns.Add("Name", typeof(string));
            dtDgv.Columns.Add("Class 0", typeof(bool));
            dtDgv.Columns.Add("Classes", typeof(byte));
            dtDgv.Columns.Add("COS", typeof(bool));
            dtDgv.Columns.Add("Invert", typeof(bool));

            // Init combobox items

            enumColForMap = new Dictionary<string, Dictionary<string, string>>();
            // Keys are the class value written as text, so a ClassType whose byte value is 2 gets
            // the key "2", matching how the Classes column stores it.
            Dictionary<string, string> dicCmb = new Dictionary<string, string>();
            foreach (ClassType classType in EnumInfoBase<ClassType>.GetFields())
                dicCmb.Add(((byte)classType).ToString(), EnumInfoBase<ClassType>.GetFieldDescription(classType));
            enumColForMap.Add("Classes", dicCmb);

            // Init FtuFieldReadOnly
            foreach (FtuFieldReadOnly.DigitalInputField field in EnumInfoBase<FtuFieldReadOnly.DigitalInputField>.GetFields())
            {
                FtuFieldReadOnly.DigitalInputFieldInfo f = FtuFieldReadOnly.FieldInfoOf(field);
                // Dictionary.Add throws on a repeated key, so every digital input field needs a
                // distinct ItemTitle.
                dic.Add(f.ItemTitle, true);
                map.Add(f.ItemTitle, (ushort)field);
            }

            // Forces a layout pass each time the grid becomes enabled again.
            dgv.EnabledChanged += (s, e) => { if (dgv.Enabled) dgv.PerformLayout(); };
            dgv.DataSource = dtDgv;

            // update controls
            UpdateListBox();
            UpdateDataTable();
        }

        /// <summary>
        /// Reads rows in table order rather than grid display order, giving IndexOutput values 0,
        /// 1, 2, ... that follow dtDgv even when the grid is sorted.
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
        /// Clears the current selection and rebuilds it from the given cells, in array order, each
        /// title found through map.Reverse by the cell's MapIndex.
        /// </summary>
        public void SetSelected(Cell[] cells)
        {
            this.UIThreadInvoke(() =>
            {
                // Iterates a copy of the keys, since the loop writes into the same dictionary.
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
        /// Refills the list with titles still flagged true and keeps the earlier selection position
        /// when the shorter list still has that many items.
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
        /// Rewrites the Index column as 0, 1, 2, ... in table order after every change;
        /// btnDgv2Lbx_Click and MoveDgv2Lbx parse it back into a table row index.
        /// </summary>
        private void UpdateDataTable()
        {
            for (int i = 0; i < dtDgv.Rows.Count; i++)
                dtDgv.Rows[i][0] = i.ToString();
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        }

        private DataRow Cell2DataRow(string title, IDigitalInputState state)
        {
            DataRow row = dtDgv.NewRow();
            // Temporary value that UpdateDataTable replaces after the row is added.
            row[0] = 0;
            row[1] = title;
            row[2] = state.Class0;
            // The class is stored as a byte to match the Classes column type and the radio
            // column's values.
            row[3] = (byte)state.Class;
            row[4] = state.COS;
            row[5] = state.Invert;
            return row;
        }
        private IDigitalInputState DataRow2Cell(DataRow row)
        {
            IDigitalInputState cell = new Cell();
            cell.MapIndex = map.Forward[row[1].ToString()];
            cell.Class0 = (bool)row[2];
            // The boxed value is a byte, so it is unboxed as byte first and only then cast to
            // ClassType.
            cell.Class = (ClassType)(byte)row[3];
            cell.COS = (bool)row[4];
            cell.Invert = (bool)row[5];
            return cell;
        }

        private void btnDgv2Lbx_Click(object sender, EventArgs e)
        {
            if (dgv.SelectedRows.Count == 0)
                return;

            DataGridViewRow row = dgv.SelectedRows[0];
            string key = row.Cells[1].Value.ToString();
            dic[key] = true;
            // The Index cell gives the row's place in dtDgv, so removal hits the right row even
            // when the grid's display order differs.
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
            // A new default Cell supplies the starting flag and class values for the added row.
            DataRow row = Cell2DataRow(key, new Cell());
            dtDgv.Rows.Add(row);

            // update controls
            UpdateListBox();
            UpdateDataTable();
        }

        private void lbx_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click off any item gives -1 and moves nothing.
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

        /// <summary>
        /// Takes the title at srcIndex in the list box and puts a default row at dstIndex in the
        /// table, or at the end when dstIndex is -1.
        /// </summary>
        public void MoveLbx2Dgv(int srcIndex, int dstIndex)
        {
            string key = lbx.Items[srcIndex].ToString();
            dic[key] = false;
            DataRow row = Cell2DataRow(key, new Cell());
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
        /// Moves a row inside the table by copying its values into a new row, removing the
        /// original, then inserting the copy; dstIndex is taken after the removal, so with five
        /// rows, srcIndex 1 and dstIndex 3 leave four and place the copy at position 3. Only the
        /// table is renumbered, since no title changes side.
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
