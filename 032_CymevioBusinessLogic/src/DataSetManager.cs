/*
 * Turns dataset script files stored under a project's "DataSets" module into ADO.NET DataSets. The
 * core GetDataSet reads the script and merges caller parameters into it or into a parameter map.
 * It parses the script for a dataset name and relations, runs it through a script engine built for
 * the item's provider, then adds the relations. The name-based overloads look up the project item,
 * refresh its provider and turn collected errors into exceptions. GetDataSetList expands a
 * container script into several DataSets. The engine fields are reassigned on each call, so their
 * state belongs to the latest call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Cymevio.Framework.Services;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.Project;
using Cymevio.Business.Data.Query;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Gui;
using Cymevio.Common.IO;
using Cymevio.Common.Utility;
using Cymevio.Database.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Engine;

namespace Cymevio.Business.Logic
{
    public class DataSetManager
    {
        const string DataSetsName = "DataSets";
        const string DataSetFileExtension = ".dset";
        const string DataSetContainerFileExtension = ".dscon";
        IScriptEngine sqlScriptEngine;
        IScriptEngine scriptEngine;
        /// <summary>
        /// One parser instance is reused by every GetDataSet call: Parse fills its name and
        /// relations, and BuildRelations later in the same call reads them back.
        /// </summary>
        DataSetScriptEngine dataSetEngine = new DataSetScriptEngine();
        IMainService mainService;
        IProjectService ips;

        public DataSetManager(IMainService mainService, IProjectService ips)
        {

            this.ips = ips;
            this.mainService = mainService;
        }

        /// <summary>
        /// Does nothing if the item already holds data. Otherwise it reads the file from the item's
        /// own module through the passed service, not the field, and caches the loaded query on the
        /// item.
        /// </summary>
        public void LoadItem(ProjectItem item, IProjectService ips)
        {
            if (item.Data != null)
                return;

            System.IO.Stream layoutStream = ips.GetFile(item.ModuleName, item.Name);
                NQueryData query = new NQueryData();
                query.LoadQuery(layoutStream, item.Name);
                item.Data = query;
        }


        /// <summary>
        /// Reuses the item's cached NQueryData when present; otherwise it loads one from the
        /// DataSets module without storing it on the item. Either way, it creates a new engine
        /// chosen from the file name and parses the definition into Queries again.
        /// </summary>
        public NQueryData GetQueryDef(ProjectItem projItem)
        {
            NQueryData query;
            if (projItem.Data == null || !(projItem.Data is NQueryData))
            {

                query = new NQueryData();
                System.IO.Stream layoutStream = ips.GetFile(DataSetsName, projItem.Name);
                query.LoadQuery(layoutStream, projItem.Name);
            }
            else
            {
                query = (NQueryData)projItem.Data;
            }


            ScriptEngineType type = ScriptEngineFactory.GetScriptEngineType(projItem.Name);

            scriptEngine = ScriptEngineFactory.CreateEngine(type, mainService, ips, query.DbProvider);
            query.Queries = scriptEngine.ParseScript(query.Definition);

            return query;
            
        }

        #region HELPERS

        /// <summary>
        /// For example, "sales.q1.dset" gives "sales.q1" without the extension, then "sales_q1"
        /// after dots become underscores.
        /// </summary>
        static string GetDataSetNameFromFile(string dsetName)
        {
            if (string.IsNullOrEmpty(dsetName))
                return string.Empty;
            else
                return System.IO.Path.GetFileNameWithoutExtension(dsetName).Replace('.', '_');
        }

        #endregion

        #region GetDataSet NEW
        /// <summary>
        /// Failures are not thrown here: they are collected into errorMsg, and the DataSet is
        /// returned anyway, possibly with only some of its tables.
        /// </summary>
        public DataSet GetDataSet(IProjectService ips, ProjectItem pitem, Dictionary<string, string> paramsDic, bool designMode, out string errorMsg)
        {
            errorMsg = string.Empty;
            DataSetEx customDs = new DataSetEx(GetDataSetNameFromFile(pitem.Name));
            customDs.BeginInit();
            customDs.Provider = pitem.DbProvider;
            customDs.FileName = pitem.Name;
            customDs.Tag = pitem;

            try
            {
                string script = string.Empty;

                using (StreamReader sr = new StreamReader(ips.GetFile(DataSetsName, pitem.Name), Encoding.UTF8))
                {
                    script = sr.ReadToEnd();
                }
                Dictionary<string, string> sqlParams = new Dictionary<string, string>();
                if (paramsDic != null)
                {
                    // A key "id" becomes "@id". Only keys that actually occur in the script are
                    // used; the others are dropped.
                    foreach (string key in paramsDic.Keys)
                    {
                        string newKey = key;
                        if (!newKey.StartsWith("@"))
                            newKey = "@" + key;
                        // SQL takes the values as command parameters; the NoSQL engines take none,
                        // so their scripts get the values written in.
                        if (script.Contains(newKey) && pitem.DbProvider is NoSqlProvider)
                            script = script.Replace(newKey, paramsDic[key]);
                        else if (script.Contains(newKey))
                            sqlParams[newKey] = paramsDic[key];
                    }
                }
                dataSetEngine.Parse(script);
                // A name declared in the script wins; an empty one keeps the name derived from the
                // file.
                customDs.DataSetName = dataSetEngine.DataSetName != string.Empty ? dataSetEngine.DataSetName : customDs.DataSetName;
                
                // A fresh engine is created per call. If the item has no provider, this returns
                // null and the next line throws, which the catch turns into an error message.
                IScriptEngine scriptEngine = GetScriptEngine(pitem);
                
                scriptEngine.SplitDateTimeColumn = true;

                List<DataSet> dsList = new List<DataSet>(1);
                dsList.Add(customDs);
                
                string engineError = string.Empty;
                // Collects the description of every query that reports Error status, each with a
                // leading space, e.g. " bad column". Engine errors therefore end up in errorMsg
                // rather than as exceptions.
                scriptEngine.ExecuteWorker.ProgressChanged += (s, e) => { var qi = e.UserState as BaseQueryInfo; if (qi != null && qi.QueryStatus == Cymevio.Database.Query.QueryStatus.Error) engineError += " " + qi.Description; };
                scriptEngine.ExecuteScriptSynch(pitem.DbProvider,dsList, sqlParams, script, null);
                errorMsg += engineError;

                // Runs after execution so the tables that the relations refer to already exist.
                dataSetEngine.BuildRelations(customDs, dataSetEngine.Relations);

            }
            catch (Exception ex)
            {
                errorMsg = errorMsg + " " + ex.Message;
            }

            return customDs;
        }

        #endregion

        #region GetScriptEngine

        /// <summary>
        /// Builds a new engine from the item name and provider on every call and also stores it in
        /// sqlScriptEngine. It returns null when the item has no provider.
        /// </summary>
        IScriptEngine GetScriptEngine(ProjectItem pitem)
        {
            IScriptEngine currentScriptEngine = null;
            if (pitem.DbProvider != null)
            {
                sqlScriptEngine = ScriptEngineFactory.CreateEngine(pitem.Name, null, null, pitem.DbProvider);
                currentScriptEngine = sqlScriptEngine;
            }
            return currentScriptEngine;
        }
        #endregion

        /// <summary>
        /// Searches the current project for teh provided dataset name. 
        /// The parameters are used to parse the file for params. 
        /// Useful for parameter linking.
        /// </summary>
        /// <param name="dsetName"></param>
        /// <param name="paramsDic"></param>
        /// <returns></returns>
        public DataSet GetDataSet(string dsetName, Dictionary<string, string> paramsDic)
        {
            // Splits the combined name into module and item parts before delegating.
            DataSourcePath path = ParseDataSource(dsetName);
            return GetDataSet(path.moduleName, path.itemName, paramsDic);
        }

        public DataSet GetDataSet(string moduleName, string dsetName, Dictionary<string, string> paramsDic)
        {
            if (string.IsNullOrEmpty(dsetName))
                return null;
            
            if (this.ips != null)
            {
                ProjectItem item = ips.GetProjectItem(moduleName, dsetName);
                
                // The provider is re-resolved when it is missing or its connection name no longer
                // matches the item's DataSource, so a changed data source takes effect.
                if (item.DbProvider == null)
                    item.DbProvider = ips.GetDbProvider(item.DataSource);
                else if (item.DbProvider.ConnectionData.ConnectionName != item.DataSource)
                    item.DbProvider = ips.GetDbProvider(item.DataSource);

                string errMsg = "";
                DataSet ds = GetDataSet(ips, item, paramsDic, false, out errMsg);
                // Any collected error, engine or exception, becomes an InvalidOperationException.
                // Trim drops the leading space added when the messages were joined.
                if (errMsg.Length > 0)
                    throw new InvalidOperationException(errMsg.Trim());
                return ds;
            }

            // Without a project service, there is nothing to resolve the item against.
            return null;
        }

        public static DataSourcePath ParseDataSource(string dataSource)
        {
            return DataSourceHelper.ParseDataSource(dataSource);
        }

        public DataSet GetDefaultDataSet(string dataSourceName, Dictionary<string, string> paramsDic)
        {
            return GetDataSet(dataSourceName, paramsDic);
        }

        /// <summary>
        /// Replaces the stored project service with the one passed in. For example,
        /// "a.dset;q1.sql\r\n-- note" splits into "a.dset", "q1.sql" and "-- note". The comment is
        /// skipped, "q1.sql" is executed as a project item, and "a.dset" is loaded as a dataset.
        /// </summary>
        public List<DataSet> GetDataSetList(IProjectService ips, ProjectItem pitem, Dictionary<string, string> paramsDic, bool designMode)
        {
            this.ips = ips;
            string script = "";

            using (StreamReader sr = new StreamReader(ips.GetFile(DataSetsName, pitem.Name), Encoding.UTF8))
            {
                script = sr.ReadToEnd();
            }
            string[] lines = script.Split (new char[] {';','\r','\n' }, StringSplitOptions.RemoveEmptyEntries);
            List<DataSet> dss = new List<DataSet>();
            foreach (string line in lines)
            {
                if (line.StartsWith("--") || line.StartsWith("#"))
                    continue;
                // Any entry whose extension is not ".dset" is run through the project service;
                // ".dset" entries take the GetDataSet path, which throws on errors.
                if(Path.GetExtension(line) != DataSetFileExtension)
                {
                    string errMsg = "";
                    string partFileName = line;
                    DataSourcePath path = ParseDataSource(partFileName);
                    List<DataSet> dsTemp = ips.ExecuteItem(path.moduleName, path.itemName, paramsDic, out errMsg);
                    // A null result means execution failed; an empty list simply adds nothing.
                    if (dsTemp == null)
                        throw new InvalidOperationException(errMsg);
                    foreach (DataSet ds in dsTemp)
                    {
                        // The invariant culture and case-insensitive comparisons are set only on
                        // executed results, not on ".dset" results.
                        ds.Locale = System.Globalization.CultureInfo.InvariantCulture;
                        ds.CaseSensitive = false;

                        dss.Add(ds);
                    }
                }
                else
                {
                    DataSet ds = GetDataSet(line, paramsDic);
                    dss.Add(ds);
                }
            }
            return dss;
        }
    }
}
