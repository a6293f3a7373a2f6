/*
 * Lists all rows of MON$CONTEXT_VARIABLES as trimmed text through FireBirdReportHelper, with the
 * MON$ prefix removed from column names.
 */
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird{
    public class ContextReport : ReportData {

        public ContextReport() {
            ReportName = "Context Variables Report";
            Description = "Reports known context variables";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            return FireBirdReportHelper.GetReportDataSet(provider, "select * from MON$CONTEXT_VARIABLES");
        }
    }
}
