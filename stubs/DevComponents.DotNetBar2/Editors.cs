// Stand-in for DevComponents DotNetBar's editors (WinForms), written for this suite: number and date inputs.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.Editors
{
    /// <summary>An item of a ComboBoxEx: shows its Text and carries a Value.</summary>
    public class ComboItem
    {
        public ComboItem() { }
        public ComboItem(string text) { Text = text; }

        public string Text { get; set; }
        public object Value { get; set; }
        public object Tag { get; set; }

        public override string ToString() => Text;
    }

    /// <summary>The free-text button of an input box; only its settings.</summary>
    public class InputButtonSettings
    {
        public bool Visible { get; set; }
        public eShortcut Shortcut { get; set; }
    }

    /// <summary>A whole-number input on a NumericUpDown.</summary>
    [ToolboxItem(false)]
    public class IntegerInput : NumericUpDown
    {
        public IntegerInput()
        {
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public InputButtonSettings ButtonFreeText { get; } = new InputButtonSettings();
        /// <summary>
        /// ShowUpDown is stored only, so the NumericUpDown arrows always show. In DotNetBar the
        /// arrows show only while this is true.
        /// </summary>
        public bool ShowUpDown { get; set; }

        public new int Value
        {
            get => (int)base.Value;
            set => base.Value = value;
        }

        public int MinValue
        {
            get => (int)Minimum;
            set => Minimum = value;
        }

        public int MaxValue
        {
            get => (int)Maximum;
            set => Maximum = value;
        }
    }

    /// <summary>A decimal-number input on a NumericUpDown.</summary>
    [ToolboxItem(false)]
    public class DoubleInput : NumericUpDown
    {
        public DoubleInput()
        {
            Minimum = decimal.MinValue;
            Maximum = decimal.MaxValue;
            DecimalPlaces = 2;
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public InputButtonSettings ButtonFreeText { get; } = new InputButtonSettings();
        public bool ShowUpDown { get; set; }

        public new double Value
        {
            get => (double)base.Value;
            set => base.Value = (decimal)value;
        }
    }

    public enum eDateTimePickerFormat { Long, Short, Time, Custom }
}

namespace DevComponents.Editors.DateTimeAdv
{
    /// <summary>A date and time input on a DateTimePicker.</summary>
    [ToolboxItem(false)]
    public class DateTimeInput : DateTimePicker
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public InputButtonSettings ButtonDropDown { get; } = new InputButtonSettings();
        public InputButtonSettings ButtonFreeText { get; } = new InputButtonSettings();

        private static readonly DateTimePickerFormat[] formats = { DateTimePickerFormat.Long, DateTimePickerFormat.Short, DateTimePickerFormat.Time, DateTimePickerFormat.Custom };

        public new eDateTimePickerFormat Format
        {
            get => (eDateTimePickerFormat)Array.IndexOf(formats, base.Format);
            set => base.Format = formats[(int)value];
        }
    }

    [ToolboxItem(false)]
    public class MonthCalendarAdv : MonthCalendar
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle CommandsBackgroundStyle { get; } = new ElementStyle();
        public ElementStyle NavigationBackgroundStyle { get; } = new ElementStyle();
        public bool ContainerControlProcessDialogKey { get; set; }

        /// <summary>
        /// Setting DisplayMonth here calls SetDate, which also selects that date. In DotNetBar it
        /// only changes which month is shown.
        /// </summary>
        public DateTime DisplayMonth
        {
            get => SelectionStart;
            set => SetDate(value);
        }

        // WinForms counts Day from Monday = 0.
        public new DayOfWeek FirstDayOfWeek
        {
            get => (DayOfWeek)(((int)base.FirstDayOfWeek + 1) % 7);
            set => base.FirstDayOfWeek = (Day)(((int)value + 6) % 7);
        }
    }
}

namespace DevComponents.Editors.Events
{
    // Callers import this namespace but use none of its types.
    internal static class Namespace { }
}
