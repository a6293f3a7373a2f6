/*
 * Contract for a named chart template that prepares a chart of one series type and exports the
 * result as an image or a stream.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms.DataVisualization.Charting;

namespace Charting.Templates
{
    public interface IChartTemplate
    {
        Chart Chart
        {
            get;
        }

        SeriesChartType ChartType
        {
            get;
        }

        string TemplateName
        {
            get;
        }

        void InitChart(Chart chart);
        Image GetChartImage();
        Stream GetChartAsStream();
    }
}
