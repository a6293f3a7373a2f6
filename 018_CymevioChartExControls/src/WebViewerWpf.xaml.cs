/*
 * Wraps an inner webBrowser and forwards viewing, export and printing calls to it. Before each
 * view call it copies PresentationMode onto the inner browser, so changes made to the field after
 * construction still take effect.
 */
namespace Cymevio.ChartEx.Controls
{
    using Cymevio.Business.Framework;
    using System;
    using System.Windows.Controls;
    using ICSharpCode.AvalonEdit.Highlighting;

    public partial class WebViewerWpf : UserControl, IDisposable
    {
        public bool PresentationMode = false;

        public WebViewerWpf()
        {
            InitializeComponent();

            // This copies the field's initial value of false, because the field cannot be changed
            // until construction has finished.
            this.webBrowser.PresentationMode = PresentationMode;
        }

        private void WebViewerWpf_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        public bool IsDesignMode { get; set; }

        public void DisableContextMenu() {}

        public void Dispose()
        {
        }

        public void ViewHtml(string html, string moduleName)
        {
            webBrowser.PresentationMode = PresentationMode;

            // Passes an empty source path and no project service.
            this.ViewHtml(html, moduleName, "", null);
        }

        public void ViewHtml(string html, string moduleName, string sourcePath, IProjectService ips)
        {
            webBrowser.PresentationMode = PresentationMode;

            webBrowser.ViewHtml(html, moduleName, sourcePath, ips);
        }

        public void ViewSource(string source)
        {
            webBrowser.PresentationMode = PresentationMode;

            webBrowser.Navigate(source);
        }

        public System.Drawing.Image ExportToImage()
        {
            return webBrowser.ExportToImage();
        }

        public void Print()
        {
            webBrowser.Print();
        }

        public void PrintToPdf(string path)
        {
            // The returned task is not awaited, so this method returns without waiting for the
            // file to be written.
            webBrowser.PrintToPdfAsync(path);
        }
    }
}
