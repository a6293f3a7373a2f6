/*
 * Builds line or other chart series for a monitor item and gives each one a random known colour.
 * AddSerie only fills the item's Series list; the series reach a chart later, when
 * ChartControl.RegisterTable adds them and replaces the colour from its own generator.
 */
using System;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using Cymevio.Database.Monitoring.Data;

namespace Cymevio.Database.Monitoring.Logic
{
    public class ChartHelper
    {
        static Random randonGen = new Random();

        public static void AddSerie(string yValueMember,MonitorSubData mi)
        {
            AddSerie(yValueMember, mi, SeriesChartType.Line);
        }

        /// <summary>
        /// Binds the series to the yValueMember column with DateTime X values; '#VAL' in the
        /// tooltips is the chart keyword for the point's value.
        /// </summary>
        public static void AddSerie(string yValueMember, MonitorSubData mi, SeriesChartType chartType) {
            Series serie = new Series();
            serie.YValueMembers = yValueMember;
            serie.XValueType = ChartValueType.DateTime;
            serie.IsValueShownAsLabel = false;

            serie.ChartType = chartType;
            serie.BorderWidth = 2;

            Color c = GetRandomColor();

            serie.Color = c;
            serie.ToolTip = "Value:#VAL";
            serie.LegendToolTip = "Value:#VAL";
            serie.IsValueShownAsLabel = true;
            mi.Series.Add(serie);
        }

        /// <summary>
        /// Draws from every KnownColor value and draws again while it gets White or WhiteSmoke,
        /// WhiteSmoke being the chart back colour set in ChartControl.Init.
        /// </summary>
        static Color GetRandomColor()
        {
            Array values = Enum.GetValues(typeof(KnownColor));

            Color c = Color.FromKnownColor((KnownColor)values.GetValue(randonGen.Next(values.Length)));

            while (c == Color.White || c == Color.WhiteSmoke)
                c = Color.FromKnownColor((KnownColor)values.GetValue(randonGen.Next(values.Length)));

            return c;
        }
    }
}
