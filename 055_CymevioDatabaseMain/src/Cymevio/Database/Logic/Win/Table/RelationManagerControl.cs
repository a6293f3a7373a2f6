/*
 * Lists the foreign-key columns of the table passed as the hint in a read-only grid, one row per
 * column with the table name, column name and its ForeignKeyInfo. Each InitControl call builds a
 * fresh Relations table, and a hint that is not a DbTable leaves it empty.
 */
using System.Data;
using System.Windows.Forms;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.Table
{
    /// <summary>
    /// The foreign keys of a table: each referencing column and the table(column) it refers to.
    /// </summary>
    public class RelationManagerControl : BaseWorkControlWin
    {
        private readonly DataGridView relationGrid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };

        public RelationManagerControl()
        {
            Controls.Add(relationGrid);
        }

        public DataTable Relations { get; private set; }

        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            Relations = new DataTable("Relations");
            Relations.Columns.Add("Table");
            Relations.Columns.Add("Column");
            Relations.Columns.Add("References");
            var table = hint as DbTable;
            if (table != null)
            {
                // The table is loaded first so that its Columns can be scanned for foreign keys.
                table.LoadDbTable(false);
                foreach (DbColumn column in table.Columns)
                    if (column.IsForeignKey)
                        Relations.Rows.Add(table.Name, column.Name, column.ForeignKeyInfo);
            }
            // Bound after the rows are filled, so the grid shows the finished table.
            relationGrid.DataSource = Relations;
        }
    }
}
