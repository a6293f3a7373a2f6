/*
 * Named chart data item carrying the name of the table it binds to, empty by default, and a 3D
 * flag.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;


namespace Cymevio.ChartEx.Core {
    [Serializable()]
    public class ChartData : BaseChartData {



        #region Properties

        public string TableName { get; set; } = string.Empty;

        #endregion
        public bool Enable3D { get; set; }
    }
}
