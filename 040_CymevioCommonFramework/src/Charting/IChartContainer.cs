using System.Collections.Generic;

namespace Cymevio.Common.Framework.Charting
{
    /// <summary>
    /// The series a script hands over to be shown as a chart.
    /// </summary>
    public interface IChartContainer
    {
        List<IChartSerieData> Series { get; set; }
    }
}
