/*
 * Returns every row of MON$MEMORY_USAGE as text through FireBirdReportHelper. The query has no
 * ordering and no row limit.
 */
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird{
    public class MemoryUsageReport : ReportData {
        public MemoryUsageReport() {
            ReportName = " Statement Memory Usage Report";
            Description = "Report top 10 statements ranked by their memory usage";
        }

        /// <summary>
        /// Returns a DataSet for reporting.
        /// </summary>
        /// <param name="hintobj">Ignored</param>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            // None of these columns is in the helper's state or mode list, so values are copied
            // without type lookup.
            return FireBirdReportHelper.GetReportDataSet(provider,"select * from MON$MEMORY_USAGE");
        }
    }
}
