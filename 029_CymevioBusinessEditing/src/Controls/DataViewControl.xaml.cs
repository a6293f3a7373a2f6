/*
 * Shows an HTML string in an embedded WebBrowser and prints it on request. If printing fails, for
 * example when no document is loaded yet, the exception's message is shown instead.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cymevio.Business.Editing.Controls
{
    /// <summary>
    /// Interaction logic for DataViewControl.xaml
    /// </summary>
    public partial class DataViewControl : UserControl
    {
        public DataViewControl()
        {
            this.InitializeComponent();
        }
        public void InitData(string content)
        {
            this.webBrowser.NavigateToString(content);
        }
        private void btnItemPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                mshtml.IHTMLDocument2 doc = this.webBrowser.Document as mshtml.IHTMLDocument2;
                // Passing true asks the browser to show its print dialog.
                doc.execCommand("Print", true, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
