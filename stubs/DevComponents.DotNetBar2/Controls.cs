// Stand-in for DevComponents DotNetBar (WinForms), written for this suite: forms, buttons, message box, wizard.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    [ToolboxItem(false)]
    public class Office2007Form : Form { }

    [ToolboxItem(false)]
    public class OfficeForm : Office2007Form { }

    /// <summary>DotNetBar's message box; shown as the standard one.</summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(string text) => MessageBox.Show(text);
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);
    }

    internal static class Tips
    {
        internal static readonly ToolTip ToolTip = new ToolTip();
    }

    /// <summary>Shows a grey hint inside an empty text box that has no focus.</summary>
    internal sealed class Watermark : Label
    {
        private readonly TextBox box;

        internal Watermark(TextBox box)
        {
            this.box = box;
            ForeColor = SystemColors.GrayText;
            BackColor = Color.Transparent;
            AutoSize = true;
            Location = new Point(1, 1);
            Click += (s, e) => box.Focus();
            box.TextChanged += (s, e) => Update();
            box.GotFocus += (s, e) => Update();
            box.LostFocus += (s, e) => Update();
            box.Controls.Add(this);
        }

        internal void Set(string text, Color color)
        {
            Text = text;
            if (!color.IsEmpty)
                ForeColor = color;
            Update();
        }

        private new void Update() => Visible = !string.IsNullOrEmpty(Text) && box.TextLength == 0 && !box.Focused;
    }

    [ToolboxItem(false)]
    public class ButtonX : Button
    {
        private string tooltip;

        public ButtonX()
        {
            UseVisualStyleBackColor = true;
        }

        public eButtonColor ColorTable { get; set; }
        /// <summary>
        /// ColorTable, Style and TextAlignment are stored only, and the button keeps the plain
        /// WinForms look. DotNetBar instead colours the button, styles it and aligns its text by
        /// these settings.
        /// </summary>
        public eDotNetBarStyle Style { get; set; }
        public eButtonTextAlignment TextAlignment { get; set; }

        public string Tooltip
        {
            get => tooltip;
            set { tooltip = value; Tips.ToolTip.SetToolTip(this, value); }
        }
    }

    [ToolboxItem(false)]
    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        /// <summary>
        /// WordWrap and TextOrientation are stored only and change nothing about how the label lays
        /// out its text. In DotNetBar they turn word wrapping on and draw the text vertically.
        /// </summary>
        public bool WordWrap { get; set; }
        public eOrientation TextOrientation { get; set; }

        public StringAlignment TextAlignment
        {
            get => TextAlign == ContentAlignment.MiddleCenter ? StringAlignment.Center : TextAlign == ContentAlignment.MiddleRight ? StringAlignment.Far : StringAlignment.Near;
            set => TextAlign = value == StringAlignment.Center ? ContentAlignment.MiddleCenter : value == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
        }
    }

    /// <summary>The property grid of DotNetBar, on the WinForms one.</summary>
    [ToolboxItem(false)]
    public class AdvPropertyGrid : PropertyGrid, ISupportInitialize
    {
        public Color GridLinesColor { get; set; }

        public void BeginInit() { }

        public void EndInit() { }

        public new ePropertySort PropertySort
        {
            get => base.PropertySort == System.Windows.Forms.PropertySort.Alphabetical ? ePropertySort.Alphabetical : ePropertySort.Categorized;
            set => base.PropertySort = value == ePropertySort.Alphabetical ? System.Windows.Forms.PropertySort.Alphabetical : System.Windows.Forms.PropertySort.Categorized;
        }
    }

    [ToolboxItem(false)]
    public class AdvPropertyGridEx : AdvPropertyGrid
    {
        public ePropertyGridHelpType HelpType { get; set; }
        public string[] IgnoredProperties { get; set; }
    }

    /// <summary>
    /// A wizard: a header, the selected page, and Back/Next/Finish/Cancel/Help buttons. Next asks the page's
    /// NextButtonClick handlers first; Finish and Cancel only raise the wizard's events.
    /// </summary>
    [ToolboxItem(false)]
    public class Wizard : UserControl
    {
        /// <summary>
        /// The header stays an empty white panel: HeaderImage, the header fonts, HeaderStyle and
        /// each page's PageHeaderImage are stored but never drawn. DotNetBar's wizard shows them in
        /// its header.
        /// </summary>
        private readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 60, BackColor = Color.White };
        private readonly Panel body = new Panel { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel footer = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
        private readonly Button back = new Button { Text = "< Back" };
        private readonly Button next = new Button { Text = "Next >" };
        private readonly Button finish = new Button { Text = "Finish" };
        private readonly Button cancel = new Button { Text = "Cancel" };
        private readonly Button help = new Button { Text = "Help" };
        private WizardPage selected;

        public Wizard()
        {
            footer.Controls.AddRange(new Control[] { help, cancel, finish, next, back });
            Controls.Add(body);
            Controls.Add(footer);
            Controls.Add(header);
            WizardPages.Changed += () => Show(selected != null && WizardPages.Contains(selected) ? selected : WizardPages.Count > 0 ? WizardPages[0] : null);
            back.Click += (s, e) => Move(-1);
            next.Click += (s, e) => NavigateNext();
            finish.Click += (s, e) => FinishButtonClick?.Invoke(this, new CancelEventArgs());
            cancel.Click += (s, e) => CancelButtonClick?.Invoke(this, new CancelEventArgs());
        }

        public event CancelEventHandler FinishButtonClick;
        public event CancelEventHandler CancelButtonClick;

        public WizardPageCollection WizardPages { get; } = new WizardPageCollection();
        public ElementStyle HeaderStyle { get; } = new ElementStyle();
        public ElementStyle FooterStyle { get; } = new ElementStyle();
        public Image HeaderImage { get; set; }
        public bool HeaderImageVisible { get; set; }
        public int HeaderDescriptionIndent { get; set; }
        public Font HeaderCaptionFont { get; set; }
        public Font HeaderDescriptionFont { get; set; }
        public string LicenseKey { get; set; }
        public int FinishButtonTabIndex { get => finish.TabIndex; set => finish.TabIndex = value; }
        public int FinishButtonWidth { get => finish.Width; set => finish.Width = value; }
        public int HeaderHeight { get => header.Height; set => header.Height = value; }

        /// <summary>Moves to the next page unless the page's NextButtonClick handler cancels.</summary>
        public void NavigateNext()
        {
            var e = new CancelEventArgs();
            selected?.OnNext(e);
            if (!e.Cancel)
                Move(1);
        }

        private void Move(int step)
        {
            int i = WizardPages.IndexOf(selected) + step;
            if (selected != null && i >= 0 && i < WizardPages.Count)
                Show(WizardPages[i]);
        }

        private void Show(WizardPage page)
        {
            selected = page;
            foreach (WizardPage p in WizardPages)
            {
                if (p.Parent != body)
                {
                    p.Dock = DockStyle.Fill;
                    body.Controls.Add(p);
                }
                p.Visible = p == page;
            }
            UpdateButtons();
        }

        /// <summary>Back and Next follow the page's place; Finish is enabled on the last page unless the page says otherwise.</summary>
        internal void UpdateButtons()
        {
            int i = WizardPages.IndexOf(selected);
            bool last = i == WizardPages.Count - 1;
            back.Enabled = i > 0;
            next.Enabled = selected != null && !last;
            finish.Enabled = selected != null && State(selected.FinishButtonEnabled, last);
            cancel.Visible = selected == null || State(selected.CancelButtonVisible, true);
            help.Visible = selected != null && State(selected.HelpButtonVisible, false);
        }

        private static bool State(eWizardButtonState s, bool auto) => s == eWizardButtonState.Auto ? auto : s == eWizardButtonState.True;
    }

    public class WizardPageCollection : Collection<WizardPage>
    {
        internal event Action Changed;

        public void AddRange(WizardPage[] pages)
        {
            foreach (WizardPage p in pages)
                Add(p);
        }

        protected override void InsertItem(int index, WizardPage item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }

    [ToolboxItem(false)]
    public class WizardPage : PanelEx
    {
        private eWizardButtonState finish, cancelVisible, helpVisible;

        public event CancelEventHandler NextButtonClick;

        public bool AntiAlias { get; set; }
        public Image PageHeaderImage { get; set; }
        public eWizardButtonState FinishButtonEnabled { get => finish; set { finish = value; Owner?.UpdateButtons(); } }
        public eWizardButtonState CancelButtonVisible { get => cancelVisible; set { cancelVisible = value; Owner?.UpdateButtons(); } }
        public eWizardButtonState HelpButtonVisible { get => helpVisible; set { helpVisible = value; Owner?.UpdateButtons(); } }

        private Wizard Owner => Parent?.Parent as Wizard;

        internal void OnNext(CancelEventArgs e) => NextButtonClick?.Invoke(this, e);
    }
}
