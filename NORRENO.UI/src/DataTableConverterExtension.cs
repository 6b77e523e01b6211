/*
 * Copies a DataTable into a new table ready for spreadsheet export. It first builds one converter
 * function per source column, then applies those converters cell by cell to each row. Columns
 * named in the enum map, matched without regard to case, become string columns whose values are
 * looked up in that column's dictionary. Bool columns become strings, while string, byte, ushort
 * and int values pass through unchanged. Any other column type throws before a single row is
 * copied.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;

namespace NORRENO.UI
{
    public static class DataTableConverterExtension
    {
        public static DataTable ConverterForExportExcel(this DataTable dtSrc, Dictionary<string, Dictionary<string, string>> colToEnum)
        {
            DataTable dtResult = new DataTable(dtSrc.TableName); //Current Datatable
            // Holds one converter per column, in column order, so index i converts ordinal i of
            // each source row.
            List<Func<object, object>> datacellConvert = new List<Func<object, object>>();

            foreach (DataColumn col in dtSrc.Columns)
            {
                bool isEnumColumn = false;
                // The first key that matches wins, so if two keys differ only by case, enumeration
                // order decides which dictionary is used.
                foreach (var colenum in colToEnum.Keys)
                {
                    if (string.Compare(colenum, col.ColumnName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        dtResult.Columns.Add(col.ColumnName, typeof(string));
                        datacellConvert.Add((new ConvertEnumToSting(colToEnum[colenum])).Convert);
                        isEnumColumn = true;
                        break;
                    }
                }

                if (!isEnumColumn)
                {
                    if (col.DataType == typeof(string))
                    {
                        dtResult.Columns.Add(col.ColumnName, typeof(string));
                        datacellConvert.Add(NoConvert);
                    }
                    else if (col.DataType == typeof(bool))
                    {
                        dtResult.Columns.Add(col.ColumnName, typeof(string));
                        datacellConvert.Add(ConvertBooleanToSting);
                    }
                    else if (col.DataType == typeof(byte))
                    {
                        dtResult.Columns.Add(col.ColumnName, typeof(byte));
                        datacellConvert.Add(NoConvert);
                    }
                    else if (col.DataType == typeof(ushort))
                    {
                        dtResult.Columns.Add(col.ColumnName, typeof(ushort));
                        datacellConvert.Add(NoConvert);
                    }
                    else if (col.DataType == typeof(int))
                    {
                        dtResult.Columns.Add(col.ColumnName, typeof(int));
                        datacellConvert.Add(NoConvert);
                    }
                    else
                    {
                        // Reached for any type not listed above, such as DateTime or decimal,
                        // which aborts the whole conversion.
                        Trace.WriteLine("'" + col.DataType + "' Not Support");
                        throw new Exception("'" + col.DataType + "' Not Support");
                    }
                }
            }

            foreach (DataRow oldRow in dtSrc.Rows)
            {
                object[] objs = oldRow.ItemArray;
                DataRow dr = dtResult.NewRow();
                // The converter count equals the source column count, so objs[i] lines up with
                // dr[i].
                for (int i = 0; i < datacellConvert.Count; i++)
                {
                    dr[i] = datacellConvert[i](objs[i]);
                }

                dtResult.Rows.Add(dr);
            }

            return dtResult;
        }

        static object NoConvert(object obj)
        {
            return obj;
        }

        static object ConvertBooleanToSting(object obj)
        {
            // Only a true value is marked, with "O"; false and any non-bool value give null,
            // leaving the cell empty.
            if (obj is bool && (bool)obj) return "O";
            else return null;
        }

        /// <summary>
        /// Wraps one column's value-to-label dictionary so that its Convert method can be stored as
        /// a converter delegate.
        /// </summary>
        class ConvertEnumToSting
        {
            Dictionary<string, string> dic;
            public ConvertEnumToSting(Dictionary<string, string> dic)
            {
                if (dic == null) throw new ArgumentNullException("dic");
                this.dic = dic;
            }

            public string Convert(object obj)
            {
                // A value with no matching key keeps its own text, so a stored 3 with no "3" entry
                // exports as "3".
                string key = obj.ToString();
                if (dic.ContainsKey(key))
                {
                    key = dic[key];
                }

                return key;
            }
        }
    }
}
