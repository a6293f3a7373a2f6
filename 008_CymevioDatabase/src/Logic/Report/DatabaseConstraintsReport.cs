/*
 * Supplies a constraints report that never reads the provider and returns a new DataSet with no
 * tables. Its constructor sets only name and description, so ReportFileName keeps the
 * DatabaseDescription.mrt value set by the base constructor.
 */
using System.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report {
    public class DatabaseConstraintsReport : DatabaseDescReport {
        public DatabaseConstraintsReport() {
            ReportName = "Database Constraints Report";
            Description = "Reports database constraints";
        }

        /// <summary>
        /// Returns an empty database constraints report ds
        /// </summary>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            return new DataSet("DatabaseConstrains");
        }
    }
}
