using System;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Shared.Win.Visualzer
{
    /// <summary>
    /// Shows HTML text or a web page in a browser control.
    /// </summary>
    public class WebVisualizer : UserControl
    {
        private readonly WebBrowser browser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };

        public WebVisualizer()
        {
            Controls.Add(browser);
        }

        public void VisualizeHtml(string html)
        {
            browser.DocumentText = html ?? string.Empty;
        }

        public void VisualizeLink(string url)
        {
            browser.Navigate(url);
        }

        // A value that is a URL opens the page; any other value is shown as HTML text.
        public void VisualizeData(object value, IMessageService ims)
        {
            string tag = System.Convert.ToString(value) ?? string.Empty;
            try
            {
                if (Uri.TryCreate(tag, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                    VisualizeLink(tag);
                else
                    VisualizeHtml(tag);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }
    }
}
