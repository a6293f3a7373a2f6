/*
 * Serves as the single service object of the running shell: it implements the main, framework,
 * message, connection, editor and report interfaces itself and builds the project service, file
 * system, application manager, workbench and command manager around itself. Modules and items run
 * through their module's execute command or the command manager, and work controls open through
 * the workbench. Data sources named "Module.Item" resolve to data sets through the project.
 * Licence answers read NLicenseManager's static status each time, so they change as soon as a
 * licence is activated, and setting the active connection also records its name in the project.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows;
using Cymevio.App.LicenseManager.Logic;
using Cymevio.App.Shell.Controls;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Framework.Connection;
using Cymevio.Business.Logic;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Dialogs;
using Cymevio.Common.Framework.Query;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework.Settings;
using Cymevio.Common.Framework.Core;
using Cymevio.Database.Logic.Report;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Framework.Services;
using Forms = System.Windows.Forms;

namespace Cymevio.App.Shell.Logic
{
    /// <summary>
    /// The running program as its services see it: the main service the modules and controls
    /// use, the framework's service provider, the message, connection, editor and report services.
    /// GetService also hands out the project, its file system, the progress window and the
    /// settings (ConfigManager). The licence members follow the status NLicenseManager read.
    /// </summary>
    public class MainService : IMainService, IFrameworkServiceProvider, IMessageService, IConnectionService, IEditorService, IReportService
    {
        /// <summary>
        /// The WPF main window: owner of the message boxes and error dialogs here, and host of the
        /// property explorer that ShowProperties fills.
        /// </summary>
        private readonly MainFrame frame;
        private readonly AppInfo appInfo;
        private readonly ConfigManager cm;
        /// <summary>
        /// Built in the constructor with this as its main and connection service, and shared with
        /// the file system, the command manager and the DataSetManagers made in GetDataSetList.
        /// </summary>
        private readonly ProjectService projectService;
        private readonly AppCommandManager cmdManager;
        private readonly FileSystemService fileSystem;
        /// <summary>
        /// Made once per MainService; callers reach it only through GetService.
        /// </summary>
        private readonly ProgressBarManager progress = new ProgressBarManager();
        /// <summary>
        /// Backs ActiveConnection; null until a connection is added through the dialog, connected
        /// or set.
        /// </summary>
        private ConnectionData activeConnection;

        public MainService(MainFrame frame, AppInfo appInfo, ConfigManager cm)
        {
            this.frame = frame;
            this.appInfo = appInfo;
            this.cm = cm;
            // Order of construction matters: the project service comes first because the file
            // system and the command manager take it, and AppManager is assigned before the
            // workbench's initializer copies it.
            projectService = new ProjectService(appInfo, this) { ConnectionService = this };
            ProjectService = projectService;
            fileSystem = new FileSystemService(projectService, this);
            AppManager = new MainAppManager(this);
            Workbench = new WorkbenchManager(null, this, this, this) { AppManager = AppManager, DataService = this };
            // Like AppCommandManager's module-explorer constructor, this gives the command manager
            // a new, empty tree view of its own.
            cmdManager = new AppCommandManager(this, this, this, projectService, this, this, new System.Windows.Controls.TreeView(), appInfo);
        }

        public ProjectService Project { get { return projectService; } }
        public WorkbenchManager Workbench { get; private set; }
        public MainAppManager AppManager { get; private set; }
        public IProjectService ProjectService { get; set; }

        public List<BaseModule> Modules
        {
            get { return appInfo.ModuleList; }
        }

        #region services

        /// <summary>
        /// Tries each candidate in turn and returns the first that is a T: this, the project
        /// service, the file system, the progress window, then the ConfigManager; an interface
        /// MainService implements is answered by this even if a later candidate has it too, and
        /// null comes back when none matches.
        /// </summary>
        public T GetService<T>() where T : class
        {
            return this as T ?? projectService as T ?? fileSystem as T ?? progress as T ?? cm as T;
        }

        public T GetSettings<T>() where T : class
        {
            // The whole AppSettings is tried before its parts, so asking for AppSettings returns
            // the root; otherwise the editor, general and project settings are tried in that
            // order.
            var settings = cm.AppSettings;
            return settings as T ?? settings.EditorSettings as T ?? settings.GeneralSettings as T ?? settings.ProjectSettings as T;
        }

        public Dictionary<string, string> GetSettings()
        {
            var general = cm.AppSettings.GeneralSettings;
            // Each public readable property of GeneralSettings without index parameters becomes
            // one entry named after it, its value as text; Convert.ToString makes a null value an
            // empty string and true "True".
            return general.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .ToDictionary(p => p.Name, p => Convert.ToString(p.GetValue(general, null)));
        }

        public string Localize(string category, string name, string defaultValue)
        {
            // Every text is answered with its default, whatever category and name are given.
            return defaultValue;
        }

        public Forms.Form ParentFrame { get { return null; } }
        public string AppPath { get { return MainAppManager.StartupPath; } }
        public EditorSettings EditorSettings { get { return cm.AppSettings.EditorSettings; } }

        #endregion

        #region application and licence

        /// <summary>
        /// The shell is a WPF window; WinForms dialogs get no owner form.
        /// </summary>
        public Forms.Form MainForm { get { return null; } }
        public string ProductName { get { return appInfo.AppName; } }
        public string WorkSpace { get { return Business.Logic.Project.Management.StoreContainer.LocalAppsFolder; } }
        /// <summary>
        /// Falls back to the program's startup folder when AppInfo names no application data
        /// folder, null or empty.
        /// </summary>
        public string SharedPath { get { return string.IsNullOrEmpty(appInfo.ApplicationDataFolder) ? MainAppManager.StartupPath : appInfo.ApplicationDataFolder; } }
        public bool UseMobileView { get { return cm.AppSettings.GeneralSettings.UseMobileView; } }

        public NLicenseStatus AppLicense
        {
            get { return NLicenseManager.NLicenseStatus; }
        }

        public bool IsFreemium
        {
            get { return AppLicense == NLicenseStatus.Freemium; }
        }

        public bool IsDemoVersion
        {
            get { return NLicenseManager.IsDemoVersion; }
        }

        public bool TrialExpired()
        {
            return NLicenseManager.TrialExpired;
        }

        /// <summary>
        /// True (the function is blocked) in the free version; tells the user why.
        /// </summary>
        public bool CheckFreeVersion()
        {
            // True means blocked: no licence, a free, freemium or expired one, or a clock set
            // before the issue date; the warning adds NLicenseManager's text, which says why.
            bool blocked = NLicenseManager.IsFreeVersion;
            if (blocked)
                ShowWarningDialog("This function is not available in the free version of " + appInfo.AppName + ".\n" + NLicenseManager.LicenseInfo);
            return blocked;
        }

        /// <summary>
        /// Installs a licence file the user picks and reads the licence again.
        /// </summary>
        public void ActivateSoftware()
        {
            // The extension may be stored with or without its dot; trimmed, "dmlic" and ".dmlic"
            // both give the filter "License (*.dmlic)|*.dmlic".
            string ext = appInfo.LicenseExtension.TrimStart('.');
            using (var dlg = new Forms.OpenFileDialog { Filter = "License (*." + ext + ")|*." + ext })
            {
                if (dlg.ShowDialog() != Forms.DialogResult.OK)
                    return;
                try
                {
                    // A file that copies but does not verify raises nothing here:
                    // ReadLicenseInformation catches that and sets a Free status, so the info
                    // dialog shows its "Not licensed" reason; errors such as a failed copy reach
                    // the error dialog instead.
                    NLicenseManager.Instance().ActivateLicense(dlg.FileName);
                    ShowInfoDialog(NLicenseManager.LicenseInfo);
                }
                catch (Exception ex)
                {
                    ShowErrorDialog(ex);
                }
            }
        }

        public DatabaseProvider GetDbProvider(string connName)
        {
            return projectService.GetDbProvider(connName);
        }

        #endregion

        #region items and work controls

        /// <summary>
        /// Runs cmd on the item; without a command the item is opened with its module's execute
        /// command, and without an item the module's own control (or explorer) is opened and handed
        /// to the module's OnClick.
        /// </summary>
        public void ExecuteItem(ProjectItem item, BaseModule module, BaseAppCommand cmd)
        {
            try
            {
                // Without a module, the item's ModuleName finds it in the ApplicationContainer; a
                // name that matches no module leaves module null, and then only a given command
                // still runs.
                if (module == null && item != null)
                    module = ApplicationContainer.Instance.GetModuleByName(item.ModuleName);
                // The module chooses the execute command for this item; when it has none,
                // module.Execute(item) opens the item instead.
                if (cmd == null && item != null && module != null)
                    cmd = module.GetExecuteCommand(item);
                // Three cases, in order: a command runs through the command manager even without
                // an item, an item runs through its module, and a module alone gets a new editor
                // control, or none when it draws its own, before OnClick.
                if (cmd != null)
                    cmdManager.ExecuteItem(item, null, cmd);
                else if (item != null && module != null)
                    module.Execute(item);
                else if (module != null)
                    // The module fills the control opened for it (SQL Query: its welcome text).
                    module.OnClick(this, module.CustomControl ? null : Workbench.CreateEditor(true, null, module, module.ModuleName, module.Title, null, null));
            }
            catch (Exception ex)
            {
                // A failure of the module or command is shown as an error dialog rather than
                // passed to the caller.
                ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Opens the item with its module's execute command, handing it the data sets.
        /// </summary>
        public void ExecuteItem(ProjectItem item, List<DataSet> dsList)
        {
            if (item == null)
                return;
            var module = ApplicationContainer.Instance.GetModuleByName(item.ModuleName);
            var cmd = module != null ? module.GetExecuteCommand(item) : null;
            // Without an execute command the first overload takes over; with the module found here
            // it calls module.Execute(item), and with no module found it does nothing.
            if (cmd == null)
            {
                ExecuteItem(item, module, null);
                return;
            }
            // The command manager takes a list of objects, so each DataSet is passed as an object;
            // a null list stays null.
            cmdManager.ExecuteItem(item, dsList == null ? null : dsList.Cast<object>().ToList(), cmd);
        }

        public T AddWorkbenchControl<T>(ConnectionData cd, Image icon, string name, string title, bool canAddMore, ProjectItem pitem, object hint) where T : class
        {
            return AddWorkbenchControl(typeof(T), cd, icon, name, title, canAddMore, pitem, hint) as T;
        }

        public T AddWorkbenchControl<T>(ProjectItem pitem) where T : class
        {
            return AddWorkbenchControl(typeof(T), null, null, pitem.Name, pitem.Name, true, pitem, pitem) as T;
        }

        public IBaseWorkControl AddWorkbenchControl(Type ctrlType, ConnectionData cd, Image icon, string name, string title, bool canAddMore, ProjectItem pitem, object hint)
        {
            return Workbench.CreateEditor(true, ctrlType, null, cd, icon, name, title, canAddMore, false, pitem, hint);
        }

        public IBaseWorkControl AddWorkbenchControl(Type ctrlType, ProjectItem pitem, Image icon, bool canAddMore)
        {
            return Workbench.CreateEditor(true, ctrlType, null, null, icon, pitem.Name, pitem.Name, canAddMore, false, pitem, null);
        }

        public IBaseWorkControl AddWorkbenchControl(BaseWorkControlWin ctrl, ConnectionData cd, Image icon, string name, string title, bool canAddMore, ProjectItem pitem, object hint)
        {
            return Workbench.CreateEditor(true, ctrl, cd, null, ctrl.GetType(), null, icon, name, title, canAddMore, false, pitem, hint);
        }

        public IBaseWorkControl AddWorkbenchControl(ConnectionData cd, BaseModule module)
        {
            return Workbench.CreateEditor(true, cd, module, module.ModuleName, module.Title, null, null);
        }

        public IBaseWorkControl AddWorkbenchControl(bool addToWorkBench, ConnectionData cd, BaseModule module, string title, ProjectItem pitem, object hint)
        {
            return Workbench.CreateEditor(addToWorkBench, cd, module, title, title, pitem, hint);
        }

        public IBaseWorkControl AddWorkbenchControl(ConnectionData cd, BaseModule module, string title, ProjectItem pitem, object hint)
        {
            return Workbench.CreateEditor(true, cd, module, title, title, pitem, hint);
        }

        public IBaseWorkControl AddWorkbenchControl(ConnectionData cd, BaseModule module, Type ctrlType, string title)
        {
            return Workbench.CreateEditor(true, cd, module, ctrlType, title, title, null, null);
        }

        public string GetTemplatePath(QueryType qtype, string dboName)
        {
            return MainAppManager.GetSnippetPath(qtype, dboName);
        }

        public string GetTemplatePath(string topPath, string folderPath)
        {
            return MainAppManager.GetTemplatePath(topPath, folderPath);
        }

        public string GetSnippetPath(QueryType qt, string name)
        {
            return MainAppManager.GetSnippetPath(qt, name);
        }

        public List<DbObject> GetDataSourceObjects(DatabaseProvider provider)
        {
            return projectService.GetDataSourceObjects(provider);
        }

        public void ShowProperties(string propType, object obj, string name)
        {
            frame.PropertyExplorer.ShowProperties(obj);
        }

        public void ShowProperties(object obj)
        {
            frame.PropertyExplorer.ShowProperties(obj);
        }

        public void ShowProperties(Image preview, object obj)
        {
            frame.PropertyExplorer.ShowProperties(preview, obj);
        }

        public void ShowReport(ReportData rd, object hintobj, string name, string title, ConnectionData cd)
        {
            ShowReport(rd.GetReportDataSet(cd.DbProvider, hintobj), name, title, cd);
        }

        public void ShowReport(DataSet ds, string name, string title, ConnectionData cd)
        {
            // A single table keeps the given name; with several, each adds its table name, so
            // "Sales" with tables Orders and Items opens "Sales.Orders" and "Sales.Items".
            foreach (DataTable dt in ds.Tables)
                ShowReport(dt, ds.Tables.Count == 1 ? name : name + "." + dt.TableName, title, cd);
        }

        /// <summary>
        /// The table in a data view of the document area.
        /// </summary>
        public void ShowReport(DataTable dt, string name, string title, ConnectionData cd)
        {
            // The control created for TableDataView is cast to BaseTableDataView; the table is
            // also its hint, InitData loads it with the connection's provider or none without a
            // connection, and an empty title shows the name.
            var view = (BaseTableDataView)AddWorkbenchControl(typeof(TableDataView), cd, null, name, string.IsNullOrEmpty(title) ? name : title, true, null, dt);
            view.InitData(cd != null ? cd.DbProvider : null, dt);
        }

        /// <summary>
        /// Shows a new object in the database explorer by reloading its category.
        /// </summary>
        public bool AddDbObject(DbObject dbobj)
        {
            // Without a provider nothing is reloaded and false reports it.
            if (dbobj.DbProvider == null)
                return false;
            // Refresh true makes the provider fetch the object's category again under its parent,
            // so the new object is listed.
            dbobj.DbProvider.GetDbObjects(dbobj.DbObjectType, dbobj.ParentData, true);
            return true;
        }

        public void PopulateDbObjects(DbObjectCategory dbon, DbObject parent, bool refresh)
        {
            projectService.PopulateDbObjects(parent.DbProvider, dbon, parent, refresh);
        }

        public void ChangeDatabase(ConnectionData cd, DBase db)
        {
            cd.DbProvider.ChangeDatabase(db.Name);
        }

        #endregion

        #region data sets

        /// <summary>
        /// A data source names a project item as "Module.Item" (DataSourceHelper): a data set
        /// (.dset) or a list of them (.dsetlist) runs through the DataSetManager (so the DataSets
        /// module, which asks here, is not asked again), any other item gives what running it gives.
        /// </summary>
        public List<DataSet> GetDataSetList(ProjectItem pitem, string dataSourceName, Dictionary<string, string> paramsDic)
        {
            // A name needs a dot after its first character: "Orders" or ".Orders" is refused,
            // "Reports.Orders.dset" goes on.
            if (dataSourceName.IndexOf('.') <= 0)
                throw new InvalidOperationException("The data source '" + dataSourceName + "' is not a project item.");
            var path = DataSourceHelper.ParseDataSource(dataSourceName);
            var dsm = new DataSetManager(this, projectService);
            // A list of data sets reuses the caller's item when its Name is the whole data source
            // name, and otherwise looks the item up by the parsed module and item name.
            if (dataSourceName.EndsWith(".dsetlist", StringComparison.OrdinalIgnoreCase))
                return dsm.GetDataSetList(projectService, pitem != null && pitem.Name == dataSourceName ? pitem : projectService.GetProjectItem(path.moduleName, path.itemName), paramsDic, false);
            // One data set gives a list with one entry.
            if (path.itemName.EndsWith(".dset", StringComparison.OrdinalIgnoreCase))
                return new List<DataSet> { dsm.GetDataSet(path.moduleName, path.itemName, paramsDic) };
            string err;
            // Any other item is run by the project service; a null result carries the reason in
            // err, which becomes the exception's message.
            var result = projectService.ExecuteItem(path.moduleName, path.itemName, paramsDic, out err);
            if (result == null)
                throw new InvalidOperationException(err);
            return result;
        }

        public DataTable GetDataTable(string tableName, DatabaseProvider provider)
        {
            // Selects every column and row of the table, its name quoted in the provider's way.
            return provider.ExecuteQuery(tableName, "SELECT * FROM " + provider.QuoteObjectName(tableName));
        }

        public DataTable GetSchema(string tableName, DatabaseProvider provider)
        {
            return provider.InitTableSchema(tableName);
        }

        public DataSet GetDefaultDataSet(string dataSourceName, Dictionary<string, string> paramsDic)
        {
            // The first data set of the list, or null when the source gives none.
            return GetDataSetList(null, dataSourceName, paramsDic).FirstOrDefault();
        }

        public object GetData(string binding, Dictionary<string, string> paramsDic)
        {
            return GetDefaultDataSet(binding, paramsDic);
        }

        #endregion

        #region messages

        public void ShowErrorDialog(string msg)
        {
            ShowErrorDialog(msg, null);
        }

        public void ShowErrorDialog(Exception exp)
        {
            // The exception's Message is the text shown, with the exception itself for the
            // details.
            ShowErrorDialog(exp.Message, exp);
        }

        public void ShowErrorDialog(string msg, Exception exp)
        {
            // Owned by the main frame; the error box also gets this service, and exp may be null.
            ErrorMessageBoxWpf.Show(frame, this, exp, msg);
        }

        public void ShowErrorDialog(Window parent, string msg, Exception exp)
        {
            ErrorMessageBoxWpf.Show(parent, this, exp, msg);
        }

        public void ShowInfoDialog(string msg)
        {
            MessageBox.Show(frame, msg, appInfo.AppName, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public void ShowWarningDialog(string msg)
        {
            MessageBox.Show(frame, msg, appInfo.AppName, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public NMessageBoxResult ShowQuestionDialog(string msg)
        {
            // Only Yes or No can come back; the cast keeps MessageBoxResult's number, so
            // NMessageBoxResult must give Yes and No the same values.
            return (NMessageBoxResult)MessageBox.Show(frame, msg, appInfo.AppName, MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        #endregion

        #region connections

        public ConnectionData ActiveConnection
        {
            get { return activeConnection; }
            set
            {
                activeConnection = value;
                // Only a connection is recorded in the project, by name; setting null clears this
                // field and leaves the project's stored name as it was.
                if (value != null)
                    projectService.Project.ActiveConnection = value.ConnectionName;
            }
        }

        private static List<ProviderType> Providers
        {
            // Every ProviderType once: Distinct drops the repeats that enum members sharing a
            // number would give.
            get { return Enum.GetValues(typeof(ProviderType)).Cast<ProviderType>().Distinct().ToList(); }
        }

        public void SaveProject()
        {
            projectService.SaveProject();
        }

        public void AddConnection()
        {
            // The cast picks the Control overload; a bare null would be ambiguous with
            // AddConnection(string).
            AddConnection((Forms.Control)null);
        }

        public void AddConnection(Forms.Control parent)
        {
            var cd = new ConnectionManager { ProjectPath = projectService.ProjectFile }.AddConnection(parent, Providers);
            // A null result means the dialog gave back no connection, and nothing changes.
            if (cd == null)
                return;
            projectService.AddConnection(cd);
            // A new connection becomes the active one, which also records its name in the project.
            ActiveConnection = cd;
        }

        public void AddConnection(string connstr)
        {
            var cd = new ConnectionData { ConnectionString = connstr };
            // Added from the string alone and not made active.
            projectService.AddConnection(cd);
        }

        public void EditConnection(Forms.Control parent, ConnectionData cd)
        {
            new ConnectionManager { ProjectPath = projectService.ProjectFile }.EditConnection(parent, cd, Providers);
            // The project is marked changed whatever the dialog did.
            projectService.Project.IsDirty = true;
        }

        public void RemoveConnection(ConnectionData cd)
        {
            // Disconnected before removal; if it was the active one, the active connection is
            // cleared too.
            Disconnect(cd);
            projectService.Project.ConnectionContainer.Connections.Remove(cd);
            if (ActiveConnection == cd)
                ActiveConnection = null;
            projectService.Project.IsDirty = true;
        }

        public bool Connect(ConnectionData cd)
        {
            bool connected = cd.Connect();
            // Only a successful connect makes the connection active.
            if (connected)
                ActiveConnection = cd;
            return connected;
        }

        public bool Connect()
        {
            // With no active connection this is false without trying.
            return ActiveConnection != null && Connect(ActiveConnection);
        }

        public bool Disconnect(ConnectionData cd)
        {
            return cd.Disconnect();
        }

        #endregion
    }
}
