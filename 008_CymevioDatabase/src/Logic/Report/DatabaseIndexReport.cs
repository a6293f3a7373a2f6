/*
 * Reports only indexes through GetDataSet with the Indexes filter. The table loop still runs, so
 * Database rows appear with Print false as parents of the TIndex rows, and hintobj is ignored.
 */
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report {
    public class DatabaseIndexReport : DatabaseDescReport {
        public DatabaseIndexReport() {
            ReportName = "Database Index Report";
            Description = "Reports database indexes";
            ReportFileName = "DatabaseDescription.mrt";
        }

        /// <summary>
        /// Returns database index report ds
        /// </summary>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            return GetDataSet(provider, ObjectsToReport.Indexes);
        }
    }
}
