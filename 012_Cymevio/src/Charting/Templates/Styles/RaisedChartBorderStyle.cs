/*
 * Gives the chart a raised border skin in place of the base class's embossed one.
 */
using System.Windows.Forms.DataVisualization.Charting;

namespace Charting.Templates.Styles
{
    public class RaisedChartBorderStyle : BaseChartBorderStyle
    {
        public override void AddFeautres(Chart chart1)
        {
            chart1.BorderSkin.SkinStyle = BorderSkinStyle.Raised;
        }
    }
}
