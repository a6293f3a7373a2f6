namespace Cymevio.ChartEx.Controls
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// WinForms viewer for an HTML text or an address.
    /// </summary>
    public class WebViewerWin : UserControl
    {
        private WebBrowser webBrowser = new WebBrowser();

        public WebViewerWin()
        {
            webBrowser.Dock = DockStyle.Fill;
            Controls.Add(webBrowser);
        }

        public void ViewHtml(string html)
        {
            webBrowser.DocumentText = html ?? string.Empty;
        }

        /// <summary>
        /// Null or empty source does nothing; any other value must be an absolute address.
        /// </summary>
        public void ViewSource(string source)
        {
            if (!string.IsNullOrEmpty(source))
                webBrowser.Navigate(new Uri(source));
        }
    }
}
