using System;
using System.Data;

namespace Cymevio.Common.Util
{
    /// <summary>
    /// Copies and reshapes result tables for reports and grids.
    /// </summary>
    public static class DataTableUtil
    {
        /// <summary>
        /// A detached copy with schema and rows, free to join another DataSet.
        /// </summary>
        public static DataTable CopyDataTableAndData(DataTable dt)
        {
            return dt.Copy();
        }

        /// <summary>
        /// Appends the rows of source to result, adding the columns result lacks.
        /// </summary>
        public static void CopyDataTable(DataTable source, DataTable result)
        {
            if (source == null)
                return;
            result.Merge(source, false, MissingSchemaAction.Add);
        }

        public static DataTable ConvertDataTable(DataTable dt)
        {
            return ConvertDataTable(dt, true);
        }

        /// <summary>
        /// A detached copy of the table; with toText every column becomes a string column holding
        /// the values as text (nulls stay null).
        /// </summary>
        public static DataTable ConvertDataTable(DataTable dt, bool toText)
        {
            if (!toText)
                return dt.Copy();

            var result = new DataTable(dt.TableName);
            foreach (DataColumn col in dt.Columns)
                result.Columns.Add(col.ColumnName, typeof(string));
            foreach (DataRow row in dt.Rows)
            {
                var values = new object[dt.Columns.Count];
                for (int i = 0; i < values.Length; i++)
                    values[i] = row.IsNull(i) ? (object)DBNull.Value : Convert.ToString(row[i]);
                result.Rows.Add(values);
            }
            return result;
        }

        /// <summary>
        /// Turns the columns of a one-row result into Key/Value rows; with several rows every row
        /// adds its own pairs. The table name is kept.
        /// </summary>
        public static DataTable TransformTableToKeyValueTable(DataTable dt)
        {
            var result = new DataTable(dt.TableName);
            result.Columns.Add("Key", typeof(string));
            result.Columns.Add("Value", typeof(string));
            foreach (DataRow row in dt.Rows)
            {
                foreach (DataColumn col in dt.Columns)
                    result.Rows.Add(col.ColumnName, Convert.ToString(row[col]));
            }
            return result;
        }

        /// <summary>
        /// A table that shows the error in place of a result.
        /// </summary>
        public static DataTable GetTableFromException(Exception exp)
        {
            var result = new DataTable("Error");
            result.Columns.Add("Message", typeof(string));
            result.Columns.Add("Details", typeof(string));
            result.Rows.Add(exp.Message, exp.ToString());
            return result;
        }
    }
}
