/*
 * SQL Server report that runs sp_who with the 'active' option and returns its result as a table
 * named ProcessReport, inside a data set of the same name. It does not use the hint object.
 */
using System.Collections.Generic;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.SQLServer
{
    public class SQLServerProcessReport : ReportData
    {

        #region Constructors

        public SQLServerProcessReport()
        {
            ReportName = "Process List Report";
            Description = "Provides information about current users, sessions, and processes in an instance of the SQL Server.";
        }

        #endregion


        #region Overrides

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string sql = "exec sp_who 'active'";

            DataSet ds = new DataSet("ProcessReport");
            DataTable table = provider.ExecuteSelect(sql);
            table.TableName = "ProcessReport";
            ds.Tables.Add(table);
            return ds;
        }

        #endregion
    }
}
