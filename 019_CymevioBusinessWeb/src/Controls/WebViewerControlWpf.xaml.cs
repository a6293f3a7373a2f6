/*
 * Wraps an embedded web viewer in a WPF work control, feeding it HTML or a local file and offering
 * save-as-PNG, print and print-to-PDF buttons. Each view method copies the control's
 * PresentationMode onto the viewer again before loading, so a mode changed after construction
 * still reaches the viewer. The save and PDF handlers ask the user for a path and swallow any
 * exception, so a failure there shows no message.
 */
using System;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Cymevio.Base.Controls.Wpf;
using Cymevio.ChartEx.Controls;
using Cymevio.Common.Gui;

namespace Cymevio.Business.Web.Controls
{
    public partial class WebViewerControlWpf : BaseWorkControlWpf
    {
        public WebViewerControlWpf()
        {
            InitializeComponent();
            webPageViewer.PresentationMode = this.PresentationMode;
        }
        public bool IsDesignMode { get; set; }

        public void ViewHtml(String html, String moduleName)
        {
            webPageViewer.PresentationMode = this.PresentationMode;
            webPageViewer.ViewHtml(html, moduleName);
        }

        public void ViewHtml(String html, String moduleName, string filePath, Framework.IProjectService ips)
        {
            webPageViewer.PresentationMode = this.PresentationMode;
            webPageViewer.ViewHtml(html, moduleName, filePath, ips);
        }

        public void ViewSource(String uri)
        {
            webPageViewer.PresentationMode = this.PresentationMode;
            webPageViewer.ViewSource("file:///" + uri);
        }

        /// <summary>
        /// The page is rendered to an image before the save dialog opens; an empty path from the
        /// dialog means nothing is written.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Drawing.Image image = webPageViewer.ExportToImage();
                string path = GuiUtil.SaveFile(null, ".png", "PNG File|*.png");
                if (path != "")
                {
                    image.Save(path, ImageFormat.Png);
                }
            }
            catch (Exception)
            { 
            }
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            webPageViewer.Print();
        }

        /// <summary>
        /// An empty path from the dialog skips the PDF export entirely.
        /// </summary>
        private void btnPrintToPdf_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string path = GuiUtil.SaveFile(null, ".pdf", "PDF File|*.pdf");
                if (path != "")
                {                
                    webPageViewer.PrintToPdf(path);
                }
            }
            catch (Exception)
            { 
            }
        }
    }
}
