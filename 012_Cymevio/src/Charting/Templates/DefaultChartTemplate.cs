/*
 * Pairs a series chart type with one area style and one border style for the base template to
 * draw.
 */
using System.Windows.Forms.DataVisualization.Charting;
using Charting.Templates.Styles;

namespace Charting.Templates
{
    public class DefaultChartTemplate : BaseChartTemplate, IChartTemplate
    {
        public DefaultChartTemplate(SeriesChartType ctype, BaseChartAreaStyle chartArea, BaseChartBorderStyle bordertyle)
        {
            ChartType = ctype;
            this.chartArea = chartArea;
            this.bordertyle = bordertyle;
        }

        /// <summary>
        /// Every chart type and style pairing gets this same name.
        /// </summary>
        public string TemplateName
        {
            get { return "Simple Column Chart"; }
        }

        public override void AddFeatures()
        {
        }
    }
}
