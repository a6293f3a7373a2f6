/*
 * Reads every row of SQLite's sqlite_stat1 table, the per-index statistics that the ANALYZE
 * command writes, and returns it as the only table of a new DataSet.
 */
using System;
using Cymevio.Database.Shared.Report;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.SQLite
{
    public class AnalyzeReport : ReportData
    {
        public AnalyzeReport()
        {
            this.ReportName = "Analyze Report";
            this.Description = "Shows statistics about indices and stores them in a special tables in the database.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, Object hintobj)
        {
            DataSet ds = new DataSet();
            // sqlite_stat1 is created and filled by running ANALYZE on the database.
            DataTable dtTable = provider.ExecuteQuery("select * from sqlite_stat1");
            ds.Tables.Add(dtTable);
            return ds;
        }
    }
}
