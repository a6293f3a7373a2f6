using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird{
    /// <summary>
    /// Reads every row of MON$IO_STATS. The helper gives MON$STAT_GROUP values their type name.
    /// </summary>
    public class IOReport : ReportData {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public IOReport() {
            ReportName = "I/O Statistics Report";
            Description = "Reports Input/Output statistics";
        }

        /// <summary>
        /// Returns a DataSet for reporting.
        /// </summary>
        /// <param name="hintobj">Ignored</param>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            return FireBirdReportHelper.GetReportDataSet(provider,"select * from MON$IO_STATS");
        }
    }
}
