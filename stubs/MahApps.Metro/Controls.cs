// Stand-in for MahApps.Metro (WPF; compile only): FlipView, MetroProgressBar and DropDownButton on the nearest WPF controls.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    // Shows the selected item only.
    public class FlipView : Selector
    {
    }

    public class MetroProgressBar : ProgressBar
    {
    }

    // A button that drops down its Items as a menu.
    public class DropDownButton : ItemsControl
    {
        public object Content { get; set; }
        public Visibility ArrowVisibility { get; set; } = Visibility.Visible;
    }
}
