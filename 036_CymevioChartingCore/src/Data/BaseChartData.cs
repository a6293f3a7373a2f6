/*
 * Serializable model of a chart file's contents. ChartData describes one chart: its id, source
 * table, type and series definitions. ChartDataCollection is a list of charts that can be searched
 * by name, and ChartDataContainer holds that list plus an optional current-chart selection.
 * ChartFileManager stores the container as XML in the chart archive, and ChartEx reads the first
 * chart's series when filling a chart.
 */
using System;
using System.Web.UI.DataVisualization.Charting;
using System.Windows;
using System.Windows.Forms;

namespace Cymevio.Charting.Core.Data
{
	[Serializable]
	public class ChartData : BaseChartData
	{
        private bool chart3D;
		private string chartSubType = string.Empty;
		private string chartType = string.Empty;
		private string fullPath = string.Empty;
		private Guid id = Guid.Empty;
        private ChartSerieDataCollection series = new ChartSerieDataCollection();
        private string tableName = string.Empty;

		public ChartData()
		{			
		}
        
		/// <summary>
		/// With true a new Guid is assigned; with false, or through the parameterless constructor,
		/// Id stays Guid.Empty.
		/// </summary>
		public ChartData(bool newGuid)
		{
			if (newGuid)
				Id = Guid.NewGuid();
        }

        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }

        public bool Enable3D
        {
            get { return chart3D; }
            set { chart3D = value; }
        }

        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        public string ChartType
        {
            get { return chartType; }
            set { chartType = value; }
        }

        public string ChartSubType
        {
            get { return chartSubType; }
            set { chartSubType = value; }
        }
        
        /// <summary>
        /// Series definitions that ChartEx.VisualizeData matches to chart series by name; the
        /// Obsolete attribute makes every use raise a compiler warning.
        /// </summary>
        [Obsolete]
        public ChartSerieDataCollection Series
        {
            get { return series; }
            set { series = value; }
        }
        
        public string FullPath
        {
            get { return fullPath; }
            set { fullPath = value; }
        }

	}

    [Serializable]
    public class ChartDataCollection : System.Collections.Generic.List<ChartData>
    {
        /// <summary>
        /// Linear search returning the first chart whose Name equals name exactly and
        /// case-sensitively. Returns null when none matches, and the first one when names repeat.
        /// </summary>
        public ChartData this[string name]
        {
            get
            {
                foreach (ChartData item in this)
                {
                    if (item.Name == name)
                        return item;
                }
                return null;
            }
        }
    }

    [Serializable]
    public class ChartDataContainer : BaseChartData
    {
        private ChartData _CurrentChart;
        private ChartDataCollection charts = new ChartDataCollection();
        
        public ChartDataContainer()
        { }

        public ChartDataCollection Charts
        {
            get { return charts; }
            set { charts = value; }
        }

        /// <summary>
        /// When nothing is selected the first chart is returned, which throws if Charts is empty.
        /// </summary>
        public ChartData CurrentChart
        {
             get 
             {
                 if (_CurrentChart == null)
                     return Charts[0];
                 return _CurrentChart;
             }
             set { _CurrentChart = value; }
        }

        public ChartData this[string name]
        {
            get { return Charts[name]; }
        }


        /// <summary>
        /// An unknown name stores null, so CurrentChart falls back to the first chart.
        /// </summary>
        public void SetCurrentChart(string name)
        {
            this.CurrentChart = Charts[name];
        }

    }

}
