/*
 * Chart item on a dashboard; its constructor presets the title "Chart1" and the module name
 * "Charts".
 */
using System;

namespace Cymevio.Dashboard.Core.Data
{
	[Serializable]
	public class ChartDComponent:BaseDComponent
	{
		public ChartDComponent()
		{
			Title = "Chart1";
			ModuleName = "Charts";
		}
	}
}
