/*
 * Base WinForms user control for workbench documents. The workbench calls the seven-argument
 * InitControl, which records the module name and project item and then forwards to the overridable
 * five-argument form. That form's default calls InitBaseControl, which pulls every service from
 * the provider and stores the connection, dock item and hint. IsDirty, Title and InitShield all go
 * through ChangeTitle, which writes the short file name, with a star while changed, into the dock
 * item's text; nothing is written while InitShield is set.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.IO;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Common.Framework.Controls
{
    /// <summary>
    /// WinForms document control of the workbench. InitControl takes the services from the
    /// framework service provider; the tab text (docItem.Text) carries a star while IsDirty.
    /// </summary>
    public class BaseWorkControlWin : UserControl, IBaseWorkControl
    {
        /// <summary>
        /// ChangeTitle reads this field directly, so all tab text updates are suppressed while it
        /// is true.
        /// </summary>
        private bool initShield;
        private bool isDirty;
        /// <summary>
        /// Starts empty, so ChangeTitle returns early until a title is assigned.
        /// </summary>
        private string title = string.Empty;

        public BaseWorkControlWin()
        {
            AutoScaleMode = AutoScaleMode.Font;
        }

        public string ModuleName { get; set; } = string.Empty;
        public string FilePath { get; set; }
        public IDockContainerItem docItem { get; set; }
        public ProjectItem ProjectItem { get; set; }
        public object hint { get; set; }
        public Form parentFrame { get; set; }

        public ConnectionData DbConnection { get; set; }
        public DatabaseProvider DbProvider { get; set; }

        public DatabaseProvider provider
        {
            get { return DbProvider; }
            set { DbProvider = value; }
        }

        public IFrameworkServiceProvider ifsp { get; set; }
        public IMessageService ims { get; set; }
        public IApplicationService iapp { get; set; }
        public IMainService mainService { get; set; }
        public IProjectService projectService { get; set; }
        public IEditorService editorService { get; set; }
        public IConnectionService connService { get; set; }
        public IDataService dataService { get; set; }
        public IFileSystem fileSys { get; set; }
        public IReportService reportService { get; set; }

        public IApplicationService AppService
        {
            get { return iapp; }
            set { iapp = value; }
        }

        public IMainService MainService
        {
            get { return mainService; }
            set { mainService = value; }
        }

        public bool IsFreemium { get; set; }
        public bool PresentationMode { get; set; }
        public bool UsesBlockingAnimation { get; set; }

        /// <summary>
        /// Set while the control is initialised; clearing it clears IsDirty.
        /// </summary>
        public bool InitShield
        {
            get { return initShield; }
            set
            {
                // Clearing the shield resets IsDirty, so edits made while loading leave no star.
                // The IsDirty setter only acts on a change, so a control that is already clean
                // gets no IsDirtySet call.
                initShield = value;
                if (!value)
                    IsDirty = false;
            }
        }

        public bool IsDirty
        {
            get { return isDirty; }
            set
            {
                // Only a real change updates the tab and calls IsDirtySet, so setting the same
                // value again does nothing.
                if (isDirty != value)
                {
                    isDirty = value;
                    ChangeTitle(title, value);
                    IsDirtySet(value);
                }
            }
        }

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                // Reapplies the current dirty state, so renaming a changed document keeps its
                // star.
                ChangeTitle(title, IsDirty);
            }
        }

        /// <summary>
        /// Subclass hook, called after the tab text is updated and only when IsDirty actually
        /// changes.
        /// </summary>
        public virtual void IsDirtySet(bool IsDirty)
        {
        }

        /// <summary>
        /// Sets the tab text from the short file name, with a star when changed.
        /// </summary>
        private void ChangeTitle(string filePath, bool isChanged)
        {
            // Skipped while initialising, for an empty title, or before a dock item is attached; a
            // later Title or IsDirty change applies the text then.
            if (initShield || string.IsNullOrEmpty(filePath) || docItem == null)
                return;
            string text = FileUtility.GetShortFilePath(filePath);
            // If the short path comes out empty, the current tab text is reused instead.
            if (text.Length == 0)
                text = docItem.Text ?? string.Empty;
            // The star and everything after it are cut off before a star is added again, so the
            // text never has two. For example, "Query1*" with isChanged false becomes "Query1".
            int i = text.IndexOf('*');
            if (i != -1)
                text = text.Remove(i);
            docItem.Text = isChanged ? text + "*" : text;
        }

        /// <summary>
        /// Takes the services, the connection and the dock item; ifsp must not be null.
        /// </summary>
        public void InitBaseControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, ProjectItem pitem, object hint)
        {
            parentFrame = parent;
            this.ifsp = ifsp;
            editorService = ifsp.GetService<IEditorService>();
            mainService = ifsp.GetService<IMainService>();
            // The data service is the main service itself, used through its IDataService side.
            dataService = mainService;
            ims = ifsp.GetService<IMessageService>();
            iapp = ifsp.GetService<IApplicationService>();
            projectService = ifsp.GetService<IProjectService>();
            connService = ifsp.GetService<IConnectionService>();
            fileSys = ifsp.GetService<IFileSystem>();
            reportService = ifsp.GetService<IReportService>();

            // The provider is only replaced when a connection is given, but DbConnection is always
            // overwritten, even with null.
            if (cd != null)
                DbProvider = cd.DbProvider;
            DbConnection = cd;
            // A null dock item or project item keeps any value set earlier, for example by the
            // seven-argument InitControl.
            if (docItem != null)
                this.docItem = docItem;
            if (pitem != null)
                ProjectItem = pitem;
            this.hint = hint;
        }

        /// <summary>
        /// Workbench entry: keeps the module name and project item, then runs the form of
        /// InitControl that the controls override.
        /// </summary>
        public virtual void InitControl(BaseModule imodule, ConnectionData cd, Form parentForm, IDockContainerItem dockItem, IFrameworkServiceProvider ifsp, ProjectItem pitem, object data)
        {
            // ModuleName keeps its empty default when no module is given.
            if (imodule != null)
                ModuleName = imodule.ModuleName;
            if (pitem != null)
                ProjectItem = pitem;
            // When data is null, the project item becomes the hint, so the default five-argument
            // form still receives it as a ProjectItem.
            InitControl(parentForm, cd, dockItem, ifsp, data ?? pitem);
        }

        public virtual void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            // The hint is passed twice: once as the ProjectItem when it is one (otherwise null),
            // and once unchanged as the hint.
            InitBaseControl(parent, cd, docItem, ifsp, hint as ProjectItem, hint);
        }

        public void SetDataProvider(DatabaseProvider provider)
        {
            DbProvider = provider;
        }

        public virtual void OpenFile(string filePath, Stream fileStream)
        {
        }

        /// <summary>
        /// Saves the document; a control with nothing to save reports success.
        /// </summary>
        public virtual bool Save()
        {
            return true;
        }

        public virtual void Close()
        {
        }

        public void CopytoClipboard(string text)
        {
            // Clipboard errors are shown through the message service instead of being thrown; ims
            // is only set by InitBaseControl.
            try
            {
                Clipboard.SetDataObject(text);
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
            }
        }
    }
}
