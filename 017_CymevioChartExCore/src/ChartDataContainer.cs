/*
 * Serializable holder for a collection of chart data items and a selected item; CurrentChart is
 * excluded from XML, so only the collection is written.
 */
using System;
using Cymevio.Common.Utility;
using System.Windows.Forms.DataVisualization.Charting;
using Cymevio.Common.Serialization;
using System.Xml.Serialization;
using Cymevio.Common.Collection;


namespace Cymevio.ChartEx.Core {
    [Serializable()]
    public class ChartDataContainer : BaseChartData {
        #region Properties 
        #endregion

        #region
        private ChartDataCollection charts = new ChartDataCollection();

        public ChartDataCollection Charts {
            get { return charts; }
            set { this.charts = value; }
        }

        private ChartData _CurrentChart;

        [XmlIgnore]
        public ChartData CurrentChart {
            get {
                // With nothing selected, the first chart is returned without being stored, so the
                // result follows whichever item is first; an empty collection gives null.
                if (this._CurrentChart == null  && Charts.Count>0 ) {
                    return Charts[0];
                }
                return _CurrentChart;
            }
            set { this._CurrentChart = value; }
        }


        [XmlIgnore]
        public ChartData this[string name] {
            get {
                return Charts[name];
            }
        }

        public void SetCurrentChart(string name) {
            CurrentChart = Charts[name];
        }
        #endregion
    }
}
