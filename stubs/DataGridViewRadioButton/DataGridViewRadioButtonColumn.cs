// Stand-in for the outside DataGridViewRadioButtonElements library (its DataGridView radio-button
// column), which no package registry serves; written from its callers in 003 DnpMap and 004 IecMap.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DataGridViewRadioButtonElements
{
    /// <summary>A column whose cells show one radio button per item of DataSource and hold the ValueMember of the checked one.</summary>
    public class DataGridViewRadioButtonColumn : DataGridViewColumn
    {
        public DataGridViewRadioButtonColumn() : base(new DataGridViewRadioButtonCell()) { }

        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public int MaxDisplayedItems { get; set; } = 4;

        /// <summary>Redraws and resizes the column's cells after DataSource or MaxDisplayedItems changed.</summary>
        public void NotifyItemsCollectionChanged()
        {
            if (DataGridView == null) return;
            DataGridView.InvalidateColumn(Index);
            DataGridView.AutoResizeRows();
        }

        /// <summary>
        /// Mono sizes rows only when AutoSizeRowsMode changes (and raises no RowsAdded for bound
        /// rows), so a row is sized here before it paints, to show every item.
        /// </summary>
        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
            if (DataGridView != null)
                DataGridView.RowPrePaint += (s, e) =>
                {
                    var grid = (DataGridView)s;
                    if (grid.AutoSizeRowsMode == DataGridViewAutoSizeRowsMode.None || e.RowIndex < 0) return;
                    DataGridViewRow row = grid.Rows[e.RowIndex];
                    if (row.Height != row.GetPreferredHeight(e.RowIndex, DataGridViewAutoSizeRowMode.AllCellsExceptHeader, true))
                        grid.AutoResizeRow(e.RowIndex, DataGridViewAutoSizeRowMode.AllCellsExceptHeader);
                };
        }

        public override object Clone()
        {
            var column = (DataGridViewRadioButtonColumn)base.Clone();
            column.DataSource = DataSource;
            column.DisplayMember = DisplayMember;
            column.ValueMember = ValueMember;
            column.MaxDisplayedItems = MaxDisplayedItems;
            return column;
        }
    }

    public class DataGridViewRadioButtonCell : DataGridViewCell
    {
        private const int Glyph = 13;

        public override Type FormattedValueType { get { return typeof(string); } }

        private DataGridViewRadioButtonColumn Column { get { return (DataGridViewRadioButtonColumn)OwningColumn; } }

        private IList Items
        {
            get
            {
                var list = Column == null ? null : Column.DataSource as IList;
                if (list == null) return new object[0];
                int n = Math.Min(list.Count, Column.MaxDisplayedItems);
                var items = new object[n];
                for (int i = 0; i < n; i++) items[i] = list[i];
                return items;
            }
        }

        private static object Member(object item, string member)
        {
            if (string.IsNullOrEmpty(member)) return item;
            return TypeDescriptor.GetProperties(item)[member].GetValue(item);
        }

        private int LineHeight(DataGridViewCellStyle style)
        {
            return Math.Max(Glyph, (style.Font ?? Control.DefaultFont).Height) + 2;
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            foreach (object item in Items)
                if (Equals(Member(item, Column.ValueMember), value))
                    return Convert.ToString(Member(item, Column.DisplayMember));
            return string.Empty;
        }

        protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
        {
            int width = 0;
            foreach (object item in Items)
                width = Math.Max(width, TextRenderer.MeasureText(Convert.ToString(Member(item, Column.DisplayMember)), cellStyle.Font).Width);
            return new Size(Glyph + 8 + width, Math.Max(1, Items.Count) * LineHeight(cellStyle) + 4);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            bool selected = (cellState & DataGridViewElementStates.Selected) != 0;
            using (var back = new SolidBrush(selected ? cellStyle.SelectionBackColor : cellStyle.BackColor))
                graphics.FillRectangle(back, cellBounds);
            PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);

            int line = LineHeight(cellStyle), y = cellBounds.Top + 2;
            foreach (object item in Items)
            {
                if (y + line > cellBounds.Bottom) break;
                bool on = Equals(Member(item, Column.ValueMember), value);
                ControlPaint.DrawRadioButton(graphics, cellBounds.Left + 3, y + (line - Glyph) / 2, Glyph, Glyph, on ? ButtonState.Checked : ButtonState.Normal);
                TextRenderer.DrawText(graphics, Convert.ToString(Member(item, Column.DisplayMember)), cellStyle.Font,
                    new Rectangle(cellBounds.Left + Glyph + 6, y, cellBounds.Width - Glyph - 6, line),
                    selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                y += line;
            }
        }

        /// <summary>A click on an item's line takes that item's value into the cell.</summary>
        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left || ReadOnly || DataGridView == null) return;
            int index = (e.Y - 2) / LineHeight(GetInheritedStyle(null, e.RowIndex, false));
            IList items = Items;
            if (e.Y < 2 || index >= items.Count) return;
            DataGridView[ColumnIndex, e.RowIndex].Value = Member(items[index], Column.ValueMember);
            DataGridView.InvalidateCell(ColumnIndex, e.RowIndex);
        }
    }
}
