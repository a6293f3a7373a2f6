/*
 * Firebird report that lists the other connections to the database, giving each one's user, remote
 * address, remote process id and attach time from MON$ATTACHMENTS.
 */
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird
{
    public class ClientInfoReport :  ReportData
    {

        #region Constructors

        public ClientInfoReport()
        {
            ReportName = "Client Info Report";
            Description = "Retrieve information about client applications";
        }

        #endregion


        #region Overrides

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            // CURRENT_CONNECTION is the attachment running this query, so the report leaves out
            // its own session.
            string sql = " SELECT MON$USER, MON$REMOTE_ADDRESS, MON$REMOTE_PID, MON$TIMESTAMP" +
                " FROM MON$ATTACHMENTS" +
                " WHERE MON$ATTACHMENT_ID <> CURRENT_CONNECTION";
            return FireBirdReportHelper.GetReportDataSet(provider, sql);
        }


        #endregion
    }
}
