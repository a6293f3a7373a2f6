/*
 * Renders stored chart definitions and raw points to images, and converts lists of data sets
 * through a provider-specific converter. ExportChart reads a zipped chart file through
 * ChartFileManager, loads its stored definition into a ChartEx, fills that chart from the given
 * data and writes a PNG file. GenerateChart builds a chart with one area and one series from a
 * list of points and writes JPEG to a stream. ConvertDataSet passes each data set through the
 * converter held in a field.
 */
using System.IO;
using Cymevio.Database.Enterprise.Converter.NetDataSet;
using Cymevio.Database.Provider;
using System.Collections.Generic;
using System.Data;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using System.Windows.Forms.DataVisualization.Charting;

namespace Cymevio.Charting.Core 
{
	public class ChartExportManager : BaseChartManager
	{
        #region Fields

        private IMessageService ims;
        private readonly DataSetConverterManager dataSetConverter = new DataSetConverterManager();

		#endregion

        #region Constructors

        public ChartExportManager(IMessageService ims)
        {
            this.ims = ims;
        }

        #endregion

        #region Methods

        /// <summary>
        /// chartPath is a stream holding the zipped chart file, not a path, while exportPath is the
        /// file the PNG is written to. OpenFile must run before ChartDefinition is read, because
        /// the definition is extracted from the archive that OpenFile reads. Without it, the
        /// manager's archive is empty and the lookup throws.
        /// </summary>
        public void ExportChart(DatabaseProvider provider, DataSet data, Stream chartPath, string exportPath)
        {
            ChartFileManager chartFileReader = new ChartFileManager();
            chartFileReader.OpenFile(chartPath);

            using (ChartEx chart = new ChartEx())
            {
                // The stored definition is loaded before VisualizeData so that series it already
                // defines are matched by name and reused rather than added again.
                chart.Serializer.Load(chartFileReader.ChartDefinition);
                chart.VisualizeData(chartFileReader.ChartContainer, data);
                chart.SaveImage(exportPath, System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Png);
            }

        }

        /// <summary>
        /// Points go into a single series in list order, with the series' default chart type. The
        /// chart is disposed after saving, but outputStream is left open for the caller.
        /// </summary>
        public void GenerateChart(IList<System.Windows.Forms.DataVisualization.Charting.DataPoint> series, Stream outputStream)
        {
            using (System.Windows.Forms.DataVisualization.Charting.Chart chart = new System.Windows.Forms.DataVisualization.Charting.Chart())
            {
                ChartArea ca = new ChartArea();
                chart.ChartAreas.Add(ca);
                System.Windows.Forms.DataVisualization.Charting.Series serie = new System.Windows.Forms.DataVisualization.Charting.Series();

                foreach (System.Windows.Forms.DataVisualization.Charting.DataPoint dp in series)
                {
                    serie.Points.Add(dp);
                }
                chart.Series.Add(serie);
                chart.SaveImage(outputStream, System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// With a null provider the same list instance comes back unchanged. Otherwise a new list
        /// is built holding the converted sets in the same order.
        /// </summary>
        public List<DataSet> ConvertDataSet(DatabaseProvider provider, List<DataSet> dataSetList)
        {
            if (provider == null)
                return dataSetList;

            List<DataSet> converted = new List<DataSet>();

            foreach (DataSet dataSet in dataSetList)
            {
                DataSet dataSetConverted = dataSetConverter.ConvertDataSet(provider, dataSet);
                converted.Add(dataSetConverted);
            }
            return converted;
        }

        #endregion
    }
	
}
