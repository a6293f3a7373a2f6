/*
 * Turns the first row of a table into a two-column Property/Value table with one row per source
 * column, using raw column names and string values.
 */
using System.Data;

namespace Cymevio.Database.Logic.Report
{
   public class ReportHelper
    {
        public static DataTable Transformtable(DataTable table)
        {
            // An empty table throws here, and rows after the first are dropped. For columns A and
            // B with first row 1 and 2, the result is rows (A,1) and (B,2).
            DataRow row0 = table.Rows[0];
            DataTable newTable = new DataTable();
            DataColumn newCol0 = new DataColumn("Property", typeof(string));
            DataColumn newCol1 = new DataColumn("Value", typeof(string));
            newTable.Columns.Add(newCol0);
            newTable.Columns.Add(newCol1);
            foreach (DataColumn column in table.Columns)
            {
                DataRow newRow = newTable.NewRow();

                newRow[0] = column.ColumnName.ToString();
                newRow[1] = row0[column.ColumnName].ToString();
                newTable.Rows.Add(newRow);
            }
            return newTable;

        }
    }
}
