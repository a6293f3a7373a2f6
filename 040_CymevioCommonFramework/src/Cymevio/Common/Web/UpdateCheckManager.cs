using System;
using System.Linq;
using System.Xml.Linq;

namespace Cymevio.Common.Web
{
    /// <summary>
    /// Reads the version information file at the update URL and reports whether it names a
    /// newer version of the product. The file holds elements carrying a name and a version
    /// attribute, e.g. &lt;product name="Database Master 2026" version="12.1.0.0"/&gt;.
    /// </summary>
    public class UpdateCheckManager
    {
        /// <summary>
        /// Current version, version found (null on error), whether it is newer, and the error.
        /// </summary>
        public event Action<Version, Version, bool, Exception> OnUpdate;

        public void CheckForUpdate(string url, string productName, Version curVersion)
        {
            Version newVersion = null;
            Exception error = null;
            try
            {
                var doc = XDocument.Parse(new WebFetch().Fetch(url));
                var product = doc.Descendants().FirstOrDefault(e => string.Equals((string)e.Attribute("name"), productName, StringComparison.OrdinalIgnoreCase));
                if (product == null || product.Attribute("version") == null)
                    throw new InvalidOperationException("No version information for " + productName);
                newVersion = new Version((string)product.Attribute("version"));
            }
            catch (Exception ex)
            {
                error = ex;
            }
            OnUpdate?.Invoke(curVersion, newVersion, newVersion != null && newVersion > curVersion, error);
        }
    }
}
