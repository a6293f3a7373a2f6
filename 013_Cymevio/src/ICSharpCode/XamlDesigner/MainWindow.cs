/*
 * A WPF window for laying out a dashboard: Init fills the toolbox and builds the dashboard
 * service, Open turns the dashboard into XAML and moves its elements onto a canvas sheet, and
 * mouse handlers select, move and resize them. Save writes the sheet as layout XAML and turns it
 * back into the dashboard with a PNG preview for OnSave. Open must precede adding or saving
 * widgets, which use the document it creates.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Dashboard.Designer;
using Demo.XamlDesigner.Logic;
using Demo.XamlDesigner.Transformer;

namespace ICSharpCode.XamlDesigner
{
    /// <summary>
    /// Receives the dashboard with the sheet's layout and preview image written into it.
    /// </summary>
    public delegate void SaveEventHandler(object source, NDashboard dboard);

    /// <summary>
    /// The dashboard designer. The toolbox adds a widget (double-click, or drag onto the sheet);
    /// on the sheet a widget is moved by dragging it, resized by dragging its lower-right corner,
    /// set up by a double-click and removed with Delete. Save writes the layout back into the
    /// dashboard and raises OnSave with it and a preview image.
    /// </summary>
    public class MainWindow : Window
    {
        /// <summary>
        /// Side of the lower-right square that starts a resize: on a 200×100 widget, a press at
        /// (192, 95) resizes, one at (150, 95) moves.
        /// </summary>
        private const double Grip = 10;
        private readonly Canvas sheet = new Canvas { Background = Brushes.WhiteSmoke, Width = 1600, Height = 1600, AllowDrop = true, Focusable = true };
        private readonly ListBox toolbox = new ListBox { Width = 160 };
        private readonly TabControl tabs = new TabControl();
        private readonly TextBox xamlView = new TextBox { IsReadOnly = true, FontFamily = new FontFamily("Consolas"), HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        private Document document;
        private IProjectService ips;
        private IDashboardService ids;
        private BaseWidgetView selected;
        private Point dragStart;
        private bool resizing;

        public event SaveEventHandler OnSave;

        public MainWindow()
        {
            Title = "Designer";
            Width = 1100;
            Height = 750;

            var bar = new ToolBar();
            bar.Items.Add(CommandButton("Save", Save));
            bar.Items.Add(CommandButton("Settings", EditSelected));
            bar.Items.Add(CommandButton("Delete", DeleteSelected));
            tabs.Items.Add(new TabItem { Header = "Design", Content = new ScrollViewer { Content = sheet, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto } });
            tabs.Items.Add(new TabItem { Header = "XAML", Content = xamlView });
            tabs.SelectionChanged += (s, e) =>
            {
                // SelectionChanged bubbles up from selectors inside the tabs' content, so only the
                // tab control's own change counts; the XAML text is rebuilt each time its tab is
                // opened.
                if (e.Source == tabs && tabs.SelectedIndex == 1)
                    xamlView.Text = LayoutXaml();
            };
            var dock = new DockPanel();
            DockPanel.SetDock(bar, Dock.Top);
            DockPanel.SetDock(toolbox, Dock.Left);
            dock.Children.Add(bar);
            dock.Children.Add(toolbox);
            dock.Children.Add(tabs);
            Content = dock;

            toolbox.MouseDoubleClick += (s, e) =>
            {
                var item = toolbox.SelectedItem as ListBoxItem;
                // Staggers new widgets by 20 per widget, cycling every ten: with 3 on the sheet
                // the next lands at (80, 80), with 10 back at (20, 20).
                if (item != null)
                    AddWidget((ControlNode)item.Tag, new Point(20 + 20 * (sheet.Children.Count % 10), 20 + 20 * (sheet.Children.Count % 10)));
            };
            toolbox.PreviewMouseMove += (s, e) =>
            {
                var item = toolbox.SelectedItem as ListBoxItem;
                // Starts a drag only while the left button is held over the selected entry; the
                // node in its Tag is the drag data that sheet.Drop reads.
                if (e.LeftButton == MouseButtonState.Pressed && item != null && item.IsMouseOver)
                    DragDrop.DoDragDrop(toolbox, item.Tag, DragDropEffects.Copy);
            };
            sheet.Drop += (s, e) =>
            {
                var node = e.Data.GetData(typeof(ControlNode)) as ControlNode;
                // Data other than a ControlNode is ignored; the widget's top-left goes where it
                // was dropped.
                if (node != null)
                    AddWidget(node, e.GetPosition(sheet));
            };
            // Preview events reach the sheet before the widget's own controls, so a press on a
            // widget selects it instead of working the control under it.
            sheet.PreviewMouseLeftButtonDown += Sheet_MouseDown;
            sheet.PreviewMouseMove += Sheet_MouseMove;
            sheet.PreviewMouseLeftButtonUp += (s, e) => sheet.ReleaseMouseCapture();
            PreviewKeyDown += (s, e) =>
            {
                if (e.Key == Key.Delete && tabs.SelectedIndex == 0)
                    DeleteSelected();
            };
            // Re-publishes this window's document and services each time it is activated, so
            // Shell.Instance follows the active designer window.
            Activated += (s, e) => MakeCurrent();
        }

        public void Init(DesignerType type, IProjectService ips, IFrameworkServiceProvider ifsp)
        {
            this.ips = ips;
            var manager = new DashboardManager();
            // ips and its Project must not be null; ifsp may be, leaving the manager without a
            // config service.
            manager.ProjectManager.Project = ips.Project;
            manager.ProjectManager.ProjectFile = ips.Project.ProjectFilePath;
            manager.InitManager(null, ips, ifsp == null ? null : ifsp.GetService<IConfigService>(), ips.Project, string.Empty);
            ids = manager;
            Title = type + " Designer";

            // The shared toolbox node list is built only on first use; each entry keeps its
            // ControlNode in Tag for double-click and drag.
            if (Toolbox.Instance.DefaultComponentNode == null)
                Toolbox.Instance.AddComponents(false);
            foreach (ControlNode node in Toolbox.Instance.DefaultComponentNode.Controls)
            {
                var entry = new StackPanel { Orientation = Orientation.Horizontal };
                entry.Children.Add(new Image { Source = node.Image, Width = 16, Height = 16, Margin = new Thickness(2) });
                entry.Children.Add(new TextBlock { Text = node.Name, Margin = new Thickness(4, 0, 0, 0) });
                toolbox.Items.Add(new ListBoxItem { Content = entry, Tag = node });
            }
        }

        /// <summary>
        /// Puts the dashboard's widgets on the sheet, each at its saved place and size.
        /// </summary>
        public void Open(NDashboard dboard)
        {
            // The document and Shell are set before parsing and before the sheet is cleared; if
            // parsing fails the error is shown and the sheet stays empty.
            document = new Document(dboard, this);
            Title = Title + " - " + dboard.Name;
            MakeCurrent();
            sheet.Children.Clear();
            try
            {
                var parsed = (Canvas)XamlReader.Parse(XamlToNDashboardTransformer.DashboardToXaml(dboard));
                // The list is a snapshot because the loop removes from parsed.Children; each
                // element leaves parsed first because a WPF element can have only one parent.
                foreach (UIElement child in parsed.Children.Cast<UIElement>().ToList())
                {
                    parsed.Children.Remove(child);
                    sheet.Children.Add(child);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Title);
            }
        }

        internal void ShowXaml()
        {
            Activate();
            tabs.SelectedIndex = 1;
        }

        private static Button CommandButton(string text, Action action)
        {
            var button = new Button { Content = text, Margin = new Thickness(2, 0, 2, 0) };
            button.Click += (s, e) => action();
            return button;
        }

        private void MakeCurrent()
        {
            Shell.Instance.CurrentDocument = document;
            Shell.Instance.DashboardService = ids;
            Shell.Instance.ProjectService = ips;
        }

        private void AddWidget(ControlNode node, Point at)
        {
            var widget = (BaseWidgetView)Activator.CreateInstance(node.Type);
            BaseDComponent comp = widget.ComponentData;
            if (!string.IsNullOrEmpty(node.ModuleName))
                comp.ModuleName = node.ModuleName;
            comp.Left = at.X;
            comp.Top = at.Y;
            // The component joins the dashboard at once, and CompId links the view to it so
            // LayoutXaml can name the component on save.
            document.Dashboard.Items.Add(comp);
            MakeCurrent();
            widget.CompId = comp.Id;
            widget.Width = comp.Width;
            widget.Height = comp.Height;
            Canvas.SetLeft(widget, at.X);
            Canvas.SetTop(widget, at.Y);
            sheet.Children.Add(widget);
            Select(widget);
        }

        private void Sheet_MouseDown(object sender, MouseButtonEventArgs e)
        {
            sheet.Focus();
            Select(WidgetAt(e.OriginalSource as DependencyObject));
            if (selected == null)
                return;
            // Marked handled so the widget's own controls never see a press that selects, drags or
            // opens it.
            e.Handled = true;
            if (e.ClickCount == 2)
            {
                EditSelected();
                return;
            }
            dragStart = e.GetPosition(sheet);
            Point inWidget = e.GetPosition(selected);
            // Resize or move is decided once per press, by whether it fell within Grip of the
            // lower-right corner.
            resizing = inWidget.X >= selected.ActualWidth - Grip && inWidget.Y >= selected.ActualHeight - Grip;
            sheet.CaptureMouse();
        }

        private void Sheet_MouseMove(object sender, MouseEventArgs e)
        {
            if (selected == null || !sheet.IsMouseCaptured)
                return;
            Point p = e.GetPosition(sheet);
            double dx = p.X - dragStart.X, dy = p.Y - dragStart.Y;
            // Deltas are taken from the previous move, not the press, so each move applies only
            // its own step.
            dragStart = p;
            if (resizing)
            {
                // Sizes stop at 40: a 60-wide widget dragged 30 left becomes 40 wide.
                selected.Width = Math.Max(40, selected.ActualWidth + dx);
                selected.Height = Math.Max(40, selected.ActualHeight + dy);
            }
            else
            {
                Canvas.SetLeft(selected, Math.Max(0, Canvas.GetLeft(selected) + dx));
                Canvas.SetTop(selected, Math.Max(0, Canvas.GetTop(selected) + dy));
            }
        }

        private BaseWidgetView WidgetAt(DependencyObject d)
        {
            // Climbs to a BaseWidgetView that is a direct child of the sheet, so a click deep
            // inside a widget selects the whole widget; non-Visual elements such as text runs are
            // followed through their logical parent, and a click on bare sheet ends at null.
            while (d != null && !(d is BaseWidgetView && VisualTreeHelper.GetParent(d) == sheet))
                d = d is Visual ? VisualTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d);
            return d as BaseWidgetView;
        }

        private void Select(BaseWidgetView widget)
        {
            if (selected != null)
                selected.BorderThickness = new Thickness(0);
            selected = widget;
            if (widget != null)
            {
                widget.BorderBrush = Brushes.DodgerBlue;
                widget.BorderThickness = new Thickness(2);
            }
        }

        private void EditSelected()
        {
            if (selected == null)
                return;
            DialogFactory.ShowComponentSettings(null, selected.ComponentData, ips, ids);
            selected.VisualizeComponent();
        }

        private void DeleteSelected()
        {
            if (selected == null)
                return;
            document.Dashboard.Items.Remove(selected.ComponentData);
            sheet.Children.Remove(selected);
            selected = null;
        }

        /// <summary>
        /// The sheet's layout in the form XamlToNDashboardTransformer reads: one element per widget
        /// with its CompId, size and place.
        /// </summary>
        private string LayoutXaml()
        {
            var sb = new StringBuilder("<Canvas>");
            // Only widget views are written, each under its class name, with its rendered
            // ActualWidth and ActualHeight; InvariantCulture keeps a width of 120.5 as "120.5"
            // under any culture.
            foreach (BaseWidgetView w in sheet.Children.OfType<BaseWidgetView>())
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "\n  <{0} CompId=\"{1}\" Width=\"{2}\" Height=\"{3}\" Canvas.Left=\"{4}\" Canvas.Top=\"{5}\" />",
                    w.GetType().Name, w.CompId, w.ActualWidth, w.ActualHeight, Canvas.GetLeft(w), Canvas.GetTop(w));
            }
            return sb.Append("\n</Canvas>").ToString();
        }

        private void Save()
        {
            MakeCurrent();
            // The layout is read against the open dashboard, whose components the CompId values
            // name.
            NDashboard dboard = XamlToNDashboardTransformer.XamlToDashboard(LayoutXaml(), document.Dashboard);
            dboard.PreviewImage = Preview();
            if (OnSave != null)
                OnSave(this, dboard);
        }

        /// <summary>
        /// A PNG of the sheet up to the lower-right edge of its furthest widget.
        /// </summary>
        private MemoryStream Preview()
        {
            // Starting at 1 gives a 1×1 image for an empty sheet; a widget at (100, 50) sized
            // 200×80 makes it 300×130.
            double w = 1, h = 1;
            foreach (FrameworkElement c in sheet.Children)
            {
                w = Math.Max(w, Canvas.GetLeft(c) + c.ActualWidth);
                h = Math.Max(h, Canvas.GetTop(c) + c.ActualHeight);
            }
            // At 96 DPI one layout unit is one pixel; Ceiling rounds up so fractional edges are
            // not cut off.
            var bitmap = new RenderTargetBitmap((int)Math.Ceiling(w), (int)Math.Ceiling(h), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(sheet);
            var png = new PngBitmapEncoder();
            png.Frames.Add(BitmapFrame.Create(bitmap));
            var stream = new MemoryStream();
            png.Save(stream);
            stream.Position = 0;
            return stream;
        }
    }
}
