namespace Cymevio.Web.Controls.Browser
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Threading.Tasks;
    using System.Windows.Controls;
    using System.Windows.Forms.Integration;

    using Cymevio.Business.Framework;
    using NReco.PdfGenerator;

    /// <summary>
    /// The browser of the WPF web viewers: a hosted WinForms WebBrowser showing an HTML text or an address.
    /// </summary>
    public class ChefWebBrowser : UserControl, IDisposable
    {
        private System.Windows.Forms.WebBrowser browser = new System.Windows.Forms.WebBrowser();
        private string html = string.Empty;

        public ChefWebBrowser()
        {
            Content = new WindowsFormsHost { Child = browser };
        }

        /// <summary>
        /// A page shown as a slide: no scroll bars and no context menu.
        /// </summary>
        public bool PresentationMode
        {
            get { return !browser.ScrollBarsEnabled; }
            set
            {
                browser.ScrollBarsEnabled = !value;
                browser.IsWebBrowserContextMenuEnabled = !value;
            }
        }

        /// <summary>
        /// Loads a blank page so the browser has a document before the first view.
        /// </summary>
        public void Initialize()
        {
            browser.Navigate(new Uri("about:blank"));
        }

        /// <summary>
        /// Relative links of the page resolve against the folder of sourcePath when one is given.
        /// </summary>
        public void ViewHtml(string html, string moduleName, string sourcePath = null, IProjectService ips = null)
        {
            this.html = html ?? string.Empty;
            string text = this.html;
            if (!string.IsNullOrEmpty(sourcePath))
                text = "<base href=\"" + new Uri(Path.GetDirectoryName(Path.GetFullPath(sourcePath)) + Path.DirectorySeparatorChar).AbsoluteUri + "\">" + text;
            browser.DocumentText = text;
        }

        public void Navigate(string source)
        {
            if (!string.IsNullOrEmpty(source))
                browser.Navigate(new Uri(source));
        }

        public System.Drawing.Image ExportToImage()
        {
            Bitmap bitmap = new Bitmap(Math.Max(browser.Width, 1), Math.Max(browser.Height, 1));
            browser.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            return bitmap;
        }

        public void Print()
        {
            browser.Print();
        }

        /// <summary>
        /// Writes the last HTML shown as a PDF file.
        /// </summary>
        public Task PrintToPdfAsync(string path)
        {
            string page = html;
            return Task.Run(() => File.WriteAllBytes(path, new HtmlToPdfConverter().GeneratePdf(page)));
        }

        public void Dispose()
        {
            browser.Dispose();
        }
    }
}
