/*
 * Export helpers: one renders a list of data points to a JPEG image on a stream, and the other
 * converts data sets for a database provider through one shared DataSetConverterManager. The
 * message service passed to the constructor is kept in a field.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using Cymevio.Common.Framework.Services;
using System.Data;
using System.CodeDom.Compiler;
using Cymevio.Database.Enterprise.Converter.NetDataSet;
using Cymevio.Database.Provider;

namespace Cymevio.ChartEx.Core
{
    public class ChartExportManager : BaseChartManager {
        private readonly IMessageService ims;
        readonly DataSetConverterManager dataSetConverter = new DataSetConverterManager();
        public ChartExportManager(IMessageService ims) {
            this.ims = ims;
        }

        public void GenerateChart(System.Collections.Generic.IList<System.Windows.Forms.DataVisualization.Charting.DataPoint> series, System.IO.Stream outputStream)
        {
            // The chart is built off-screen with a single area and a single series that holds the
            // given points in order, then written as JPEG. The using block disposes only the
            // chart, so outputStream stays with the caller.
            using (var chart = new System.Windows.Forms.DataVisualization.Charting.Chart(){})
            {
                chart.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea());
                var ser = new System.Windows.Forms.DataVisualization.Charting.Series();
                foreach (var pnt in series)
                {
                    ser.Points.Add(pnt);
                }
                chart.Series.Add(ser);
                chart.SaveImage(outputStream, System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Jpeg);
            }
        }

        public List<DataSet> ConvertDataSet(DatabaseProvider provider,
                                            List<DataSet> dataSetList) {
            // Without a provider, the same list instance is returned untouched. Otherwise a new
            // list holds one converted data set per input, in the same order, so dataSetList must
            // not be null.
            if (provider == null) {
                return dataSetList;
            }
            var result = new List<DataSet>();
            foreach (var dataSet in dataSetList) {
                var convert = dataSetConverter.ConvertDataSet(provider, dataSet);
                result.Add(convert);
            }
            return result;
        }
    }
}
