/*
 * Removes the border skin, leaving only the solid border line the base class draws.
 */
using System.Windows.Forms.DataVisualization.Charting;

namespace Charting.Templates.Styles
{
    public class NoneChartBorderStyle : BaseChartBorderStyle
    {
        public override void AddFeautres(Chart chart1)
        {
            chart1.BorderSkin.SkinStyle = BorderSkinStyle.None;
        }
    }
}
