/*
 * Firebird report that returns all columns and rows of the MON$TRANSACTIONS monitoring table
 * through FireBirdReportHelper. It does not use the hint object.
 */
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird
{
    public class TransactionsReport : ReportData
    {

        #region Constructors

        public TransactionsReport()
        {
            ReportName = "Transactions Report";
            Description = "Reports started transactions";
        }

        #endregion


        #region Overrides

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            return FireBirdReportHelper.GetReportDataSet(provider, "select * from MON$TRANSACTIONS");
        }


        #endregion
    }
}
