/*
 * Names an observable collection type for tree view item view models and adds no behavior.
 */
using System.Collections.ObjectModel;

namespace Cymevio.App.Shell.ViewModels
{
    public class TreeViewItemViewModelCollection : ObservableCollection<TreeViewItemViewModel>
    {
        public TreeViewItemViewModelCollection()
        {
        }
    }
}
