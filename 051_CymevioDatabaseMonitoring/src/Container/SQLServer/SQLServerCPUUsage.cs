/*
 * Groups two sub-monitors under the name and title CPU Usage, kept in Items in the order they are
 * added.
 */
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Monitoring.Container.SQLServer
{
    public class SQLServerCPUUsage: MonitorData
    {
        public SQLServerCPUUsage()
        {
            this.Name = "CPU Usage";
            this.Title = "CPU Usage";
            this.Items.Add(new CPUSessionSQLServer());
            this.Items.Add(new SessionsCurrentSQLServer());
        }
    }
}
