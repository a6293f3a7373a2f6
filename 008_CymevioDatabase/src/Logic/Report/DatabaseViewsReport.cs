/*
 * Reports views alone: GetDataSet with the Views filter skips tables, procedures and functions and
 * fills only the View table. ViewsReport.mrt selects the ViewsReport layout by prefix.
 */
using System.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report {
    public class DatabaseViewsReport : DatabaseDescReport {
        public DatabaseViewsReport() {
            ReportName = "Database Views Report";
            Description = "Reports database views";
            ReportFileName = "ViewsReport.mrt";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            return GetDataSet(provider, ObjectsToReport.Views);
        }
    }
}
