/*
 * Search item on a dashboard; its constructor presets the module name "Searches".
 */
using System;

namespace Cymevio.Dashboard.Core.Data
{
	[Serializable]
	public class DataSearchComponent : BaseDComponent
	{
		public DataSearchComponent()
		{
			ModuleName = "Searches";
		}
	}
}
