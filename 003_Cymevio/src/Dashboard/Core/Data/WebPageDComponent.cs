/*
 * Web item subtype that inherits UseUrl, Url and the title "WebPage1" and keeps the module name
 * "Web".
 */
using System;

namespace Cymevio.Dashboard.Core.Data
{
	[Serializable]
	public class WebPageDComponent : WebDComponent
	{
		public WebPageDComponent()
		{
			ModuleName = "Web";
		}
	}
}
