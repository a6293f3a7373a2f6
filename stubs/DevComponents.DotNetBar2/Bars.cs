// Stand-in for DevComponents DotNetBar (WinForms), written for this suite: tool bars, dock sites and panels.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// A tool bar (its items on a ToolStrip) or, when it holds DockContainerItems, a dock bar that shows
    /// each item's control on a tab.
    /// </summary>
    [ToolboxItem(false)]
    public class Bar : Control, ISupportInitialize, IItemHost
    {
        private readonly ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Fill, CanOverflow = true };
        private System.Windows.Forms.TabControl tabs;
        private readonly Dictionary<DockContainerItem, TabPage> pages = new Dictionary<DockContainerItem, TabPage>();
        private bool rebuilding;

        public Bar()
        {
            Items.Changed += Rebuild;
            strip.ItemClicked += (s, e) =>
            {
                BaseItem item = Items.FirstOrDefault(i => i.view == e.ClickedItem);
                if (item != null)
                    ItemClick?.Invoke(item, EventArgs.Empty);
            };
            Controls.Add(strip);
            Dock = DockStyle.Top;
        }

        protected override Size DefaultSize => new Size(200, 27);

        public event EventHandler ItemClick;
        /// <summary>
        /// Never raised in this stub; DotNetBar raises it when the user closes the bar, so a
        /// handler can cancel.
        /// </summary>
        public event DotNetBarManager.BarClosingEventHandler Closing;

        public SubItemsCollection Items { get; } = new SubItemsCollection();
        /// <summary>
        /// These layout and look settings, through PaddingTop, are only stored; the strip and tabs
        /// ignore them, while DotNetBar sizes and draws the bar from them.
        /// </summary>
        public eLayoutType LayoutType { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public eDockSide DockSide { get; set; }
        public eGrabHandleStyle GrabHandleStyle { get; set; }
        public eTabStripAlignment DockTabAlignment { get; set; }
        public eBorderType DockedBorderStyle { get; set; }
        public bool AntiAlias { get; set; }
        public bool AutoSyncBarCaption { get; set; }
        public bool CanHide { get; set; }
        public bool CloseSingleTab { get; set; }
        public bool IsMaximized { get; set; }
        public bool RoundCorners { get; set; }
        public bool SaveLayoutChanges { get; set; }
        public bool Stretch { get; set; }
        public int DockLine { get; set; }
        public int ItemSpacing { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }

        public DockContainerItem SelectedDockContainerItem
        {
            get => tabs?.SelectedTab == null ? null : pages.FirstOrDefault(p => p.Value == tabs.SelectedTab).Key;
            set
            {
                if (value != null && pages.TryGetValue(value, out TabPage page) && tabs.TabPages.Contains(page))
                    tabs.SelectedTab = page;
            }
        }

        public int SelectedDockTab
        {
            get => tabs?.SelectedIndex ?? -1;
            set
            {
                if (tabs != null && value >= 0 && value < tabs.TabCount)
                    tabs.SelectedIndex = value;
            }
        }

        /// <summary>Takes the item's tab off the bar.</summary>
        public void CloseDockTab(DockContainerItem item) => Items.Remove(item);

        public void RecalcLayout()
        {
            Rebuild();
            PerformLayout();
        }

        void IItemHost.Rebuild() => Rebuild();

        /// <summary>Shows the items again: the tool items on the strip, the dock items as tabs.</summary>
        internal void Rebuild()
        {
            if (rebuilding)
                return;
            rebuilding = true;
            var docks = Items.OfType<DockContainerItem>().ToList();
            if (docks.Count == 0 && LayoutType != eLayoutType.DockContainer)
            {
                BaseItem.Fill(strip.Items, Items, this);
                strip.Visible = true;
                if (tabs != null)
                    tabs.Visible = false;
            }
            else
            {
                if (tabs == null)
                {
                    tabs = new System.Windows.Forms.TabControl { Dock = DockStyle.Fill };
                    tabs.SelectedIndexChanged += (s, e) =>
                    {
                        if (!rebuilding)
                            FindManager()?.OnDockTabChange(this);
                    };
                    Controls.Add(tabs);
                }
                DockContainerItem selected = SelectedDockContainerItem;
                var shown = new List<TabPage>();
                foreach (DockContainerItem item in docks)
                {
                    item.Parent = this;
                    if (!pages.TryGetValue(item, out TabPage page))
                        pages[item] = page = new TabPage();
                    page.Text = item.Text;
                    if (item.Control != null && item.Control.Parent != page)
                    {
                        item.Control.Dock = DockStyle.Fill;
                        page.Controls.Add(item.Control);
                    }
                    if (item.Visible)
                        shown.Add(page);
                }
                foreach (DockContainerItem gone in pages.Keys.Except(docks).ToList())
                    pages.Remove(gone);
                if (!shown.SequenceEqual(tabs.TabPages.Cast<TabPage>()))
                {
                    tabs.TabPages.Clear();
                    tabs.TabPages.AddRange(shown.ToArray());
                }
                if (selected != null && pages.TryGetValue(selected, out TabPage sel) && shown.Contains(sel))
                    tabs.SelectedTab = sel;
                strip.Visible = false;
                tabs.Visible = true;
            }
            rebuilding = false;
        }

        private DotNetBarManager FindManager()
        {
            for (Control c = Parent; c != null; c = c.Parent)
                if (c is DockSite site && site.Manager != null)
                    return site.Manager;
            return null;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != strip && e.Control != tabs && pages.Count > 0)
                Rebuild();
        }

        public void BeginInit() { }

        public void EndInit() => Rebuild();
    }

    /// <summary>
    /// An edge (or the middle) of a form where bars dock. Dock bars fill it; tool bars stack at its top.
    /// </summary>
    [ToolboxItem(false)]
    public class DockSite : Panel
    {
        private DocumentDockContainer documentDockContainer;

        internal DotNetBarManager Manager { get; set; }

        public DocumentDockContainer DocumentDockContainer
        {
            get => documentDockContainer;
            set { documentDockContainer = value; LayoutBars(); }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            LayoutBars();
        }

        private void LayoutBars()
        {
            foreach (Control c in Controls)
                if (c is Bar)
                    c.Dock = documentDockContainer != null ? DockStyle.Fill : DockStyle.Top;
        }
    }

    /// <summary>Ties the dock sites of a form together and raises the dock tab events of its bars.</summary>
    [ToolboxItem(false)]
    public class DotNetBarManager : Component
    {
        public delegate void BarClosingEventHandler(object sender, BarClosingEventArgs e);
        public delegate void DockTabChangeEventHandler(object sender, DockTabChangeEventArgs e);

        private DockSite left, right, top, bottom;

        public DotNetBarManager() { }
        public DotNetBarManager(IContainer container) : this() { container.Add(this); }

        public event DockTabChangeEventHandler DockTabChange;

        public DockSite LeftDockSite { get => left; set => left = Own(value); }
        public DockSite RightDockSite { get => right; set => right = Own(value); }
        public DockSite TopDockSite { get => top; set => top = Own(value); }
        public DockSite BottomDockSite { get => bottom; set => bottom = Own(value); }
        public DockSite ToolbarLeftDockSite { get; set; }
        public DockSite ToolbarRightDockSite { get; set; }
        public DockSite ToolbarTopDockSite { get; set; }
        public DockSite ToolbarBottomDockSite { get; set; }
        public Form ParentForm { get; set; }
        public UserControl ParentUserControl { get; set; }
        /// <summary>
        /// Only stored: no key is dispatched here, whereas DotNetBarManager passes these shortcuts
        /// from the form to its items.
        /// </summary>
        public List<eShortcut> AutoDispatchShortcuts { get; } = new List<eShortcut>();
        public bool EnableFullSizeDock { get; set; }
        public string LicenseKey { get; set; }
        public eDotNetBarStyle Style { get; set; }

        private DockSite Own(DockSite site)
        {
            if (site != null)
                site.Manager = this;
            return site;
        }

        internal void OnDockTabChange(Bar bar) => DockTabChange?.Invoke(bar, new DockTabChangeEventArgs());
    }

    public class BarClosingEventArgs : CancelEventArgs { }

    /// <summary>
    /// Carries nothing here, unlike DotNetBar's args, which name the newly selected and the old
    /// tab.
    /// </summary>
    public class DockTabChangeEventArgs : EventArgs { }

    public class DockTabClosingEventArgs : CancelEventArgs
    {
        public DockTabClosingEventArgs(DockContainerItem item) { DockContainerItem = item; }

        public DockContainerItem DockContainerItem { get; }
        public bool RemoveDockTab { get; set; }
    }

    /// <summary>Layout record of a dock site. DockSite lays its bars out itself, so the record keeps nothing.</summary>
    public class DocumentBaseContainer { }

    public class DocumentDockContainer : DocumentBaseContainer
    {
        public DocumentDockContainer() { }
        public DocumentDockContainer(DocumentBaseContainer[] documents, eOrientation orientation) { }
    }

    public class DocumentBarContainer : DocumentBaseContainer
    {
        public DocumentBarContainer(Bar bar, int width, int height) { }
    }

    /// <summary>A panel with DotNetBar styling.</summary>
    [ToolboxItem(false)]
    public class PanelEx : Panel
    {
        /// <summary>
        /// These styles and colors are only stored and never painted, whereas PanelEx draws its
        /// background and border from them.
        /// </summary>
        public ItemStyle Style { get; } = new ItemStyle();
        public ItemStyle StyleMouseDown { get; } = new ItemStyle();
        public ItemStyle StyleMouseOver { get; } = new ItemStyle();
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color CanvasColor { get; set; }
        public Color DisabledBackColor { get; set; }
    }

    [ToolboxItem(false)]
    public class PanelDockContainer : PanelEx { }

    /// <summary>A splitter that sizes (and with ExpandableControl names) the control beside it.</summary>
    [ToolboxItem(false)]
    public class ExpandableSplitter : Splitter
    {
        /// <summary>
        /// Only stored: clicking the splitter does not collapse or expand this control as
        /// DotNetBar's ExpandableSplitter does, and none of the colors below are painted.
        /// </summary>
        public Control ExpandableControl { get; set; }
        public eSplitterStyle Style { get; set; }
        public Color BackColor2 { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public Color ExpandFillColor { get; set; }
        public eColorSchemePart ExpandFillColorSchemePart { get; set; }
        public Color ExpandLineColor { get; set; }
        public eColorSchemePart ExpandLineColorSchemePart { get; set; }
        public Color GripDarkColor { get; set; }
        public eColorSchemePart GripDarkColorSchemePart { get; set; }
        public Color GripLightColor { get; set; }
        public eColorSchemePart GripLightColorSchemePart { get; set; }
        public Color HotBackColor { get; set; }
        public Color HotBackColor2 { get; set; }
        public eColorSchemePart HotBackColor2SchemePart { get; set; }
        public eColorSchemePart HotBackColorSchemePart { get; set; }
        public Color HotExpandFillColor { get; set; }
        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
        public Color HotExpandLineColor { get; set; }
        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
        public Color HotGripDarkColor { get; set; }
        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
        public Color HotGripLightColor { get; set; }
        public eColorSchemePart HotGripLightColorSchemePart { get; set; }
    }

    /// <summary>A panel that lists its items (tiles, buttons, groups) in a row or a column.</summary>
    [ToolboxItem(false)]
    public class ItemPanel : Control, IItemHost
    {
        private readonly ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Fill, LayoutStyle = ToolStripLayoutStyle.Flow };
        private eOrientation layoutOrientation;

        public ItemPanel()
        {
            Items.Changed += Rebuild;
            Controls.Add(strip);
        }

        protected override Size DefaultSize => new Size(200, 200);

        public SubItemsCollection Items { get; } = new SubItemsCollection();
        /// <summary>
        /// BackgroundStyle and DragDropSupport are only stored; DotNetBar's ItemPanel paints the
        /// one and lets items be dragged with the other.
        /// </summary>
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool ContainerControlProcessDialogKey { get; set; }
        public string LicenseKey { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public bool DragDropSupport { get; set; }
        public int ItemSpacing { get; set; }

        public eOrientation LayoutOrientation
        {
            get => layoutOrientation;
            set
            {
                layoutOrientation = value;
                strip.LayoutStyle = value == eOrientation.Vertical ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.Flow;
            }
        }

        void IItemHost.Rebuild() => Rebuild();

        private void Rebuild() => BaseItem.Fill(strip.Items, Items, this);
    }

    /// <summary>An Outlook-style side bar: the expanded panel's items in a column.</summary>
    [ToolboxItem(false)]
    public class SideBar : Control, IItemHost
    {
        private readonly ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Fill, LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow };
        private SideBarPanelItem expandedPanel;

        public SideBar()
        {
            Panels.Changed += Rebuild;
            Controls.Add(strip);
        }

        protected override Size DefaultSize => new Size(150, 200);

        public SubItemsCollection Panels { get; } = new SubItemsCollection();
        public eBorderType BorderStyle { get; set; }
        public eDotNetBarStyle Style { get; set; }

        public SideBarPanelItem ExpandedPanel
        {
            get => expandedPanel;
            set { expandedPanel = value; Rebuild(); }
        }

        void IItemHost.Rebuild() => Rebuild();

        private void Rebuild()
        {
            var items = new List<BaseItem>();
            foreach (BaseItem panel in Panels)
            {
                panel.Parent = this;
                // The title is only a label: clicking it does not expand that panel, whereas
                // DotNetBar's SideBar expands a panel when its title is clicked; here only
                // ExpandedPanel, or else the first panel, chooses.
                items.Add(new LabelItem { Text = panel.Text });
                if (panel == (expandedPanel ?? Panels.FirstOrDefault()))
                    items.AddRange(panel.SubItems);
            }
            BaseItem.Fill(strip.Items, items, this);
        }
    }

    /// <summary>A panel that slides in and out; here it just shows or hides.</summary>
    [ToolboxItem(false)]
    public class SlidePanel : UserControl
    {
        public bool IsOpen
        {
            get => Visible;
            set => Visible = value;
        }
    }

    /// <summary>Sets the look of every DotNetBar control of the application; only looks.</summary>
    [ToolboxItem(false)]
    public class StyleManager : Component
    {
        public StyleManager() { }
        public StyleManager(IContainer container) : this() { container.Add(this); }

        /// <summary>
        /// Only stored: no control reads it, so setting it changes no look, whereas DotNetBar's
        /// StyleManager restyles all its controls.
        /// </summary>
        public eStyle ManagerStyle { get; set; }
        public Metro.ColorTables.MetroColorGeneratorParameters MetroColorParameters { get; set; }
    }
}
