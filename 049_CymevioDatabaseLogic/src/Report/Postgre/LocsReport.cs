/*
 * Shows PostgreSQL lock information: GetReportDataSet selects every row and column of pg_locks
 * through the provider and returns that table, unchanged, in a new DataSet. The hint is ignored.
 */
using System;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Postgre
{
    public class LocsReport : ReportData
    {
        public LocsReport()
        {
            this.ReportName = "Locks Reports ";
            this.Description = "Provides access to information about the locks held by open transactions within the server.";
        }


        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            DataSet dataset = new DataSet();
            DataTable table = provider.ExecuteQuery("select * from pg_locks");
            dataset.Tables.Add(table);
            return dataset;
        }



    }
}
