// Stand-in for AvalonDock (WPF; compile only): the layout content and document pane types 010, 026 and 031 use.
using System.Collections.ObjectModel;
using System.Windows;

namespace AvalonDock.Layout
{
    public abstract class LayoutContent : DependencyObject
    {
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
