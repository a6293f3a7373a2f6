/*
 * Shows work controls as pages of the flip view FlipView1st and keeps a parallel list of their
 * dock items, so a page and its dock item share one index. AddControl appends to both lists and
 * selects the new page. RemoveControl finds the position in the dock list and removes that entry
 * from both lists. GetSelectedItem maps the selected page back to its dock item. Pressing Escape
 * closes the window.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


using System.Runtime.CompilerServices;

using AvalonDock;
using AvalonDock.Layout;
using AvalonDock.Controls;

using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Business.Framework;
using Cymevio.Business.Framework.Controls;



namespace Cymevio.App.Shell.Dialogs
{
    /// <summary>
    /// Interaction logic for SliderWindow.xaml
    /// </summary>
    public partial class SliderWindow : Window, IControlBar
    {
        /// <summary>
        /// Index-aligned with FlipView1st.Items: entry i is the dock item of page i. Changing one
        /// list without the other breaks RemoveControl and GetSelectedItem.
        /// </summary>
        private ObservableCollection<LayoutContent> _children = new ObservableCollection<LayoutContent>();
        public SliderWindow()
        {
            InitializeComponent();
        }


        void MainWindowKeyHandler(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        public ObservableCollection<LayoutContent> BarItems
        {
            get { return _children; }
        }

        public void AddControl(IDockContainerItem docItem, IBaseWorkControl workControlWpf)
        {
            this.FlipView1st.Items.Add(workControlWpf);
            // Selects the page just appended. With 3 pages already present, Count becomes 4 and
            // index 3 is selected.
            this.FlipView1st.SelectedIndex = this.FlipView1st.Items.Count - 1;

            // The cast throws InvalidCastException if docItem is not a LayoutContent, but by then
            // the page has already been added.
            this._children.Add((LayoutContent)docItem);
        }

        public void RemoveControl(IDockContainerItem docItem)
        {
            // IndexOf returns -1 for an item that was never added, so nothing is removed in that
            // case.
            int index = this._children.IndexOf((LayoutContent)docItem);
            if (index >= 0)
            {
                this.FlipView1st.Items.RemoveAt(index);
                this._children.RemoveAt(index);
            }
        }

        public void BringIntoView(IDockContainerItem docItem, int index)
        {
            // The page is chosen by the given index alone. It must lie within FlipView1st.Items.
            this.FlipView1st.SelectedIndex = index;
        }

        
        public IDockContainerItem GetSelectedItem()
        {
            // Null when nothing is selected; otherwise the dock item added with the selected page.
            int index = this.FlipView1st.SelectedIndex;
            return index >= 0 && index < this._children.Count ? (IDockContainerItem)this._children[index] : null;
        }


        private void FlipView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var flipView = (MahApps.Metro.Controls.FlipView)sender;
        }

    }
}
