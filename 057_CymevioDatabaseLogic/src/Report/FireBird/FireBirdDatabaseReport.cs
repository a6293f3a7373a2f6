namespace Cymevio.Database.Logic.Report.FireBird
{
    using System.Data;
    using Database.Provider;
    using FireBird;

    /// <summary>
    /// Class that represent a database report for FireBird database.
    /// </summary>
    public class FireBirdDatabaseReport : ReportData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FireBirdDatabaseReport"/> class.
        /// </summary>
        public FireBirdDatabaseReport()
        {
            // Unlike the other Firebird reports, this one skips the shared helper because it
            // pivots the single MON$DATABASE row.
            ReportName = "Database Report";
            Description = "Reports current connected database information";
        }

        /// <summary>
        /// method that gets a report data set from the FireBird database.
        /// </summary>
        /// <param name="provider">The provider to get report data from.</param>
        /// <param name="hintobj">The hint object.</param>
        /// <returns>The requested dataset that contains the report data.</returns>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            var ds = new DataSet();
            var table = provider.ExecuteSelect("select * from MON$DATABASE");
            var transformedTables = Transformtable(table);
            ds.Tables.Add(transformedTables);
            return ds;
        }

        /// <summary>
        /// Turns the first row into a two-column Property/Value table with one row per source
        /// column. For example, 3 source columns become 3 rows. If the query returns no rows,
        /// Rows[0] throws.
        /// </summary>
        private DataTable Transformtable(DataTable table)
        {
            // Any rows after the first are ignored.
            var row = table.Rows[0];
            var newTable = new DataTable(table.TableName);

            var rprop = new DataColumn("Property", typeof(string));
            var rval = new DataColumn("Value", typeof(string));

            newTable.Columns.Add(rprop);
            newTable.Columns.Add(rval);

            // Output rows follow the order of the source columns.
            foreach (DataColumn dt in table.Columns)
            {
                var dr = newTable.NewRow();
                dr[0] = ConvertProperty(dt.ColumnName.ToString());
                // The value is taken as text, and a DB null becomes an empty string.
                dr[1] = ConvertValue(row[dt.ColumnName].ToString());
                newTable.Rows.Add(dr);
            }

            return newTable;
        }

        private string ConvertValue(string value)
        {
            // Values pass through unchanged; this is the single place to add per-value formatting.
            return value;
        }

        private string ConvertProperty(string str)
        {
            // The MON$ prefix becomes a space, so MON$PAGE_SIZE is shown as " PAGE_SIZE" with a
            // leading space.
            return str.Replace("MON$", " ");
        }
    }
}
