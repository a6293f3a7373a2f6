/*
 * Lists statements on other attachments from the monitoring tables, joined to the user and remote
 * address of their attachment, as a text-only table built by FireBirdReportHelper.
 */
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird{
    public class ActiveStatemenReport : ReportData {

        /// <summary>
        /// Default constructor
        /// </summary>
        public ActiveStatemenReport() {
            ReportName = "Active Statements Report";
            Description = "Reports statements that are currently active";
        }

        /// <summary>
        /// Returns a DataSet for reporting.
        /// </summary>
        /// <param name="hintobj">Ignored</param>
        /// <returns>Returns statements that are currently active</returns>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            // CURRENT_CONNECTION excludes this tool's own attachment, and only statements with
            // MON$STATE equal to 1 are kept.
            const string sql = "SELECT ATT.MON$USER, ATT.MON$REMOTE_ADDRESS, STMT.MON$SQL_TEXT, STMT.MON$TIMESTAMP " +
                " FROM MON$ATTACHMENTS ATT JOIN MON$STATEMENTS STMT ON ATT.MON$ATTACHMENT_ID = STMT.MON$ATTACHMENT_ID " +
                " WHERE ATT.MON$ATTACHMENT_ID <> CURRENT_CONNECTION AND STMT.MON$STATE = 1 ";
            // MON$STATE is not selected, so no type lookup happens, and column names lose their
            // MON$ prefix, as in USER.
            return FireBirdReportHelper.GetReportDataSet(provider, sql);
        }
    }
}
