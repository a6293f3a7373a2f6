/*
 * Adapts a native window handle, or a WPF window's handle read once at construction, to the
 * Windows Forms IWin32Window interface.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;

namespace Cymevio.App.Shell
{
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        private IntPtr _hwnd;

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public WindowWrapper(System.Windows.Window window)
        {
            // The handle is read now, so a window whose native handle does not exist yet keeps
            // IntPtr.Zero.
            _hwnd = new WindowInteropHelper(window).Handle;
        }

        public IntPtr Handle
        {
            get
            {
                return _hwnd;
            }
        }
    }
}
