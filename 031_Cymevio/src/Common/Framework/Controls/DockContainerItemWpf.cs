using AvalonDock.Layout;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;

namespace Cymevio.Common.Framework.Controls
{
    /// <summary>
    /// Workbench tab (an AvalonDock document) holding one work control; Text is the tab title
    /// and Name the key WorkbenchManager finds the tab by.
    /// </summary>
    public class DockContainerItemWpf : LayoutContent, IDockContainerItem
    {
        public string Name { get; set; } = string.Empty;
        public object ParentDockContainer { get; set; }
        public ProjectItem ProjectItem { get; set; }
        public System.Drawing.Image Image { get; set; }
        public IBaseWorkControl ChildControl { get; set; }

        public string Text
        {
            get { return Title; }
            set { Title = value; }
        }

        public System.Windows.Forms.Control Control
        {
            get { return ChildControl as System.Windows.Forms.Control; }
            set { ChildControl = value as IBaseWorkControl; }
        }

        public System.Windows.Controls.Control WpfControl
        {
            get { return ChildControl as System.Windows.Controls.Control; }
            set { ChildControl = value as IBaseWorkControl; }
        }
    }
}
