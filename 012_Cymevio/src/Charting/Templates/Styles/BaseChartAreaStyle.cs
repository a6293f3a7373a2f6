using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace Charting.Templates.Styles
{
    /// <summary>
    /// Supplies the chart area named "Default" that template series point at.
    /// </summary>
    public class BaseChartAreaStyle
    {
        /// <summary>
        /// The area most recently added to a chart; each call to AddChartArea creates a new one.
        /// </summary>
        public ChartArea chartArea1 = new ChartArea();

        public void AddChartArea(Chart chart1)
        {
            chartArea1 = new ChartArea();
            chartArea1.Name = "Default";
            // Manual position, with both axes hidden, suits the small template preview.
            chartArea1.Position.Auto = false;
            chartArea1.AxisX.Enabled = AxisEnabled.False;
            chartArea1.AxisY.Enabled = AxisEnabled.False;
            chartArea1.Position.X = 1f;
            chartArea1.Position.Y = 1f;
            chartArea1.Position.Height = 100f;
            chartArea1.Position.Width = 100f;
            chartArea1.ShadowColor = Color.Transparent;
            AddFeatreus();
            chart1.ChartAreas.Add(chartArea1);
        }

        /// <summary>
        /// Subclass colour hook; AddChartArea calls it before adding the area.
        /// </summary>
        public virtual void AddFeatreus()
        {
        }
    }
}
