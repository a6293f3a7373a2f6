/*
 * Chart types. The StringValue text, not the member name, is written into the Type element, so
 * VerticalBar becomes Column and ScatterPlot becomes Scatter.
 */
namespace Cymevio.Database.Engine.Reporting
{
    public enum ChartType
    {
        [StringValue("Pie")]
        Pie,
        [StringValue("Column")]
        VerticalBar,
        [StringValue("Bar")]
        HorizontalBar,
        [StringValue("Line")]
        Line,
        [StringValue("Area")]
        Area,
        [StringValue("Doughnut")]
        Doughnut,
        [StringValue("Scatter")]
        ScatterPlot,
        [StringValue("Bubble")]
        Bubble,
    }
}
