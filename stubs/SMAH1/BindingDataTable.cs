// Stand-in for the maker's SMAH1 library: the table a chart draws (SMAH1.BindingData.BindingDataTable),
// written from its callers in this repo.
using System.Data;

namespace SMAH1.BindingData
{
    /// <summary>Rows are the series, columns the points.</summary>
    public class BindingDataTable
    {
        public BindingDataTable(DataTable dataTable)
        {
            DataTable = dataTable;
        }

        public DataTable DataTable { get; }

        /// <summary>Label of point index; an empty name draws no label.</summary>
        public virtual string ColumnName(int index)
        {
            return DataTable.Columns[index].ColumnName;
        }

        /// <summary>Where point index stands on the label axis.</summary>
        public virtual double ColumnValue(int index)
        {
            return index;
        }
    }
}
