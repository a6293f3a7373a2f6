/*
 * A modal WPF error dialog shows a one-line message and the message chain of an optional
 * exception, and lets the user copy the text, email a report, or close. The static Show method
 * builds the dialog, fills the private title and ex fields and the two text controls, then blocks
 * in ShowDialog. The button handlers later read those same fields and controls. Sending builds the
 * report text and hands it to MsgHelper.SendMsg together with the public Info field, then closes
 * the dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Common.Framework.Dialogs
{
    /// <summary>
    /// Interaction logic for ErrorMessageBoxWpf.xaml
    /// </summary>
    public partial class ErrorMessageBoxWpf : Window
    {
        /// <summary>
        /// Exception given to Show, or null. When it is null the details box is hidden, and the
        /// exception is left out of the copied and sent text.
        /// </summary>
        private Exception ex;
        private string title = string.Empty;
        /// <summary>
        /// Added to the report body before the message by MsgHelper.SendMsg. Show leaves it at its
        /// empty default.
        /// </summary>
        public string Info = string.Empty;
        private IApplicationService iapp;
        public ErrorMessageBoxWpf(IApplicationService iapp)
        {
            InitializeComponent();            
            this.iapp = iapp;
            btnClose.Focus();
        }

        private void btnSend_Click(object sender, RoutedEventArgs e)
        {          
            try
            {               
                // The report lists the title, the shown message and the details box text. When an
                // exception exists it also adds ex.ToString(), which includes the stack trace.
                string msg = "Title:"+title;
                msg = msg + "\nMessage:" + this.lbMsg.Text;
                msg = msg + "\nDetailed Message:" + this.tbDetailedMsg.Text;
                if (ex != null)
                {
                    msg = msg + "\nException:" + ex.ToString();
                }
                MsgHelper.SendMsg(iapp, Info, title, msg, iapp.ProductName);   
            }
            catch (Exception)
            {
               
            }
            // Reached whether or not sending threw, because the catch above swallows any error.
            this.Close();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {            
            this.Close();
        }

        public static void Show(Window parent, IApplicationService iapp, Exception exp, string msg, string minfo)
        {
            Show(parent, iapp, exp, msg);
        }
        public static void Show(Window parent, IApplicationService iapp, Exception exp, string msg)
        {
            // msg must not be null. Line breaks become spaces so the label stays on one line, so
            // "a\r\nb" becomes "a  b".
            msg = msg.Replace('\r', ' ');
            msg = msg.Replace('\n', ' ');
            ErrorMessageBoxWpf sa = new ErrorMessageBoxWpf(iapp);
            sa.Title = "Error";
            sa.title = msg;
            sa.ex = exp;            
            sa.lbMsg.Text = msg;
            sa.Owner = parent;
            if (exp == null)
            {
                sa.tbDetailedMsg.Visibility = Visibility.Collapsed;
            }
            else
            {
                string strExpMsg = "";
                Exception e = exp;
                // Walks from the outer exception through each inner one, giving one indented line
                // per level. For example, "Load failed" wrapping "File missing" gives " Load
                // failed\n File missing\n".
                do
                {                   
                    strExpMsg += " " + e.Message + Environment.NewLine;
                    e = e.InnerException;
                } while (e != null);
                // An empty message makes the label fall back to the outer exception's message. The
                // title stays empty.
                if (msg == string.Empty)
                {
                    sa.lbMsg.Text = exp.Message;
                }
                sa.tbDetailedMsg.AppendText(strExpMsg);
            }
            sa.ShowDialog();
        }

        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            // The title and the exception message are joined with no separator. Only the first
            // inner exception's message is added, not the whole chain.
            string strCopy = this.title;
            if (ex != null)
            {
                strCopy += ex.Message;
                if (ex.InnerException != null)
                {
                    strCopy = strCopy + "\n" + ex.InnerException.Message;
                }
            }
            try
            {
                // Clipboard access can throw while another process holds the clipboard. The error
                // is shown in a message box instead of escaping the handler.
                Clipboard.SetText(strCopy);
            }
            catch (Exception ex1)
            {                
                MessageBox.Show(this, ex1.Message);
            }            
        }
    }
}
