/*
 * Collects four history views into one group named HistoryMonitor: expensive queries, expensive
 * stored procedures, database files and inactive sessions, added in that order.
 */
using Cymevio.Database.Monitoring.Data;

namespace Cymevio.Database.Monitoring.Container.SQLServer
{
    public class SQLServerHistory : MonitorData
    {
        public SQLServerHistory()
            : base()
        {
            base.Name = "HistoryMonitor";
            this.Title = "History";
            this.Items.Add(new ExpensiveQueriesSQLServer());
            this.Items.Add(new ExpensiveStoredProcSQLServer());
            this.Items.Add(new DatabaseFilesSQLServer());
            this.Items.Add(new InactiveSessionsSQLServer());
        }
    }
}
