/*
 * WinForms user control that passes an HTML string or a local file path through to its docked
 * WebViewerWin.
 */
using System;
using System.Windows.Forms;

using Cymevio.ChartEx.Controls;

namespace Cymevio.Business.Web.Controls
{
    public partial class WebViewerControlWin : UserControl
    {
        public WebViewerControlWin()
        {
            InitializeComponent();            
        }
        public void ViewHtml(String html)
        {
            webPageViewer.ViewHtml(html);            
        }
        public void ViewSource(String uri)
        {
            webPageViewer.ViewSource("file:///" + uri);
        }
    }
}
