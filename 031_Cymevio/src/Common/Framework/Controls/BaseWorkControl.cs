namespace Cymevio.Common.Framework.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Cymevio.Database.Base;
    using Cymevio.Framework.Data;
    using Cymevio.Framework.Services;
    using Cymevio.Common.Framework.Services;
    using Cymevio.Business.Data.Base;
    using Cymevio.Business.Framework;
    using Cymevio.Common.Data;
    using Cymevio.Common.IO;
    using Cymevio.Database.Objects;
    using Cymevio.Database.Provider;
    using Cymevio.Database.Query;
    using DevComponents.AdvTree;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using DevComponents.Editors;

    /// <summary>
    /// Base working control, with most common methods defined for all deriving clases
    /// </summary>
    public class BaseWorkControl : SlidePanel, IBaseWorkControl
    {
        /// <summary>
        /// private 
        /// </summary>
        private IContainer components = null;
        public string ModuleName = string.Empty;
        /// <summary>
        /// Sets/Gets connection service
        /// </summary>
        public IConnectionService connService { get; set; }

        /// <summary>
        /// Sets/Gets database connection
        /// </summary>
        public ConnectionData DbConnection { get; set; }

        /// <summary>
        /// Sets/Gets the main service
        /// </summary>
        public IDataService dataService { get; set; }


        /// <summary>
        /// Sets/Gets the database provider
        /// </summary>
        public DatabaseProvider DbProvider {
            // DbProvider and the obsolete provider property share one store, so SetDataProvider
            // and the DbProvider setter change the same value.
            get {
                return provider;
            }
            set {
                provider = value;
            }

        }
        /// <summary>
        /// Sets/Gets the dock container iten
        /// </summary>
        public DockContainerItem docItem { get; set; }

        /// <summary>
        /// Sets/Gets query service
        /// </summary>
        public IEditorService editorService { get; set; }

        /// <summary>
        /// Sets/Gets the file system service
        /// </summary>
        public IFileSystem fileSys { get; set; }

        public object hint;

        public IApplicationService iapp { get; set; }

        public IFrameworkServiceProvider ifsp { get; set; }

        /// <summary>
        /// While true, ChangeTitle returns at once, so tab text is left alone during
        /// initialisation.
        /// </summary>
        private bool _InitShield = false;

        /// <summary>
        /// Init shield. Intended to prevent firing of events while initializing control to default values
        /// </summary>
        public bool InitShield
        {
            get
            {
                return _InitShield;
            }
            set
            {
                _InitShield = value;
                // Clearing the shield always resets IsDirty, so edits made while loading default
                // values leave no star. A dirty flag raised under the shield is cleared here, and
                // the tab text is redrawn without a star.
                if (!value)
                    IsDirty = false;
            }
        }

        /// <summary>
        /// Sets/Gets the IsDirty property
        /// </summary>
        private bool _IsDirty = false;
        public bool IsDirty
        {
            get
            {
                return _IsDirty;
            }
            set
            {
                // Acts only on a real transition, so ChangeTitle and IsDirtySet run once per
                // change and not on repeated sets.
                if (_IsDirty != value)
                {
                    _IsDirty = value;
                    // When Title is still empty, ChangeTitle returns early and the tab text is not
                    // updated.
                    ChangeTitle(Title, value);
                    IsDirtySet(value);
                }
            }
        }

        /// <summary>
        /// System-wide main service
        /// </summary>
        public IMainService mainService { get; set; }
        public bool UsesBlockingAnimation { get; set; }

        /// <summary>
        /// Sets/Gets inherited message service reference
        /// </summary>
        public IMessageService ims;


        /// <summary>
        /// Sets/Gets reference to parent form
        /// </summary>
        public Form parentFrame;

        /// <summary>
        /// Sets/Gets the database provider. Obsolete
        /// </summary>
        [Obsolete("Use DbProvider")]
        public DatabaseProvider provider { get; set; }

        public IProjectService projectService;

        public ProjectItem ProjectItem;

        /// <summary>
        /// Reference to ProjectItem class
        /// </summary>
        public ProjectItem pitem;

        /// <summary>
        /// Sets/Gets the reference to ReportService
        /// </summary>
        public IReportService repService;

        /// <summary>
        /// Outputs a text
        /// </summary>
        public bool textOutput = false;

        /// <summary>
        /// Sets/Gets the title of the control
        /// </summary>
        private string _title = string.Empty;

        public BaseWorkControl()
        {
            InitializeComponent();
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // An empty value is stored, but ChangeTitle ignores it, so the tab keeps its
                // previous text.
                _title = value;
                ChangeTitle(_title, IsDirty);
            }
        }


        /// <summary>
        /// Registers that the data in the control were modified
        /// </summary>
        /// <param name="IsDirty">If true, thengen some activity must have been taken in the control</param>
        public virtual void IsDirtySet(bool IsDirty)
        {
        }

        /// <summary>
        /// Removes asterix sign from docItem.Text property
        /// </summary>
        public void RemoveStar()
        {
            if (docItem != null)
            {
                // Uses the same cut as ChangeTitle, but leaves IsDirty and Title untouched.
                int i = docItem.Text.IndexOf('*');
                if (i != -1)
                    docItem.Text = docItem.Text.Remove(i);
            }
        }

        /// <summary>
        /// Changes title of the DockContainerItem
        /// </summary>
        /// <param name="filePath">Full path to file</param>
        /// <param name="isChanged">True, if the document was changed</param>
        private void ChangeTitle(string filePath, bool isChanged)
        {
            if (_InitShield)
                return;

            // An empty path leaves both the tab text and its Name unchanged.
            if (filePath == string.Empty)
                return;
            _title = filePath;

            string fileParam = FileUtility.GetShortFilePath(filePath);

            if (isChanged)
            {
                // With a usable short path the text is rebuilt from it, so exactly one star is
                // shown. Without one, a star is added only if missing, so "Query1" becomes
                // "Query1*" and stays that way on later calls.
                if (fileParam.Length > 0 && docItem != null)
                    docItem.Text = fileParam + "*";
                else
                    if(docItem != null && !docItem.Text.EndsWith("*"))
                    docItem.Text = docItem.Text + "*";
            }
            else
            {
                if (fileParam.Length > 0 && docItem != null)
                    docItem.Text = fileParam;
                else
                    if (docItem != null)
                {
                    // Text is cut at the first star, and everything after it goes too: "Query1*"
                    // becomes "Query1".
                    int i = docItem.Text.IndexOf('*');
                    if (i != -1)
                        docItem.Text = docItem.Text.Remove(i);
                }
            }

            // The Name is filled only once, from the first non-empty path, and later titles do not
            // change it.
            if (docItem != null && docItem.Name == string.Empty)
                docItem.Name = filePath;
        }

        /// <summary>
        /// Changes title of the tab using the file name
        /// </summary>
        /// <param name="fileName">Full path to file</param>
        [Obsolete]
        public void ChangeTitleWithFile(string fileName)
        {
            ChangeTitle(fileName, IsDirty);
        }

        [Obsolete]
        public void DocumentChanged(string fileName, bool isDirty)
        {
            ChangeTitle(fileName, IsDirty);
        }

        /// <summary>
        /// Initializes data of the control before any activity on screen is done
        /// </summary>
        /// <param name="parent">Sets reference to the parent form</param>
        /// <param name="cd">Sets reference to the connection data</param>
        /// <param name="dockItem">Sets reference to the dock tab</param>
        /// <param name="ifsp">Inherited service provider</param>
        public virtual void InitControl(Form parent, ConnectionData cd, DockContainerItem dockItem, IFrameworkServiceProvider ifsp, ProjectItem pitem, object data)
        {
            // Runs only while mainService or ims is still unset, so later calls are ignored. ifsp
            // must not be null.
            if (mainService == null || ims == null)
            {
                parentFrame = parent;
                editorService = ifsp.GetService<IEditorService>();
                mainService = ifsp.GetService<IMainService>();
                ims = ifsp.GetService<IMessageService>();
                iapp = ifsp.GetService<IApplicationService>();
                projectService = ifsp.GetService<IProjectService>();
                connService = ifsp.GetService<IConnectionService>();
                fileSys = ifsp.GetService<IFileSystem>();


                // A null connection keeps the current provider, while DbConnection is still set to
                // null.
                if (cd != null)
                    DbProvider = cd.Provider;

                DbConnection = cd;
                this.ifsp = ifsp;
                docItem = dockItem;


                hint = pitem;
                this.pitem = pitem;
                InitControl(parent, cd, docItem, ifsp, data);
            }

        }

        /// <summary>
        /// Initializes data of the control before any activity on screen is done
        /// </summary>
        /// <param name="parent">Sets reference to the parent form</param>
        /// <param name="cd">Sets reference to the connection data</param>
        /// <param name="dockItem">Sets reference to the dock tab</param>
        /// <param name="ifsp">Inherited service provider</param>
        [Obsolete("Use with ProjectItem")]
        public virtual void InitControl(Form parent, ConnectionData cd, DockContainerItem dockItem, IFrameworkServiceProvider ifsp, object data)
        {
            parentFrame = parent;
            editorService = ifsp.GetService<IEditorService>();
            mainService = ifsp.GetService<IMainService>();
            ims = ifsp.GetService<IMessageService>();
            iapp = ifsp.GetService<IApplicationService>();
            projectService = ifsp.GetService<IProjectService>();
            connService = ifsp.GetService<IConnectionService>();
            fileSys = ifsp.GetService<IFileSystem>();

            if (cd != null)
                DbProvider = cd.Provider;

            DbConnection = cd;
            this.ifsp = ifsp;
            docItem = dockItem;

            hint = pitem;

            pitem = data as ProjectItem ?? pitem;
        }


        public virtual void InitControl(BaseModule imodule, ConnectionData cd, Form parentForm, DockContainerItem dockItem, IFrameworkServiceProvider ifsp, object data)
        {
            // A ProjectItem passed as data goes to the ProjectItem overload with data null. Any
            // other data is passed through with no project item.
            pitem = data as ProjectItem;
            if(pitem != null)
                InitControl(parentForm, cd, dockItem, ifsp, pitem, null);
            else
                InitControl(parentForm, cd, dockItem, ifsp, null, data);
        }

        /// <summary>
        /// Initializes the control on a provider, with the services of the parent service provider
        /// </summary>
        public virtual void InitEditor(DatabaseProvider provider, Form parentForm, IFrameworkServiceProvider ifsp, object hint)
        {
            parentFrame = parentForm;
            this.ifsp = ifsp;
            ims = ifsp.GetService<IMessageService>();
            mainService = ifsp.GetService<IMainService>();
            this.provider = provider;
            this.hint = hint;
        }

        #region IBaseWorkControl: how the workbench opens the control

        string IBaseWorkControl.ModuleName { get { return ModuleName; } set { ModuleName = value; } }
        ProjectItem IBaseWorkControl.ProjectItem { get { return ProjectItem; } set { ProjectItem = value; } }
        IDockContainerItem IBaseWorkControl.docItem { get; set; }
        public bool IsFreemium { get; set; }
        public bool PresentationMode { get; set; }

        /// <summary>
        /// Runs both initialisations: InitControl (connection and services) and then InitEditor on the provider.
        /// </summary>
        void IBaseWorkControl.InitControl(BaseModule imodule, ConnectionData cd, Form parentForm, IDockContainerItem dockItem, IFrameworkServiceProvider ifsp, ProjectItem pitem, object data)
        {
            ((IBaseWorkControl)this).docItem = dockItem;
            InitControl(imodule, cd, parentForm, null, ifsp, (object)pitem ?? data);
            InitEditor(DbProvider, parentForm, ifsp, data);
        }

        #endregion

        /// <summary>
        /// Opens the file
        /// </summary>
        /// <param name="filePath">Full path to the file</param>
        /// <param name="fileStream">File stream. Can be null</param>
        public virtual void OpenFile(string filePath, Stream fileStream)
        {
        }

        /// <summary>
        /// Sorts items in the ListView
        /// </summary>
        /// <param name="lve">Reference to ListViewEx control</param>
        protected void SortItems(ListViewEx lve)
        {
        }

        /// <summary>
        /// Sets provider
        /// </summary>
        /// <param name="provider">Database</param>
        public void SetDataProvider(DatabaseProvider provider)
        {
            this.provider = provider;
        }

        /// <summary>
        /// Initializes the items
        /// </summary>
        /// <param name="provider">Database provider</param>
        public virtual void InitItems(DatabaseProvider provider)
        {
        }

        /// <summary>
        /// Clears all the items in the control
        /// </summary>
        public virtual void ClearItems()
        {
        }

        public virtual void Close()
        {
        }

        public virtual void DisposeEditor()
        {
        }

        /// <summary>
        /// Copies contents into clipboard
        /// </summary>
        /// <param name="sqlCmd">Text</param>
        public void CopytoClipboard(string sqlCmd)
        {
            try
            {
                // Clipboard access needs an STA thread and can fail while another process holds
                // the clipboard. Errors are shown through ims, so InitControl must have run before
                // this is called.
                Clipboard.SetDataObject(sqlCmd);
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
            }
        }

        /// <summary>
        /// Selects the first item in ListView
        /// </summary>
        /// <param name="listView">ListView object</param>
        public void SelectFirstItem(ListView listView)
        {
            // An empty list gets focus only.
            if (listView.Items.Count > 0)
            {
                listView.Items[0].Selected = true;
                // Select activates the list so the new selection is shown as focused.
                listView.Select();
            }
            listView.Focus();
        }

        /// <summary>
        /// Selects the first item in ListView
        /// </summary>
        public virtual void SelectFirstItem()
        {

        }

        /// <summary>
        /// Sets focus to the control
        /// </summary>
        public virtual void SetFocus()
        {
        }

        /// <summary>
        /// Saves the file
        /// </summary>
        public virtual bool Save()
        {
            // By default a control has nothing to save and reports success.
            return true;
        }

        /// <summary>
        /// Gets reference to IFileSystem to save the file, raises Shell dialog and sets IsDirty to false, and renames the label of SlidePanel
        /// </summary>
        public bool Save<T>(IFileInfo fileInfo, string fileName, string folder, string filter, string ext)
        {
            // An empty file name from the file system service means no file was written.
            string file = fileSys.Save<T>(folder, fileName, filter, ext, fileInfo);
            // IsDirty is cleared only when a file was written. Clearing it before setting Title means the
            // new title is drawn without a star.
            if (file != string.Empty)
                IsDirty = false;
            // Title and FilePath change only for a non-empty result. The return value tells the
            // caller whether a file was saved.
            Title = file != string.Empty ? file : Title;
            fileInfo.FilePath = file != string.Empty ? file : fileInfo.FilePath;
            return file != string.Empty;
        }

        public bool Save<T>(ProjectItem item)
        {
            // Follows the same rules as the overload above, with the target taken from the project
            // item.
            string file = fileSys.Save<T>(item);
            if (file != string.Empty)
                IsDirty = false;
            Title = file != string.Empty ? file : Title;
            item.FilePath = file != string.Empty ? file : item.FilePath;
            return file != string.Empty;
        }

        /// <summary>
        /// Clean-up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created parts and may be null if InitializeComponent has
            // not run.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
