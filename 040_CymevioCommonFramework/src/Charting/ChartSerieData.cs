using Cymevio.Database.Provider;

namespace Cymevio.Common.Framework.Charting
{
	public class ChartSerieData:IChartSerieData
	{
		/// <summary>
		/// Defaults used when a series does not set its own area or chart type.
		/// </summary>
		private string chartArea="Default";
		public string ChartArea
		{
			get
			{ 
				return chartArea; 
			}
			set
			{ 
				chartArea = value;
			}
		}
		private string chartType="Spline";
		public string ChartType
		{
			get
			{ 
				return chartType;
			}
			set
			{ 
				chartType = value;
			}
		}
		/// <summary>
		/// Null until assigned; there is no default array.
		/// </summary>
		public double[] Data
		{
			get; set;
		}

	}
}
