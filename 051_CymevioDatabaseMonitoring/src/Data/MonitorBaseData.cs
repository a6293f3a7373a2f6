/*
 * Base class for monitor data objects that adds a title kept in step with the inherited
 * Description.
 */
using Cymevio.Database.Objects;
using System.ComponentModel;
using System.Windows.Forms.DataVisualization.Charting;

namespace Cymevio.Database.Monitoring.Data
{
    /// <summary>
    /// Base Data Item!
    /// </summary>
    public class MonitorBaseData : DbObject
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MonitorBaseData()
            : base()
        {
        }

        private string _title = string.Empty;

        [Browsable(false)]
        public string Title
        {
            get { return _title; }
            set
            {
                // Each Title set also overwrites Description, so both read the same value right
                // after it.
                _title = value;
                Description = value;
            }
        }
    }
}
