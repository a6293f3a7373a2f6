/*
 * Holds the state shared by document-tree views: the data tree and its copy, the 1-based paging
 * window (Start, Count) and a lazily created refresh timer. The paging methods only move Start and
 * call the virtual PageData, which derived views override to fetch and show the page; RefreshView
 * and the timer go through the same call. Copy, export and search work on the AdvTree set through
 * treeView, or on the data tree with dataTreeCopy preferred. DisposeResources stops the timer and
 * drops both trees.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Mongo.Data;
using Cymevio.Database.Shared.Win.DataView;
using DevComponents.AdvTree;

namespace Cymevio.Database.Logic.Win.Visualizer
{
    /// <summary>
    /// Base of the tree views of document data (collections, object results): the data tree shown,
    /// paging (Start/Count), auto refresh, copy and export of the tree.
    /// </summary>
    public class BaseTreeDataView : BaseDataViewer
    {
        /// <summary>
        /// Composite format for the row count; with 12345 it gives "Rows:12,345" under an English
        /// culture.
        /// </summary>
        public string rowsCountStr = "Rows:{0:n0}";
        private Timer refreshTimer;
        private AdvTree tree;

        public string ObjectName { get; set; } = string.Empty;

        public string SchemaName { get; set; } = string.Empty;

        public int Start { get; set; } = 1;

        public int Count { get; set; } = 1000;

        public int IndexToGo { get; set; } = 1;

        public bool supportsPaging { get; protected set; } = true;

        public bool canEditData { get; set; }

        public DataTree dataTree { get; set; }

        public DataTree dataTreeCopy { get; set; }

        public IDataViewHelper dataViewHelper { get; set; }

        public DbObject DbObj { get; set; }

        public DbCollection DbColl { get; set; }

        public MongoProvider mongoProvider { get; set; }

        public IFileSystem ifs
        {
            get { return fileSys; }
            set { fileSys = value; }
        }

        public AdvTree treeView
        {
            get { return tree; }
            set { tree = value; }
        }

        public virtual void PopulateData(DataTree data)
        {
            // Both fields start as the same reference. CopyAsJson and Export use dataTreeCopy
            // first and fall back to dataTree.
            dataTree = data;
            dataTreeCopy = data;
        }

        public virtual void PageData()
        {
        }

        public virtual void RefreshView()
        {
            PageData();
        }

        public virtual void DisposeResources()
        {
            if (refreshTimer != null)
            {
                refreshTimer.Enabled = false;
                refreshTimer.Dispose();
                refreshTimer = null;
            }
            dataTree = null;
            dataTreeCopy = null;
        }

        public void First()
        {
            Start = 1;
            PageData();
        }

        public void Back()
        {
            // Clamped at 1: with Count 1000, Start 1001 goes to 1 and Start 500 also goes to 1.
            // Next has no upper bound.
            Start = Math.Max(1, Start - Count);
            PageData();
        }

        public void Next()
        {
            Start = Start + Count;
            PageData();
        }

        public void Last()
        {
            // Starts the last full page: 2500 rows with Count 1000 gives Start 1501, and 300 rows
            // gives 1.
            long rows = DbProvider.GetRowCountAsLong(ObjectName);
            Start = (int)Math.Max(1, rows - Count + 1);
            PageData();
        }

        public void EnableTimer(bool enable)
        {
            if (refreshTimer == null)
            {
                // Created on first use with a 3 s interval. Each tick calls RefreshView, which
                // pages the data again.
                refreshTimer = new Timer { Interval = 3000 };
                refreshTimer.Tick += (s, e) => RefreshView();
            }
            refreshTimer.Enabled = enable;
        }

        public void TimerInterval(int interval)
        {
            // Makes sure the timer exists without changing whether it runs, so the interval can be
            // set before EnableTimer(true).
            EnableTimer(refreshTimer != null && refreshTimer.Enabled);
            refreshTimer.Interval = interval;
        }

        public void CellContentDoubleClick(object o)
        {
            DataVisualizerDialog.Visualize(o, null, this, ims);
        }

        public void Copy(Cell selectedCell)
        {
            if (selectedCell != null && !string.IsNullOrEmpty(selectedCell.Text))
                Clipboard.SetText(selectedCell.Text);
        }

        // Every node as an indented line: the cells of the node separated by tabs.
        public void CopyAll(AdvTree treeView)
        {
            // Example: a top node with cells a and b and a child with cell c gives "a<tab>b" then
            // "<tab>c", with one leading tab per level of depth.
            var sb = new StringBuilder();
            foreach (Node node in treeView.Nodes)
                AppendNode(sb, node, 0);
            if (sb.Length > 0)
                Clipboard.SetText(sb.ToString());
        }

        public void CopyAsImage()
        {
            if (tree == null)
                return;
            // Captures the control as drawn at its current width and height.
            using (var bitmap = new Bitmap(tree.Width, tree.Height))
            {
                tree.DrawToBitmap(bitmap, new Rectangle(0, 0, tree.Width, tree.Height));
                Clipboard.SetImage(bitmap);
            }
        }

        public void CopyAsJson()
        {
            DataTree data = dataTreeCopy ?? dataTree;
            if (data != null)
                Clipboard.SetText(data.ToJson());
        }

        public void Export()
        {
            DataTree data = dataTreeCopy ?? dataTree;
            if (data == null)
                return;
            using (var dlg = new SaveFileDialog { Filter = "JSON File (*.json)|*.json", FileName = ObjectName })
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    System.IO.File.WriteAllText(dlg.FileName, data.ToJson());
        }

        /// <summary>
        /// Opens the field filter; the chosen fields come back through FilterDataView.
        /// </summary>
        public void FilterData()
        {
            // Only views that implement ITreeDataView get the filter form; for others the call
            // does nothing.
            var view = this as ITreeDataView;
            if (view != null)
                DataTreeViewFilterForm.Show(this, ims, view, filterSettings);
        }

        private readonly TreeFilterSettings filterSettings = new TreeFilterSettings();

        /// <summary>
        /// Selects the first top-level node whose text contains the search text.
        /// </summary>
        public void SearchData(string text)
        {
            if (tree == null || string.IsNullOrEmpty(text))
                return;
            // Only top-level nodes are searched, case-insensitively, against all their cells
            // joined by tabs.
            foreach (Node node in tree.Nodes)
                if (NodeText(node).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    tree.SelectedNode = node;
                    return;
                }
        }

        public void ReportData(DataTable dt)
        {
            if (dt == null || dt.Rows.Count == 0)
                return;
            // A DataTable can belong to only one DataSet. So a table already in one is passed with
            // its own set, and only a loose table is wrapped in a new set named after it.
            DataSet ds = dt.DataSet;
            if (ds == null)
            {
                ds = new DataSet(dt.TableName);
                ds.Tables.Add(dt);
            }
            mainService.ShowReport(ds, dt.TableName, string.Empty, DbConnection);
        }

        private static void AppendNode(StringBuilder sb, Node node, int level)
        {
            sb.Append(new string('\t', level)).AppendLine(NodeText(node));
            foreach (Node child in node.Nodes)
                AppendNode(sb, child, level + 1);
        }

        private static string NodeText(Node node)
        {
            var parts = new string[node.Cells.Count];
            for (int i = 0; i < node.Cells.Count; i++)
                parts[i] = node.Cells[i].Text;
            return string.Join("\t", parts);
        }
    }
}
