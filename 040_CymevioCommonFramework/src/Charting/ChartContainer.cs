using System.Collections.Generic;
using Cymevio.Database.Provider;

namespace Cymevio.Common.Framework.Charting
{
	public class ChartContainer:IChartContainer
	{
		/// <summary>
		/// Starts empty rather than null, so callers can add series without creating the list
		/// first.
		/// </summary>
		private List<IChartSerieData> series = new List<IChartSerieData>();
		public List<IChartSerieData> Series
		{
			get
			{ 
				return series;
			}
			set
			{ 
				series = value; 
			}
		}
	}
}
