/*
 * Wraps a WPF window's handle so it can be passed where Windows Forms expects an IWin32Window
 * owner.
 */
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;

namespace Cymevio.App.Shell
{
    public class WinFormsHelper
    {
        public static System.Windows.Forms.IWin32Window GetWW(Window wpfwin)
        {
            // The handle is IntPtr.Zero if the window's native handle has not been created yet.
            return new WindowWrapper(new WindowInteropHelper(wpfwin).Handle);
        }
    }
}
