/*
 * Gives the chart an embossed border skin, the same skin the base class applies by default.
 */
using System.Windows.Forms.DataVisualization.Charting;

namespace Charting.Templates.Styles
{
    public class EmbosChartBorderStyle : BaseChartBorderStyle
    {
        public override void AddFeautres(Chart chart1)
        {
            chart1.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;
        }
    }
}
