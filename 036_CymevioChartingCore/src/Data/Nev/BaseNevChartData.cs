/*
 * Empty chart data types: two internal ones derive from BaseChartData and one public one stands
 * alone.
 */
using System.Windows.Forms.DataVisualization.Charting;

namespace Cymevio.Charting.Core.Data.Nev
{
    internal class NevronCurveChartData : BaseChartData
    {
        public NevronCurveChartData()
            : base()
        {
        }
    }

    public class NevronBaseChartData
    {
        public NevronBaseChartData()
        {
        }
    }

    internal class NevronPieChartData : BaseChartData
    {
        public NevronPieChartData()
            : base()
        {
        }
    }
}
