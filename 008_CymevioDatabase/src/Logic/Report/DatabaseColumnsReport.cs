using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report {
    /// <summary>
    /// Runs the shared description query limited to columns; reuses the full description layout
    /// file.
    /// </summary>
    public class DatabaseColumnsReport : DatabaseDescReport {
        public DatabaseColumnsReport() {
            ReportName = "Database Columns Report";
            Description = "Reports database columns";
            ReportFileName = "DatabaseDescription.mrt";
        }
        /// <summary>
        /// Columns are only gathered inside the table loop, which also runs for Columns; the
        /// table rows then have Print false.
        /// </summary>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            return GetDataSet(provider, ObjectsToReport.Columns);
        }
    }
}
