/*
 * Hosts a saved dashboard as a WPF work control: it resolves the dashboard model from the project,
 * builds one visualizer per dashboard component onto a canvas, and keeps them refreshed.
 * InitControl must run first to set the model and project service. The Loaded handler then runs
 * LoadComponents once, which wires each visualizer to a shared DashboardManager, lays it out
 * scaled to the canvas, then loads, refreshes and starts the optional refresh timer. Resizing
 * rescales the placed visualizers in proportion, and toolbar actions export the rendered canvas or
 * move the control into a borderless full-screen window and back. Static helpers detach elements
 * from WPF parents and convert colours.
 */
using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Charting.Main.Logic;
using Cymevio.Business.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Framework.Controls;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Printing;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Gui;
using Cymevio.Dashboard.Controls.Dialogs;
using Cymevio.Dashboard.Controls.Logic;
using Cymevio.Dashboard.Controls.Visualizers;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Database.Provider;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Canvas = System.Windows.Controls.Canvas;
using Clipboard = System.Windows.Forms.Clipboard;
using Control = System.Windows.Controls.Control;
using Grid = System.Windows.Controls.Grid;
using Label = System.Windows.Controls.Label;
using Timer = System.Windows.Threading.DispatcherTimer;

namespace Cymevio.Dashboard.Controls
{
    /// <summary>
    /// Interaction logic for DashboardControlWpf.xaml
    /// </summary>
    public partial class DashboardControlWpf : BaseWorkControlWpf

    {


        /// <summary>
        /// Visualizer controls in the order LoadComponents created them; LoadVisualizer and
        /// RefreshVisualizer walk this list, and it is only filled once because LoadComponents runs
        /// once.
        /// </summary>
        readonly List<IVisualizerControl> items = new List<IVisualizerControl>();

        #region +++ Fields ...

        /// <summary>
        /// Module folder passed to projectService.GetFile when the dashboard must be read from the
        /// project files.
        /// </summary>
        string Module_Name = "Dashboards";
        public ProjectItem _projectItem;
        private NDashboard _dboard;
        private DashboardManager _dboardManager;
        /// <summary>
        /// True while LoadComponents places visualizers, so SizeChanged does not rescale controls
        /// that are still being positioned.
        /// </summary>
        private bool _InitShield;
        private IConfigService configService;
        /// <summary>
        /// Set after the first load; Loaded fires again whenever the control is re-parented, for
        /// example when moving into and out of the full-screen window, and this flag stops the
        /// components from being added a second time.
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Passed unchanged to DashboardManager.InitManager.
        /// </summary>
        public string sfr = "";
        private Window _fullScreenWindow;
        /// <summary>
        /// The dock container the control was removed from when going full screen, kept so the
        /// control can be put back there.
        /// </summary>
        private IControlBar _parent;
        public int ToolBarHeight = 30;
        public int LeftMargin = 15;
        /// <summary>
        /// Vertical space reserved for the toolbar row; LoadComponents divides the canvas height by
        /// the content height plus this margin.
        /// </summary>
        private int _HeightMargin = 30;
        private int _WidthMargin = 15;

        #endregion

        #region +++ Constructor ...

        public DashboardControlWpf()
        {
            InitializeComponent();
            // Removing before adding keeps a single handler even if the subscription code runs
            // more than once.
            this.Loaded -= DashboardControlWpf_Loaded;
            this.Loaded += DashboardControlWpf_Loaded;

            this.SizeChanged -= DashboardControlWpf_SizeChanged;
            this.SizeChanged += DashboardControlWpf_SizeChanged;

        }

        private void DashboardControlWpf_Loaded(object sender, RoutedEventArgs e)
        {
            if (!isLoaded)
            {
                // Uses the model set by InitControl, so InitControl must have run before the
                // control is loaded.
                LoadComponents(_dboard);
                isLoaded = true;
            }
        }

        #endregion

