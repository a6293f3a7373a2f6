/*
 * Shows a progress dialog over a WPF window with an IProgressService for cancelling, updates its
 * step and message, and closes it.
 */
using System.Windows;

namespace Cymevio.Common.Framework.Services
{
    public interface IProgressBarService
    {
        void Show(IProgressService cancelService, string title, string msg, Window parent);

        void Close();

        void StatusInfo(int step, string msg);

        [System.Obsolete]
        void Stop();
    }
}
