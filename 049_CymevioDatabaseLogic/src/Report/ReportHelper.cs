/*
 * Turns a one-row query result into a two-column Property/Value table, keeping column names and
 * values as they are.
 */
using System;
using System.Data;

namespace Cymevio.Database.Logic.Report
{
    public class ReportHelper
    {
        public static DataTable Transformtable(DataTable table)
        {
            // Only the first row is read, and an empty table makes Rows[0] throw. Values are
            // stored through ToString, so a DBNull becomes "".
            DataRow dr = table.Rows[0];
            DataTable newtable = new DataTable();
            DataColumn dc1 = new DataColumn("Property", typeof(String));
            DataColumn dc2 = new DataColumn("Value", typeof(String));
            newtable.Columns.Add(dc1);
            newtable.Columns.Add(dc2);
            foreach (DataColumn dc in table.Columns)
            {
                DataRow row = newtable.NewRow();
                row[0] = dc.ColumnName;
                row[1] = dr[dc.ColumnName].ToString();
                newtable.Rows.Add(row);
            }
            return newtable;
        }

    }
}
