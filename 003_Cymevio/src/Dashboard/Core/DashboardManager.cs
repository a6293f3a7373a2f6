/*
 * Serves a dashboard's data from one loaded project. It opens and reuses database providers per
 * connection, merges the parameters of registered components, and loads data sets and data set
 * lists, caching each by name. InitManager must run before any data call, because it sets the
 * project, the services and the loaders. Loads go to the external provider when one is set, and to
 * the local DataSetManager otherwise. List names that are neither lists nor single sets are run by
 * a module through ExecuteItem. RefreshAll empties both caches and then redraws each added widget.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.Project;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic;
using Cymevio.Business.Logic.Renderer;
using Cymevio.Dashboard.Core.Parameters;
using Cymevio.Database.Main;
using Cymevio.Database.Objects;
using Cymevio.Language.Expression;
using Cymevio.Business.OLAP;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework;
using System.IO;
using Cymevio.Framework.Services;

namespace Cymevio.Dashboard.Core
{
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public class DashboardManager : ApplicationManager, IDashboardService, IDataSetProvider
    {
        public string ProjectDirPath = string.Empty;
        private readonly List<IDWidget> comps = new List<IDWidget>();
        private readonly List<IParameterDComponent> parComps = new List<IParameterDComponent>();
        private readonly List<NProjectDefinition> projects = new List<NProjectDefinition>();
        private DataSetManager dsetMan;
        private List<DatabaseProvider> providers = new List<DatabaseProvider>();
        private IProjectService ips;
        private List<BaseModule> _Modules = new List<BaseModule>();
        /// <summary>
        /// Holds data sets keyed by name after the '.query' rewrite. The key is case-sensitive and
        /// does not include the parameters.
        /// </summary>
        private Dictionary<string, DataSet> dataSetCache = new Dictionary<string, DataSet>();
        /// <summary>
        /// Holds data set lists keyed by the name as given, case-sensitive. The project item and
        /// the parameters are not part of the key.
        /// </summary>
        private Dictionary<string, List<DataSet>> dataSetListCache = new Dictionary<string, List<DataSet>>();
        /// <summary>
        /// When this is not null, every data set and list load goes to it and dsetMan is skipped.
        /// </summary>
        private IDataSetProvider externaldsProvider = null;
        private IConfigService configService = null;

        /// <summary>
        /// ExecuteItem creates each of these on the first use of its module name and keeps it for
        /// the life of the manager.
        /// </summary>
        private BaseModule rmodule = null;
        private BaseModule pymodule = null;
        private BaseModule smodule = null;
        private BaseModule omodule = null;
        private BaseModule pvmodule = null;

        public DashboardManager()
        {
            ProjectManager = new ProjectManager();
        }

        /// <summary>
        /// Must run before any data set is loaded. It hands the project and the project service to
        /// ProjectManager, keeps the external provider and the config service, and builds dsetMan
        /// over ProjectManager.
        /// </summary>
        public void InitManager(IDataSetProvider externaldsProvider, IProjectService ips, IConfigService configService, NProjectDefinition project, string sfr)
        {
            ProjectManager.Project = project;
            ProjectManager.ips_extern = ips;
            this.ips = ips;
            this.externaldsProvider = externaldsProvider;
            this.configService = configService;
            dsetMan = new DataSetManager(null, ProjectManager);
        }

        public List<BaseModule> Modules { get { return _Modules; } set { _Modules = value; } }

        public DbObjectCollection<DbObject> Items { get { return ProjectManager.Project.Items; } }

        public List<DatabaseProvider> DbProviders { get { return providers; } set { providers = value; } }

        public List<DbObject> GetDataSourceObjects(string featureType)
        {
            List<DbObject> objs = ips.GetDataSourceObjects(null);
            return objs;
        }

        /// <summary>
        /// Merges the parameters of every registered component into one dictionary whose keys
        /// ignore case. Add throws on a repeated key, so "Year" from one component and "YEAR" from
        /// another make the whole call fail.
        /// </summary>
        public Dictionary<string, string> GetPrameters()
        {
            Dictionary<string, string> pDic = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var pc in parComps)
            {
                Dictionary<string, string> pList = pc.GetParameters();
                foreach (var k in pList.Keys)
                {
                    pDic.Add(k, pList[k]);
                }
            }

            return pDic;
        }

        /// <summary>
        /// The caches are cleared first, so any data a widget asks for during VisualizeItem is
        /// loaded again rather than served from before the refresh.
        /// </summary>
        public void RefreshAll()
        {
            ClearCache();
            foreach (var comp in comps)
            {
                comp.VisualizeItem();
            }
        }

        /// <summary>
        /// Matches the connection name ignoring case. The first match wins, and an unknown name
        /// gives an empty string.
        /// </summary>
        public string GetConnectionString(string connName)
        {
            foreach (ConnectionData cd in ProjectManager.Project.ConnectionContainer.Connections)
            {
                if (cd.ConnectionName.Equals(connName, StringComparison.OrdinalIgnoreCase))
                {
                    return cd.ConnectionString;
                }
            }
            return string.Empty;
        }

        public DatabaseProvider GetProvider(string connName)
        {
            return GetProvider(connName, string.Empty);
        }

        /// <summary>
        /// First reuses a provider whose ConnectionPath equals connName, ignoring case. Otherwise
        /// it builds, connects and keeps a provider for the project connection of that name.
        /// Returns null when neither list has the name.
        /// </summary>
        public DatabaseProvider GetProvider(string connName, string connString)
        {
            foreach (DatabaseProvider tmpProvider in DbProviders)
            {
                if (tmpProvider != null)
                {
                    if (tmpProvider.ConnectionPath.Equals(connName, StringComparison.OrdinalIgnoreCase))
                    {
                        return tmpProvider;
                    }
                }
            }

            foreach (ConnectionData cd in ProjectManager.Project.ConnectionContainer.Connections)
            {
                if (cd.ConnectionName.Equals(connName, StringComparison.OrdinalIgnoreCase))
                {
                    DatabaseProvider provider = Cymevio.Database.Provider.ProviderFactory.CreateProvider(cd.ProviderType);

                    provider.ConnectionData = cd;
                    // Sets the project file's folder plus a backslash: C:\data\sales.prj gives
                    // C:\data\.
                    provider.ProjectDirPath = Path.GetDirectoryName(ProjectManager.Project.ProjectFilePath) + "\\";
                    // An empty connString connects with the stored connection string. Any other
                    // value is used for this connection instead, and the stored ConnectionData is
                    // left as it is.
                    if (connString == string.Empty)
                    {
                        provider.Connect(cd.ConnectionString);
                    }
                    else
                    {
                        provider.Connect(connString);
                    }
                    // The provider is kept only after Connect returns, so a provider whose Connect
                    // throws is not kept.
                    DbProviders.Add(provider);
                    return provider;
                }
            }

            return null;
        }

        public void AddProject(NProjectDefinition project)
        {
            ProjectManager.Project = project;
            projects.Add(project);
        }

        public ProjectItem GetProjectItem(string archiveFolder, string fileName)
        {
            foreach (ProjectItem pitem in GetItems(archiveFolder))
            {
                if (pitem.Name.Equals(fileName, StringComparison.OrdinalIgnoreCase))
                {
                    return pitem;
                }
            }
            return null;
        }

        public DbObjectCollection<DbObject> GetItems(string moduleName)
        {
            if (ProjectManager.Project == null) return new DbObjectCollection<DbObject>();
            return ProjectManager.Project.GetItems(moduleName, "");
        }

        public void RegisterComponents(IParameterDComponent comp)
        {
            parComps.Add(comp);
        }

        public void AddComponents(IDWidget comp)
        {
            comps.Add(comp);
        }

        #region IDashboardService Members

        public IProjectService ProjectService
        {
            get
            {
                return ProjectManager;
            }
            set
            {
                ProjectManager = (ProjectManager)value;
            }
        }

        #endregion IDashboardService Members

        /// <summary>
        /// The binding is split into Source, Table and Column parts. The Source set is loaded
        /// through GetDataSet and its cache, and the column is read from the first row of the
        /// table.
        /// </summary>
        public object GetData(string binding, Dictionary<string, string> paramsDic)
        {
            if (string.IsNullOrEmpty(binding))
            {
                return null;
            }
            Dictionary<string, string> pathDic = BaseRenderer.GetSourceAndPathFromBinding(binding);
            string dataSourceName = pathDic["Source"];
            if (dataSourceName == "" || pathDic["Table"] == "" || pathDic["Column"] == "")
                return null;
            DataTable dt = GetDataSet(dataSourceName, paramsDic).Tables[pathDic["Table"]];
            string columnPath = pathDic["Column"];
            // Only row 0 is read. An empty table throws, and so does a table name the set lacks,
            // because that lookup gives null.
            return dt.Rows[0][columnPath];
        }

        public DataSet GetDataSet(string dsName, Dictionary<string, string> paramsDic)
        {
            return GetDataSet(dsName, paramsDic, false);
        }

        public DataSet GetDefaultDataSet(string dataSourceName, Dictionary<string, string> paramsDic)
        {
            return GetDataSet(dataSourceName, paramsDic, false);
        }

        public DataSet GetDataSet(string dsName, Dictionary<string, string> paramsDic, bool demo)
        {
            if (string.IsNullOrEmpty(dsName))
            {
                return null;
            }

            // Every '.query' in the name becomes '.dset', so "Sales.query" and "Sales.dset" share
            // one cache entry and one load.
            dsName = dsName.Replace(".query", ".dset");

            DataSet ds = null;
            // Parameters are not part of the key. After "Sales.dset" loads with Region=North, a
            // call with Region=South returns the North set until ClearCache runs.
            if (!dataSetCache.TryGetValue(dsName, out ds))
            {
                if (externaldsProvider != null)
                {
                    ds = externaldsProvider.GetDefaultDataSet(dsName, paramsDic);
                }
                else
                {
                    ds = dsetMan.GetDataSet(dsName, paramsDic);
                }

                // A null result is cached too, so a load that gives none is not retried until
                // ClearCache runs; a failed load throws and is not cached.
                dataSetCache.Add(dsName, ds);
            }

            return ds;

        }

        /// <summary>
        /// An empty name gives a new empty list, which is not cached. Otherwise the first load for
        /// a name decides the result of every later call with that name until ClearCache runs.
        /// </summary>
        public List<DataSet> GetDataSetList(ProjectItem pitem, string dsName, Dictionary<string, string> paramsDic)
        {
            List<DataSet> dslist = new List<DataSet>();

            if (string.IsNullOrEmpty(dsName))
            {
                return dslist;
            }

            // TryGetValue sets dslist to null on a miss, so the list created above is returned
            // only for an empty name.
            if (!dataSetListCache.TryGetValue(dsName, out dslist))
            {
                if (externaldsProvider != null)
                {
                    dslist = externaldsProvider.GetDataSetList(pitem, dsName, paramsDic);
                }
                else
                {
                    dslist = _GetDataSetList(pitem, dsName, paramsDic);
                }

                dataSetListCache.Add(dsName, dslist);
            }

            return dslist;
        }

        #region ICache Members

        public void ClearCache()
        {
            dataSetListCache.Clear();
            dataSetCache.Clear();
        }

        #endregion ICache Members

        /// <summary>
        /// Reads through the config service given to InitManager. Before InitManager runs,
        /// configService is null and this throws.
        /// </summary>
        public override string GetValue(string key)
        {
            string value = configService.GetValue(key);
            return value;
        }

        /// <summary>
        /// Chooses by the ending of the item name, ignoring case. "Q1.dsetlist" loads a list
        /// through dsetMan. "Q1.dset" or "Q1.query" wraps the one set from GetDataSet in a list.
        /// Any other name, such as "Q1.r", is run by ExecuteItem.
        /// </summary>
        public List<DataSet> _GetDataSetList(ProjectItem pitem, string dataSourceName, Dictionary<string, string> paramsDic)
        {
            // Find the Module name and Item name for the dsname
            DataSourcePath dsp = DataSetManager.ParseDataSource(dataSourceName);

            if (dsp.itemName.EndsWith("dsetlist", StringComparison.OrdinalIgnoreCase))
            {
                ProjectItem dataSetItem = ProjectManager.Project.GetProjectItem(dsp.moduleName, dsp.itemName);
                return dsetMan.GetDataSetList(ProjectManager, dataSetItem, paramsDic, false);
            }
            else if (dsp.itemName.EndsWith("dset", StringComparison.OrdinalIgnoreCase)
                || dsp.itemName.EndsWith("query", StringComparison.OrdinalIgnoreCase))
            {
                DataSet ds = GetDataSet(dataSourceName, paramsDic, false);
                List<DataSet> dslist = new List<DataSet>();
                dslist.Add(ds);
                return dslist;
            }
            else
            {
                return ExecuteItem(dsp.moduleName, dsp.itemName, pitem, paramsDic);
            }
        }

        /// <summary>
        /// Maps the module name, compared case-sensitively, to one of five module types, each
        /// created once and then reused; an unknown name returns null. When the item named itemName
        /// is found among the module's items, it replaces the pitem given. The item is then loaded
        /// and run with the parameters. An exception, or no item at all, gives an empty list.
        /// </summary>
        public List<DataSet> ExecuteItem(string moduleName, string itemName, ProjectItem pitem, Dictionary<string, string> paramsDic)
        {
            try
            {
                BaseModule bm = null;
                if (moduleName.Equals("RSta"))
                {
                    if (rmodule == null)
                    {
                        rmodule = new Cymevio.Business.RProject.RModule();
                    }
                    bm = rmodule;
                }
                else if (moduleName.Equals("Python"))
                {
                    if (pymodule == null)
                    {
                        pymodule = new Cymevio.Scripting.Python.PythonModule();
                    }
                    bm = pymodule;
                }
                else if (moduleName.Equals("Scripts"))
                {
                    if (smodule == null)
                    {
                        smodule = new ScriptsModule();
                    }
                    bm = smodule;
                }
                else if (moduleName.Equals("OLAP"))
                {
                    if (omodule == null)
                    {
                        omodule = new CrossTableModule();
                    }
                    bm = omodule;
                }
                else if (moduleName.Equals("PowerViews"))
                {
                    if (pvmodule == null)
                    {
                        pvmodule = new PowerViewModule();
                    }
                    bm = pvmodule;
                }
                if (bm == null)
                {
                    return null;
                }
                // These are set on every call, so a reused module always works against this
                // manager and the current ProjectManager.
                bm.ims = this;
                bm.ifsp = this;
                bm.ips = ProjectManager;
                bm.DataSetProvider = this;
                foreach (DbObject dbo in bm.GetItems(false, null, moduleName))
                {
                    if (dbo.Name == itemName)
                    {
                        pitem = dbo as ProjectItem;
                        break;
                    }
                }
                if (pitem != null)
                {
                    // The content is read from the project file for this module and item just
                    // before the run.
                    pitem.DataAsStream = ProjectManager.GetFile(moduleName, pitem.Name);
                    return bm.ExecuteItem(pitem, paramsDic);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("ExecuteItem failed for {0}/{1}: {2}", moduleName, itemName, ex);
            }

            // After an exception, or when no item was found, callers get an empty list rather than
            // null.
            return new List<DataSet>(0);
        }
    }
}