        #region +++ Settings ...
        public override void InitControl(BaseModule mod, ConnectionData cd, Form parent, IDockContainerItem dockItem, IFrameworkServiceProvider ifsp, ProjectItem pitem, object pbj)
        {
            // Base setup stores the project item, services and dock item that later methods read.
            base.InitBaseControl(parent, cd, dockItem, ifsp, pitem, pbj);
            configService = ifsp.GetService<IConfigService>();
            // A ProjectWrapper supplies the project service and item; the dashboard is taken from
            // the item's in-memory data and, when that is not an NDashboard, read from the project
            // file named after the item in the Dashboards module.
            if (pbj is ProjectWrapper item)
            {
                _dboard = item.ProjectItem.Data as NDashboard;
                base.projectService = item.ProjectService;
                _projectItem = item.ProjectItem;

                if (_dboard == null)
                {
                    Stream stream = base.projectService.GetFile(Module_Name, item.ProjectItem.Name);
                    _dboard = NDashboard.Load(stream);
                }
            }
            else
            {
                // Without a wrapper the object may itself be the dashboard; otherwise it is
                // deserialized from the project item's data stream.
                _dboard = pbj as NDashboard;
                if (_dboard == null)
                {
                    _dboard = NDashboard.Load(pitem.DataAsStream);
                }
            }
        }

        #endregion

        #region ++ PresentationMode

        /// <summary>
        /// Only acts in presentation mode: hides the toolbar row and zeroes the toolbar height;
        /// LoadComponents recomputes the margins right afterwards.
        /// </summary>
        private void SetPresentationMode()
        {
            if (base.PresentationMode)
            {
                toolbarRow.Height = new GridLength(0);
                ToolBarHeight = 0;
                _HeightMargin = 0;
                LeftMargin = 20;
                _WidthMargin = 20;
            }
        }

        #endregion
        private void DashboardControlWpf_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Skipped while LoadComponents is positioning visualizers.
            if (_InitShield)
            {
                return;
            }

            SetPresentationMode();

            gridCenter.Width = e.NewSize.Width;
            // The toolbar height is subtracted and clamped at zero so a very small control never
            // gets a negative height.
            gridCenter.Height = Math.Max(0, e.NewSize.Height - ToolBarHeight);

            double w = 1;
            double h = 1;

            // Scale factors are new size over previous size; the first size change has a previous
            // size of 0 and keeps factor 1. Example: width 800 to 1000 gives w = 1.25.
            if (e.PreviousSize.Width != 0)
            {
                w = e.NewSize.Width / e.PreviousSize.Width;
            }

            if (e.PreviousSize.Height != 0)
            {
                h = e.NewSize.Height / e.PreviousSize.Height;
            }

            // Rounded to two decimals, so small changes such as 1000 to 1004 (1.004) round to 1.0
            // and leave controls unchanged.
            h = Math.Round(h, 2, MidpointRounding.ToEven);
            w = Math.Round(w, 2, MidpointRounding.ToEven);

            foreach (FrameworkElement ctr in dboardPanel.Children)
            {
                // Grid children of the canvas are not scaled or moved.
                if (ctr is Grid)
                {
                    continue;
                }

                // Size and position scale together. Example with w = 1.25: a visualizer 200 wide
                // at left 100 becomes 250 wide at left 125; positions are truncated to whole
                // pixels, sizes rounded.
                ctr.Height = Math.Round(ctr.ActualHeight * h);
                ctr.Width = Math.Round(ctr.ActualWidth * w);

                double y = Canvas.GetTop(ctr);
                double x = Canvas.GetLeft(ctr);

                int newTop = (int)(y * h);
                int newLeft = (int)(x * w);

                Canvas.SetTop(ctr, newTop);
                Canvas.SetLeft(ctr, newLeft);
            }
        }

