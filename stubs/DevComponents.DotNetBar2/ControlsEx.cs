// Stand-in for DevComponents DotNetBar's controls (WinForms), written for this suite: the WinForms controls with DotNetBar's extra settings.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Rendering;

namespace DevComponents.DotNetBar.Controls
{
    [ToolboxItem(false)]
    public class TextBoxX : TextBox
    {
        private readonly Watermark watermark;
        private Color watermarkColor;

        public TextBoxX() { watermark = new Watermark(this); }

        public ElementStyle Border { get; } = new ElementStyle();
        /// <summary>
        /// PreventEnterBeep is stored only, so Enter in a single-line box still beeps here. In
        /// DotNetBar, true suppresses that beep.
        /// </summary>
        public bool PreventEnterBeep { get; set; }

        public string WatermarkText
        {
            get => watermark.Text;
            set => watermark.Set(value, watermarkColor);
        }

        public Color WatermarkColor
        {
            get => watermarkColor;
            set { watermarkColor = value; watermark.Set(watermark.Text, value); }
        }
    }

    [ToolboxItem(false)]
    public class ComboBoxEx : ComboBox
    {
        public eDotNetBarStyle Style { get; set; }
    }

    [ToolboxItem(false)]
    public class CheckBoxX : CheckBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
    }

    [ToolboxItem(false)]
    public class DataGridViewX : DataGridView
    {
        public Color GridColorUnfocused { get; set; }
        public bool SelectAllSignVisible { get; set; }

        /// <summary>The colours the grid's headers are drawn with.</summary>
        public Office2007DataGridViewColorTable GetColorTable() => new Office2007DataGridViewColorTable();
    }

    [ToolboxItem(false)]
    public class ListViewEx : ListView
    {
        public ElementStyle Border { get; } = new ElementStyle();
        public Color DisabledBackColor { get; set; }
    }

    [ToolboxItem(false)]
    public class ProgressBarX : ProgressBar
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
    }

    [ToolboxItem(false)]
    public class RichTextBoxEx : RichTextBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
    }
}

namespace DevComponents.DotNetBar.Rendering
{
    public class LinearGradientColorTable
    {
        public LinearGradientColorTable(Color start, Color end)
        {
            Start = start;
            End = end;
        }

        public Color Start { get; }
        public Color End { get; }
    }

    /// <summary>Header colours of a DataGridViewX, from the system colours.</summary>
    public class Office2007DataGridViewColorTable
    {
        public Color ColumnHeaderNormalBorder { get; set; } = SystemColors.ControlDark;
        public LinearGradientColorTable ColumnHeaderNormalBackground { get; set; } = new LinearGradientColorTable(SystemColors.ControlLightLight, SystemColors.Control);
        public LinearGradientColorTable ColumnHeaderSelectedBackground { get; set; } = new LinearGradientColorTable(SystemColors.ControlLight, SystemColors.ControlDark);
    }
}
