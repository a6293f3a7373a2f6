using System.Collections.Generic;
using Cymevio.Database.Provider;
using System.ComponentModel;

namespace Cymevio.Database.Monitoring.Data
{
    /// <summary>
    /// Container of all the Monitor Items
    /// </summary>
    public class MonitorDataContainer :MonitorBaseData
    {

        /// <summary>
        /// Returns or set the Database Engine
        /// </summary>
        private ProviderType _DbEngine;

        /// <summary>
        /// This is the key DatabaseMonitor.GetMonitorContainer matches on; if two containers share
        /// an engine, only the first is found.
        /// </summary>
        public ProviderType DbEngine
        {
            get { return _DbEngine; }
            set { _DbEngine = value; }
        }

        private List<MonitorData> items = new List<MonitorData>();

        /// <summary>
        /// DatabaseMonitor.InitMonitors sets Schema to "Base" on each entry.
        /// </summary>
        [Browsable(false)]
        public List<MonitorData> Items
        {
            get { return items; }
            set { items = value; }
        }
    }
}