        private void LoadComponents(NDashboard dboard)
        {
            // Applies presentation-mode settings before margins are read below.
            SetPresentationMode();

            _HeightMargin = base.PresentationMode ? 0 : ToolBarHeight;
            _WidthMargin = base.PresentationMode ? 0 : LeftMargin;
            toolbarRow.Height = base.PresentationMode ? new GridLength(0) : new GridLength(_HeightMargin);

            // The content extent is the farthest right and bottom edge of any component, never
            // less than 800 by 600, plus 15. Example: components reaching x 900 and y 500 give 915
            // by 615.
            double panelWidth = 800, panelHeight = 600;
            foreach (BaseDComponent comp in dboard.Items)
            {
                double width = comp.Left + comp.Width;

                if (width > panelWidth)
                {
                    panelWidth = width;
                }

                double height = comp.Top + comp.Height;

                if (height > panelHeight)
                {
                    panelHeight = height;
                }
            }

            panelWidth = panelWidth + 15;
            panelHeight = panelHeight + 15;

            // From here until the end of the method SizeChanged returns immediately.
            _InitShield = true;

            lbTitle.Content = dboard.GetTitle(base.projectService.Project.ProjectName);
            lbSubTitle.Content = dboard.SubTitle;

            // One manager is shared by all visualizers of this dashboard; it gets the project, the
            // services and sfr before any visualizer is created.
            _dboardManager = new DashboardManager();
            _dboardManager.ProjectManager.Project = base.projectService.Project;
            _dboardManager.ProjectManager.ProjectFile = base.projectService.Project.ProjectFilePath;
            _dboardManager.InitManager(base.mainService, base.projectService, configService, base.projectService.Project, sfr);

            // Scale factors fit the content into the canvas. Example: canvas 1830 by 1290 with
            // content 915 by 615 and a 30 margin gives wr = 2.0 and hr = 1290 / 645 = 2.0.
            double wr = 1, hr = 1;

            if (panelWidth != 0)
            {
                wr = (double)dboardPanel.ActualWidth / panelWidth;
            }

            if (panelHeight != 0)
            {
                hr = (double)dboardPanel.ActualHeight / (panelHeight + _HeightMargin);
            }

            hr = Math.Round(hr, 2, MidpointRounding.ToEven);
            wr = Math.Round(wr, 2, MidpointRounding.ToEven);

            // If the canvas has no size yet its ActualWidth/ActualHeight is 0, giving 0; the
            // layout then falls back to the stored sizes unscaled.
            if (hr <= 0)
            {
                hr = 1;
            }

            if (wr <= 0)
            {
                wr = 1;
            }

            foreach (BaseDComponent comp in dboard.Items)
            {
                // The factory can return null for a component kind it has no control for; such
                // components are skipped.
                IVisualizerControl ctr = ComponentFactory.CreateWpfComponentControl(comp, false);
                if (ctr != null)
                {
                    // Each visualizer must be initialised before it is registered with the
                    // manager.
                    ctr.InitControl(_dboardManager, base.projectService, base.mainService, ifsp, comp);
                    items.Add(ctr);

                    // Cast at run time, so a control that does not implement IDWidget throws
                    // InvalidCastException here.
                    _dboardManager.AddComponents((IDWidget)(object)ctr);

                    // Only controls that take parameters are registered as parameter components
                    // with the manager.
                    IParameterDComponent comp1 = ctr as IParameterDComponent;

                    if (comp1 != null)
                    {
                        _dboardManager.RegisterComponents(comp1);
                    }

                    // The wrapper is what goes on the canvas; the control keeps a reference to it
                    // so RefreshVisualizer can call BeginLoad and EndLoad on it.
                    ComponentVisualizerWpf cmpVis = new ComponentVisualizerWpf();
                    cmpVis.AddVisualizer(ctr, comp);
                    ctr.ComponentVisualizer = cmpVis;

                    // Writes back to the component itself, so the 1000 cap also stays in the
                    // dashboard model.
                    if (comp.Height > 1000)
                    {
                        comp.Height = 1000;
                    }

                    // Scaled sizes are truncated to int and then kept at least 30 by 30. Example:
                    // height 12 with hr = 2.0 gives 24, raised to 30.
                    cmpVis.Height = (int)(comp.Height * hr);
                    cmpVis.Width = (int)(comp.Width * wr);

                    if (cmpVis.Height < 30)
                    {
                        cmpVis.Height = 30;
                    }

                    if (cmpVis.Width < 30)
                    {
                        cmpVis.Width = 30;
                    }

                    // Any scaled position of 10 or less becomes 5, so components at the edge get a
                    // small fixed inset.
                    double top = (int)(comp.Top * hr);
                    double left = (int)(comp.Left * wr);

                    if (top <= 10)
                    {
                        top = 5;
                    }

                    if (left <= 10)
                    {
                        left = 5;
                    }

                    Canvas.SetTop(cmpVis, top);
                    Canvas.SetLeft(cmpVis, left);
                    dboardPanel.Children.Add(cmpVis);
                }
            }

            // A background image path takes precedence over the two gradient colours; if loading
            // the image throws, the canvas background stays as it was.
            if (!string.IsNullOrEmpty(dboard.BackImagePath))
            {
                try
                {
                    ImageBrush bgbrush = new ImageBrush();
                    bgbrush.ImageSource = GetResourceImage(dboard.BackImagePath);
                    dboardPanel.Background = bgbrush;
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // Vertical gradient from BackColor1 at the top to BackColor2 at the bottom.
                dboardPanel.Background = new LinearGradientBrush(dboard.BackColor1, dboard.BackColor2, new System.Windows.Point(0.5, 0), new System.Windows.Point(0.5, 1));
            }

            // Order matters: visualizers load, then draw their data once, then the optional timer
            // starts for later refreshes.
            LoadVisualizer();

            RefreshVisualizer();
            Timer();

            _InitShield = false;
            isLoaded = true;
        }

        private void LoadVisualizer()
        {
            // The manager's cache is cleared so loading does not reuse data from a previous pass.
            _dboardManager.ClearCache();

            foreach (IVisualizerControl ctr in items)
            {
                ctr.LoadVisualizer();
            }
        }

        public void RefreshVisualizer()
        {
            // Cleared before every refresh so each pass reads current data instead of cached
            // results.
            _dboardManager.ClearCache();

            foreach (IVisualizerControl ctr in items)
            {
                try
                {
                    // EndLoad runs in finally, so each BeginLoad is paired with EndLoad even when
                    // VisualizeItem throws; the exception still ends the loop.
                    ctr.ComponentVisualizer.BeginLoad();
                    ctr.VisualizeItem();
                }
                finally
                {
                    ctr.ComponentVisualizer.EndLoad();
                }
            }
        }

        #region ++ Helper ...

        /// <summary>
        /// The path is split on '/' and the second segment is the module; the rest, rejoined with
        /// '/', is the file path. Example: "/Images/a/b.png" gives module "Images" and file
        /// "a/b.png". A path without '/' has no second segment and throws.
        /// </summary>
        public BitmapSource GetResourceImage(string Path)
        {
            string filePath = "";
            string[] list = Path.Split(new char[] { '/' });

            string module = list[1].Trim();

            for (int i = 2; i < list.Length; i++)
            {
                filePath = filePath + @"/" + list[i];
            }

            filePath = filePath.TrimStart(new char[] { '/' });

            Stream imgStream = base.projectService.GetFile(module, filePath);

            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = imgStream;
            // OnLoad reads the whole stream during EndInit, and Freeze makes the image read-only
            // so it can be shared across threads.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            image.Freeze();

            return image;
        }

        /// <summary>
        /// Wraps a Windows Forms control in a host that stretches to fill its WPF container.
        /// </summary>
        public static System.Windows.Forms.Integration.WindowsFormsHost GetWinHost(System.Windows.Forms.Control ctrl)
        {
            System.Windows.Forms.Integration.WindowsFormsHost winHost = new System.Windows.Forms.Integration.WindowsFormsHost();

            winHost.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            winHost.VerticalAlignment = VerticalAlignment.Stretch;

            winHost.Child = ctrl;

            return winHost;
        }

        #endregion

        #region ++ Events ...

        private void btnSaveAs_Click(object sender, RoutedEventArgs e)
        {
            string imageType = "PNG (*.png)|*.png|GIF (*.gif)|*.gif|JPEG (*.jpeg)|*.jpeg " +
            "|Bitmap (*.bmp)|*.bmp|Tiff (*.tiff)|*.tiff|All files (*.*)|*.*";

            string fileName = GuiUtil.SaveFile(".png", imageType);

            // An empty name means the dialog was cancelled.
            if (fileName.Length == 0)
            {
                return;
            }

            if (fileName.Length > 0)
            {
                // The file is saved with GDI+ default format, not by the extension picked in the
                // filter.
                Image memImage = GetDashboardImage();
                memImage.Save(fileName);
                memImage.Dispose();
            }
        }
        /// <summary>
        /// Renders the canvas as it is currently laid out, at 96 dpi, into a PNG, then turns it
        /// into a System.Drawing image for saving, printing and the clipboard.
        /// </summary>
        public System.Drawing.Image GetDashboardImage()
        {

            // The bitmap size is the canvas's current ActualWidth by ActualHeight, truncated to
            // whole pixels.
            RenderTargetBitmap rtb = new RenderTargetBitmap((int)dboardPanel.ActualWidth, (int)dboardPanel.ActualHeight, 96d, 96d, PixelFormats.Pbgra32);
            rtb.Render(dboardPanel);

            PngBitmapEncoder png = new PngBitmapEncoder();
            png.Frames.Add(BitmapFrame.Create(rtb));

            // Save to stream so you can return an image based on the memory stream instead of writing to disk.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                png.Save(memoryStream);
                using (Image streamImage = Image.FromStream(memoryStream))
                {
                    // Copying into a new Bitmap detaches the result from the memory stream, which
                    // is disposed when this block ends.
                    return new Bitmap(streamImage);
                }
            }
        }

