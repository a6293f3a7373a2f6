using System.Net;
using Cymevio.Scripting.Extensions;

namespace Cymevio.Language.Extensions.Net
{
    [ExtensionInfo("Net", "Http Extension")]
    public class HttpClientExtension
    {
        /// <summary>
        /// Downloads the string.
        /// </summary>
        /// <param name="url">The URL.</param>
        public string DownloadString(string url)
        {
            using (var client = new WebClient())
            {
                return client.DownloadString(url);
            }
        }

        /// <summary>
        /// Downloads the file.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="filePath">The file path.</param>
        public void DownloadFile(string url, string filePath)
        {
            using (var client = new WebClient())
            {
                client.DownloadFile(url, filePath);
            }
        }
    }
}
