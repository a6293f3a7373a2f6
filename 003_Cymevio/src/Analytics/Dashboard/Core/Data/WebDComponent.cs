/*
 * Dashboard item storing web content settings: a URL, an HTML string and a UseUrl flag that starts
 * true. The class holds these values without choosing between them.
 */
using System;

namespace Cymevio.Analytics.Dashboard.Core.Data
{
    [Serializable]
    public class WebDComponent : BaseDComponent
    {
        bool useUrl = true;

        string htmlContent = string.Empty;
        string url         = string.Empty;

        public WebDComponent()
        {
        }

        public bool UseUrl {
            get { return useUrl; }
            set { useUrl = value;   }
        }

        public string HtmlContent
        {
            get {return htmlContent; }
            set { htmlContent = value; }
        }

        public string Url
        {
            get { return url; }
            set { url = value; }
        }
    }
}
