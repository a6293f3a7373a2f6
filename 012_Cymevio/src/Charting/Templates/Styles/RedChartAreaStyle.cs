/*
 * Fills the chart area with opaque red when the area is added.
 */
using System.Drawing;

namespace Charting.Templates.Styles
{
    public class RedChartAreaStyle : BaseChartAreaStyle
    {
        public override void AddFeatreus()
        {
            chartArea1.BackColor = Color.Red;
        }
    }
}
