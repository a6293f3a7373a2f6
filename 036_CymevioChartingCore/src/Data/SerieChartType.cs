/*
 * Chart types a series can use. ChartUtility maps each to the chart control enum by member name,
 * so a member without a matching name maps to Spline.
 */
using System;
 
 
namespace Cymevio.Charting.Core.Data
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
		Pyramid,
	}
	
}
