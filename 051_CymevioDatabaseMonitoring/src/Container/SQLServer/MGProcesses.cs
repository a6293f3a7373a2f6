/*
 * Wraps a single ProcessesSQLServer sub-item in a monitor group named and titled Processes.
 */
using Cymevio.Database.Monitoring.Data;

namespace Cymevio.Database.Monitoring.Container.SQLServer
{
    public class MGProcesses : MonitorData
    {
        public MGProcesses()
        {
            base.Name = "Processes";
            this.Title = "Processes";
            this.Items.Add(new ProcessesSQLServer());
        }
    }
}
