/*
 * Paints the chart background as a top-to-bottom gradient from light blue to white with a 2-pixel
 * solid dark-blue border, then applies a border skin.
 */
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace Charting.Templates.Styles
{
    public class BaseChartBorderStyle
    {
        public void AddBorderStyle(Chart chart1)
        {
            chart1.BackColor = Color.FromArgb(211, 223, 240);
            chart1.BackGradientStyle = GradientStyle.TopBottom;
            chart1.BackSecondaryColor = Color.White;
            chart1.BorderlineColor = Color.FromArgb(26, 59, 105);
            chart1.BorderlineDashStyle = ChartDashStyle.Solid;
            chart1.BorderlineWidth = 2;
            // This runs last, so a subclass can change anything set above.
            AddFeautres(chart1);
        }

        public virtual void AddFeautres(Chart chart1)
        {
            chart1.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;
        }
    }
}
