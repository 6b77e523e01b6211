/*
 * Lets the user choose which digital-output fields are used and in what order. Fields still
 * available are listed in the list box; chosen ones are rows of a DataTable bound to the grid,
 * with pulse, close-trip and SBO settings. The dictionary of titles decides which side each field
 * is on. Each move, by button, double-click or drag through the IDragMove callbacks, flips that
 * flag, adds or removes a row, then rebuilds the list box and renumbers the table. GetSelected and
 * SetSelected turn the rows into Cell objects and back, with the title-to-index map.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;

using SMAH1;
using SMAH1.Forms;
using NORRENO.Base;
using NORRENO.Base.Fields.DnpMap;
using NORRENO.UI.Share;

namespace NORRENO.DnpMap.SubForm
{
    public partial class BOForm : Form, IDragMove
    {
        /// <summary>
        /// Drag helper that calls back into the Move methods below through IDragMove.
        /// </summary>
        private DragLbxDvgManager manager;

        /// <summary>
        /// Backing table for the grid; its column order is the order that Cell2DataRow and
        /// DataRow2Cell index into.
        /// </summary>
        private DataTable dtDgv;

        /// <summary>
        /// True while a field title is still available in the list box, false while it is a grid
        /// row. Its key order, taken from the enum's field order, sets the list box order.
        /// </summary>
        private Dictionary<string, bool> dic;

        /// <summary>
        /// Two-way map between a field title and its DigitalOutputField value, stored as MapIndex
        /// on each Cell.
        /// </summary>
        private Map<string, ushort> map;

        /// <summary>
        /// Maps the "Close-Trip" column to text: each byte value as a string gives its enum
        /// description.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> enumColForMap;

        public BOForm()
        {
            InitializeComponent();

            this.Text = EnumInfoBase<CellType>.GetFieldDescription(CellType.DigitalOutput);

            // Name/Value pairs feed the radio-button column; Value is a byte so it matches the
            // byte "Close-Trip" table column.
            var source = Enum.GetNames(typeof(CloseTrip)).Select(x => new { Name = EnumInfoBase<CloseTrip>.GetFieldDescription((CloseTrip)Enum.Parse(typeof(CloseTrip), x)), Value = (byte)Enum.Parse(typeof(CloseTrip), x) }).ToList();
            this.Column4.DataSource = source;
            this.Column4.MaxDisplayedItems = source.Count;
            this.Column4.NotifyItemsCollectionChanged();

            this.manager = new DragLbxDvgManager(this.dgv, this.lbx, this, new[] { 1, 0 });

            this.dic = new Dictionary<string, bool>();

            this.map = new Map<string, ushort>();

            this.dtDgv = new DataTable(this.Text);
            this.dtDgv.Columns.Add("Index", typeof(int));
            this.dtDgv.Columns.Add("Name", typeof(string));
            this.dtDgv.Columns.Add("Pulse On", typeof(bool));
            this.dtDgv.Columns.Add("Close-Trip", typeof(byte));
            this.dtDgv.Columns.Add("SBO", typeof(bool));

            this.enumColForMap = new Dictionary<string, Dictionary<string, string>>();
            var ctDic = new Dictionary<string, string>();
            foreach (var item in EnumInfoBase<CloseTrip>.GetFields())
            {
                ctDic.Add(((byte)item).ToString(), EnumInfoBase<CloseTrip>.GetFieldDescription(item));
            }
            this.enumColForMap.Add("Close-Trip", ctDic);

            foreach (var item in EnumInfoBase<DigitalOutputField>.GetFields())
            {
                var info = DigitalOutputFieldInfo.Of(item);

                this.dic.Add(info.Title, true);

                this.map.Add(info.Title, (ushort)item);
            }

            this.dgv.EnabledChanged += (s, e) =>
            {
                if (this.dgv.Enabled)
                {
                    this.dgv.PerformLayout();
                }
            };

            this.dgv.DataSource = this.dtDgv;

            UpdateListBox();

            UpdateDataTable();
        }

        public Cell[] GetSelected()
        {
            var cells = new List<Cell>();

            ushort outputIndex = 0;

            // Output indexes follow table row order starting at 0, so three rows get 0, 1 and 2.
            foreach (DataRow row in this.dtDgv.Rows)
            {
                var cell = (Cell)DataRow2Cell(row);

                cell.IndexOutput = outputIndex;

                cells.Add(cell);

                outputIndex++;
            }

            return cells.ToArray();
        }

        public void SetSelected(Cell[] cells)
        {
            this.UIThreadInvoke
            (
                () =>
                {
                    // The key list is copied because assigning into the dictionary while
                    // enumerating its Keys would throw.
                    foreach (var key in new List<string>(this.dic.Keys))
                    {
                        this.dic[key] = true;
                    }

                    this.dtDgv.Rows.Clear();

                    foreach (var item in cells)
                    {
                        // Each cell's MapIndex must be a value held in map, or this lookup fails.
                        var title = this.map.Reverse[item.MapIndex];

                        this.dic[title] = false;

                        var row = Cell2DataRow(title, item, false);

                        this.dtDgv.Rows.Add(row);
                    }

                    UpdateListBox();

                    UpdateDataTable();
                }
            );
        }

        public DataTable GetTableSelected()
        {
            return this.dtDgv;
        }

        public Dictionary<string, Dictionary<string, string>> GetEnumColumnForMap()
        {
            return this.enumColForMap;
        }

        private void UpdateListBox()
        {
            this.lbx.BeginUpdate();

            // The old selection index is kept so that after an item leaves, the next item takes
            // its place. With 5 items and index 4 selected, removing one leaves 4 items and no
            // selection is set.
            int sel = this.lbx.SelectedIndex;

            this.lbx.Items.Clear();

            foreach (var key in this.dic.Keys)
            {
                if (this.dic[key])
                {
                    this.lbx.Items.Add(key);
                }
            }

            if (sel < this.lbx.Items.Count)
            {
                this.lbx.SelectedIndex = sel;
            }

            this.lbx.EndUpdate();
        }

        private void UpdateDataTable()
        {
            for (int i = 0; i < this.dtDgv.Rows.Count; i++)
            {
                // Index always equals the row's table position; btnDgv2Lbx_Click and MoveDgv2Lbx
                // rely on this to find a row when the grid is sorted.
                this.dtDgv.Rows[i][0] = i.ToString();
            }

            this.dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        }

        private DataRow Cell2DataRow(string title, IDigitalOutputState state, bool initialize)
        {
            var row = this.dtDgv.NewRow();

            var info = DigitalOutputFieldInfo.Of((DigitalOutputField)this.map.Forward[title]);

            // Placeholder; UpdateDataTable overwrites it with the row's position.
            row[0] = 0;
            row[1] = title;
            row[2] = state.PulseOn;
            // Only a newly added field whose info is IsBothInCloseTrip defaults to Both; rows
            // restored by SetSelected keep their stored CT.
            row[3] = initialize && info.IsBothInCloseTrip ? (byte)CloseTrip.Both : (byte)state.CT;
            row[4] = state.SBO;

            return row;
        }

        private IDigitalOutputState DataRow2Cell(DataRow row)
        {
            IDigitalOutputState state = new Cell();

            state.MapIndex = this.map.Forward[row[1].ToString()];

            state.PulseOn = (bool)row[2];

            // The column holds a byte, so it is unboxed as byte; a direct cast of the boxed value
            // to int would throw.
            state.CT = (CloseTrip)(byte)row[3];

            state.SBO = (bool)row[4];

            return state;
        }

        private void btnDgv2Lbx_Click(object sender, EventArgs e)
        {
            if (this.dgv.SelectedRows.Count == 0)
            {
                return;
            }

            var row = this.dgv.SelectedRows[0];

            // Cell 1 is the Name column, which is the title key into dic and map.
            var title = row.Cells[1].Value.ToString();

            this.dic[title] = true;

            // Removal uses the Index cell rather than the grid row index, because the grid's
            // display order may differ from the table's.
            this.dtDgv.Rows.RemoveAt(int.Parse(row.Cells[0].Value.ToString()));

            UpdateListBox();

            UpdateDataTable();
        }

        private void btnLbx2Dgv_Click(object sender, EventArgs e)
        {
            int sel = this.lbx.SelectedIndex;

            if (sel < 0)
            {
                return;
            }

            var title = this.lbx.Items[sel].ToString();

            this.dic[title] = false;

            // New fields from the list box are appended at the end of the table.
            var row = Cell2DataRow(title, new Cell(), true);

            this.dtDgv.Rows.Add(row);

            UpdateListBox();

            UpdateDataTable();
        }

        private void lbx_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 when the double-click is not on an item.
            int index = this.lbx.IndexFromPoint(e.Location);

            if (index == -1)
            {
                return;
            }

            var title = this.lbx.Items[index].ToString();

            this.dic[title] = false;

            var row = Cell2DataRow(title, new Cell(), true);

            this.dtDgv.Rows.Add(row);

            UpdateListBox();

            UpdateDataTable();
        }

        public void MoveLbx2Dgv(int srcIndex, int dstIndex)
        {
            var title = this.lbx.Items[srcIndex].ToString();

            this.dic[title] = false;

            var row = Cell2DataRow(title, new Cell(), true);

            // A dstIndex of -1 means the drop had no target row, so the row is appended.
            if (dstIndex == -1)
            {
                this.dtDgv.Rows.Add(row);
            }
            else
            {
                this.dtDgv.Rows.InsertAt(row, dstIndex);
            }

            UpdateListBox();

            UpdateDataTable();
        }

        public void MoveDgv2Lbx(int srcIndex, int dstIndex)
        {
            // The grid may be sorted: its Index cell gives the row's place in the table.
            srcIndex = int.Parse(this.dgv.Rows[srcIndex].Cells[0].Value.ToString());
            var title = this.dtDgv.Rows[srcIndex][1].ToString();

            this.dic[title] = true;

            this.dtDgv.Rows.RemoveAt(srcIndex);

            UpdateListBox();

            UpdateDataTable();
        }

        public void MoveLbx2Lbx(int srcIndex, int dstIndex) { }

        public void MoveDgv2Dgv(int srcIndex, int dstIndex)
        {
            // Values are copied into a fresh row before the old one is removed from the table.
            var row = this.dtDgv.NewRow();

            var old = this.dtDgv.Rows[srcIndex];

            for (int i = 0; i < this.dtDgv.Columns.Count; i++)
            {
                row[i] = old[i];
            }

            this.dtDgv.Rows.RemoveAt(srcIndex);

            // dstIndex counts positions after the removal: with rows A, B, C, moving 0 to 2
            // removes A, leaving B, C, then inserts at 2 to give B, C, A.
            if (dstIndex == -1)
            {
                this.dtDgv.Rows.Add(row);
            }
            else
            {
                this.dtDgv.Rows.InsertAt(row, dstIndex);
            }

            UpdateDataTable();
        }
    }
}
