/*
 * Reads all rows of Firebird's MON$MEMORY_USAGE monitoring table through FireBirdReportHelper and
 * returns them as a DataSet; the hint argument is not used.
 */
using System;
using Cymevio.Database.Provider;
using System.Data;

namespace Cymevio.Database.Logic.Report.FireBird
{
    public class MemoryUsageReport : ReportData
    {
        public MemoryUsageReport()
        {
            this.ReportName = " Statement Memory Usage Report";
            this.Description = "Report top 10 statements ranked by their memory usage";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, Object hintobj)
        {
            return FireBirdReportHelper.GetReportDataSet(provider, "select * from MON$MEMORY_USAGE");
        }
    }
}
