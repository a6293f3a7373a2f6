/*
 * Wraps a web viewer in a WPF work control and passes every call straight through to it: HTML with
 * a module name, optionally with a source path and project service, or a source URI. Disposing the
 * control disposes the viewer.
 */
using System;
using Cymevio.Base.Controls;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Framework;

namespace Cymevio.ChartEx.Controls
{
    /// <summary>
    /// Interaction logic for WebViewerControlWpf.xaml
    /// </summary>
    public partial class WebViewerControlWpf : BaseWorkControlWpf, IDisposable 
    {
        public WebViewerControlWpf()
        {
            InitializeComponent();
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.webViewer.Dispose();
        }

        #endregion

        public void ViewHtml(string html, string moduleName)
        {
            this.webViewer.ViewHtml(html, moduleName);
        }
        /// <summary>
        /// Overload that also hands the viewer a source path and a project service.
        /// </summary>
        public void ViewHtml(string html, string moduleName, string sourcePath, IProjectService ips)
        {
            this.webViewer.ViewHtml(html, moduleName, sourcePath, ips);
        }

        public void ViewSource(string uri)
        {
            this.webViewer.ViewSource(uri);
        }
    }
}
