/*
 * Lists active SQL Server sessions by running sp_who with the 'active' filter, and returns the
 * result, renamed "ProcessReport", as the only table of a DataSet of the same name. The hint is
 * unused.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.SQLServer
{

    public class SQLServerProcessReport : ReportData
    {
        public SQLServerProcessReport()
        {
            this.ReportName = "Process List Report";
            this.Description = "Provides information about current users, sessions, and processes in an instance of the SQL Server.";
        }


        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            string sql = "exec sp_who 'active'";
            DataSet dstSQL = new DataSet("ProcessReport");
            DataTable tblSQL = provider.ExecuteQuery(sql);
            tblSQL.TableName = "ProcessReport";
            dstSQL.Tables.Add(tblSQL);

            return dstSQL;
        }
    }
}
