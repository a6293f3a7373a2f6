/*
 * XML-persisted description of a Windows Forms chart. It holds an area container, its own Areas
 * collection with a current area, the chart definition text, live-chart settings and dirty
 * tracking. The template constructor names the chart, generates its script and seeds the areas;
 * Save and SaveAsStream write the object as XML through SerializationUtility.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Cymevio.Common.Serialization;
using System.Data;

using System.Windows.Forms.DataVisualization.Charting;



namespace Cymevio.ChartEx.Core {
    public class NetChartInfo : BaseChartInfo {

        #region Private Fields

        private ChartAreaContainer _ChartContainer;
        private string _chartDefinition = string.Empty;

        #endregion

        #region Public Fields

        #endregion

        #region Constructor

        public NetChartInfo() {

            // XmlSerializer needs this parameterless constructor; it starts with an empty area
            // container.
            AreaContainer = new ChartAreaContainer();
        }

        /// <summary>
        /// New chart from Template library
        /// </summary>
        /// <param name="newchart"></param>
        /// <param name="chartName"></param>
        public NetChartInfo(bool newchart, String chartName) {
            // ChartName is set first because the script is generated from it. With newchart true,
            // the container and Areas each get their own new ChartAreaInfo, two separate objects,
            // each made current in its own holder.
            this.ChartName = chartName;
            AreaContainer = new ChartAreaContainer(newchart);
            Script = NetChartCodeBuilder.GetWinChartCode(ChartName);

            if (newchart) {
                ChartAreaInfo myChart = new ChartAreaInfo();
                Areas.Add(myChart);
                CurrentArea = myChart;
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Container holding the collection of chart areas.
        /// </summary>
        public ChartAreaContainer AreaContainer {
            get { return _ChartContainer; }
            set { this._ChartContainer = value; }
        }


        /// <summary>
        /// Chart definition text
        /// </summary>
        public string ChartDefinition {
            get { return _chartDefinition; }
            set { _chartDefinition = value; }
        }

        #endregion

        public void Save(Stream stream) {
            // Writing starts at position 0, and the stream is rewound afterwards so the caller can
            // read the XML from the start.
            stream.Position = 0;
            SerializationUtility.SerializeXml<NetChartInfo>(this, stream);
            stream.Position = 0;
        }

        public MemoryStream SaveAsStream() {
            // The returned stream is already rewound, and the caller must dispose it.
            MemoryStream ms = new MemoryStream();
            this.Save(ms);
            return ms;
        }

        private int _CurrentHashCode = 0;

        [XmlIgnore]
        public int CurrentHashCode {
            get { return _CurrentHashCode; }
            set { this._CurrentHashCode = value; }
        }

        private bool _IsDirty = false;
        [XmlIgnore]
        public bool IsDirty {
            get {
                // Reports dirty whenever the stored hash differs from GetHashCode() and otherwise
                // returns the explicit flag; neither property is serialized.
                if (CurrentHashCode != this.GetHashCode()) {
                    return true;
                }
                return this._IsDirty;
            }
            set { this._IsDirty = value; }
        }

        public bool IsLiveChart { get; set; }

        public int TimerInterval { get; set; } = 500;



        #region Deprecated Save/Load/NewChart


        public bool UsedCustomCode { get; set; }
        private void AddDataPoint(Series serie, ChartSerieData cdserie, DataTable dtable) {


            // Column mode: ValueColumn must be "table.column", and its column becomes the Y
            // member. With UseArguments, the column part of ArgumentColumn becomes the X member;
            // otherwise the X member is set empty.
            if (cdserie.DataFromColumn && cdserie.ValueColumn != string.Empty) {
                string[] valueparts = cdserie.ValueColumn.Split('.');
                string tableName = valueparts[0];
                string columnName = valueparts[1];
                string argumentColumn = string.Empty;

                if (cdserie.UseArguments) {
                    string[] argparts = cdserie.ArgumentColumn.Split('.');
                    tableName = argparts[0];
                    argumentColumn = argparts[1];
                }

                serie.XValueMember = argumentColumn;
                serie.YValueMembers = columnName;
            }
            else {
                // Fixed-value mode: the X and Y strings are parsed using the series' value types
                // and bound directly, with X and Y together only when UseArguments is set.
                var xlist = cdserie.CovnertValuesToList(cdserie.XValueAsString, ( int )serie.XValueType);
                var ylist = cdserie.CovnertValuesToList(cdserie.YValueAsString, ( int )serie.YValueType);

                if (cdserie.UseArguments) {
                    serie.Points.DataBindXY(xlist, ylist);
                }
                else {
                    serie.Points.DataBindY( ylist );
                }
            }
        }


        public void AddSerie(Chart mschart, ChartSerieData cdserie,
                                ChartDataContainer cdatacontainer, DataTable dtable) {
            // The series takes the description's Name, and its chart type is mapped by enum member
            // name with Spline as the fallback.
            Series newSerie = new Series(cdserie.Name);
            newSerie.ChartType = ChartUtility.GetMSChartType(cdserie.ChartType);
        }
        #endregion



        #region Public member functions


        #endregion

        #region
        private ChartAreaCollection charts = new ChartAreaCollection();

        public ChartAreaCollection Areas {
            get { return charts; }
            set { this.charts = value; }
        }

        private ChartAreaInfo _CurrentChart;

        [XmlIgnore]
        public ChartAreaInfo CurrentArea {
            get {
                // As in ChartAreaContainer, the first area is stored as current on first read when
                // none is set; an unknown name in SetCurrentArea stores null until that fallback
                // runs again.
                if (this._CurrentChart == null && Areas.Count > 0) {
                    CurrentArea = Areas[0];
                }
                return _CurrentChart;
            }
            set { this._CurrentChart = value; }
        }


        [XmlIgnore]
        public ChartAreaInfo this[string name] {
            get {
                return Areas[name];
            }
        }

        public void SetCurrentArea(string name) {
            CurrentArea = Areas[name];
        }
        #endregion

    }
}
