/*
 * Runs the same query and has the same name and description as ActiveStatemenReport. It lists
 * other attachments' statements with MON$STATE equal to 1, plus user and remote address, as text
 * through FireBirdReportHelper.
 */
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird{
    public class MemoryUsageStatementReport : ReportData {
        public MemoryUsageStatementReport() {
            ReportName = "Active Statements Report";
            Description = "Reports statements that are currently active";
        }

        /// <summary>
        /// Returns a DataSet for reporting.
        /// </summary>
        /// <param name="hintobj">Ignored</param>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            // CURRENT_CONNECTION excludes this tool's own attachment from the result.
            const string sql = "SELECT ATT.MON$USER, ATT.MON$REMOTE_ADDRESS, STMT.MON$SQL_TEXT, STMT.MON$TIMESTAMP " +
                " FROM MON$ATTACHMENTS ATT JOIN MON$STATEMENTS STMT ON ATT.MON$ATTACHMENT_ID = STMT.MON$ATTACHMENT_ID " +
                " WHERE ATT.MON$ATTACHMENT_ID <> CURRENT_CONNECTION AND STMT.MON$STATE = 1 ";
            return FireBirdReportHelper.GetReportDataSet(provider, sql);
        }
    }
}
