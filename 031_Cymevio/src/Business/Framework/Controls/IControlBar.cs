using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Controls;
using System.Collections.ObjectModel;
using AvalonDock.Layout;
using System.Windows.Forms;

namespace Cymevio.Business.Framework.Controls
{
    /// <summary>
    /// IControlBar Interface which controls containers like MDI, Splitter etc. must implement
    /// </summary>
    public interface IControlBar 
    {
        ObservableCollection<LayoutContent> BarItems { get; }
        /// <summary>
        /// A dock item is added together with its work control, so callers pass both at once.
        /// </summary>
        void AddControl(IDockContainerItem docItem, IBaseWorkControl workControlWpf);
        void RemoveControl(IDockContainerItem docItem);
        /// <summary>
        /// Shows the given dock item; the index is passed alongside the item itself.
        /// </summary>
        void BringIntoView(IDockContainerItem docItem, int index);
        IDockContainerItem GetSelectedItem();
    }
}
