/*
 * Builds the triggers report through GetDataSet with the Triggers filter. Each table row is
 * written with Print false, the provider's trigger list for that table is loaded, and each trigger
 * becomes a Trigger row linked to it by Oid.
 */
using System.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report {
    public class DatabaseTriggersReport : DatabaseDescReport {
        public DatabaseTriggersReport() {
            ReportName = "Database Triggers Report";
            Description = "Reports database triggers";
            ReportFileName = "DatabaseDescription.mrt";
        }

        /// <summary>
        /// Returns database triggers report ds
        /// </summary>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            return GetDataSet(provider, ObjectsToReport.Triggers);
        }
    }
}
