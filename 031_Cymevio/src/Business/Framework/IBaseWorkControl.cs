/*
 * Contract that lets the workbench host a document control without knowing its UI toolkit.
 * InitControl hands over the module, connection, parent form, dock item, service provider, project
 * item and extra data. IsDirty, Title and InitShield track the document's state, and Save stores
 * it.
 */
using System.Windows.Forms;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;

namespace Cymevio.Business.Framework
{
    /// <summary>
    /// A document control of the workbench, WinForms (BaseWorkControlWin) or WPF
    /// (BaseWorkControlWpf), as WorkbenchManager creates and hosts it.
    /// </summary>
    public interface IBaseWorkControl
    {
        bool InitShield { get; set; }
        bool IsDirty { get; set; }
        string Title { get; set; }
        string ModuleName { get; set; }
        ProjectItem ProjectItem { get; set; }
        ConnectionData DbConnection { get; set; }
        DatabaseProvider DbProvider { get; set; }
        IDockContainerItem docItem { get; set; }
        bool IsFreemium { get; set; }
        bool PresentationMode { get; set; }

        /// <summary>
        /// In BaseWorkControlWin, a null data falls back to pitem, so the project item still
        /// reaches the control as its hint.
        /// </summary>
        void InitControl(BaseModule imodule, ConnectionData cd, Form parentForm, IDockContainerItem dockItem, IFrameworkServiceProvider ifsp, ProjectItem pitem, object data);

        /// <summary>
        /// Returns whether the document was stored; BaseWorkControlWin reports true unless a
        /// subclass overrides it.
        /// </summary>
        bool Save();
    }
}
