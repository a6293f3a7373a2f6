using System.Windows.Forms;

namespace Cymevio.Database.Main.Controls.Host
{
    /// <summary>
    /// A read-only grid of one host information table (process list, sessions, ...).
    /// </summary>
    public class CommonInfoControl : UserControl
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells };

        public CommonInfoControl()
        {
            Controls.Add(grid);
        }

        public DataGridView GetDataGridView
        {
            get { return grid; }
        }
    }
}
