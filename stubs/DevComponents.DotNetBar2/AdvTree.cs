// Stand-in for DevComponents DotNetBar's AdvTree (WinForms), written for this suite: a TreeView whose nodes carry cells.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    /// <summary>
    /// A tree with optional columns: each node's first cell is its text, further cells are drawn in the
    /// columns after the first.
    /// </summary>
    [ToolboxItem(false)]
    public class AdvTree : TreeView, ISupportInitialize
    {
        public AdvTree()
        {
            HideSelection = false;
            Nodes = new NodeCollection(base.Nodes);
            Columns.Changed += () => DrawMode = Columns.Count > 1 ? TreeViewDrawMode.OwnerDrawText : TreeViewDrawMode.Normal;
        }

        public event AdvTreeNodeEventHandler AfterNodeSelect;
        public new event AdvTreeNodeCancelEventHandler BeforeExpand;
        public event AdvTreeNodeCancelEventHandler BeforeNodeDragStart;
        public event EventHandler NodeDragStart;
        public event TreeNodeMouseEventHandler NodeClick;
        public event TreeNodeMouseEventHandler NodeDoubleClick;
        public event CellEditEventHandler AfterCellEdit;
        public event AdvTreeCellEventHandler CellSelected;

        public new NodeCollection Nodes { get; }
        /// <summary>
        /// No header row is drawn, so ColumnHeader.Text is never shown and cells past the first
        /// appear only as plain text; AdvTree shows column headers above its nodes.
        /// </summary>
        public ColumnHeaderCollection Columns { get; } = new ColumnHeaderCollection();
        /// <summary>
        /// These style and look settings, down to SelectionBoxStyle, are only stored and read by no
        /// drawing here, whereas AdvTree paints nodes, rows, lines and selection with them.
        /// </summary>
        public List<ElementStyle> Styles { get; } = new List<ElementStyle>();
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle NodeStyle { get; set; }
        public ElementStyle NodeStyleSelected { get; set; }
        public ElementStyle NodeStyleMouseOver { get; set; }
        public NodeConnector NodesConnector { get; set; }
        public Color AlternateRowColor { get; set; }
        public Color ExpandLineColor { get; set; }
        public Size ExpandButtonSize { get; set; }
        public bool AntiAlias { get; set; }
        public bool DragDropEnabled { get; set; } = true;
        public bool DragDropNodeCopyEnabled { get; set; }
        public bool GridRowLines { get; set; }
        /// <summary>
        /// Stored only: selection stays one node (see SelectedNodes), unlike AdvTree, which lets
        /// the user select several nodes when this is true.
        /// </summary>
        public bool MultiSelect { get; set; }
        public bool SelectionPerCell { get; set; }
        public int NodeSpacing { get; set; }
        public string LicenseKey { get; set; }
        public eSelectionStyle SelectionBoxStyle { get; set; }

        public bool CellEdit
        {
            // Mapped to the TreeView's label editing, so only a node's first cell can be edited;
            // AdvTree lets cells in other columns be edited as well.
            get => LabelEdit;
            set => LabelEdit = value;
        }

        public new Node SelectedNode
        {
            get => Node.Of(base.SelectedNode);
            set => base.SelectedNode = value?.view;
        }

        /// <summary>The selected nodes; the tree selects one node at a time.</summary>
        public List<Node> SelectedNodes => SelectedNode == null ? new List<Node>() : new List<Node> { SelectedNode };

        public object SelectedValue => SelectedNode?.Tag;

        public new Node GetNodeAt(Point p) => Node.Of(base.GetNodeAt(p));
        public new Node GetNodeAt(int x, int y) => Node.Of(base.GetNodeAt(x, y));

        /// <summary>The cell of the node under the point: the column that holds the point's x.</summary>
        public Cell GetCellAt(Point p)
        {
            Node node = GetNodeAt(p);
            if (node == null)
                return null;
            int x = 0;
            for (int i = 0; i < Columns.Count && i < node.Cells.Count; i++)
            {
                x += Columns[i].Width.Absolute;
                if (p.X < x)
                    return node.Cells[i];
            }
            return node.Cells[0];
        }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            var node = Node.Of(e.Node);
            AfterNodeSelect?.Invoke(this, new AdvTreeNodeEventArgs(node));
            if (node != null)
                CellSelected?.Invoke(this, new AdvTreeCellEventArgs(node.Cells[0]));
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            if (!(Node.Of(e.Node) is Node node))
                return;
            // The placeholder is dropped before handlers run so they can fill the node; if a
            // handler cancels, the expand button is gone as well, whereas in AdvTree a node set to
            // Visible keeps its button.
            node.Nodes.DropPlaceholder();
            var args = new AdvTreeNodeCancelEventArgs(node);
            BeforeExpand?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (Node.Of(e.Node) is Node node)
                NodeClick?.Invoke(this, new TreeNodeMouseEventArgs(node, e.Button, e.Clicks, e.X, e.Y));
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);
            if (!(Node.Of(e.Node) is Node node))
                return;
            NodeDoubleClick?.Invoke(this, new TreeNodeMouseEventArgs(node, e.Button, e.Clicks, e.X, e.Y));
            node.OnNodeDoubleClick();
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            if (!(Node.Of(e.Item as TreeNode) is Node node))
                return;
            var args = new AdvTreeNodeCancelEventArgs(node);
            BeforeNodeDragStart?.Invoke(this, args);
            if (args.Cancel)
                return;
            NodeDragStart?.Invoke(node, EventArgs.Empty);
            if (DragDropEnabled)
                DoDragDrop(node, DragDropEffects.Move | DragDropEffects.Copy);
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            if (!(Node.Of(e.Node) is Node node) || e.Label == null)
                return;
            var args = new CellEditEventArgs(node.Cells[0], e.Label);
            AfterCellEdit?.Invoke(this, args);
            // A NewText changed by a handler is not applied and only Cancel is used, whereas
            // DotNetBar assigns the handler's NewText to the cell.
            e.CancelEdit = args.Cancel;
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawNode(e);
            if (!(Node.Of(e.Node) is Node node))
                return;
            int x = 0;
            for (int i = 1; i < node.Cells.Count && i < Columns.Count; i++)
            {
                x += Columns[i - 1].Width.Absolute;
                var r = new Rectangle(x, e.Bounds.Y, Columns[i].Width.Absolute, e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, node.Cells[i].Text, Font, r, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }

    /// <summary>A tree node with cells. Cells[0] is the node's own text. Shown by a TreeNode of its own.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class Node : Component
    {
        /// <summary>The TreeNode that shows a Node in the tree.</summary>
        internal sealed class View : TreeNode
        {
            internal readonly Node Owner;

            internal View(Node owner) { Owner = owner; }
        }

        internal readonly View view;
        private eNodeExpandVisibility expandVisibility;

        public Node()
        {
            view = new View(this);
            Nodes = new NodeCollection(view.Nodes);
            Cells = new CellCollection(this);
        }

        public Node(string text) : this() { Text = text; }

        internal static Node Of(TreeNode node) => (node as View)?.Owner;

        public event EventHandler NodeDoubleClick;

        public NodeCollection Nodes { get; }
        public CellCollection Cells { get; }
        public object Tag { get; set; }
        public object DataKey { get; set; }
        public string DataKeyString { get; set; }
        /// <summary>
        /// Stored only: the node keeps ImageIndex when expanded, whereas AdvTree shows this image
        /// for an expanded node.
        /// </summary>
        public int ImageExpandedIndex { get; set; } = -1;
        public Node Parent => Of(view.Parent);
        internal AdvTree TreeControl => view.TreeView as AdvTree;
        public bool HasChildNodes => Nodes.Count > 0;
        public int Level => view.Level;
        public int Index => view.Index;
        public bool IsSelected => view.IsSelected;
        public bool IsEditing => view.IsEditing;

        public string Text
        {
            get => view.Text;
            set => view.Text = value;
        }

        public string Name
        {
            get => view.Name;
            set => view.Name = value;
        }

        public int ImageIndex
        {
            get => view.ImageIndex;
            set => view.ImageIndex = view.SelectedImageIndex = value;
        }

        /// <summary>A ContextMenuStrip (or an old ContextMenu), as DotNetBar takes either.</summary>
        public object ContextMenu
        {
            get => (object)view.ContextMenuStrip ?? view.ContextMenu;
            set
            {
                view.ContextMenuStrip = value as ContextMenuStrip;
                view.ContextMenu = value as ContextMenu;
            }
        }

        public string Tooltip
        {
            get => view.ToolTipText;
            set => view.ToolTipText = value;
        }

        public bool Expanded
        {
            get => view.IsExpanded;
            set
            {
                if (value)
                    Expand();
                else
                    Collapse();
            }
        }

        /// <summary>With Visible the node shows an expand button before it has children, so BeforeExpand can fill it.</summary>
        public eNodeExpandVisibility ExpandVisibility
        {
            get => expandVisibility;
            set
            {
                expandVisibility = value;
                // Hidden only drops the placeholder, so a node with real children still shows an
                // expand button, which AdvTree's Hidden would hide.
                if (value == eNodeExpandVisibility.Visible)
                    Nodes.AddPlaceholder();
                else
                    Nodes.DropPlaceholder();
            }
        }

        public void Expand() => view.Expand();
        public void ExpandAll() => view.ExpandAll();
        public void Collapse() => view.Collapse();
        public void CollapseAll() => view.Collapse(false);
        public void EnsureVisible() => view.EnsureVisible();
        public void BeginEdit() => view.BeginEdit();
        public void Remove() => view.Remove();

        internal void OnNodeDoubleClick() => NodeDoubleClick?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>The child nodes of a tree or node. Hides the placeholder that shows an expand button.</summary>
    public class NodeCollection : IEnumerable<Node>
    {
        private sealed class Placeholder : TreeNode { }

        private readonly TreeNodeCollection inner;

        internal NodeCollection(TreeNodeCollection inner) { this.inner = inner; }

        private bool HasPlaceholder => inner.Count == 1 && inner[0] is Placeholder;

        public int Count => HasPlaceholder ? 0 : inner.Count;
        public Node this[int index] => Node.Of(inner[index]);

        public int Add(Node node)
        {
            DropPlaceholder();
            return inner.Add(node.view);
        }

        public void AddRange(Node[] nodes)
        {
            foreach (Node node in nodes)
                Add(node);
        }

        public void Insert(int index, Node node)
        {
            DropPlaceholder();
            inner.Insert(index, node.view);
        }

        public void Remove(Node node) => inner.Remove(node.view);
        public void RemoveAt(int index) => inner.RemoveAt(index);
        public void Clear() => inner.Clear();
        public bool Contains(Node node) => inner.Contains(node.view);
        public int IndexOf(Node node) => inner.IndexOf(node.view);

        internal void AddPlaceholder()
        {
            if (inner.Count == 0)
                inner.Add(new Placeholder());
        }

        internal void DropPlaceholder()
        {
            if (HasPlaceholder)
                inner.RemoveAt(0);
        }

        public IEnumerator<Node> GetEnumerator() => inner.Cast<TreeNode>().Select(Node.Of).Where(n => n != null).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A cell of a node; the first cell's text is the node's text.</summary>
    public class Cell
    {
        private string text;

        public Cell() { }
        public Cell(string text) { this.text = text; }

        public Node Parent { get; internal set; }
        /// <summary>
        /// Stored only; no tooltip is shown for a cell, unlike AdvTree, which shows it when the
        /// mouse rests on the cell.
        /// </summary>
        public string Tooltip { get; set; }

        public string Text
        {
            get => Parent != null && Parent.Cells.IndexOf(this) == 0 ? Parent.Text : text;
            set
            {
                if (Parent != null && Parent.Cells.IndexOf(this) == 0)
                    Parent.Text = value;
                else
                    text = value;
                Parent?.TreeControl?.Invalidate();
            }
        }
    }

    public class CellCollection : List<Cell>
    {
        private readonly Node node;

        internal CellCollection(Node node)
        {
            this.node = node;
            base.Add(new Cell { Parent = node });
        }

        public new void Add(Cell cell)
        {
            cell.Parent = node;
            base.Add(cell);
        }

        /// <summary>The cell in the tree column of that name, or null.</summary>
        public Cell GetByColumnName(string name)
        {
            AdvTree tree = node.TreeControl;
            int i = tree == null ? -1 : tree.Columns.ToList().FindIndex(c => c.Name == name);
            return i >= 0 && i < Count ? this[i] : null;
        }
    }

    public class ColumnWidth
    {
        public int Absolute { get; set; } = 100;
    }

    public class ColumnHeader
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public ColumnWidth Width { get; } = new ColumnWidth();
    }

    public class ColumnHeaderCollection : Collection<ColumnHeader>
    {
        internal event Action Changed;

        protected override void InsertItem(int index, ColumnHeader item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }

    /// <summary>Looks of the lines between nodes.</summary>
    public class NodeConnector
    {
        public Color LineColor { get; set; }
    }

    public class AdvTreeNodeEventArgs : EventArgs
    {
        public AdvTreeNodeEventArgs(Node node) { Node = node; }

        public Node Node { get; }
    }

    public class AdvTreeNodeCancelEventArgs : CancelEventArgs
    {
        public AdvTreeNodeCancelEventArgs(Node node) { Node = node; }

        public Node Node { get; }
    }

    public class AdvTreeCellEventArgs : EventArgs
    {
        public AdvTreeCellEventArgs(Cell cell) { Cell = cell; }

        public Cell Cell { get; }
    }

    public class TreeNodeMouseEventArgs : MouseEventArgs
    {
        public TreeNodeMouseEventArgs(Node node, MouseButtons button, int clicks, int x, int y) : base(button, clicks, x, y, 0) { Node = node; }

        public Node Node { get; }
    }

    public class CellEditEventArgs : CancelEventArgs
    {
        public CellEditEventArgs(Cell cell, string newText)
        {
            Cell = cell;
            NewText = newText;
        }

        public Cell Cell { get; }
        public string NewText { get; set; }
    }

    public delegate void AdvTreeNodeEventHandler(object sender, AdvTreeNodeEventArgs e);
    public delegate void AdvTreeNodeCancelEventHandler(object sender, AdvTreeNodeCancelEventArgs e);
    public delegate void AdvTreeCellEventHandler(object sender, AdvTreeCellEventArgs e);
    public delegate void TreeNodeMouseEventHandler(object sender, TreeNodeMouseEventArgs e);
    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

    public enum eSelectionStyle { HighlightCells, FullRowSelect }
    public enum eNodeExpandVisibility { Auto, Visible, Hidden }
}
