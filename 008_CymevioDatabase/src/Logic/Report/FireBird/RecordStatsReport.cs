/*
 * Reports Firebird record-level statistics by passing an unfiltered query over MON$RECORD_STATS to
 * the shared Firebird report helper, which returns the DataSet.
 */
using System.Data;
using Cymevio.Database.Logic.Database.FireBird;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird
{
	public class RecordStatsReport : ReportData
	{
		public RecordStatsReport()
		{
			ReportName = "Record-Level Report";
			Description = "Reports record-level statistics";
		}
		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			// hintobj is ignored, so every call sends the same query.
			return FireBirdReportHelper.GetReportDataSet(provider, "select * from MON$RECORD_STATS");
		}
	}
}
