/*
 * Runs sp_helpdb on SQL Server and returns the table it reads back, named DatabaseReport, in a
 * DataSet. With no hint it covers all databases; with one it reports on the named database.
 */
using System;
using System.Data;
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using Cymevio.Common.SQL;
using Cymevio.Database.Provider.SQLServer;

namespace Cymevio.Database.Logic.Report.SQLServer
{
    public class SQLServerDatabaseReport: ReportData
    {
        public SQLServerDatabaseReport(): base()
        {
            ReportName = "Database Report";
            Description = "Reports database properties and settings.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string sqlCmd = "exec sp_helpdb";
            if (hintobj != null)
                sqlCmd = String.Format("exec sp_helpdb '{0}'", hintobj.ToString().Replace("'", "''"));

            DataSet ds = new DataSet("DatabaseReport");
            DataTable dt = provider.ExecuteSelect(sqlCmd);
            dt.TableName = "DatabaseReport";
            ds.Tables.Add(dt);
            return ds;
        }

    }
}
