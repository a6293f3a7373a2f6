using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird{
    /// <summary>
    /// Reads every row of MON$CALL_STACK. The helper turns all values into trimmed strings.
    /// </summary>
    public class CallStackReport : ReportData {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CallStackReport() {
            ReportName = "Call Stack Report";
            Description = "Reports call stack of active PSQL requests";
        }

        /// <summary>
        /// Returns a DataSet for reporting.
        /// </summary>
        /// <param name="hintobj">Ignored</param>
        /// <returns>Returns the call stack of active PSQL requests</returns>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            return FireBirdReportHelper.GetReportDataSet(provider, "select * from MON$CALL_STACK");
        }
    }
}
