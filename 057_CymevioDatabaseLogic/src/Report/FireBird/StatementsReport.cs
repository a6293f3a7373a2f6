/*
 * Returns all rows of Firebird's MON$STATEMENTS monitoring table as a DataSet through
 * FireBirdReportHelper, ignoring the hint argument.
 */
using System;
using Cymevio.Database.Provider;
using System.Data;

namespace Cymevio.Database.Logic.Report.FireBird
{
    public class StatementsReport : ReportData
    {
        public StatementsReport()
        {
            this.ReportName = "Statements Report";
            this.Description = "Reports prepared statements";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, Object hintobj)
        {
            return FireBirdReportHelper.GetReportDataSet(provider, "select * from MON$STATEMENTS");
        }
    }
}
