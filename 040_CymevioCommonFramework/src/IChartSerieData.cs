namespace Cymevio.Common.Framework
{
    /// <summary>
    /// One series of a script chart: its values and the chart type that draws them.
    /// </summary>
    public interface IChartSerieData
    {
        string ChartArea { get; set; }
        string ChartType { get; set; }
        double[] Data { get; set; }
    }
}
