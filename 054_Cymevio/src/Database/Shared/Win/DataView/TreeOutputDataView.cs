/*
 * Shows a result as a read-only TreeView that is rebuilt on each call. A value that is not a
 * DataSet is wrapped in a new one. The tree has a root named by text or by the DataSet name, a
 * node per table with its row count, a node per zero-based row index, and a "column: value" leaf
 * for each cell.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// A query result shown as a tree: one node per table, one per row, the row's columns below.
    /// </summary>
    public class TreeOutputDataView : UserControl
    {
        private readonly TreeView treeView = new TreeView { Dock = DockStyle.Fill };

        public TreeOutputDataView()
        {
            Controls.Add(treeView);
        }

        public IFrameworkServiceProvider ServiceProvider { get; private set; }

        public void InitControl(IFrameworkServiceProvider serviceProvider)
        {
            ServiceProvider = serviceProvider;
        }

        public void PopulateData(DatabaseProvider provider, object value, string text)
        {
            var data = value as DataSet;
            if (data == null)
            {
                data = new DataSet();
                if (value is DataTable table)
                    data.Tables.Add(table.DataSet == null ? table : table.Copy());
            }
            // BeginUpdate suspends repainting while the tree is rebuilt, and EndUpdate at the end
            // redraws it once.
            treeView.BeginUpdate();
            treeView.Nodes.Clear();
            System.Windows.Forms.TreeNode root = treeView.Nodes.Add(string.IsNullOrEmpty(text) ? data.DataSetName : text);
            foreach (DataTable table in data.Tables)
            {
                System.Windows.Forms.TreeNode tableNode = root.Nodes.Add(table.TableName + " (" + table.Rows.Count + ")");
                for (int r = 0; r < table.Rows.Count; r++)
                {
                    // Row labels are zero-based: the first row is "[0]".
                    System.Windows.Forms.TreeNode rowNode = tableNode.Nodes.Add("[" + r + "]");
                    foreach (DataColumn col in table.Columns)
                        rowNode.Nodes.Add(col.ColumnName + ": " + Convert.ToString(table.Rows[r][col]));
                }
            }
            root.Expand();
            treeView.EndUpdate();
        }
    }
}
