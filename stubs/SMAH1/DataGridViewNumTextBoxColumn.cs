// Stand-in for the maker's SMAH1 library: its numeric DataGridView column
// (SMAH1.Forms.DataGridViewComponent.DataGridViewNumTextBoxColumn), written from its callers in this repo.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace SMAH1.Forms.DataGridViewComponent
{
    /// <summary>A text box column whose cells take numbers only, kept within Minimum..Maximum.</summary>
    public class DataGridViewNumTextBoxColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewNumTextBoxColumn()
        {
            CellTemplate = new DataGridViewNumTextBoxCell();
        }

        public int DecimalPlaces { get; set; }
        public decimal Increment { get; set; } = 1;
        public decimal Minimum { get; set; }
        public decimal Maximum { get; set; } = 100;

        public override object Clone()
        {
            var column = (DataGridViewNumTextBoxColumn)base.Clone();
            column.DecimalPlaces = DecimalPlaces;
            column.Increment = Increment;
            column.Minimum = Minimum;
            column.Maximum = Maximum;
            return column;
        }
    }

    public class DataGridViewNumTextBoxCell : DataGridViewTextBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The editing text box is shared by all text columns of the grid: the handler looks
            // at the current cell's column each time.
            DataGridView.EditingControl.KeyPress -= EditingControl_KeyPress;
            DataGridView.EditingControl.KeyPress += EditingControl_KeyPress;
        }

        private static void EditingControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            var grid = ((IDataGridViewEditingControl)sender).EditingControlDataGridView;
            var column = grid.CurrentCell?.OwningColumn as DataGridViewNumTextBoxColumn;
            if (column == null || char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)) return;
            if (e.KeyChar == '-' && column.Minimum < 0) return;
            if (column.DecimalPlaces > 0 && e.KeyChar.ToString() == NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) return;
            e.Handled = true;
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            var column = (DataGridViewNumTextBoxColumn)OwningColumn;
            decimal d;
            if (decimal.TryParse(formattedValue as string, out d))
            {
                d = Math.Round(Math.Min(column.Maximum, Math.Max(column.Minimum, d)), column.DecimalPlaces);
                formattedValue = d.ToString(CultureInfo.CurrentCulture);
            }
            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }
    }
}
