using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;
using Cymevio.Database.Core.Schema;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.DiagramDesigner
{
    public delegate void DesignerItemEventHandler(DesignerItem item);

    public delegate void DesignerChangedEventHandler(object sender);

    /// <summary>
    /// The connector points of a child and a parent table box, and how far apart they are.
    /// </summary>
    public struct TilePair
    {
        public PointX Child;
        public PointX Parent;
        public double Distance;
    }

    /// <summary>
    /// A table box on the diagram: the table name over its columns.
    /// </summary>
    public class DesignerItem : Border
    {
        public DesignerItem(string tableName, IEnumerable<string> columns)
        {
            TableName = tableName;
            Columns = columns.ToList();
            BorderBrush = Brushes.SteelBlue;
            BorderThickness = new Thickness(1);
            Background = Brushes.White;
            MinWidth = 100;
            var panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = tableName, FontWeight = FontWeights.Bold, Background = Brushes.LightSteelBlue, Padding = new Thickness(4, 2, 4, 2) });
            foreach (string col in Columns)
                panel.Children.Add(new TextBlock { Text = col, Padding = new Thickness(4, 0, 4, 0) });
            Child = panel;
        }

        public string TableName { get; }

        public List<string> Columns { get; }

        public DbTable Table { get; set; }

        public FrameTile TilePostion { get; set; }

        public Point Center
        {
            get { return new Point(Canvas.GetLeft(this) + ActualWidth / 2, Canvas.GetTop(this) + ActualHeight / 2); }
        }
    }

    /// <summary>
    /// The ER diagram surface: table boxes laid out on a grid of tiles (children beside their
    /// parent), relation lines between them, drag to move, Delete to drop the selected table.
    /// </summary>
    public class DesignerControl : UserControl
    {
        private readonly Canvas canvas = new Canvas { Background = Brushes.WhiteSmoke };
        /// <summary>
        /// Keys are table names compared without case, so "Orders" and "ORDERS" count as one table
        /// for the duplicate check and for relation lookups.
        /// </summary>
        private readonly Dictionary<string, DesignerItem> items = new Dictionary<string, DesignerItem>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Each entry holds the child, the parent and the line drawn between their centres. The
        /// line is also a canvas child, so removing an entry means removing both.
        /// </summary>
        private readonly List<Tuple<DesignerItem, DesignerItem, Line>> connections = new List<Tuple<DesignerItem, DesignerItem, Line>>();
        private FrameTileContainer tiles = new FrameTileContainer();
        private IDesignerEventsCallback callback;
        private DesignerItem selected;
        private DesignerItem dragged;
        private Point dragStart;

        public event DesignerItemEventHandler OnItemClick;

        public event DesignerItemEventHandler OnItemDoubleClick;

        public event DesignerChangedEventHandler OnDesignerChangedEvent;

        public DesignerControl()
        {
            Content = new ScrollViewer { Content = canvas, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto };
            Focusable = true;
            KeyDown += (s, e) =>
            {
                // Delete removes the box only when a callback is set, the box has a Table and
                // DeleteItems returns true. Boxes restored by Open have no Table, so Delete
                // ignores them.
                if (e.Key == Key.Delete && selected != null && selected.Table != null && callback != null
                    && callback.DeleteItems(new List<DbTable> { selected.Table }))
                    RemoveItem(selected);
            };
        }

        public object GetSelectedItem
        {
            get { return selected == null ? null : selected.Table; }
        }

        public void SetCallback(IDesignerEventsCallback callback)
        {
            this.callback = callback;
        }

        public bool AddDbTable(DbTable table)
        {
            return AddDbTable(table, null);
        }

        /// <summary>
        /// Places the table on the next free tile (beside its parent when one is given); false when
        /// it is already on the diagram.
        /// </summary>
        public bool AddDbTable(DbTable table, DbTable parent)
        {
            if (items.ContainsKey(table.Name))
                return false;
            DesignerItem parentItem = null;
            // When the parent is not on the diagram, parentItem stays null and the table gets a
            // tile but no line. GetNext still gets false here, because a parent was passed.
            if (parent != null)
                items.TryGetValue(parent.Name, out parentItem);
            var item = new DesignerItem(table.Name, table.Columns.Cast<DbColumn>().Select(c => c.Name + " : " + c.ColumnTypeName)) { Table = table };
            item.TilePostion = tiles.GetNext(item, parentItem, parent == null);
            AddItem(item, item.TilePostion.XPos, item.TilePostion.YPos);
            if (parentItem != null)
                Connect(item, parentItem);
            return true;
        }

        public void AddConnection(RelationData rel)
        {
            // Relations whose tables are not both on the diagram are skipped. A child-parent pair
            // is drawn only once.
            if (items.TryGetValue(Convert.ToString(rel.ChildTable), out DesignerItem child) && items.TryGetValue(Convert.ToString(rel.ParentTable), out DesignerItem parent)
                && !connections.Any(c => c.Item1 == child && c.Item2 == parent))
                Connect(child, parent);
        }

        public void ClearShapes()
        {
            canvas.Children.Clear();
            items.Clear();
            connections.Clear();
            // A fresh tile container, so later tables are placed from the first tile again.
            tiles = new FrameTileContainer();
            selected = null;
        }

        // The diagram as XML: every table with its position and columns, and the relation lines.
        public Stream SaveToStream()
        {
            // Only names, positions, column texts and relations are written. Table objects are
            // not, so Open restores boxes without them.
            var doc = new XElement("Diagram",
                items.Values.Select(i => new XElement("Table", new XAttribute("Name", i.TableName),
                    new XAttribute("X", Canvas.GetLeft(i)), new XAttribute("Y", Canvas.GetTop(i)),
                    i.Columns.Select(c => new XElement("Column", c)))),
                connections.Select(c => new XElement("Relation", new XAttribute("Child", c.Item1.TableName), new XAttribute("Parent", c.Item2.TableName))));
            var ms = new MemoryStream();
            doc.Save(ms);
            ms.Position = 0;
            return ms;
        }

        public void Open(Stream stream)
        {
            ClearShapes();
            // Rewinding lets a stream that was just written or already read be loaded, which means
            // the stream must be seekable.
            stream.Position = 0;
            XElement doc = XElement.Load(stream);
            foreach (XElement t in doc.Elements("Table"))
                AddItem(new DesignerItem((string)t.Attribute("Name"), t.Elements("Column").Select(c => c.Value)), (double)t.Attribute("X"), (double)t.Attribute("Y"));
            foreach (XElement r in doc.Elements("Relation"))
                if (items.TryGetValue((string)r.Attribute("Child"), out DesignerItem child) && items.TryGetValue((string)r.Attribute("Parent"), out DesignerItem parent))
                    Connect(child, parent);
        }

        public void ExportToImage(string fileName)
        {
            // The canvas is sized to the right-most and bottom-most box edges plus a 20 px margin
            // (20 by 20 when empty). UpdateLayout applies the new size before the PNG is rendered.
            canvas.Width = items.Values.Select(i => Canvas.GetLeft(i) + i.ActualWidth).DefaultIfEmpty(0).Max() + 20;
            canvas.Height = items.Values.Select(i => Canvas.GetTop(i) + i.ActualHeight).DefaultIfEmpty(0).Max() + 20;
            canvas.UpdateLayout();
            using (MemoryStream png = ExportHelper.ExportToPng(canvas))
                System.IO.File.WriteAllBytes(fileName, png.ToArray());
        }

        private void AddItem(DesignerItem item, double x, double y)
        {
            Canvas.SetLeft(item, x);
            Canvas.SetTop(item, y);
            // Z-index 1 keeps the boxes above the relation lines, which stay at the default of 0.
            Panel.SetZIndex(item, 1);
            item.MouseLeftButtonDown += (s, e) =>
            {
                Select(item);
                // The second click of a double-click raises only OnItemDoubleClick and starts no
                // drag.
                if (e.ClickCount == 2)
                    OnItemDoubleClick?.Invoke(item);
                else
                {
                    OnItemClick?.Invoke(item);
                    dragged = item;
                    dragStart = e.GetPosition(canvas);
                    // Capture keeps MouseMove and MouseLeftButtonUp coming to this box when a fast
                    // pointer leaves it.
                    item.CaptureMouse();
                }
                e.Handled = true;
            };
            item.MouseMove += (s, e) =>
            {
                if (dragged != item)
                    return;
                Point p = e.GetPosition(canvas);
                // The box moves by the change since the last move event and is clamped at 0. For
                // example, Left 10 with a move of -30 gives 0, so a box cannot leave the top-left
                // edge.
                Canvas.SetLeft(item, Math.Max(0, Canvas.GetLeft(item) + p.X - dragStart.X));
                Canvas.SetTop(item, Math.Max(0, Canvas.GetTop(item) + p.Y - dragStart.Y));
                // Resetting the start point makes the next move apply only the new change.
                dragStart = p;
                UpdateLines(item);
            };
            item.MouseLeftButtonUp += (s, e) =>
            {
                if (dragged != item)
                    return;
                dragged = null;
                item.ReleaseMouseCapture();
                // The change event fires once per drag, on release, rather than on every move.
                OnDesignerChangedEvent?.Invoke(this);
            };
            // Center uses ActualWidth and ActualHeight, which are 0 before layout. Redrawing on
            // SizeChanged moves the line ends to the real centres once the box is measured.
            item.SizeChanged += (s, e) => UpdateLines(item);
            canvas.Children.Add(item);
            items[item.TableName] = item;
        }

        private void Connect(DesignerItem child, DesignerItem parent)
        {
            var line = new Line { Stroke = Brushes.DimGray, StrokeThickness = 1.5 };
            connections.Add(Tuple.Create(child, parent, line));
            canvas.Children.Add(line);
            UpdateLines(child);
        }

        private void UpdateLines(DesignerItem moved)
        {
            foreach (var c in connections.Where(c => c.Item1 == moved || c.Item2 == moved))
            {
                Point a = c.Item1.Center, b = c.Item2.Center;
                c.Item3.X1 = a.X; c.Item3.Y1 = a.Y;
                c.Item3.X2 = b.X; c.Item3.Y2 = b.Y;
            }
        }

        private void Select(DesignerItem item)
        {
            if (selected != null)
                selected.BorderThickness = new Thickness(1);
            selected = item;
            item.BorderThickness = new Thickness(2);
            // Taking focus routes the Delete key to this control's KeyDown handler.
            Focus();
        }

        private void RemoveItem(DesignerItem item)
        {
            // The matches are copied first, because removing from connections while the Where
            // query enumerates it would throw.
            foreach (var c in connections.Where(c => c.Item1 == item || c.Item2 == item).ToList())
            {
                canvas.Children.Remove(c.Item3);
                connections.Remove(c);
            }
            canvas.Children.Remove(item);
            items.Remove(item.TableName);
            selected = null;
            OnDesignerChangedEvent?.Invoke(this);
        }
    }
}
