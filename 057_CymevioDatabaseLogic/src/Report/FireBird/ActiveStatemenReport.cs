/*
 * Lists statements running on other connections of a Firebird database by joining the
 * MON$ATTACHMENTS and MON$STATEMENTS monitoring tables on attachment id. It returns the user,
 * remote address, SQL text and timestamp of each, and the hint argument is unused.
 */
using System;
using Cymevio.Database.Provider;
using System.Data;

namespace Cymevio.Database.Logic.Report.FireBird
{
    public class ActiveStatemenReport : ReportData
    {
        public ActiveStatemenReport()
        {
            this.ReportName = "Active Statements Report";
            this.Description = "Reports statements that are currently active";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, Object hintobj)
        {
            string sql = @"SELECT ATT.MON$USER, ATT.MON$REMOTE_ADDRESS, STMT.MON$SQL_TEXT, STMT.MON$TIMESTAMP " +
"FROM MON$ATTACHMENTS ATT " +
"JOIN MON$STATEMENTS STMT ON ATT.MON$ATTACHMENT_ID = STMT.MON$ATTACHMENT_ID " +
"WHERE ATT.MON$ATTACHMENT_ID <> CURRENT_CONNECTION AND STMT.MON$STATE = 1 ";

            return FireBirdReportHelper.GetReportDataSet(provider, sql);
        }
    }
}
