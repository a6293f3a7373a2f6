using Cymevio.Business.Data.Base;
using MahApps.Metro.Controls;
using Cymevio.Common.Framework.Controls;
using Cymevio.Business.Framework;
using Cymevio.Framework.Services;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using AvalonDock.Layout;

namespace Cymevio.App.Shell.Dialogs
{
    /// <summary>
    /// Interaction logic for PresentationWindow.xaml
    /// </summary>
    public partial class PresentationWindow : System.Windows.Window, Cymevio.Business.Framework.Controls.IControlBar
    {
        private IMainService mainService;

        public PresentationWindow(IMainService mainService)
        {
            InitializeComponent();
            this.mainService = mainService;
        }

        private void MainWindowKeyHandler(object sender, KeyEventArgs e)
        {
        }

        private ObservableCollection<LayoutContent> _children = new ObservableCollection<LayoutContent>();

        #region IControlBar Members

        public ObservableCollection<LayoutContent> BarItems
        {
            get { return _children; }
        }

        private LayoutDocumentPane _parent;

        /// <summary>
        /// Keeps FlipView1st.Items and _children in the same order. BringIntoView depends on that
        /// to turn a tab into a FlipView index. The new item is shown at once.
        /// </summary>
        public void AddControl(IDockContainerItem docItem, IBaseWorkControl workControlWpf)
        {
            FlipView1st.Items.Add(workControlWpf);
            FlipView1st.SelectedIndex = FlipView1st.Items.Count - 1;

            _children.Add((LayoutContent)docItem);
        }

        /// <summary>
        /// Removes the item from _children and its control from the FlipView, so indexes of later
        /// items still line up.
        /// </summary>
        public void RemoveControl(IDockContainerItem docItem)
        {
            int idx = _children.IndexOf((LayoutContent)docItem);
            if (idx >= 0 && idx < FlipView1st.Items.Count)
            {
                FlipView1st.Items.RemoveAt(idx);
            }
            _children.Remove((LayoutContent)docItem);
        }

        /// <summary>
        /// index is not used. The position in _children becomes the FlipView selection, and an
        /// unknown item leaves the selection unchanged.
        /// </summary>
        public void BringIntoView(IDockContainerItem docItem, int index)
        {
            LayoutContent ttt = (LayoutContent)docItem;
            int i = 0;
            foreach (LayoutContent doc in _children)
            {
                if (doc == ttt)
                {
                    FlipView1st.SelectedIndex = i;
                    return;
                }
                i++;
            }
        }

        /// <summary>
        /// FlipView holds work controls, so the dock item added with the selected page is taken
        /// from _children at the same index; null when nothing is selected.
        /// </summary>
        public IDockContainerItem GetSelectedItem()
        {
            int idx = FlipView1st.SelectedIndex;
            return idx >= 0 && idx < _children.Count ? (IDockContainerItem)_children[idx] : null;
        }

        #endregion IControlBar Members

        #region Presentation

        private void FlipView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FlipView fv = (FlipView)sender;
        }

        #endregion Presentation

        #region StartUp

        /// <summary>
        /// Runs the chosen project item through the main service. A selected item that is not a
        /// ProjectItem is passed on as null.
        /// </summary>
        private void lvItems_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lvItems.SelectedItem == null)
            {
                return;
            }
            var pitem = lvItems.SelectedItem as ProjectItem;
            mainService.ExecuteItem(pitem, null);
        }
        private void openProject_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
        }

        /// <summary>
        /// A selection made with the keyboard runs the item as well; one made with the mouse is
        /// left to the double-click handler above, so a double click runs it once.
        /// </summary>
        private void lvItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lvItems.SelectedItem == null || Mouse.LeftButton == MouseButtonState.Pressed)
            {
                return;
            }
            var pitem = lvItems.SelectedItem as ProjectItem;
            mainService.ExecuteItem(pitem, null);
        }
        #endregion StartUp
    }
}
