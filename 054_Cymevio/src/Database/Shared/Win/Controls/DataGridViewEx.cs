using System.Windows.Forms;

namespace Cymevio.Database.Shared.Win.Controls
{
    /// <summary>
    /// The data grid of the data views: double buffered, so large result pages scroll smoothly.
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        public DataGridViewEx()
        {
            DoubleBuffered = true;
        }
    }
}
