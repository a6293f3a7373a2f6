/*
 * Reports PostgreSQL column statistics: GetReportDataSet selects pg_stats rows outside the
 * pg_catalog and information_schema schemas and returns them unchanged in a new DataSet. The hint
 * is not used.
 */
using System;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Postgre
{
    public class StatisticReport : ReportData
    {
        public StatisticReport()
        {
            this.ReportName = "Statistic Report";
            this.Description = "Reports table data statistics.";
        }


        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            DataSet dataset = new DataSet();
            DataTable table = provider.ExecuteQuery("select * from pg_stats where schemaname NOT IN ('pg_catalog', 'information_schema')");
            dataset.Tables.Add(table);
            return dataset;
        }



    }
}
