using Cymevio.Database.Provider;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms.DataVisualization.Charting;

namespace Cymevio.Database.Monitoring.Data
{
    /// <summary>
    /// The container of each MonitorData
    /// </summary>
    public class MonitorData : MonitorSubData
    {
        /// <summary>
        /// Derives from MonitorSubData so a whole group can act as a single panel; MonitorWorkbench
        /// casts it back when UseGroupasItem is set.
        /// </summary>
        public MonitorData()
            : base()
        {
        }

        /// <summary>
        /// Toggle whether the data is running
        /// </summary>
        private bool _IsRunning;

        /// <summary>
        /// Set to true by MonitorWorkbench.Start.
        /// </summary>
        [Browsable(false)]
        public bool IsRunning
        {
            get { return _IsRunning; }
            set { _IsRunning = value; }
        }

        /// <summary>
        /// Is this data used as a monitor item ?
        /// </summary>
        private bool _UseGroupasItem;

        /// <summary>
        /// When true, MonitorWorkbench shows only the group itself and ignores Items for layout.
        /// </summary>
        [Browsable(false)]

        public bool UseGroupasItem
        {
            get { return _UseGroupasItem; }
            set { _UseGroupasItem = value; }
        }

        /// <summary>
        /// List containing all the sub data items!
        /// </summary>
        private List<MonitorSubData> items = new List<MonitorSubData>();
        [Browsable(false)]
        public List<MonitorSubData> Items
        {
            // Starts as an empty list. MonitorWorkbench loops over it without a null check, so
            // assign a list, not null.
            get { return items; }
            set { items = value; }
        }
    }
}
