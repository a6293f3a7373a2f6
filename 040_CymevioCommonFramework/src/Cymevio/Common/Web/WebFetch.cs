using System.Net;
using System.Text;

namespace Cymevio.Common.Web
{
    /// <summary>
    /// Downloads a web resource as text (UTF-8).
    /// </summary>
    public class WebFetch
    {
        public string Fetch(string url)
        {
            using (var client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                return client.DownloadString(url);
            }
        }
    }
}
