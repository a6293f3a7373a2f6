/*
 * Builds a Firebird report of statements currently executing on other connections, and hands its
 * query to the shared Firebird report helper to produce the DataSet.
 */
using System.Data;
using Cymevio.Database.Logic.Database.FireBird;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird
{
	public class MemoryUsageStatementReport : ReportData
	{
		public MemoryUsageStatementReport()
		{
			ReportName = "Active Statements Report";
			Description = "Reports statements that are currently active";
		}

		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			// CURRENT_CONNECTION leaves out the report's own attachment, so this query never lists
			// itself, and MON$STATE = 1 keeps only the active statements.
			var sql = "SELECT ATT.MON$USER, ATT.MON$REMOTE_ADDRESS, STMT.MON$SQL_TEXT, STMT.MON$TIMESTAMP " +
				"FROM MON$ATTACHMENTS ATT JOIN MON$STATEMENTS STMT ON ATT.MON$ATTACHMENT_ID = STMT.MON$ATTACHMENT_ID " +
				"WHERE ATT.MON$ATTACHMENT_ID <> CURRENT_CONNECTION AND STMT.MON$STATE = 1 ";

			return FireBirdReportHelper.GetReportDataSet(provider, sql);
		}
	}
}
