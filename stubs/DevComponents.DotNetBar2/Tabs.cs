// Stand-in for DevComponents DotNetBar (WinForms), written for this suite: tab controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Shows a strip with one button per tab item and, below it, the selected item's attached control.
    /// Attached controls are children of the host (callers add them to Controls themselves).
    /// </summary>
    [ToolboxItem(false)]
    public abstract class TabHost : Control, IItemHost, ISupportInitialize
    {
        private readonly ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
        private readonly HashSet<Control> pages = new HashSet<Control>();
        private BaseItem selected;
        private bool rebuilding;

        protected TabHost()
        {
            Controls.Add(strip);
        }

        protected override Size DefaultSize => new Size(200, 150);

        internal abstract IList<BaseItem> TabItems { get; }

        /// <summary>
        /// SelectedTabFont is only stored; the selected tab is marked by its checked button and not
        /// by a font, as it is in DotNetBar.
        /// </summary>
        public Font SelectedTabFont { get; set; }

        public eTabStripAlignment TabAlignment
        {
            get => strip.Dock == DockStyle.Bottom ? eTabStripAlignment.Bottom : eTabStripAlignment.Top;
            // Only Bottom is kept: Left and Right put the strip at the top in this stub, while
            // DotNetBar places it on that side.
            set => strip.Dock = value == eTabStripAlignment.Bottom ? DockStyle.Bottom : DockStyle.Top;
        }

        public int SelectedTabIndex
        {
            get => selected == null ? -1 : TabItems.IndexOf(selected);
            set => Select(value >= 0 && value < TabItems.Count ? TabItems[value] : null);
        }

        internal BaseItem Selected => selected;

        /// <summary>Shows the given tab's control and hides the others.</summary>
        internal void Select(BaseItem item)
        {
            BaseItem old = selected;
            selected = item;
            Rebuild();
            if (old != selected)
                OnSelectedTabChanged(old, selected);
        }

        internal virtual void OnSelectedTabChanged(BaseItem oldTab, BaseItem newTab) { }

        void IItemHost.Rebuild() => Rebuild();

        internal void Rebuild()
        {
            if (rebuilding)
                return;
            rebuilding = true;
            IList<BaseItem> tabs = TabItems;
            if (selected == null || !tabs.Contains(selected) || !selected.Visible)
                selected = tabs.FirstOrDefault(t => t.Visible);
            BaseItem.Fill(strip.Items, tabs, this);
            foreach (Control page in pages)
                page.Visible = false;
            foreach (BaseItem tab in tabs)
            {
                ((ToolStripButton)tab.View).Checked = tab == selected;
                Control c = tab.attached;
                if (c == null)
                    continue;
                if (c.Parent != this)
                    Controls.Add(c);
                pages.Add(c);
                c.Dock = DockStyle.Fill;
                c.Visible = tab == selected;
            }
            selected?.attached?.BringToFront();
            strip.SendToBack();
            rebuilding = false;
        }

        public void BeginInit() { }

        public void EndInit() => Rebuild();

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != strip)
                Rebuild();
        }
    }

    /// <summary>A tab of a DotNetBar TabControl.</summary>
    public class TabItem : BaseItem
    {
        public TabItem() { }
        public TabItem(IContainer container) : this() { container.Add(this); }

        public Control AttachedControl
        {
            get => attached;
            set
            {
                attached = value;
                if (value is TabControlPanel panel)
                    panel.TabItem = this;
                (Parent as IItemHost)?.Rebuild();
            }
        }

        internal override ToolStripItem CreateView() => new ToolStripButton();

        protected override void OnClick(EventArgs e)
        {
            (Parent as TabHost)?.Select(this);
            base.OnClick(e);
        }
    }

    public class TabsCollection : ItemCollection<TabItem> { }

    [ToolboxItem(false)]
    public class TabControl : TabHost
    {
        public TabControl()
        {
            Tabs.Changed += Rebuild;
        }

        public TabsCollection Tabs { get; } = new TabsCollection();
        /// <summary>
        /// CanReorderTabs, Style and TabLayoutType are only stored, so tabs cannot be dragged to
        /// new places and look like plain toolbar buttons, unlike DotNetBar's tabs.
        /// </summary>
        public bool CanReorderTabs { get; set; }
        public eTabStripStyle Style { get; set; }
        public eTabLayoutType TabLayoutType { get; set; }

        public TabItem SelectedTab
        {
            get => (TabItem)Selected;
            set => Select(value);
        }

        internal override IList<BaseItem> TabItems => Tabs.Cast<BaseItem>().ToList();
    }

    public class TabStripTabChangingEventArgs : CancelEventArgs { }

    public class TabStripActionEventArgs : CancelEventArgs { }

    /// <summary>The page a TabItem shows.</summary>
    [ToolboxItem(false)]
    public class TabControlPanel : PanelEx
    {
        public TabItem TabItem { get; set; }
    }

    /// <summary>A tab of a SuperTabControl.</summary>
    public class SuperTabItem : BaseItem
    {
        public Control AttachedControl
        {
            get => attached;
            set
            {
                attached = value;
                (Parent as IItemHost)?.Rebuild();
            }
        }

        internal override ToolStripItem CreateView() => new ToolStripButton();

        protected override void OnClick(EventArgs e)
        {
            (Parent as TabHost)?.Select(this);
            base.OnClick(e);
        }
    }

    [ToolboxItem(false)]
    public class SuperTabControl : TabHost
    {
        public SuperTabControl()
        {
            Tabs.Changed += Rebuild;
        }

        public event EventHandler<SuperTabStripSelectedTabChangedEventArgs> SelectedTabChanged;

        public SubItemsCollection Tabs { get; } = new SubItemsCollection();
        /// <summary>
        /// The control box is never shown in this stub, so the strip has no close or menu buttons,
        /// unlike DotNetBar.
        /// </summary>
        public SuperTabControlBox ControlBox { get; } = new SuperTabControlBox();
        public bool HorizontalText { get; set; }
        public bool ReorderTabsEnabled { get; set; }

        public SuperTabItem SelectedTab
        {
            get => Selected as SuperTabItem;
            set => Select(value);
        }

        internal override IList<BaseItem> TabItems => Tabs;

        internal override void OnSelectedTabChanged(BaseItem oldTab, BaseItem newTab) =>
            SelectedTabChanged?.Invoke(this, new SuperTabStripSelectedTabChangedEventArgs(newTab));
    }

    /// <summary>The close and menu buttons at the end of a SuperTabControl's strip.</summary>
    public class SuperTabControlBox : BaseItem
    {
        public BaseItem CloseBox { get; } = new BaseItem();
        public BaseItem MenuBox { get; } = new BaseItem();
    }

    [ToolboxItem(false)]
    public class SuperTabControlPanel : Panel
    {
        public SuperTabItem TabItem { get; set; }
    }

    public class SuperTabStripSelectedTabChangedEventArgs : EventArgs
    {
        public SuperTabStripSelectedTabChangedEventArgs(BaseItem newValue) { NewValue = newValue; }

        public BaseItem NewValue { get; }
    }
}
