/*
 * Lists all rows of MON$RECORD_STATS as trimmed text through FireBirdReportHelper, with MON$
 * removed from the column names.
 */
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird{
    public class RecordStatsReport : ReportData {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public RecordStatsReport() {
            ReportName = "Record-Level Report";
            Description = "Reports record-level statistics";
        }
        
        /// <summary>
        /// Returns a DataSet for reporting.
        /// </summary>
        /// <param name="hintobj">Ignored</param>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            // A MON$STAT_GROUP column gets its RDB$TYPES name appended in parentheses.
            return FireBirdReportHelper.GetReportDataSet(provider, "select * from MON$RECORD_STATS");
        }
    }
}
