/*
 * Holds a collection of chart areas plus a current area. Passing true to the bool constructor
 * starts it with one empty area that is also made current; the parameterless constructor leaves it
 * empty.
 */
using Cymevio.Common.Utility;
using System.Windows.Forms.DataVisualization.Charting;
using Cymevio.Common.Serialization;
using System.Xml.Serialization;
using Cymevio.Common.Collection;

namespace Cymevio.ChartEx.Core {
    public class ChartAreaContainer : BaseChartData  {
        #region Constructor
        public ChartAreaContainer() {
        }

        public ChartAreaContainer(bool newchart) {

            if (newchart) {
                ChartAreaInfo myChart = new ChartAreaInfo();
                ChartAreas.Add(myChart);
                CurrentArea = myChart;
            }
        }
          

        #endregion

        #region
        private ChartAreaCollection charts = new ChartAreaCollection();

        public ChartAreaCollection ChartAreas {
            get { return charts; }
            set { this.charts = value; }
        }

        private ChartAreaInfo _CurrentChart;

        [XmlIgnore]
        public ChartAreaInfo CurrentArea {
            get {
                // When no area is current but areas exist, the first one is stored through the
                // setter, so later reads keep returning it.
                if (this._CurrentChart == null && ChartAreas.Count > 0) {
                    CurrentArea = ChartAreas[0];
                }
                return _CurrentChart;
            }
            set { this._CurrentChart = value; }
        }


        [XmlIgnore]
        public ChartAreaInfo this[string name] {
            get {
                return ChartAreas[name];
            }
        }

        public void SetCurrentArea(string name) {
            // An unknown name stores null, after which the next CurrentArea read falls back to the
            // first area again.
            CurrentArea = ChartAreas[name];
        }
        #endregion
    }
}
