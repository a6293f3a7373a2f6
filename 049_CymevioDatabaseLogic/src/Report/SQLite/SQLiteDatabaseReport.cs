using System;
using System.Text;
using Cymevio.Database.Provider;
using System.Data;

namespace Cymevio.Database.Logic.Report.SQLite
{
    public class SQLiteDatabaseReport : ReportData
    {
        public SQLiteDatabaseReport()
        {
            this.ReportName = "Database Report";
            this.Description = "Reports database properties and settings";
        }


        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            DataSet result = new DataSet("DatabaseReport");
            DataTable data = new DataTable("DatabaseReport");
            data.Columns.Add("Property");
            data.Columns.Add("Value");
            data.Columns.Add("Description");
            result.Tables.Add(data);


            try
            {
                provider.ForceOpenConnection();
                AddDataRow(provider, data, "Text Encoding", "PRAGMA encoding", "The text encoding used by the main database.");                
                AddDataRow(provider, data, "Max Page Count", "PRAGMA max_page_count", "Maximum number of pages in the database.");
                AddDataRow(provider, data, "Page Size", "PRAGMA page_size", "Page size of the database");
                // This row gets an empty description.
                AddDataRow(provider, data, "Journal Size Limit", "PRAGMA journal_size_limit", "");
                AddDataRow(provider, data, "Cache Size", "PRAGMA cache_size", "Maximum number of database disk pages that SQLite will hold in memory at once per open database file.");
               
            }
            finally
            {
                provider.ForceCloseConnection();
            }

            return result;

        }

        private void AddDataRow(DatabaseProvider provider, DataTable data,  String pro, string sqlCmd, string desc)
        {
            object value = provider.ExecuteScaler(sqlCmd);
            DataRow dr = data.NewRow();
            dr[0] = pro;
            dr[1] = value.ToString();
            dr[2] = desc;

            data.Rows.Add(dr);
        
        }







    }
}
