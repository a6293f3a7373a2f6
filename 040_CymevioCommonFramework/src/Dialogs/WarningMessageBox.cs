using System.Windows.Forms;

namespace Cymevio.Common.Framework.Dialogs
{
    /// <summary>
    /// WinForms warning box: the message, and the reason below it when one is given.
    /// </summary>
    public static class WarningMessageBox
    {
        public static void Show(IWin32Window owner, string msg, string reason)
        {
            string text = string.IsNullOrEmpty(reason) ? msg : msg + "\n\n" + reason;
            MessageBox.Show(owner, text, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
