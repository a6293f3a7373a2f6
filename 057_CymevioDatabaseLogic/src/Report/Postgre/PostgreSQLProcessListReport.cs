/*
 * PostgreSQL report that returns all of pg_stat_activity, one row per server process, as the
 * single table of a new data set. It does not use the hint object.
 */
using System.Collections.Generic;

using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Postgre
{
    public class PostgreSQLProcessListReport : ReportData
    {

        #region Constructors

        public PostgreSQLProcessListReport()
        {
            ReportName = "Process List Report";
            Description = "Shows the process list";
        }

        #endregion


        #region Overrides

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            DataSet ds = new DataSet();
            DataTable table = provider.ExecuteSelect("select * from pg_stat_activity");
            ds.Tables.Add(table);
            return ds;
        }
        #endregion
    }
}
