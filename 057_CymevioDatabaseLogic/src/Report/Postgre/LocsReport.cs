/*
 * PostgreSQL report that reads every row of the pg_locks system view through the provider's
 * ExecuteSelect and returns it as the only table of a new DataSet; the hint argument is not used.
 */
using System.Data;
using System.Data.Common;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Postgre
{
    public class LocsReport : ReportData
    {
        public LocsReport()
            : base()
        {
            ReportName = "Locks Reports ";
            Description = "Provides access to information about the locks held by open transactions within the server.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            DataSet ds = new DataSet();
            DataTable tbl = provider.ExecuteSelect("select * from pg_locks");
            ds.Tables.Add(tbl);
            return ds;
        }

    }
}
