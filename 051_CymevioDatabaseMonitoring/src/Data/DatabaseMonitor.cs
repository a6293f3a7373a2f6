using Cymevio.Database.Monitoring.Container;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;



namespace Cymevio.Database.Monitoring.Data
{
    /// <summary>
    /// Class is used to initialize the Database Monitors
    /// </summary>
    public class DatabaseMonitor
    {
        private List<MonitorDataContainer> _Monitors = new List<MonitorDataContainer>();

        public DatabaseMonitor()
        {
        }

        /// <summary>
        /// Method is used to initialize all monitors!
        /// </summary>
        public void InitMonitors()
        {
            // Clearing first keeps repeated calls from adding each engine's container twice.
            this.Monitors.Clear();

            // MySQL
            this.Monitors.Add(new MySQLMonitoring());
            //Oracle
            this.Monitors.Add(new OracleMonitoring());
            //Postgres
            this.Monitors.Add(new PostgreSQLMonitorData());
            //SQL Server
            this.Monitors.Add(new SQLServerMonitorContainer());
            //Firebird
            this.Monitors.Add(new FirebirdMonitor());
            //MongoDb

            this.Monitors.Add(new MongoDbMonitoring());
            // Loop through all Items And Set Schemas

            foreach (MonitorDataContainer container in this.Monitors)
            {
                // Only each container's top-level MonitorData entries get the schema; their sub
                // items are left as they are.
                foreach (MonitorData monitor in container.Items)
                {
                    monitor.Schema = "Base";
                }
            }
        }

        /// <summary>
        /// List containing all the monitors
        /// </summary>
        public List<MonitorDataContainer> Monitors
        {
            get { return _Monitors; }
            set { _Monitors = value; }
        }

        /// <summary>
        /// Method returns the MonitorContainer of the specific database engine
        /// </summary>
        /// <param name="pt"></param>
        public MonitorDataContainer GetMonitorContainer(Provider.ProviderType pt)
        {
            // The first container whose DbEngine matches wins. With no match, a new empty
            // container is returned instead of null, so callers can walk Items without a null
            // check. Before InitMonitors runs, every call gets an empty container.
            foreach (MonitorDataContainer container in this.Monitors)
            {
                if (container.DbEngine == pt) return container;
            }
            return new MonitorDataContainer();
        }
    }
}
