/*
 * Reports Firebird statements by passing an unfiltered query over MON$STATEMENTS to the shared
 * Firebird report helper, which returns the DataSet.
 */
using System.Data;
using Cymevio.Database.Logic.Database.FireBird;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird
{
	public class StatementsReport : ReportData
	{
		public StatementsReport()
		{
			ReportName = "Statements Report";
			Description = "Reports prepared statements";
		}
		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			// hintobj is ignored, so every call sends the same query.
			return FireBirdReportHelper.GetReportDataSet(provider,"select * from MON$STATEMENTS");
		}
	}
}
