// Stand-in for DevComponents DotNetBar (WinForms), written for this suite: bar items shown as ToolStrip items.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>Items of a bar, menu, panel or tab strip; tells its owner when it changes.</summary>
    public class ItemCollection<T> : Collection<T> where T : BaseItem
    {
        internal event Action Changed;

        public T this[string name]
        {
            get
            {
                foreach (T item in this)
                    if (item.Name == name)
                        return item;
                return null;
            }
        }

        public bool Contains(string name) => this[name] != null;

        public void AddRange(T[] items)
        {
            foreach (T item in items)
                Add(item);
        }

        internal void Notify() => Changed?.Invoke();
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Notify(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Notify(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); Notify(); }
        protected override void ClearItems() { base.ClearItems(); Notify(); }
    }

    public class SubItemsCollection : ItemCollection<BaseItem> { }

    /// <summary>A control that shows items and lays them out again when they change.</summary>
    internal interface IItemHost
    {
        void Rebuild();
    }

    /// <summary>An item of a bar or menu. Its view is a ToolStrip item that the host strip shows.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class BaseItem : Component
    {
        private string text = "";
        private bool visible = true;
        private bool enabled = true;
        private Image image;
        private string tooltip;
        private eItemAlignment itemAlignment;
        internal ToolStripItem view;
        internal Control attached;

        public BaseItem()
        {
            SubItems.Changed += OnSubItemsChanged;
        }

        public BaseItem(string name, string text) : this()
        {
            Name = name;
            Text = text;
        }

        public event EventHandler Click;

        public string Name { get; set; }
        public string GlobalName { get; set; }
        public bool GlobalItem { get; set; }
        public object Tag { get; set; }
        public SubItemsCollection SubItems { get; } = new SubItemsCollection();
        public object Parent { get; internal set; }
        public bool BeginGroup { get; set; }
        public int ImageIndex { get; set; } = -1;
        public AccessibleRole AccessibleRole { get; set; }

        public virtual string Text
        {
            get => text;
            set { text = value ?? ""; Changed(); }
        }

        public bool Visible
        {
            get => visible;
            set { visible = value; Changed(); }
        }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; Changed(); }
        }

        public Image Image
        {
            get => image;
            set { image = value; Changed(); }
        }

        public string Tooltip
        {
            get => tooltip;
            set { tooltip = value; Changed(); }
        }

        public eItemAlignment ItemAlignment
        {
            get => itemAlignment;
            set { itemAlignment = value; Changed(); }
        }

        public virtual int Width
        {
            get => view?.Width ?? 0;
            set
            {
                if (View is ToolStripControlHost host)
                    SetWidth(host, value);
                else if (view != null)
                {
                    view.AutoSize = false;
                    view.Width = value;
                }
            }
        }

        /// <summary>Sizes a hosted control; Mono's ToolStrip only keeps the width through MinimumSize.</summary>
        internal static void SetWidth(ToolStripControlHost host, int width)
        {
            host.Control.MinimumSize = new Size(width, 0);
            host.Width = width;
        }

        protected virtual void OnClick(EventArgs e) => Click?.Invoke(this, e);

        /// <summary>The ToolStrip item that shows this item, made on first use.</summary>
        internal ToolStripItem View
        {
            get
            {
                if (view == null)
                {
                    view = CreateView();
                    if (view != null)
                    {
                        view.Click += (s, e) => OnClick(e);
                        Changed();
                        OnSubItemsChanged();
                    }
                }
                return view;
            }
        }

        internal virtual ToolStripItem CreateView() => new ToolStripLabel();

        /// <summary>Copies the item's state onto its view.</summary>
        internal void Changed()
        {
            if (view == null)
                return;
            if (!(view is ToolStripControlHost))
                view.Text = Text;
            view.Image = Image;
            view.ToolTipText = Tooltip;
            view.Enabled = Enabled;
            view.Available = Visible;
            view.Alignment = ItemAlignment == eItemAlignment.Far ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            view.ImageScaling = ToolStripItemImageScaling.None;
            UpdateView();
        }

        internal virtual void UpdateView() { }

        internal virtual void OnSubItemsChanged() { }

        /// <summary>Fills a ToolStrip item list with the views of the given items, a separator before each group.</summary>
        internal static void Fill(ToolStripItemCollection target, IEnumerable<BaseItem> items, object parent)
        {
            target.Clear();
            foreach (BaseItem item in items)
            {
                item.Parent = parent;
                item.Changed();
                ToolStripItem v = item.View;
                if (v == null)
                    continue;
                if (item.BeginGroup && target.Count > 0)
                    target.Add(new ToolStripSeparator { Alignment = v.Alignment, Available = item.Visible });
                target.Add(v);
                if (item is ItemContainer)
                    foreach (BaseItem sub in item.SubItems)
                    {
                        sub.Parent = item;
                        if (sub.View != null)
                            target.Add(sub.View);
                    }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                view?.Dispose();
            base.Dispose(disposing);
        }
    }

    public class ButtonItem : BaseItem
    {
        private bool isChecked;
        private eButtonStyle buttonStyle;

        public event EventHandler CheckedChanged;

        public bool AutoCheckOnClick { get; set; }
        /// <summary>
        /// AutoExpandOnClick, PopupAnimation, ImagePosition and the image paddings are only stored
        /// in this stub and change nothing on screen, unlike DotNetBar, which uses them to open the
        /// button's popup and lay out its image.
        /// </summary>
        public bool AutoExpandOnClick { get; set; }
        public ePopupAnimation PopupAnimation { get; set; }
        public eImagePosition ImagePosition { get; set; }
        public int ImagePaddingHorizontal { get; set; }
        public int ImagePaddingVertical { get; set; }
        public List<eShortcut> Shortcuts { get; } = new List<eShortcut>();

        public eButtonStyle ButtonStyle
        {
            get => buttonStyle;
            set { buttonStyle = value; Changed(); }
        }

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                Changed();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (AutoCheckOnClick)
                Checked = !Checked;
            base.OnClick(e);
        }

        internal override ToolStripItem CreateView() => new ToolStripMenuItem();

        internal override void UpdateView()
        {
            var mi = (ToolStripMenuItem)view;
            mi.Checked = isChecked;
            bool inMenu = Parent is BaseItem && !(Parent is ItemContainer);
            if (inMenu || Image == null || ButtonStyle == eButtonStyle.ImageAndText || ButtonStyle == eButtonStyle.TextOnlyAlways)
                mi.DisplayStyle = Image == null || ButtonStyle == eButtonStyle.TextOnlyAlways ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            else
                mi.DisplayStyle = ToolStripItemDisplayStyle.Image;
            if (Shortcuts.Count > 0 && ToolStripManager.IsValidShortcut((Keys)Shortcuts[0]))
                mi.ShortcutKeys = (Keys)Shortcuts[0];
        }

        internal override void OnSubItemsChanged()
        {
            if (view != null)
                Fill(((ToolStripMenuItem)view).DropDownItems, SubItems, this);
        }
    }

    public class LabelItem : BaseItem
    {
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        /// <summary>
        /// BorderType, BorderSide, TextAlignment and SingleLineColor are only stored here, so the
        /// label shows no border and keeps the ToolStrip's text alignment, whereas DotNetBar draws
        /// and aligns the label with them.
        /// </summary>
        public eBorderType BorderType { get; set; }
        public eBorderSide BorderSide { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public Color SingleLineColor { get; set; }

        internal override void UpdateView()
        {
            if (Font != null)
                view.Font = Font;
            if (!ForeColor.IsEmpty)
                view.ForeColor = ForeColor;
        }
    }

    public class CheckBoxItem : BaseItem
    {
        public event CheckBoxChangeEventHandler CheckedChanged;

        /// <summary>
        /// CheckBoxStyle is only stored: every item shows as a toggle button, while DotNetBar draws
        /// a check box or a radio button according to this style.
        /// </summary>
        public eCheckBoxStyle CheckBoxStyle { get; set; }

        public bool Checked
        {
            get => ((ToolStripButton)View).Checked;
            set => ((ToolStripButton)View).Checked = value;
        }

        public CheckState CheckState
        {
            get => ((ToolStripButton)View).CheckState;
            set => ((ToolStripButton)View).CheckState = value;
        }

        internal override ToolStripItem CreateView()
        {
            var b = new ToolStripButton { CheckOnClick = true, DisplayStyle = ToolStripItemDisplayStyle.ImageAndText };
            b.CheckedChanged += (s, e) => CheckedChanged?.Invoke(this, new CheckBoxChangeEventArgs());
            return b;
        }
    }

    public class TextBoxItem : BaseItem
    {
        public event EventHandler TextChanged;

        public ToolStripTextBox TextBox => (ToolStripTextBox)View;
        /// <summary>
        /// The watermark settings are only stored, so no watermark text appears in an empty box in
        /// this stub, unlike DotNetBar, which shows it there.
        /// </summary>
        public string WatermarkText { get; set; }
        public Color WatermarkColor { get; set; }

        public override string Text
        {
            get => TextBox.Text;
            set => TextBox.Text = value;
        }

        public HorizontalAlignment TextAlign
        {
            get => TextBox.TextBoxTextAlign;
            set => TextBox.TextBoxTextAlign = value;
        }

        public int TextBoxWidth
        {
            get => TextBox.Width;
            set => SetWidth(TextBox, value);
        }

        internal override ToolStripItem CreateView()
        {
            var t = new ToolStripTextBox();
            SetWidth(t, 100);
            t.TextChanged += (s, e) => TextChanged?.Invoke(this, e);
            return t;
        }

    }

    public class ComboBoxItem : BaseItem
    {
        public event EventHandler SelectedIndexChanged;

        public ComboBox ComboBoxEx => ((ToolStripComboBox)View).ComboBox;
        public ComboBox.ObjectCollection Items => ComboBoxEx.Items;
        public int ItemHeight { get => ComboBoxEx.ItemHeight; set => ComboBoxEx.ItemHeight = value; }
        public int DropDownHeight { get => ComboBoxEx.DropDownHeight; set => ComboBoxEx.DropDownHeight = value; }
        public int ComboWidth { get => View.Width; set => SetWidth((ToolStripControlHost)View, value); }
        public int SelectedIndex { get => ComboBoxEx.SelectedIndex; set => ComboBoxEx.SelectedIndex = value; }
        public object SelectedItem { get => ComboBoxEx.SelectedItem; set => ComboBoxEx.SelectedItem = value; }

        internal override ToolStripItem CreateView()
        {
            var c = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            c.SelectedIndexChanged += (s, e) => SelectedIndexChanged?.Invoke(this, e);
            return c;
        }
    }

    public class ProgressBarItem : BaseItem
    {
        private ProgressBar Bar => ((ToolStripProgressBar)View).ProgressBar;
        public int Value { get => Bar.Value; set => Bar.Value = value; }
        public int Step { get => Bar.Step; set => Bar.Step = value; }
        /// <summary>
        /// TextVisible, ColorTable, ChunkGradientAngle and BackStyle are only stored in this stub;
        /// DotNetBar uses them to colour the bar and to draw its text.
        /// </summary>
        public bool TextVisible { get; set; }
        public eProgressBarItemColor ColorTable { get; set; }
        public float ChunkGradientAngle { get; set; }
        public ElementStyle BackStyle { get; } = new ElementStyle();
        public eMenuVisibility MenuVisibility { get; set; }
        public bool RecentlyUsed { get; set; }

        internal override ToolStripItem CreateView() => new ToolStripProgressBar();
    }

    public class SliderItem : BaseItem
    {
        public event EventHandler ValueChanged;

        private TrackBar Track => (TrackBar)((ToolStripControlHost)View).Control;
        public int Minimum { get => Track.Minimum; set => Track.Minimum = value; }
        public int Value { get => Track.Value; set => Track.Value = value; }

        internal override ToolStripItem CreateView()
        {
            // Maximum is fixed at 100 and cannot be changed in this stub, whereas DotNetBar's
            // SliderItem has a settable Maximum.
            var t = new TrackBar { AutoSize = false, Height = 22, TickStyle = TickStyle.None, Maximum = 100 };
            t.ValueChanged += (s, e) => ValueChanged?.Invoke(this, e);
            var host = new ToolStripControlHost(t);
            SetWidth(host, 100);
            return host;
        }
    }

    /// <summary>
    /// Both of these items show only their text, as a plain label, in this stub; DotNetBar draws a
    /// circular progress indicator and a small chart instead.
    /// </summary>
    public class CircularProgressItem : BaseItem { }

    public class MicroChartItem : BaseItem { }

    /// <summary>Groups items; a host shows its title and then its items.</summary>
    public class ItemContainer : BaseItem
    {
        /// <summary>
        /// The styles and LayoutOrientation are only stored: a host lists the container's items in
        /// a row in its own strip and never lays them out vertically, unlike DotNetBar.
        /// </summary>
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyle { get; } = new ElementStyle();
        public eOrientation LayoutOrientation { get; set; }
        public string TitleText { get => Text; set => Text = value; }

        internal override void OnSubItemsChanged() => (Parent as IItemHost)?.Rebuild();
    }

    public class SideBarPanelItem : BaseItem
    {
        public bool FontBold { get; set; }

        internal override void OnSubItemsChanged() => (Parent as IItemHost)?.Rebuild();
    }

    public class DockContainerItem : BaseItem
    {
        public DockContainerItem() { }
        public DockContainerItem(string name, string text) : base(name, text) { }

        /// <summary>The control shown while the item's tab is selected.</summary>
        public Control Control
        {
            get => attached;
            set
            {
                attached = value;
                (Parent as IItemHost)?.Rebuild();
            }
        }

        public override string Text
        {
            get => base.Text;
            set { base.Text = value; (Parent as IItemHost)?.Rebuild(); }
        }

        internal override ToolStripItem CreateView() => null;
    }

    public class CheckBoxChangeEventArgs : EventArgs { }
    public delegate void CheckBoxChangeEventHandler(object sender, CheckBoxChangeEventArgs e);

    /// <summary>Style bag of panels and items; only looks, so plain settings.</summary>
    [ToolboxItem(false)]
    public class ElementStyle : Component
    {
        public string Name { get; set; }
        public string Class { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public Color BorderColor { get; set; }
        public Color BorderTopColor { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int BorderTopWidth { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }
        public Color TextColor { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
    }

    /// <summary>A colour given directly or by a part of the colour scheme.</summary>
    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>Style of a panel (PanelEx, tab and wizard pages); only looks.</summary>
    public class ItemStyle
    {
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public StringAlignment Alignment { get; set; }
        public eBorderType Border { get; set; }
        public eBorderSide BorderSide { get; set; }
        public eCornerType CornerType { get; set; }
        public int GradientAngle { get; set; }
        public eBackgroundImagePosition BackgroundImagePosition { get; set; }
    }
}
