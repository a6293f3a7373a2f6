using System;
using System.Text;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Common.Framework.Dialogs
{
    /// <summary>
    /// WinForms error box: the message, then each exception of the InnerException chain on its
    /// own line, outermost first.
    /// </summary>
    public static class ErrorMessageBox
    {
        public static void Show(IWin32Window owner, IApplicationService iapp, Exception exp, string msg)
        {
            var details = new StringBuilder();
            for (var e = exp; e != null; e = e.InnerException)
                details.AppendLine(e.Message);
            string text = details.ToString().Trim();
            text = text.Length == 0 || text == msg ? msg : msg + "\n\n" + text;
            string title = iapp != null && !string.IsNullOrEmpty(iapp.ProductName) ? iapp.ProductName + " - Error" : "Error";
            MessageBox.Show(owner, text, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
