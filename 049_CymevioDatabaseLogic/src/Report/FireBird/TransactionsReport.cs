/*
 * Lists all rows of MON$TRANSACTIONS through FireBirdReportHelper as trimmed text columns.
 */
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird{
    public class TransactionsReport : ReportData {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public TransactionsReport() {
            ReportName = "Transactions Report";
            Description = "Reports started transactions";
        }

        /// <summary>
        /// Returns a DataSet for reporting.
        /// </summary>
        /// <param name="hintobj">Ignored</param>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            // MON$STATE and MON$ISOLATION_MODE values get their RDB$TYPES name appended, as in
            // "v(desc)".
            return FireBirdReportHelper.GetReportDataSet(provider, "select * from MON$TRANSACTIONS");
        }
    }
}
