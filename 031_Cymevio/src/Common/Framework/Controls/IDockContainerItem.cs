using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using System;

namespace Cymevio.Common.Framework.Controls
{
    /// <summary>
    /// WPF wrapper around Dock Item which is basically a container around a control like "WorkControl"
    /// </summary>
    public interface IDockContainerItem 
    {
        /// <summary>
        /// Gets of sets the Parent control which can contain this dock container item
        /// </summary>
        Object ParentDockContainer { get; set; }
        /// <summary>
        /// gets or sets the project item associated with this container
        /// </summary>
        ProjectItem ProjectItem { get; set; }
        /// <summary>
        /// Gets or sets the Image property for display in trees etc.
        /// </summary>
        System.Drawing.Image Image { get; set; }
        /// <summary>
        /// Gets or sets the text for the item 
        /// </summary>
        String Text { get; set; }
        /// <summary>
        /// Gets or sets the Name property for the Item
        /// </summary>
        String Name { get; set; }
        /// <summary>
        /// Gets or sets the classic Windows control
        /// </summary>
        System.Windows.Forms.Control Control { get; set; }
        /// <summary>
        /// Gets or sets the WPF control
        /// </summary>
        System.Windows.Controls.Control WpfControl { get; set; }
        /// <summary>
        /// Gets or sets a reference to the actual WorkControlBase;
        /// </summary>
        IBaseWorkControl ChildControl { get; set; }
        /// <summary>
        /// Gets or sets the value of whether the form is active or not
        /// </summary>
        bool IsSelected { get; set; }
    }
}
