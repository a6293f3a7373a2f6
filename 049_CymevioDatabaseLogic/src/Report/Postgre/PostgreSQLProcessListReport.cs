/*
 * Lists PostgreSQL backend activity: GetReportDataSet selects every column of pg_stat_activity
 * through the provider and returns the unmodified table as the only table of a new DataSet. The
 * hint is unused.
 */
using System;
using System.Collections.Generic;

using Cymevio.Database.Provider;
using System.Data;

namespace Cymevio.Database.Logic.Report.Postgre
{
    public class PostgreSQLProcessListReport : ReportData
    {
        public PostgreSQLProcessListReport()
        {
            this.ReportName = "Process List Report";
            this.Description = "Shows the process list";
        }


        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            DataSet dataset = new DataSet();
            DataTable table = provider.ExecuteQuery("select * from pg_stat_activity");
            dataset.Tables.Add(table);
            return dataset;
        }

    }
}
