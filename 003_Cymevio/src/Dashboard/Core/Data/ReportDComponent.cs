/*
 * Report item on a dashboard; its constructor presets the title and the module name "Reports", and
 * enables transforming.
 */
using System;

namespace Cymevio.Dashboard.Core.Data
{
	[Serializable]
	public class ReportDComponent : BaseDComponent
	{
		private string reportName = string.Empty;
		public ReportDComponent()
		{
			Title = "Report1";
			ModuleName = "Reports";
			CanTransform = true;
		}
	}
}
