/*
 * A WPF pane that shows either an HTML string or the page at a URL in one WebBrowser, which is the
 * control's whole content. Both methods catch any failure and report it through the given message
 * service instead of throwing.
 */
using System;
using System.Windows.Controls;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Shared.Win.Visualizer
{
    /// <summary>
    /// WPF browser pane for HTML results and links.
    /// </summary>
    public class WebVisualizerWpf : UserControl
    {
        private readonly WebBrowser browser = new WebBrowser();

        public WebVisualizerWpf()
        {
            Content = browser;
        }

        public void VisualizeData(string html, IMessageService ims)
        {
            try
            {
                // Null or empty HTML is replaced by an empty html document, so the pane is cleared
                // rather than handed nothing.
                browser.NavigateToString(string.IsNullOrEmpty(html) ? "<html></html>" : html);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        public void VisualizeLink(string link, IMessageService ims)
        {
            try
            {
                browser.Navigate(new Uri(link));
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }
    }
}
