// Stand-in for AvalonDock (WPF; compile only): the layout content and document pane types 010, 026 and 031 use.
using System.Collections.ObjectModel;

namespace AvalonDock.Layout
{
    public abstract class LayoutContent
    {
    }

    public class LayoutDocumentPane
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
