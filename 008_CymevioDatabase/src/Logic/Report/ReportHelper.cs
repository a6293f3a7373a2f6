/*
 * Pivots a table's first row into Property/Value rows, one per source column, holding the column
 * name and the cell's ToString text (DBNull gives an empty string). Other rows are ignored, and an
 * empty table throws.
 */
using System.Data;

namespace Cymevio.Database.Logic.Report {
    public class ReportHelper {
        public static DataTable Transformtable(DataTable table) {
            DataRow dr = table.Rows[0];
            DataTable newdt = new DataTable();

            var col1 = new DataColumn("Property", typeof(string));
            var col2 = new DataColumn("Value", typeof(string));

            newdt.Columns.Add(col1);
            newdt.Columns.Add(col2);

            foreach (DataColumn dc in table.Columns) {
                DataRow dyndr = newdt.NewRow();
                dyndr[0] = dc.ColumnName;
                dyndr[1] = dr[dc.ColumnName].ToString();
                newdt.Rows.Add(dyndr);
            }
            return newdt;
        }
    }
}
