/*
 * Dialog that collects a new index for one table and hands it to an IndexManager. A caller first
 * passes the table name and its columns to PopulateColumns, which also proposes an index name. The
 * Create button then runs CreateIndex, and only a true result closes the dialog with OK. Cancel
 * closes it through CancelButton.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Cymevio.Database.Core.Index;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.Index
{
    /// <summary>
    /// New index on a table: name, unique, and the checked columns in order; the IndexManager
    /// creates it.
    /// </summary>
    public class IndexSetupForm : Form
    {
        private readonly DatabaseProvider provider;
        private readonly IndexManager indexManager;
        private readonly TextBox nameText = new TextBox { Width = 250 };
        private readonly CheckBox uniqueCheck = new CheckBox { Text = "Unique", AutoSize = true };
        private readonly CheckedListBox columnList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private string tableName = string.Empty;

        public IndexSetupForm(DatabaseProvider dbProvider, IndexManager indexManager)
        {
            provider = dbProvider;
            this.indexManager = indexManager;
            Text = "New Index";
            Width = 420;
            Height = 380;
            StartPosition = FormStartPosition.CenterParent;
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            top.Controls.Add(new Label { Text = "Name", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            top.Controls.Add(nameText);
            top.Controls.Add(uniqueCheck);
            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var create = new Button { Text = "Create" };
            create.Click += delegate
            {
                if (CreateIndex())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            };
            bottom.Controls.Add(cancel);
            bottom.Controls.Add(create);
            // The Fill list is added before the docked panels, so the panels claim the top and
            // bottom edges and the list takes the space between them.
            Controls.Add(columnList);
            Controls.Add(bottom);
            Controls.Add(top);
            CancelButton = cancel;
        }

        /// <summary>
        /// Stores the table the index will belong to and proposes IX_ plus its name; for example,
        /// Orders gives IX_Orders. Any earlier items are cleared and every column starts unchecked.
        /// </summary>
        public void PopulateColumns(string name, IEnumerable<DbObject> columns)
        {
            tableName = name;
            nameText.Text = "IX_" + name;
            columnList.Items.Clear();
            foreach (var column in columns)
                columnList.Items.Add(column.Name);
        }

        /// <summary>
        /// Checked columns are added in list order, not click order. With an empty trimmed name or
        /// no checked column it returns false without calling the manager, so the dialog stays
        /// open. Otherwise the manager's result decides.
        /// </summary>
        public bool CreateIndex()
        {
            var index = new DbIndex(string.Empty, nameText.Text.Trim(), provider) { TableName = tableName, Unique = uniqueCheck.Checked };
            foreach (var column in columnList.CheckedItems)
                index.Columns.Add(column.ToString());
            if (index.Name.Length == 0 || index.Columns.Count == 0)
                return false;
            return indexManager.CreateIndex(provider, index);
        }
    }
}
