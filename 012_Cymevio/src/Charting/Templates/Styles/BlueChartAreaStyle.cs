/*
 * Fills the chart area with blue at alpha 64, letting the chart background show through.
 */
using System.Drawing;

namespace Charting.Templates.Styles
{
    public class BlueChartAreaStyle : BaseChartAreaStyle
    {
        public override void AddFeatreus()
        {
            chartArea1.BackColor = Color.FromArgb(64, 165, 191, 228);
        }
    }
}
