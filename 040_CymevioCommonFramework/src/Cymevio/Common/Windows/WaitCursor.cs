using System;
using System.Windows.Forms;

namespace Cymevio.Common.Windows
{
    /// <summary>
    /// Shows the wait cursor until disposed, then restores the previous cursor.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        private readonly Cursor previous;

        public WaitCursor()
        {
            previous = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = previous;
        }
    }
}
