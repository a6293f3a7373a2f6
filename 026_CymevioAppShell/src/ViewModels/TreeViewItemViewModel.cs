/*
 * Keeps the bindable state of one tree node, and each setter raises PropertyChanged by name so a
 * bound tree view tracks it. Setting IsExpanded to true, directly or through Expand, first runs
 * the one-time child load and then sets the parent's IsExpanded, so expansion climbs to the root.
 * Collapsing stays local to the node.
 */
using System.ComponentModel;
using System.Windows;

namespace Cymevio.App.Shell.ViewModels
{
    /// <summary>
    /// A node of the database explorer tree. Items and Nodes are the same child list; a node made
    /// with lazyLoadChildren calls LoadItems the first time it is expanded.
    /// </summary>
    public class TreeViewItemViewModel : INotifyPropertyChanged
    {
        private readonly TreeViewItemViewModelCollection nodes = new TreeViewItemViewModelCollection();
        private readonly TreeViewItemViewModel parentItem;
        private bool loadOnExpand;
        private string name = string.Empty;
        private object tag;
        private bool isExpanded;
        private bool isSelected;
        private bool isEnabled = true;
        private FontWeight fontWeight = FontWeights.Normal;
        private FontStyle fontStyle = FontStyles.Normal;

        /// <summary>
        /// A node built this way has no parent and is not lazy, so expanding it neither loads
        /// children nor propagates.
        /// </summary>
        public TreeViewItemViewModel()
        {
        }

        public TreeViewItemViewModel(TreeViewItemViewModel parent, bool lazyLoadChildren)
        {
            parentItem = parent;
            loadOnExpand = lazyLoadChildren;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public TreeViewItemViewModelCollection Nodes
        {
            get { return nodes; }
        }

        public TreeViewItemViewModelCollection Items
        {
            get { return nodes; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; OnPropertyChanged("Name"); }
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; OnPropertyChanged("Tag"); }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                // Returning on an unchanged value keeps the upward walk finite, because an already
                // expanded parent stops it, and it avoids a duplicate notification.
                if (value == isExpanded)
                    return;
                isExpanded = value;
                OnPropertyChanged("IsExpanded");
                if (value && loadOnExpand)
                {
                    // The flag is cleared before LoadItems runs, so a later collapse and
                    // re-expand, or an expansion triggered inside LoadItems, does not load the
                    // children a second time.
                    loadOnExpand = false;
                    LoadItems();
                }
                // Only expanding climbs the tree; collapsing a node leaves its ancestors open.
                if (value && parentItem != null)
                    parentItem.IsExpanded = true;
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; OnPropertyChanged("IsSelected"); }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; OnPropertyChanged("IsEnabled"); }
        }

        public FontWeight FontWeight
        {
            get { return fontWeight; }
            set { fontWeight = value; OnPropertyChanged("FontWeight"); }
        }

        public FontStyle FontStyle
        {
            get { return fontStyle; }
            set { fontStyle = value; OnPropertyChanged("FontStyle"); }
        }

        public void Expand()
        {
            IsExpanded = true;
        }

        /// <summary>
        /// Fills Nodes on the first expansion of a lazily loaded node.
        /// </summary>
        protected virtual void LoadItems()
        {
        }

        public void OnPropertyChanged(string propertyName)
        {
            // Because the delegate is copied first, a handler removed after the null check cannot
            // make the call fail, and with no subscribers nothing is raised.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
