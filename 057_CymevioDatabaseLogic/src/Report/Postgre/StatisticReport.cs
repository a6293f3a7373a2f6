/*
 * PostgreSQL report that returns pg_stats, the planner's per-column statistics, for every schema
 * except pg_catalog and information_schema. The result is the one table of a new data set.
 */
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Postgre
{
    public class StatisticReport : ReportData
    {

        #region Constructors

        public StatisticReport()
        {
            ReportName = "Statistic Report";
            Description = "Reports table data statistics.";
        }

        #endregion


        #region Overrides

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            DataSet ds = new DataSet();
            DataTable table = provider.ExecuteSelect("select * from pg_stats where schemaname NOT IN ('pg_catalog', 'information_schema')");
            ds.Tables.Add(table);
            return ds;
        }

        #endregion
    }
}
