/*
 * Serves a dashboard at run time on top of a loaded project. InitManager must be called first to
 * supply the BIProjectManager and project definition, because GetProvider, GetFiles and the
 * archive readers all depend on them. ParseQueries expands query references on a component: it
 * pulls stored query files out of the project archive through GetQuery and splits them into
 * individual queries. Parameter components registered with RegisterComponents are merged by
 * GetPrameters, and components added with AddComponents are redrawn in order by RefreshAll.
 * Service lookups through GetService resolve to the manager itself.
 */
using Cymevio.Analytics.Framework;
using Cymevio.BI.Data.Chart;
using Cymevio.BI.Data.Dashboard;
using Cymevio.BI.Data.Report;
using Cymevio.Business.Data.Project;
using Cymevio.Business.Data.Query;
using Cymevio.Business.Logic.Project;
using Cymevio.Common.IO;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Logic;
using Cymevio.Analytics.Dashboard.Core;
using Cymevio.Framework.Query;
using Cymevio.Framework.Services;
using System;
using System.Collections.Generic;
using Cymevio.Analytics.Dashboard.Core.Data;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Data;

namespace Cymevio.Analytics.Dashboard.Core
{
    public class DashboardManager : IDashboardService, IFrameworkServiceProvider
    {
        public NProjectDefinition Project;

        BIProjectManager projectManager;

        /// <summary>
        /// Archive folder that GetQuery reads stored query files from; GetFileFullPath takes its
        /// folder as an argument instead.
        /// </summary>
        private string archiveFolder = "Queries";

        /// <summary>
        /// Parameter sources that GetPrameters merges, filled by RegisterComponents.
        /// </summary>
        private List<IParameterDComponent> parComps = new List<IParameterDComponent>();
        /// <summary>
        /// Components that RefreshAll redraws, in the order they were added; adding the same
        /// component twice keeps both entries.
        /// </summary>
        private List<IDComponent> comps = new List<IDComponent>();

        public DashboardManager()
        {
        }

        public BIProjectManager ProjectManager
        {
            get { return projectManager; }
        }

        public void InitManager(BIProjectManager projectManager, NProjectDefinition project, string sfr)
        {
            this.projectManager = projectManager;
            this.Project = project;
        }

        /// <summary>
        /// Looks for the first connection whose name matches exactly, case included, and returns
        /// null when none does. Each call creates and connects a new provider instance.
        /// </summary>
        public DatabaseProvider GetProvider(string connName)
        {
            foreach (var conn in Project.ConnectionContainer.Connections)
            {
                if (conn.ConnectionName.Equals(connName))
                {
                    var provider = ProviderFactory.CreateProvider(conn.ProviderType);
                    provider.Connect(conn.ConnectionString);
                    return provider;
                }
            }
            return null;
        }

        public void ParseQueries(object obj)
        {
            // Throws InvalidCastException when obj is not a BaseDComponent.
            var comp = (BaseDComponent)obj;

           var queries = new NQueryInfoCollection();

            foreach (var queryInfo in comp.Queries)
            {
                // Only names that contain a dot and end in lowercase "query" are treated as stored
                // query files. For example, "sales.query" is expanded, while "orders" or
                // "Sales.Query" pass through unchanged.
                if (queryInfo.ObjectName.IndexOf('.') != -1 && queryInfo.ObjectName.EndsWith("query"))
                {
                    var query = GetQuery(queryInfo.ObjectName);
                    var machine = new QueryMachine();
                    // One stored definition can yield several queries, and each becomes its own
                    // entry named after its result.
                    var qitems = machine.ParseQuery(query.Definition);
                    foreach (var qitem in qitems)
                    {
                        var ninfo = new NQueryInfo();
                        ninfo.QueryText = qitem.Text;
                        ninfo.ObjectName = qitem.ResultName;
                        queries.Add(ninfo);
                    }
                }
                else
                {
                    queries.Add(queryInfo);
                }

            }

            // The new collection keeps the original order, with each expansion placed where its
            // reference stood.
            comp.Queries = queries;

        }

        /// <summary>
        /// Extracts the named file from the Queries archive folder to a temporary path and loads it
        /// there. Loading finishes inside the using block, before the TempFile is disposed.
        /// </summary>
        public NQueryData GetQuery(string queryName)
        {
            using (TempFile tf = new TempFile())
            {
                projectManager.ExtractFile(archiveFolder, queryName, tf.Path);
                var info = NQueryData.Load(tf.Path);
                return info;
            }
        }

        /// <summary>
        /// Returns the names of all project items of one kind. featureType must be exactly
        /// "Report", "Chart", "Query" or "Dashboard"; any other value gives an empty list.
        /// </summary>
        public List<string> GetFiles(string featureType)
        {
            var items = new List<string>();

            if (featureType == "Report")
            {
                foreach (NReportItem item in Project.Reports)
                {
                    items.Add(item.Name);
                }
            }
            else if (featureType == "Chart")
            {
                foreach (NChartItem item in Project.Charts)
                {
                    items.Add(item.Name);
                }
            }
            else if (featureType == "Query")
            {
                foreach (NQueryItem item in Project.Queries)
                {
                    items.Add(item.Name);
                }
            }
            else if (featureType == "Dashboard")
            {
                foreach (NDashboardItem item in Project.Dashboards)
                {
                    items.Add(item.Name);
                }
            }

            return items;
        }

        /// <summary>
        /// The archiveFolder parameter hides the field of the same name, so any archive folder can
        /// be read. The method returns the temporary path the file was extracted to.
        /// </summary>
        public string GetFileFullPath(string archiveFolder, string fileName)
        {
            TempFile tf = new TempFile();
            projectManager.ExtractFile(archiveFolder, fileName, tf.Path);

            return tf.Path;
        }

        public void RegisterComponents(IParameterDComponent parComp)
        {
            parComps.Add(parComp);
        }

        public void AddComponents(IDComponent comp)
        {
            comps.Add(comp);
        }

        /// <summary>
        /// Merges every registered component's parameters into one dictionary. A key returned by
        /// two components makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public Dictionary<string, string> GetPrameters()
        {
            var pPair = new Dictionary<string, string>();

            foreach (var item in parComps)
            {
                var pairs = item.GetParameters();
                foreach (var key in pairs.Keys)
                {
                    pPair.Add(key, pairs[key]);
                }
            }
            
            return pPair;
        }

        public void RefreshAll()
        {
            foreach (var comp in comps)
            {
                comp.VisualizeItem();
            }
        }

        /// <summary>
        /// Every branch returns this cast to T. The result is the manager itself when it implements
        /// T, and null otherwise.
        /// </summary>
        public T GetService<T>() where T : class
        {
            if (typeof(T) == typeof(IMessageService))
                return (this) as T;

            if (typeof(T) == typeof(IApplicationService))
                return (this) as T;

            return (this) as T;
        }

        public Dictionary<string, string> GetSettings()
        {
            var settings = new Dictionary<string, string>();



            return settings;
        }

        /// <summary>
        /// Creates a fresh T with its public parameterless constructor on each call; a T without
        /// one makes Activator throw.
        /// </summary>
        public T GetSettings<T>() where T : class
        {
            object obj = Activator.CreateInstance<T>();
            return obj as T;
        }

        public string GetTemplatePath(QueryType qtype, string dboName)
        {
            return null;
        }

        public DatabaseProvider Provider
        {
            get {return null; }
        }
    }
}
