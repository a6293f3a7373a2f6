/*
 * Contract for filling a chart from a chart data container and a single data table.
 */
using System.Data;
using System.Windows.Forms.DataVisualization.Charting;
using Cymevio.Charting.Core;
using Cymevio.Charting.Core.Data;

namespace Cymevio.Charting.Core
{
    public interface IChartVisualizer
    {
        void VisualizeData(ChartDataContainer cdata, DataTable dtable);
    }
}
