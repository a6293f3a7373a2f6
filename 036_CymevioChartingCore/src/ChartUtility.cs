/*
 * Maps the library's SerieChartType to the chart controls' own chart-type enums by member name,
 * falling back to Spline when no member shares the name.
 */
using System;
using Cymevio.Charting.Core.Data;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;

namespace Cymevio.Charting.Core
{
    public class ChartUtility
    {

        /// <summary>
        /// Walks the chart-control enum values and returns the first whose name equals
        /// serieChartType's name with an ordinal, case-sensitive comparison. For example,
        /// SerieChartType.Pie yields SeriesChartType.Pie.
        /// </summary>
        public static SeriesChartType GetMSChartType(SerieChartType serieChartType)
        {
            Enum.GetNames(typeof(SeriesChartType));
            Array values = Enum.GetValues(typeof(SeriesChartType));
            string name = serieChartType.ToString();
            int index = 0;
            foreach (SeriesChartType value in values)
            {
                if (name.Equals(value.ToString(), StringComparison.Ordinal))
                    return value;
                index = index + 1;
            }
            return SeriesChartType.Spline;
        }

        /// <summary>
        /// Same name matching as GetMSChartType, but returns a value of the web charting enum,
        /// again with Spline when nothing matches.
        /// </summary>
        public static System.Web.UI.DataVisualization.Charting.SeriesChartType GetMSWebChartType(SerieChartType serieChartType)
        {
            Enum.GetNames(typeof(SeriesChartType));
            Array values = Enum.GetValues(typeof(SeriesChartType));
            string name = serieChartType.ToString();
            int index = 0;
            foreach (System.Web.UI.DataVisualization.Charting.SeriesChartType value in values)
            {
                if (name.Equals(value.ToString(), StringComparison.Ordinal))
                    return value;
                index = index + 1;
            }
            return System.Web.UI.DataVisualization.Charting.SeriesChartType.Spline;
        }

    }

}
