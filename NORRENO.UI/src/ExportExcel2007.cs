using System.Data;
using ClosedXML.Excel;

namespace NORRENO.UI
{
    public static class ExportExcel2007
    {
        /// <summary>
        /// Writes an .xlsx file with one sheet per DataTable, named by its TableName.
        /// </summary>
        public static void ExportDataSet(DataSet ds, string filename)
        {
            using (XLWorkbook wb = new XLWorkbook())
            {
                foreach (DataTable dt in ds.Tables)
                {
                    wb.Worksheets.Add(dt, dt.TableName);
                }
                wb.SaveAs(filename);
            }
        }
    }
}
