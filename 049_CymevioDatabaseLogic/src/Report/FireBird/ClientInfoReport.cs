using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird{
    public class ClientInfoReport : ReportData {

        /// <summary>
        /// Default constructor
        /// </summary>
        public ClientInfoReport() {
            ReportName = "Client Info Report";
            Description = "Retrieve information about client applications";
        }

        /// <summary>
        /// Returns a DataSet for reporting.
        /// </summary>
        /// <param name="hintobj">Ignored</param>
        /// <returns>Returns the other client attachments to the database</returns>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            // Leaves out the attachment running this query, so only other clients are listed.
            var sql = " SELECT MON$USER, MON$REMOTE_ADDRESS, MON$REMOTE_PID, MON$TIMESTAMP " +
                " FROM MON$ATTACHMENTS " +
                " WHERE MON$ATTACHMENT_ID <> CURRENT_CONNECTION";
            return FireBirdReportHelper.GetReportDataSet(provider, sql);
        }
    }
}
