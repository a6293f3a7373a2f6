/*
 * Fills only the Relation table, which GetDataSet creates just for the Relations and All filters
 * after the provider loads relations. RelationsReport.mrt selects the RelationsReport layout
 * resource by prefix.
 */
using System.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report {
    public class DatabaseRelationsReport : DatabaseDescReport {
        public DatabaseRelationsReport() {
            ReportName = "Database Relations Report";
            Description = "Reports database relations";
            ReportFileName = "RelationsReport.mrt";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            return GetDataSet(provider, ObjectsToReport.Relations);
        }
    }
}
