using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AvalonDock.Layout;
using Cymevio.Business.Framework;
using Cymevio.Business.Framework.Controls;
using Cymevio.Common.Framework.Controls;

namespace Cymevio.App.Shell.Controls
{
    /// <summary>
    /// The document area of the main window: one tab per work control, closed with the tab's
    /// close button.
    /// </summary>
    public class DocumentBar : TabControl, IControlBar
    {
        public ObservableCollection<LayoutContent> BarItems { get; } = new ObservableCollection<LayoutContent>();

        public void AddControl(IDockContainerItem docItem, IBaseWorkControl workControl)
        {
            var content = (LayoutContent)docItem;
            var header = new DockPanel();
            var close = new Button { Content = "x", Margin = new Thickness(6, 0, 0, 0), Padding = new Thickness(3, 0, 3, 0), BorderThickness = new Thickness(0), Background = null };
            close.Click += (s, e) => RemoveControl(docItem);
            DockPanel.SetDock(close, Dock.Right);
            header.Children.Add(close);
            header.Children.Add(new TextBlock { Text = content.Title });
            var tab = new TabItem { Header = header, Content = content.Content, Tag = docItem, ToolTip = content.ToolTip };
            BarItems.Add(content);
            Items.Add(tab);
            SelectedItem = tab;
        }

        private TabItem TabOf(IDockContainerItem docItem)
        {
            return Items.OfType<TabItem>().FirstOrDefault(t => t.Tag == docItem);
        }

        public void RemoveControl(IDockContainerItem docItem)
        {
            var tab = TabOf(docItem);
            if (tab != null)
                Items.Remove(tab);
            BarItems.Remove((LayoutContent)docItem);
            var disposable = docItem.ChildControl as System.IDisposable;
            if (disposable != null)
                disposable.Dispose();
            else
                (docItem.ChildControl as Cymevio.Base.Controls.Wpf.BaseWorkControlWpf)?.Dispose();
        }

        public void BringIntoView(IDockContainerItem docItem, int index)
        {
            var tab = TabOf(docItem);
            if (tab != null)
                SelectedItem = tab;
        }

        public IDockContainerItem GetSelectedItem()
        {
            var tab = SelectedItem as TabItem;
            return tab != null ? tab.Tag as IDockContainerItem : null;
        }
    }
}
