/*
 * Firebird report that returns every row and column of MON$CONTEXT_VARIABLES, run through
 * FireBirdReportHelper. It does not use the hint object.
 */
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird
{
    public class ContextReport : ReportData
    {

        #region Constructors

        public ContextReport()
        {
            ReportName = "Context Variables Report";
            Description = "Reports known context variables";
        }

        #endregion


        #region Overrides

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {

            return FireBirdReportHelper.GetReportDataSet(provider, "select * from MON$CONTEXT_VARIABLES");
        }


        #endregion
    }
}
