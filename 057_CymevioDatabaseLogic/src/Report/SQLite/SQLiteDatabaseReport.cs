using System.Text;

using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.SQLite
{
    public class SQLiteDatabaseReport : ReportData
    {

        #region Constructors

        public SQLiteDatabaseReport()
        {
            ReportName = "Database Report";
            Description = "Reports database properties and settings";
        }

        #endregion


        #region Overrides

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            DataSet ds = new DataSet("DatabaseReport");
            DataTable table = new DataTable("DatabaseReport");
            // Columns added by name alone have string type, which matches the text that AddDataRow
            // stores.
            table.Columns.Add("Property");
            table.Columns.Add("Value");
            table.Columns.Add("Description");
            ds.Tables.Add(table);

            try
            {
                provider.ForceOpenConnection();

                AddDataRow(provider, table, "Text Encoding", 
                    "PRAGMA encoding",
                "The text encoding used by the main database.");

                AddDataRow(provider, table, "Max Page Count",
                    "PRAGMA max_page_count", "Maximum number of pages in the database.");
                
                AddDataRow(provider, table, "Page Size",
                    "PRAGMA page_size", "Page size of the database");

                // The description of this row is left empty.
                AddDataRow(provider, table, "Journal Size Limit",
                    "PRAGMA journal_size_limit", "");

                AddDataRow(provider, table, "Cache Size",
                    "PRAGMA cache_size", "Maximum number of database disk pages that SQLite will hold in memory at once per open database file."); 
            }
            finally
            {
                provider.ForceCloseConnection();
            }

            return ds;
        }

        private void AddDataRow(DatabaseProvider provider, DataTable data, 
            string pro, string sqlCmd, string desc)
        {
            object o = provider.ExecuteScaler(sqlCmd);
            DataRow r = data.NewRow();
            r[0] = pro;
            r[1] = o.ToString();
            r[2] = desc;
            
            data.Rows.Add(r);
        }

        #endregion
    }

}
