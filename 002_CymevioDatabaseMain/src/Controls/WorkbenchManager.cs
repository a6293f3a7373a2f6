/*
 * Manages the document tabs on the main window's dock bar. Query and script editors, data views
 * and the relationship designer are created here, added to mainBar and selected, then closed on
 * request, on a database change, on disconnect or when the app exits. Each tab's Name doubles as
 * its editor kind (query builder, script editor, procedure/function builder), and the closing,
 * save-prompt and connection code tests against that kind. The private Items list tracks tabs
 * added through AddControl, AddDataViewEditor and AddRelationsEditor, and the bulk close methods
 * work from it. Query editors from AddQueryEditor are reached through mainBar.Items instead.
 * mainBar and serviceProvider must be set before any tab is created.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Gui.Controls.Docking;
using Cymevio.Common.Utility;
using Cymevio.Database.Diagramming;
using Cymevio.Database.Diagramming.Editor;
using Cymevio.Database.Diagramming.Menu;
using Cymevio.Database.Logic.Gui.Drawing;
using Cymevio.Database.Main.Data.Settings;
using Cymevio.Database.Main.Dlg;
using Cymevio.Database.Main.Logic;
using Cymevio.Database.Main.Service;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Query;
using Cymevio.Database.Query;
using Cymevio.Database.Query.Editor;
using Cymevio.Database.Service;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Database.Shared.Win.Editor;
using Cymevio.Framework.Services;
using Settings = Cymevio.Common.Framework.Data.Settings;

using DevComponents.DotNetBar;
using Cymevio.Database.Logic.Global;
using Cymevio.Database.Main.Visualizer;
using Cymevio.Database.Provider;


namespace Cymevio.Database.Main.Controls
{
    /// <summary>
    /// Serves as both the workbench service and the editor service handed to editors, which is why
    /// AddQueryEditor passes this into each editor's Init.
    /// </summary>
    public class WorkbenchManager : IWorkbenchService, IEditorService
    {

        public ApplicationManager AppManager;
        public IApplicationService iapp;
        public IFrameworkServiceProvider serviceProvider;

        public Bar mainBar;

        /// <summary>
        /// Tabs this manager opened and tracks for bulk closing. AddQueryEditor does not add to it,
        /// and CloseAllItems, CloseAllItemsOnDatabaseChange and CloseItemsOnDisConnect each empty
        /// it.
        /// </summary>
        List<DockContainerItem> Items = new List<DockContainerItem>();

        /// <summary>
        /// The single relationship-designer tab. AddRelationsEditor reuses it until it leaves
        /// mainBar.Items, then replaces it together with diagramManager.
        /// </summary>
        private DockContainerItem currentRelationsTab = null;
        private DiagrammingManager diagramManager = null;
        /// <summary>
        /// Suffix for the next unsaved query tab title. It starts at 1 and only grows, so a title
        /// is not reused after its tab closes.
        /// </summary>
        public int documentCounter = 1;
        public IDataService DataService;
        public System.Windows.Forms.Form MainForm;
        public IMessageService messageService;

        public IMessageService MessageService
        {
            get { return messageService; }
            set { messageService = value; }
        }

        /// <summary>
        /// Instantiates type through its public parameterless constructor and initialises it
        /// against the current connection. type must derive from BaseWorkControl; otherwise the
        /// as-cast yields null and the InitEditor call throws. The editor is not placed in any tab.
        /// </summary>
        public BaseWorkControl CreateEditor(Type type, System.Windows.Forms.Form parentForm, object hint)
        {
            object editor = Activator.CreateInstance(type);
            BaseWorkControl baseEditor = editor as BaseWorkControl;
            baseEditor.InitEditor(VisMgr.GetCurrentConnection(), parentForm, serviceProvider, hint);

            return baseEditor;
        }


        [Obsolete]
        public System.Windows.Forms.Control CreateEditor(Type type, System.Windows.Forms.Form parentForm, Image img, string name, string title, bool canAddMore)
        {
            return CreateEditor(type, parentForm, img, name, title, canAddMore, null);
        }

        /// <summary>
        /// With canAddMore false, name acts as a single-instance key: an existing tab of that name
        /// is selected and its control returned, and no editor is built. Otherwise a new editor is
        /// created and handed to AddControl.
        /// </summary>
        public System.Windows.Forms.Control CreateEditor(Type type, System.Windows.Forms.Form parentForm, Image img, string name, string title, bool canAddMore, object hint)
        {

            if (!canAddMore && mainBar.Items.Contains(name))
            {
                DockContainerItem item = (DockContainerItem)mainBar.Items[name];
                mainBar.SelectedDockContainerItem = item;
                BaseWorkControl control = item.Control as BaseWorkControl;
                return control;
            }

            BaseWorkControl editor = CreateEditor(type, parentForm, hint);
            AddControl(editor, parentForm, img, name, title, canAddMore);
            return editor;
        }

        /// <summary>
        /// Wraps baseEditor in a new tab named name and titled title, and links the editor back to
        /// its tab through docItem. It then tracks the tab in Items, shows the bar if hidden and
        /// selects the tab. The single-instance check repeats the one in CreateEditor, so direct
        /// callers follow the same rule; in that case the passed editor is not placed anywhere.
        /// </summary>
        public void AddControl(BaseWorkControl baseEditor,
                                    System.Windows.Forms.Form parentForm,
                                    Image img,
                                    string name,
                                    string title,
                                    bool canAddMore)
        {
            DockContainerItem item;
            if (!canAddMore && mainBar.Items.Contains(name))
            {
                item = (DockContainerItem)mainBar.Items[name];
                mainBar.SelectedDockContainerItem = item;
                baseEditor = item.Control as BaseWorkControl;
                return;
            }

            item = new DockContainerItem(name, title);

            item.AccessibleRole = System.Windows.Forms.AccessibleRole.Document;
            item.Image = img;
            item.Control = baseEditor;
            baseEditor.docItem = item;

            // mainBar.Items holds the displayed tab, while Items is the manager's own list that
            // the bulk close methods walk.
            mainBar.Items.Add(item);
            Items.Add(item);
            if (!mainBar.Visible)
                mainBar.Visible = true;

            mainBar.SelectedDockContainerItem = item;
            mainBar.RecalcLayout();
        }

        /// <summary>
        /// Opens a query editor tab whose Name is queryType, the value that DockTabClosing,
        /// OnConnection and the save paths compare with Names. The tab text is the file name, or
        /// for a new document title plus documentCounter: title "Query" with counter 3 gives
        /// "Query3" and the counter becomes 4. filePath must not be null; an empty one marks an
        /// unsaved document.
        /// </summary>
        public void AddQueryEditor(System.Windows.Forms.Form parent, Type editorType, string title, string queryType, string filePath, string content, Image img)
        {
            String name = "";
            if (filePath.Length > 0)
                name = Path.GetFileName(filePath);
            else
            {
                name = title + documentCounter;
                documentCounter++;   
            }

            BaseWorkControl editor = (BaseWorkControl)Activator.CreateInstance(editorType) as BaseWorkControl;
            DockContainerItem item = new DockContainerItem(queryType, name);
            item.Image = img;

            item.AccessibleRole = System.Windows.Forms.AccessibleRole.Document;
            // Init receives this manager and the tab item, so the editor can reach the workbench
            // services and its own tab.
            editor.Init(parent, VisMgr.GetCurrentConnection(), this, item, serviceProvider, filePath, content);
            editor.Dock = System.Windows.Forms.DockStyle.Fill;
            editor.BorderStyle = System.Windows.Forms.BorderStyle.None;

            item.Control = editor;
            // The tab is not added to Items, so CloseAllItems leaves it open; the app-closing and
            // disconnect paths find it through mainBar.Items.
            mainBar.Items.Add(item);

            // For query editors, focus moves to the first child control on each Enter. BeginInvoke
            // queues that call until the Enter event has finished, and the control needs at least
            // one child.
            if (editor is IQueryEditor)
                editor.Enter += new EventHandler(
                        (s, ev) => ((System.Windows.Forms.UserControl)s).BeginInvoke(
                                 new System.Action<System.Windows.Forms.UserControl>((fm) => fm.Controls[0].Focus()), ((System.Windows.Forms.UserControl)s)));


            if (!mainBar.Visible)
                mainBar.Visible = true;

            mainBar.SelectedDockContainerItem = item;
            mainBar.RecalcLayout();
        }


        /// <summary>
        /// Shows a data result in a tab keyed by name and titled in brackets, e.g. "[Orders]" for
        /// name Orders. An existing tab of that name is reused and retitled, and its previous view
        /// is disposed before a new one is built. viewType picks the view class, and every branch
        /// populates from page 1 with pagingCount.
        /// </summary>
        public void AddDataViewEditor(object data, string msg, int total, bool value, string name, bool dataEdit, int pagingCount, 
            bool supportsPaging, DataViewType viewType, DbBaseData currentData, List<DbBaseData> items)
        {
            string title = FormatDataViewTitle(name);
            DockContainerItem item;
            if (!mainBar.Items.Contains(name))
            {
                // The constructor's name is replaced by name on the next line, and that is the key
                // the later Contains and indexer lookups use.
                item = new DockContainerItem(Names.DockContainerItem, title);
                item.Name = name;
                item.AccessibleRole = System.Windows.Forms.AccessibleRole.Document;
                mainBar.Items.Add(item);
                Items.Add(item);

                if (!mainBar.Visible)
                    mainBar.Visible = true;
            }
            else
            {
                item = mainBar.Items[name] as DockContainerItem;
                item.Text = title;
            }

            // A reused tab still holds the view from an earlier result, so that view is disposed
            // before the new one takes its place.
            if (item.Control != null)
            {
                item.Control.Dispose();
                item.Control = null;
            }

            if (viewType == DataViewType.BaseView)
            {
                DataTable dataTable = null;
                Guid guid = Guid.Empty;
                // A DataSelectResult supplies both the table and the Id stored as DataAdapterId. A
                // bare DataTable leaves the Id at Guid.Empty, and any other data leaves the table
                // null.
                if (data is DataSelectResult)
                {
                    DataSelectResult res = (DataSelectResult)data;
                    guid = res.Id;
                    dataTable = (DataTable)res.Data;
                }
                else if (data is DataTable)
                    dataTable = data as DataTable;

                DefaultDataView editor = new DefaultDataView(iapp, VisMgr.GetCurrentConnection(), item, serviceProvider, supportsPaging, VisMgr.AppSettings.GeneralSettings.SqlPagingCount, currentData, items);
                editor.DataAdapterId = guid;
                editor.PopulateData(dataTable, msg, dataEdit, 1, pagingCount);
                item.Control = editor;
            }
            else if (viewType == DataViewType.AdvancedView)
            {
                DataTable dataTable = null;
                Guid guid = Guid.Empty;
                if (data is DataSelectResult)
                {
                    DataSelectResult res = (DataSelectResult)data;
                    guid = res.Id;
                    dataTable = (DataTable)res.Data;
                }
                else if (data is DataTable)
                    dataTable = data as DataTable;

                AdvancedDataView editor = new AdvancedDataView(iapp, VisMgr.GetCurrentConnection(), item, serviceProvider, VisMgr.AppSettings.VisSettings, VisMgr.AppSettings.GeneralSettings.SqlPagingCount, MainFrame.AppGuiStyle,
                    supportsPaging, VisMgr.AppSettings.GeneralSettings.SuperDataViewDockWidth, currentData, items);
                editor.DataAdapterId = guid;
                editor.PopulateData(dataTable, msg, dataEdit, 1, pagingCount);
                item.Control = editor;
            }
            else
            {
                // The tree view takes the payload as an untyped object and receives name where the
                // other views receive msg.
                object dataTable = null;
                if (data is DataSelectResult)
                {
                    DataSelectResult res = (DataSelectResult)data;
                    dataTable = res.Data;
                }
                else if (data is DataTable)
                    dataTable = data;

                TreeAdvancedDataView editor = new TreeAdvancedDataView(VisMgr.GetCurrentConnection(), serviceProvider, supportsPaging, !LicenseManager.TrialVersion);
                editor.PopulateData(dataTable, name, dataEdit, 1, pagingCount);
                item.Control = editor;
            }

            mainBar.SelectedDockContainerItem = item;
            mainBar.RecalcLayout();
        }


        /// <summary>
        /// Shows the single relationship-designer tab. The tab and a DiagrammingManager for its
        /// editor are created when none exists or the previous tab has left mainBar.Items. The
        /// diagram is redrawn from the current connection on every call, whether the tab is new or
        /// not.
        /// </summary>
        public void AddRelationsEditor()
        {
            if (currentRelationsTab == null || !mainBar.Items.Contains(currentRelationsTab))
            {
                currentRelationsTab = new DockContainerItem(Names.Relations.ToString(), "Relationship Designer");
                currentRelationsTab.Image = Images.RelationshipsHS;

                DatabaseDiagrammingEditor editor = new DatabaseDiagrammingEditor();
                currentRelationsTab.Control = editor;

                mainBar.Items.Add(currentRelationsTab);
                Items.Add(currentRelationsTab);
                if (!mainBar.Visible)
                    mainBar.Visible = true;

                // diagramManager is replaced only together with the tab, so it draws into the
                // editor of currentRelationsTab.
                mainBar.RecalcLayout();

                diagramManager = new DiagrammingManager(editor);
            }

            mainBar.SelectedDockContainerItem = currentRelationsTab;
            // Visible is set on every call, so a hidden designer tab is shown again.
            currentRelationsTab.Visible = true;
            diagramManager.DrawDiagram(VisMgr.GetCurrentConnection(), messageService);
        }

        public string FormatDataViewTitle(string name)
        {
            return "[" + name + "]";
        }

        /// <summary>
        /// Only query builder, script editor and procedure/function builder tabs get a save prompt,
        /// whose result can cancel the close. When the close goes ahead, RemoveDockTab asks the bar
        /// to remove the tab.
        /// </summary>
        internal void DockTabClosing(object sender, DockTabClosingEventArgs e)
        {
            if (e.DockContainerItem.Name == Names.QueryBuilderName ||
                e.DockContainerItem.Name == Names.ScriptEditorName ||
                e.DockContainerItem.Name == Names.ProcFuncQueryBuilder)
            {
                e.Cancel = SaveQueryDocument(e.DockContainerItem, e.DockContainerItem.Name);
            }

            if (!e.Cancel)
                e.RemoveDockTab = true;
        }

        /// <summary>
        /// Returns true when the user cancels, or when the save dialog returned no path, meaning
        /// the close should stop. Returns false when there is nothing to save, when the document
        /// was saved, or when the user declined to save. A null editor or an unchanged document
        /// skips the prompt.
        /// </summary>
        public bool SaveQueryDocument(DockContainerItem item, string editorName)
        {
            IQueryEditor queryEditor = item.Control as IQueryEditor;
            if (queryEditor == null || !queryEditor.ContentChanged)
            {
                return false;
            }


            // YesNoCancel lets the user save, discard, or keep the tab open; the prompt text and
            // caption are in Turkish.
            System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show(item.Text + " sorgu belgesi değişti.\n\nBelgeyi kaydetmek ister misiniz?",
                                            "Sorgu Uyarısı", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);

            if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                string path = "";
                // A document that already has a file is saved back to it without a dialog.
                // Otherwise the file filter depends on the editor kind, and an editorName matching
                // none of the three leaves path empty, which stops the close.
                if (queryEditor.CurrentFile.Length > 0)
                {
                    path = queryEditor.CurrentFile;
                }
                else if (editorName.Equals(Names.ScriptEditorName))
                {
                    path = Common.Gui.GuiUtil.SaveFile("Query Builder", "SQL Documents (*.sql)|*.sql");
                }
                else if (editorName.Equals(Names.QueryBuilderName))
                {
                    path = Common.Gui.GuiUtil.SaveFile(Names.AppName, "Query Files (*.sql)|*.sql");
                }
                else if (editorName.Equals(Names.ProcFuncQueryBuilder))
                    path = Common.Gui.GuiUtil.SaveFile(Names.AppName, "Query Files (*.json)|*.json");

                // An empty path leaves ContentChanged set, and the tab stays open, because the
                // method returns true.
                if (path.Length > 0)
                {
                    // QueryText is written and the changed flag cleared only once a path is known.
                    Common.IO.FileUtility.SaveFile(path, queryEditor.QueryText);
                    queryEditor.ContentChanged = false;
                }
                else
                    return true;
            }
            else if (dr == System.Windows.Forms.DialogResult.No)
            {
                // Declining clears the changed flag, so a later prompt for the same editor is
                // skipped.
                queryEditor.ContentChanged = false;
                return false;
            }
            else if (dr == System.Windows.Forms.DialogResult.Cancel)
                return true;

            // Reached after a successful save, or for a dialog result other than the three tested.
            return false;
        }

        /// <summary>
        /// Passes a new connection's provider to every open query editor, picking the control type
        /// from the tab Name. The control under a matching Name must be of that type, or the call
        /// on the null cast result throws.
        /// </summary>
        public void OnConnection(DatabaseProvider provider)
        {
            foreach (DockContainerItem item in mainBar.Items)
            {
                if (item.Name == Names.QueryBuilderName)
                {
                    SqlQueryControl edtQueryControl = item.Control as SqlQueryControl;
                    edtQueryControl.OnConnection(provider);
                }
                else if (item.Name == Names.ProcFuncQueryBuilder)
                {
                    JsonQueryControl editor = item.Control as JsonQueryControl;
                    editor.OnConnection(provider);

                }
                else if(item.Name == Names.LinqQueryBuilderName)
                {
                    BaseLinqQueryControl editor = item.Control as BaseLinqQueryControl;
                    editor.OnConnection(provider);
                }
            }
        }

        /// <summary>
        /// Closes the selected tab; CloseItem ignores a null selection.
        /// </summary>
        public void closeBarItem()
        {
            CloseItem(mainBar.SelectedDockContainerItem);
        }

        public void closeAllBarItems()
        {
            CloseAllItems(null);
        }

        /// <summary>
        /// Closes the tracked tabs first, then walks the query editor tabs with save prompts. The
        /// second step stops early when the user cancels.
        /// </summary>
        public void closeAllAppItems()
        {
            CloseAllItems(null);
            CloseAllItemsOnAppClosing();
        }


        public void CloseAllItems()
        {
            CloseAllItems(null);
        }

        ///<summary>
        /// Databasede degisiklik oldugunda refresh islemi esnasında tablo ve diagram elemaninin
        /// tab itemlerini kapatir
        /// </summary>
        public void CloseAllItemsOnDatabaseChange()
        {
            // The Tables tab stays open and is the only entry left in Items afterwards. A tab
            // whose close throws is skipped, so the remaining tabs still close.
            DockContainerItem tablesItem = null;
            foreach (DockContainerItem dockItem in Items)
            {
                try
                {
                    if (dockItem.Name != Names.Tables.ToString())
                        mainBar.CloseDockTab(dockItem);
                    else
                        tablesItem = dockItem;
                }
                catch (Exception)
                {
                }
            }
            Items.Clear();
            if(tablesItem != null)
                Items.Add(tablesItem);
        }

        ///<summary>
        /// Database bağlantısı kesilince, databaseye bağlı olan ve kapatılması gereken itemlari kapatır
        /// </summary>
        public void CloseItemsOnDisConnect()
        {
            // The tabs to close are collected into a separate list first, so the closing loop does
            // not enumerate mainBar.Items while tabs are closed. History, Output and Results stay
            // open, and Items is emptied afterwards.
            List<DockContainerItem> cl = new List<DockContainerItem>();
            foreach (DockContainerItem item in mainBar.Items)
            {
                if (item.Name == Names.History || item.Name == Names.Output || item.Name == Names.Results)
                    continue;

                cl.Add(item);
            }

            foreach (DockContainerItem dockItem in cl)
            {
                try
                {
                    mainBar.CloseDockTab(dockItem);
                }
                catch (Exception)
                {

                }
            }
            Items.Clear();
        }

        /// <summary>
        /// Closes every tracked tab except itemNotClose, or all of them when it is null. Items is
        /// cleared in full, so itemNotClose stays open but is no longer tracked.
        /// </summary>
        public void CloseAllItems(DockContainerItem itemNotClose)
        {
            foreach (DockContainerItem dockItem in Items)
            {
                ClosingItems(dockItem, itemNotClose);
            }
            Items.Clear();
        }

        /// <summary>
        /// Returns true when the tab was closed, and false when it was the excluded tab or closing
        /// threw.
        /// </summary>
        bool ClosingItems(DockContainerItem dockItem, DockContainerItem itemNotClose)
        {
            try
            {
                if (itemNotClose == null)
                {
                    mainBar.CloseDockTab(dockItem);
                    return true;
                }
                else
                {
                    if (dockItem != itemNotClose)
                    {
                        mainBar.CloseDockTab(dockItem);
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Returns true when app closing should stop. Each query editor tab is prompted in turn and
        /// closed once it is saved or declined. The first cancel returns at once, leaving earlier
        /// tabs closed and later ones open. The list is built before the loop, so closing tabs does
        /// not change what is iterated.
        /// </summary>
        public bool CloseAllItemsOnAppClosing()
        {
            List<DockContainerItem> delItems = GetListItemsOnAppClosing();

            foreach (DockContainerItem dockItem in delItems.ToArray())
            {
                try
                {
                    bool cancel = SaveQueryDocument(dockItem, dockItem.Name);
                    if (cancel)
                        return cancel;

                    mainBar.CloseDockTab(dockItem);
                }
                catch (Exception ex)
                {
                    // A failed save keeps the app open with the changes, like a Cancel.
                    System.Windows.Forms.MessageBox.Show(ex.Message, dockItem.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// If CloseDockTab throws, the exception is swallowed and the item stays in Items.
        /// </summary>
        public void CloseItem(DockContainerItem item)
        {
            if (item == null)
                return;

            try
            {
                mainBar.CloseDockTab(item);
                Items.Remove(item);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Selects the tabs that carry unsaved-content prompts: the query builder, script editor
        /// and procedure/function builder.
        /// </summary>
        private List<DockContainerItem> GetListItemsOnAppClosing()
        {
            List<DockContainerItem> cl = new List<DockContainerItem>();

            foreach (DockContainerItem item in mainBar.Items)
            {
                if (item.Name == Names.QueryBuilderName || item.Name == Names.ScriptEditorName || item.Name == Names.ProcFuncQueryBuilder)
                    cl.Add(item);
            }

            return cl;
        }

        /// <summary>
        /// Eđer Mainframde bir file'a baţvuru açýksa tüm açýk dosya isimlerini listeye atar
        /// </summary>
        public List<string> GetAllFileItems()
        {
            List<string> lst = new List<string>();
            foreach (DockContainerItem item in mainBar.Items)
            {
                if (item.Name == Names.QueryBuilderName || item.Name == Names.ScriptEditorName || item.Name == Names.ProcFuncQueryBuilder)
                {
                    // The hard cast expects every tab of these names to hold an IQueryEditor; an
                    // unsaved document contributes its CurrentFile as it stands.
                    IQueryEditor editor = (IQueryEditor)item.Control;
                    lst.Add(editor.CurrentFile);
                }
            }

            return lst;
        }

        #region IWorkbenchService  Members


        public void ChangeTitle(string title)
        {
        }

        #endregion

        /// <summary>
        /// Returns the MainForm field, which is null until assigned.
        /// </summary>
        public System.Windows.Forms.Form ParentFrame
        {
            get { return MainForm; }
        }

        public string AppPath
        {
            get { return ApplicationManager.AppPath; }
        }

        public DevComponents.DotNetBar.eDotNetBarStyle AppGuiStyle
        {
            get 
            {
                Console.WriteLine("Appguýstyle change");
                return MainFrame.AppGuiStyle;
            }
        }

        public eTabStripStyle TabStripStyle
        {
            get { return MainFrame.TabStripStyle;  }
        }

        public Common.Framework.Settings.EditorSettings EditorSettings
        {
            get { return VisMgr.AppSettings.EditorSettings; }
        }

        public string GetSnippetPath(Framework.Query.QueryType qtype, string name)
        {
            return ApplicationManager.GetSnippetPath(qtype, name);
        }
    }
}
