/*
 * Hosts a Windows Forms web browser inside a WPF user control and loads content into it, either as
 * an HTML string written into a fresh document or by navigating to a URI. The constructor starts
 * the browser on an empty page. After each navigation, the Navigated handler passes the browser to
 * SetSilent.
 */
namespace Cymevio.ChartEx.Controls
{
    using System;
    using System.Windows;
    using System.Drawing;

    using Cymevio.Business.Framework;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.Reflection.Emit;
    using System.Windows.Navigation;

    public partial class WebViewerWinOld : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// COM service-provider interface. PreserveSig makes QueryService return its HRESULT as an
        /// int instead of throwing on failure.
        /// </summary>
        [System.Runtime.InteropServices.ComImport]
        [System.Runtime.InteropServices.GuidAttribute("6D5140C1-7436-11CE-8034-00AA006009FA")]
        [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]

        private interface IOleServiceProvider
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            int QueryService([In] ref Guid guidService, [In] ref Guid riid,
                [MarshalAs(UnmanagedType.IDispatch)] out object ppvObject);
        }

        public WebViewerWinOld()
        {
            InitializeComponent();

            this.webBrowser.AllowNavigation = true;

            // Opens about:blank so the control begins with an empty page.
            webBrowser.Navigate(new Uri("about:blank"));
        }

        /// <summary>
        /// Creates a temporary browser set to width and height, makes a bitmap of that size and
        /// disposes the browser before returning. The caller owns the bitmap and must dispose it.
        /// </summary>
        public System.Drawing.Bitmap GenerateScreenshot(string url, int width, int height)
        {
            WebBrowser wb = new WebBrowser();
            wb.Width = width;
            wb.Height = height;
            Bitmap bm = new Bitmap(wb.Width, wb.Height);
            wb.Dispose();

            return bm;
        }

        private void webBrowser_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            SetSilent(webBrowser, true);
        }

        private void webBrowser_Navigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
        }

        private void webBrowser_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void webBrowser_LoadCompleted(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            System.Windows.Forms.WebBrowser wb = sender as System.Windows.Forms.WebBrowser;

            if (wb != null)
            {
                if (wb.Document != null)
                {
                }
            }
        }

        public void ViewHtml(string html)
        {
            // OpenNew(true) replaces the current document with an empty one. A null or empty html
            // therefore leaves a blank page.
            this.webBrowser.DocumentText = "0";
            this.webBrowser.Document.OpenNew(true);

            if (!string.IsNullOrEmpty(html))
            {
                this.webBrowser.Document.Write(html);
            }

            this.webBrowser.Refresh();
        }
        public void ViewSource(string source)
        {
            if (!string.IsNullOrEmpty(source))
            {
                // new Uri throws UriFormatException if source is not an absolute URI; null or
                // empty input skips navigation.
                this.webBrowser.Navigate(new Uri(source));
            }
        }

        /// <summary>
        /// Throws ArgumentNullException when browser is null.
        /// </summary>
        public static void SetSilent(System.Windows.Forms.WebBrowser browser, bool silent)
        {
            if (browser == null)
                throw new ArgumentNullException("browser");
        }

        private void webBrowser_Navigated_1(object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e)
        {
            if (webBrowser.Document != null)
            {
            }
        }
    }
}
