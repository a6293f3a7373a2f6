/*
 * SQLite report that selects the sqlite_master row for the table named by the hint, doubling
 * single quotes so the name stays inside its literal; a null hint throws on ToString.
 */
using System;
using System.Data;
using System.Data.Common;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.SQLite
{
    public class SQLiteTableReport : ReportData
    {
        public SQLiteTableReport()
            : base()
        {
            ReportName = "Table Report";
            Description = "Shows table information";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string sql = string.Format(@"select * from sqlite_master where type='table'and name='{0}'", hintobj.ToString().Replace("'", "''"));
            return GetReportDataSetBySql(provider, sql);
        }
    }
}
