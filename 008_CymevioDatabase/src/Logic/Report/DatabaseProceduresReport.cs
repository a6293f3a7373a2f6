/*
 * Produces the procedures-only data set through GetDataSet with the Procedures filter, which skips
 * the table loop and fills just the Procedure table. Its ProceduresReport.mrt name maps by prefix
 * to the ProceduresReport layout resource in the factory.
 */
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report {
    public class DatabaseProceduresReport : DatabaseDescReport {
        public DatabaseProceduresReport() {
            ReportName = "Database Procedures Report";
            Description = "Reports database procedures";
            ReportFileName = "ProceduresReport.mrt";
        }

        /// <summary>
        /// Returns database procedures report ds
        /// </summary>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            return GetDataSet(provider, ObjectsToReport.Procedures);
        }
    }
}
