/*
 * Builds a report of the sqlite_master row for one table, taking the table name from the hint
 * object and running the query through the inherited GetReportDataSetBySql.
 */
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Report;
using System;
using System.Data;


namespace Cymevio.Database.Logic.Report.SQLite
{
    public class SQLiteTableReport : ReportData
    {
        public SQLiteTableReport()
        {
            this.ReportName = "Table Report";
            this.Description = "Shows table information";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, Object hintobj)
        {
            // A null hint gives an empty name, and each single quote is doubled, so it's becomes
            // it''s inside the quoted SQL literal.
            String tableName = hintobj == null ? String.Empty : hintobj.ToString().Replace("'", "''");
            String sql = string.Format("select * from sqlite_master where type='table'and name='{0}'", tableName);
            return GetReportDataSetBySql(provider, sql);
        }
    }
}
