using System.Data;
using System.Windows.Forms;

namespace Cymevio.Business.Data.Controls
{
    /// <summary>
    /// One table of a data page, edited in a grid.
    /// </summary>
    public class DataPage : UserControl
    {
        private readonly DataGridView dataGrid = new DataGridView();

        public DataPage()
        {
            dataGrid.Dock = DockStyle.Fill;
            Controls.Add(dataGrid);
        }

        public void Init(DataTable dt)
        {
            dataGrid.DataSource = dt;
        }

        /// <summary>
        /// Rebinds the grid after the table's columns were changed.
        /// </summary>
        public void Update(DataTable currentDataTable)
        {
            dataGrid.DataSource = null;
            dataGrid.DataSource = currentDataTable;
        }
    }
}