        /// <summary>
        /// Encodes the WPF bitmap as BMP in memory and reads it back as a GDI+ Bitmap.
        /// </summary>
        public static Bitmap BitmapFromSource(BitmapSource bitmapsource)
        {
            Bitmap bitmap;
            using (MemoryStream outStream = new MemoryStream())
            {
                BitmapEncoder enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bitmapsource));
                enc.Save(outStream);
                bitmap = new Bitmap(outStream);
            }
            return bitmap;
        }

        /// <summary>
        /// Pixel size is the descendant bounds scaled by dpi/100. Example: bounds 500 wide at dpiX
        /// 96 give 480 pixels. The target is painted through a VisualBrush at the origin, so any
        /// offset of its bounds does not shift the picture.
        /// </summary>
        private static BitmapSource CaptureScreen(Visual target, double dpiX, double dpiY)
        {
            if (target == null)
            {
                return null;
            }

            Rect bounds = VisualTreeHelper.GetDescendantBounds(target);

            RenderTargetBitmap rtb = new RenderTargetBitmap((int)(bounds.Width * dpiX / 100d), (int)(bounds.Height * dpiY / 100d), dpiX, dpiY, PixelFormats.Pbgra32);

            DrawingVisual dv = new DrawingVisual();

            using (DrawingContext ctx = dv.RenderOpen())
            {
                VisualBrush vb = new VisualBrush(target);
                ctx.DrawRectangle(vb, null, new Rect(new System.Windows.Point(), bounds.Size));
            }

            rtb.Render(dv);
            return rtb;
        }

        /// <summary>
        /// Builds a 32-bit bitmap of size right - left by bottom - top, fills it with
        /// CopyFromScreen and converts it to a WPF BitmapSource through an HBITMAP.
        /// </summary>
        private static BitmapSource CopyScreen(int left, int top, int right, int bottom)
        {
            using (Bitmap bitmap = new Bitmap(right - left, bottom - top, System.Drawing.Imaging.PixelFormat.Format32bppRgb))
            {
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    graphics.CopyFromScreen(left, top, right, bottom, bitmap.Size);

                    return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(bitmap.GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                }
            }

        }

        private void DashboardControl_Load(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Refreshes every visualizer immediately, outside the timer.
        /// </summary>
        private void refreshAllToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshVisualizer();
        }

        private void copyToClipboardToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clipboard failures are reported in a message box instead of propagating.
                Clipboard.SetImage(GetDashboardImage());
            }
            catch (Exception error)
            {
                System.Windows.Forms.MessageBox.Show(error.Message);
            }
        }
        #endregion

        private void btnPrintPreview_Click(object sender, RoutedEventArgs e)
        {
            PrintingHelper.PrintPreview(GetDashboardImage());
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            PrintingHelper.Print(GetDashboardImage());
        }

        private void btnFullScreen_Click(object sender, RoutedEventArgs e)
        {

            // The same button toggles: with no window the control goes full screen, otherwise it
            // returns to the dock.
            if (_fullScreenWindow == null)
            {
                _fullScreenWindow = new Window();
                _fullScreenWindow.PreviewKeyDown += _fullScreenWindow_PreviewKeyDown;

                // The control leaves its dock container before becoming the window's content,
                // because a WPF element can have only one logical parent.
                _parent = (IControlBar)docItem.ParentDockContainer;

                _parent.RemoveControl(docItem);

                this._fullScreenWindow.Content = this;

                this.mainGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                this.mainGrid.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                _fullScreenWindow.WindowStyle = WindowStyle.None;
                _fullScreenWindow.WindowState = WindowState.Maximized;
                _fullScreenWindow.ResizeMode = ResizeMode.NoResize;
                // Borderless, maximized, non-resizable and topmost so the window covers the whole
                // screen.
                _fullScreenWindow.Topmost = true;
                _fullScreenWindow.Show();


            }
            else
            {

                // Content is cleared before closing so the control is detached from the window
                // before the dock takes it back.
                _fullScreenWindow.Content = null;
                _fullScreenWindow.Close();
                _fullScreenWindow = null;

                _parent.AddControl(docItem, (IBaseWorkControl)docItem.Control);
                docItem.IsSelected = true;
            }


        }


        /// <summary>
        /// Any key leaves full screen. The handler unsubscribes first, then does the same restore
        /// as the button.
        /// </summary>
        private void _fullScreenWindow_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            _fullScreenWindow.PreviewKeyDown -= _fullScreenWindow_PreviewKeyDown;
            _fullScreenWindow.Content = null;
            _fullScreenWindow.Close();
            _fullScreenWindow = null;

            _parent.AddControl(docItem, (IBaseWorkControl)docItem.Control);
            docItem.IsSelected = true;
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            RefreshVisualizer();
        }

        public void DoTransform(ComponentVisualizerWpf compvis, double angle, double centerX, double centerY)

        {

            // Rotation applied as a LayoutTransform, so the visualizer's layout slot is recomputed
            // for the rotated bounds.
            RotateTransform rotate = new RotateTransform();
            rotate.Angle = angle;
            rotate.CenterX = centerX;
            rotate.CenterY = centerY;

            compvis.LayoutTransform = rotate;
        }
        public void DoAnimation(ComponentVisualizerWpf compvis, double angle, double centerX, double centerY)
        {
            // Sets the same rotation as DoTransform, with no time-based animation.
            RotateTransform rotate = new RotateTransform();
            rotate.Angle = angle;
            rotate.CenterX = centerX;
            rotate.CenterY = centerY;

            compvis.LayoutTransform = rotate;
        }


        Timer dispatcherTimer;
        /// <summary>
        /// Set during a timer-driven refresh so a tick arriving while one is still running is
        /// dropped.
        /// </summary>
        bool _IsWorkingShield = false;

        /// <summary>
        /// Stops any running timer when the timer is disabled in the dashboard. Otherwise it restarts with the
        /// interval in whole minutes. Removing before adding the Tick handler stops repeated calls
        /// from the settings dialog from adding a second handler.
        /// </summary>
        public void Timer()
        {
            // Requires _dboard to be set.
            if (!_dboard.TimerIsEnabled)
            {
                dispatcherTimer?.Stop();
                return;
            }

            if (dispatcherTimer == null)
            {
                dispatcherTimer = new Timer();
            }

            dispatcherTimer.Stop();
            dispatcherTimer.Tick -= dispatcherTimer_Tick;
            dispatcherTimer.Tick += dispatcherTimer_Tick;
            // The interval is TimerInMinutes whole minutes; TimeSpan(hours, minutes, seconds)
            // carries 90 minutes over to 1 hour 30 minutes.
            dispatcherTimer.Interval = new TimeSpan(0, _dboard.TimerInMinutes, 0);
            dispatcherTimer.Start();
        }

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (_IsWorkingShield)
            {
                return;
            }

            _IsWorkingShield = true;
            RefreshVisualizer();
            _IsWorkingShield = false;
        }

        /// <summary>
        /// Resume and pause an existing timer; both do nothing before Timer has created one.
        /// </summary>
        public void TimerStart()
        {
            dispatcherTimer?.Start();
        }

        public void TimerStop()
        {
            dispatcherTimer?.Stop();
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            DashboardSettingsWpf dlg = new DashboardSettingsWpf();
            dlg.Init(_dboard);
            // Only a confirmed dialog re-applies the timer, picking up any enable flag or interval
            // changed on the dashboard.
            if (dlg.ShowDialog() == true)
            {
                Timer();
            }
        }
    }

    /// <summary>
    /// Extension methods that attach and detach elements from WPF and AvalonDock parents.
    /// </summary>
    public static class WPFUIElementChildHelper
    {
        /// <summary>
        /// Only a LayoutDocumentPane parent receives the child, appended at the end; a null or any
        /// other parent leaves it unattached.
        /// </summary>
        public static void AddToParent(this AvalonDock.Layout.LayoutContent child, DependencyObject parent, int? index = null)
        {
            if (parent == null)
            {
                return;
            }

            if (parent is AvalonDock.Layout.LayoutDocumentPane pane)
            {
                pane.Children.Add(child);
                return;
            }
        }

        /// <summary>
        /// Looks for the visual parent first and falls back to the logical parent. It returns true
        /// only when the child was removed; index is set for ItemsControl and Panel parents so the
        /// caller could reinsert at the same position, and stays null otherwise.
        /// </summary>
        public static bool RemoveFromParent(this UIElement child, out DependencyObject parent, out int? index)
        {
            parent = GetParent(child, true);
            if (parent == null)
            {
                parent = GetParent(child, false);
            }

            index = null;

            if (parent == null)
            {
                return false;
            }

            // The order of checks matters: ItemsControl and ContentControl overlap other types,
            // and ContentPresenter is tested before ContentControl.
            if (parent is System.Windows.Controls.ItemsControl itemsControl)
            {
                if (itemsControl.Items.Contains(child))
                {
                    index = itemsControl.Items.IndexOf(child);
                    itemsControl.Items.Remove(child);
                    return true;
                }
            }
            else if (parent is System.Windows.Controls.Panel panel)
            {
                if (panel.Children.Contains(child))
                {
                    index = panel.Children.IndexOf(child);
                    panel.Children.Remove(child);
                    return true;
                }
            }

            else if (parent is System.Windows.Controls.Decorator decorator)
            {
                if (decorator.Child == child)
                {
                    decorator.Child = null;
                    return true;
                }
            }
            else if (parent is System.Windows.Controls.ContentPresenter presenter)
            {
                if (presenter.Content == child)
                {
                    presenter.Content = null;
                    return true;
                }
            }
            else if (parent is System.Windows.Controls.ContentControl control)
            {
                if (control.Content == child)
                {
                    control.Content = null;
                    return true;
                }
            }
            return false;
        }

        public static DependencyObject GetParent(this DependencyObject depObj, bool isVisualTree)
        {
            if (isVisualTree)
            {
                // VisualTreeHelper.GetParent accepts only Visual or Visual3D, so any other object
                // yields null instead of an exception.
                return depObj is System.Windows.Media.Visual || depObj is System.Windows.Media.Media3D.Visual3D ? System.Windows.Media.VisualTreeHelper.GetParent(depObj) : null;
            }
            return System.Windows.LogicalTreeHelper.GetParent(depObj);
        }
        /// <summary>
        /// Removes a child from a known parent without searching for it; it handles Panel,
        /// Decorator, ContentPresenter and ContentControl, and does nothing for other parent types
        /// or when the child is not the current content.
        /// </summary>
        public static void RemoveChild(this DependencyObject parent, UIElement child)
        {
            if (parent is System.Windows.Controls.Panel panel)
            {
                panel.Children.Remove(child);
                return;
            }

            if (parent is System.Windows.Controls.Decorator decorator)
            {
                if (decorator.Child == child)
                {
                    decorator.Child = null;
                }

                return;
            }

            if (parent is System.Windows.Controls.ContentPresenter presenter)
            {
                if (presenter.Content == child)
                {
                    presenter.Content = null;
                }

                return;
            }

            if (parent is System.Windows.Controls.ContentControl control)
            {
                if (control.Content == child)
                {
                    control.Content = null;
                }

                return;
            }
        }
    }

    internal class A1PanelGlobals
    {

        public const string A1Category = "A1";
    }

    public class StyleHelper
    {
        /// <summary>
        /// Copies alpha, red, green and blue one to one from a GDI+ colour into a WPF colour.
        /// </summary>
        public static System.Windows.Media.Color ConvertColorType(System.Drawing.Color color)
        {

            byte a = color.A;
            byte r = color.R;
            byte g = color.G;
            byte b = color.B;

            System.Windows.Media.Color winColor = System.Windows.Media.Color.FromArgb(a, r, g, b);

            return winColor;
        }
        public static void DoStyleVisualizer(BaseDComponent basecomp)
        {

        }
    }
}
