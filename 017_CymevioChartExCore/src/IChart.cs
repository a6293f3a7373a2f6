/*
 * Defines the chart type names a series can take, from points and lines through stacked, financial
 * and range types to pies, funnels and pyramids. It also declares an interface for drawing a
 * ChartDataContainer's contents together with a DataTable.
 */
using System;
using System.Data;

namespace Cymevio.ChartEx.Core
{
  public enum SerieChartType
  {
    Point,
    FastPoint,
    Bubble,
    Line,
    Spline,
    StepLine,
    FastLine,
    Bar,
    StackedBar,
    StackedBar100,
    Column,
    StackedColumn,
    StackedColumn100,
    Area,
    SplineArea,
    StackedArea,
    StackedArea100,
    Pie,
    Doughnut,
    Stock,
    Candlestick,
    Range,
    SplineRange,
    RangeBar,
    RangeColumn,
    Radar,
    Polar,
    ErrorBar,
    BoxPlot,
    Renko,
    ThreeLineBreak,
    Kagi,
    PointAndFigure,
    Funnel,
    Pyramid
  }
  public interface IChartVisualizer
  {
    void VisualizeData(ChartDataContainer cdata, DataTable dtable);
  }


}
