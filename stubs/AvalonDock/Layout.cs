// Stand-in for AvalonDock (WPF; compile only): the layout content and document pane types 010, 026 and 031 use.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace AvalonDock.Layout
{
    public abstract class LayoutContent : DependencyObject
    {
        public string Title { get; set; }
        public object ToolTip { get; set; }
        public ImageSource IconSource { get; set; }
        public bool IsSelected { get; set; }
        public object Content { get; set; }
    }

    public class LayoutDocumentPane : DependencyObject
    {
        public ObservableCollection<LayoutContent> Children { get; } = new ObservableCollection<LayoutContent>();
    }
}

namespace AvalonDock.Controls
{
    internal static class Namespace
    {
    }
}
