/*
 * Web item on a dashboard with a URL and a flag for whether to use it. The title and module name
 * are preset, and both values change without notification.
 */
using System;

namespace Cymevio.Dashboard.Core.Data
{
	[Serializable]
	public class WebDComponent : BaseDComponent
	{
		private bool useUrl = false;
		private string url = string.Empty;

		public WebDComponent()
		{
			Title = "WebPage1";
			ModuleName = "Web";
		}

		public bool UseUrl
		{
			get { return this.useUrl; }
			set { this.useUrl = value; }
		}
		public string Url
		{
			get { return this.url; }
			set { this.url = value; }
		}
	}
}
