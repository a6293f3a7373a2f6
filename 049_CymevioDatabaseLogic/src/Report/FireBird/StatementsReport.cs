using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird{
    /// <summary>
    /// Reads all of MON$STATEMENTS, in every state. The helper gives MON$STATE values their type
    /// name.
    /// </summary>
    public class StatementsReport : ReportData {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public StatementsReport() {            
            ReportName = "Statements Report";
            Description = "Reports prepared statements";
        }

        /// <summary>
        /// Returns a DataSet for reporting.
        /// </summary>
        /// <param name="hintobj">Ignored</param>
        /// <returns>Returns the prepared statements</returns>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            return FireBirdReportHelper.GetReportDataSet(provider, "select * from MON$STATEMENTS");
        }
    }
}
