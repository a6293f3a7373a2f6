/*
 * Groups the session views under one monitor named Sessions, adding the current-requests table
 * first, then SessionsSQLServer and InactiveSessionsSQLServer.
 */
using Cymevio.Database.Monitoring.Data;

namespace Cymevio.Database.Monitoring.Container.SQLServer
{
    public class SQLServerSessions : MonitorData
    {
        public SQLServerSessions()
            : base()
        {
            base.Name = "Sessions";
            this.Title = "Sessions";
            this.Items.Add(new SessionsCurrentSQLServer());
            this.Items.Add(new SessionsSQLServer());
            this.Items.Add(new InactiveSessionsSQLServer());
        }
    }
}
