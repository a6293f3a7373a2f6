/*
 * Runs a search definition against a database table on a BackgroundWorker and reports progress and
 * the final table through events. Unless full-text search is requested, the definition's
 * expressions are first compiled into an in-memory assembly whose DataSearch type is stored on the
 * definition. The table is then read in chunks, and every two chunks are handed to the map-reduce
 * manager, where DoMap searches each chunk and DoReduce merges them. The finished tasks are merged
 * into one result. Callers attach handlers, call DoSearch, may call Cancel, and receive the
 * outcome in OnSearchResultEvent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Data;
using Cymevio.Common.SystemX;
using System.Text;
using Cymevio.Core;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;
using System.Data.Common;
using System.CodeDom.Compiler;
using System.IO;
using System.Xml;
using Cymevio.Common;
using Cymevio.Common.Xml;

namespace Cymevio.Database.Search
{
    public class SearchManager : IDisposable
    {
        /// <summary>
        /// Progress event carrying a percentage from 10 to 100 and a status message.
        /// </summary>
        public delegate void SearchEventHandler(object source, int step, string msg);
        public event SearchEventHandler OnSearchEvent;

        /// <summary>
        /// Raised once per run with the result table, with the error, or with both null after a
        /// cancellation.
        /// </summary>
        public delegate void SearchResultEventHandler(object source, DataTable result, Exception exp);
        public event SearchResultEventHandler OnSearchResultEvent;

        private BackgroundWorker backWorker;
        private static ManualResetEvent[] resetEvents;

        public SearchManager()
        {
            InitBackWorker();
        }

        public void Dispose()
        {
            if (backWorker != null)
            {
                backWorker.Dispose();
                backWorker = null;
            }
        }

        /// <summary>
        /// Creates the worker only once; progress and cancellation support must be on for
        /// ReportProgress and CancelAsync to be allowed.
        /// </summary>
        private void InitBackWorker()
        {
            if (backWorker == null)
            {
                backWorker = new BackgroundWorker();
                backWorker.WorkerReportsProgress = true;
                backWorker.WorkerSupportsCancellation = true;
                backWorker.DoWork += new DoWorkEventHandler(backWorker_DoWork);
                backWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
                backWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ProgressChanged);
            }
        }

        /// <summary>
        /// The result event is raised without a null check, so its handler must be attached before
        /// DoSearch is called.
        /// </summary>
        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                OnSearchResultEvent(this, null, e.Error);
                return;
            }

            // A cancelled run reports neither a table nor an error; e.Result must not be read here
            // because it throws for cancelled runs.
            if (e.Cancelled)
            {
                OnSearchResultEvent(this, null, null);
                return;
            }

            OnSearchResultEvent(this, e.Result as DataTable, null);
        }

        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Every ReportProgress call passes a string as user state, so ToString only turns it
            // back into the message.
            SearchEventHandler handler = OnSearchEvent;
            if (handler != null)
                handler(this, e.ProgressPercentage, e.UserState.ToString());
        }

        /// <summary>
        /// Runs on the worker thread; exceptions thrown by MapSearch end up in e.Error of the
        /// completion handler.
        /// </summary>
        private void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            backWorker.ReportProgress(10, "Searching...");

            SearchThreadInfo info = e.Argument as SearchThreadInfo;
            MapSearch(info, e);
        }

        public void DoSearch(DatabaseProvider provider, DataTable table, SearchDefinition sd)
        {
            // A second call while a search is running is ignored without raising any event.
            if (backWorker.IsBusy)
                return;

            SearchThreadInfo info = new SearchThreadInfo();
            info.sd = sd;
            info.provider = provider;
            info.data = table;
            backWorker.RunWorkerAsync(info);
        }

        /// <summary>
        /// Stops the map-reduce work and requests worker cancellation; MapSearch notices the
        /// request only between chunk reads.
        /// </summary>
        public void Cancel()
        {
            mrManager.Cancel();
            this.backWorker.CancelAsync();
        }

        private void MapSearch(SearchThreadInfo info, DoWorkEventArgs e)
        {
            // Cleared at the start of each run; the chunk loop stops as soon as it is set.
            error = false;
            errorMessage = "";
            DatabaseProvider provider = info.provider;

            backWorker.ReportProgress(10, "Searching data...");

            string resultCode = info.sd.GetExpression();
            string editCode = info.sd.GetEditExpression();
            string strLastExp = Environment.NewLine + resultCode + editCode;
            var editValues = info.sd.GetEditValues();
            var searchValues = info.sd.GetSearchValues();

            // Compilation happens once per run before any data is read, so compile errors surface
            // as the run's error. The instance type stored here is what ExecuteCode instantiates
            // for each chunk.
            if (!info.sd.FullTextSearch)
            {
                var tmpInstance = CompileCode(resultCode, editCode, string.Empty);
                info.sd.LastExpression = strLastExp;
                info.sd.Instance = tmpInstance;
                info.sd.InstanceType = tmpInstance.GetType();
            }

            try
            {
                provider.ForceOpenConnection();

                long rowCount = provider.GetRowCountAsLong(info.sd.TableName);

                // Each key of the returned map and its value are passed to ExecuteQuery below to
                // read one chunk of the table.
                var selstep_pars = provider.ComputeSelectStepsAsLong(rowCount, 5000);

                string selectcmd = provider.GetSelectCmd(info.sd.Schema, info.sd.TableName, null);
                int count = 1;

                var smanagerTasks = new List<Task<DataTable>>();

                var maptable = new List<DataTable>();
                foreach (int index in selstep_pars.Keys)
                {
                    if (error)
                        break;

                    if (backWorker.CancellationPending)
                    {
                        // Setting e.Cancel marks the run as cancelled; the finally block still
                        // closes the connection.
                        e.Cancel = true;
                        return;
                    }

                    int count2 = selstep_pars[index];
                    DataTable sqldata = provider.ExecuteQuery(info.sd.TableName, selectcmd, index, count2);
                    // Chunks are named after the search table, and DoReduce later copies this name
                    // onto its merged table.
                    sqldata.TableName = info.sd.TableName;

                    maptable.Add(sqldata);

                    // Chunks are grouped in pairs per task, so five chunks produce three tasks
                    // holding 2, 2 and 1 tables.
                    if (maptable.Count == 2)
                    {
                        ProgressReporter reporter = null;

                        var sTask = mrManager.Start(
                            DoMap,
                            DoReduce,
                            provider,
                            reporter,
                            info.sd,
                            maptable.ToArray());

                        smanagerTasks.Add(sTask);
                        maptable.Clear();
                    }

                    // Reading covers the range up to 50 percent: with four chunks the steps are
                    // 12, 25, 37 and 50 after integer division.
                    int step = (count * 50) / selstep_pars.Keys.Count;
                    backWorker.ReportProgress(step, "Searching...");
                    count++;
                }

                // A leftover odd chunk gets a task of its own.
                if (maptable.Count > 0)
                {
                    ProgressReporter reporter = null;
                    var sTask = mrManager.Start(
                        DoMap,
                        DoReduce,
                        provider,
                        reporter,
                        info.sd,
                        maptable.ToArray());

                    smanagerTasks.Add(sTask);

                    maptable.Clear();
                }

                backWorker.ReportProgress(60, "Searching...");

                try
                {
                    var array = smanagerTasks.ToArray();
                    Task.WaitAll(array);
                }
                catch (AggregateException ae)
                {
                    // Each inner exception is unwrapped once, so that a TargetInvocationException
                    // from the reflected DoSearch call reports its cause. All messages are joined
                    // with newlines into one exception, which becomes the run's error.
                    ReadOnlyCollection<Exception> exceptions = ae.Flatten().InnerExceptions;
                    StringBuilder sb = new StringBuilder();
                    foreach (Exception exp in exceptions)
                    {
                        Exception realExp = exp.InnerException != null ? exp.InnerException : exp;
                        sb.Append(realExp.Message + "\n");
                    }
                    throw new Exception(sb.ToString());
                }

                backWorker.ReportProgress(80, "Searching...");

                DataTable result;
                // Edit runs return the old/new value log, matching the three text columns built by
                // the generated DataSearch; other runs reuse the schema of the passed table.
                if (info.sd.SearchType == SearchFunction.SearchAndEdit)
                {
                    result = new DataTable("OldNewTable");
                    result.Columns.Add("Field");
                    result.Columns.Add("OldValue");
                    result.Columns.Add("NewValue");
                }
                else
                {
                    result = info.data.Clone();
                }

                if (result.DataSet == null)
                {
                    // work on a temporary DataSet. This should wipe away all unwanted constraints etc.
                    var dataSet = new DataSet();
                    dataSet.Tables.Add(result);
                }

                // Disabling constraints lets Merge add rows from every task without key or
                // uniqueness checks.
                result.DataSet.EnforceConstraints = false;

                foreach (var tsk in smanagerTasks)
                {
                    // Every task has finished by now, so Result returns immediately.
                    result.Merge(tsk.Result);
                }

                backWorker.ReportProgress(100, "");
                e.Result = result;
            }
            finally
            {
                // Runs on success, error and cancellation alike, so the connection opened above is
                // closed in each case.
                provider.ForceCloseConnection();
            }
        }

        MapReduceManager mrManager = new MapReduceManager();

        /// <summary>
        /// Map step for one chunk: full-text runs filter rows directly, and other runs call the
        /// compiled search code.
        /// </summary>
        public DataTable DoMap(DataTable data, DatabaseProvider provider, ProgressReporter reporter, SearchDefinition sd)
        {

            SearchEngine engine = new SearchEngine();

            if (sd.FullTextSearch)
            {
                return engine.FullSearch(data, sd);
            }
            else
            {
                return ExecuteCode(provider, data, sd);
            }
        }

        /// <summary>
        /// Merges the mapped chunks of one task into a single table; with an empty array the table
        /// keeps the name ReduceData.
        /// </summary>
        public DataTable DoReduce(DataTable[] data)
        {
            DataTable result = new DataTable("ReduceData");
            if (data.Length > 0)
                result.TableName = data[0].TableName;

            foreach (DataTable table in data)
            {
                result.Merge(table);
            }

            return result;
        }

        private void ReduceData(DataTable data, List<string> paths)
        {
            foreach (string path in paths)
            {
                if (File.Exists(path))
                {
                    data.ReadXml(path);
                }

                try
                {
                    File.Delete(path);
                }
                catch (Exception)
                {
                }
            }
        }

        private bool error = false;
        private string errorMessage = "";

        private void DoSearch(object obj)
        {
            var info = obj as SearchThreadInfo;

            try
            {
                var searchEngine = new SearchEngine();

                if (info.sd.FullTextSearch)
                {
                    var result = searchEngine.FullSearch(info.data, info.sd);
                    result.WriteXml(info.outputPath);
                }
                else
                {
                    var result = this.ExecuteCode(info.provider, info.data, info.sd);
                    result.WriteXml(info.outputPath);
                }
            }
            catch (Exception exp)
            {
                this.error = true;
                this.errorMessage = exp.Message;
            }
            finally
            {
                resetEvents[info.Index].Set();
            }
        }


        /// <summary>
        /// Builds and compiles the search code and returns an instance of it.
        /// </summary>
        /// <param name="searchExp"></param>
        /// <param name="replaceExp"></param>
        /// <param name="methods"></param>
        /// <returns></returns>
        private object CompileCode(string searchExp, string replaceExp, string methods)
        {
            // The generated code must define Cymevio.Database.Data.Search.DataSearch. If it does
            // not, CreateInstance returns null.
            string code = new SearchCodeBuilder(searchExp, replaceExp, methods).ToString();
            // Compiles in memory as an x86 library; on failure the text of the first non-warning
            // error becomes the exception message.
            Microsoft.CSharp.CSharpCodeProvider cpd = new Microsoft.CSharp.CSharpCodeProvider();

            CompilerParameters cparams = new CompilerParameters
            {
                CompilerOptions = "/target:library /platform:x86 /optimize",
                GenerateExecutable = false,
                GenerateInMemory = true,
                IncludeDebugInformation = false
            };

            var references = InitAssemblies(null, "");
            foreach (string reference in references)
            {
                cparams.ReferencedAssemblies.Add(reference);
            }

            CompilerResults results = cpd.CompileAssemblyFromSource(cparams, new string[] { code });

            if (!results.Errors.HasErrors)
            {
                // Get the type
                object instance = results.CompiledAssembly.CreateInstance(
                    "Cymevio.Database.Data.Search.DataSearch");

                return instance;
            }
            else
            {
                // HasErrors is only true when a non-warning error exists, so First finds one here.
                throw new Exception(results.Errors.Cast<CompilerError>().First(er => !er.IsWarning).ErrorText);
            }

        }

        /// <summary>
        /// Inits all assemblies we need
        /// </summary>
        /// <param name="appPath"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public List<string> InitAssemblies(DatabaseProvider provider, string appPath)
        {
            // Returns file paths for the compiler: the assemblies holding the listed program
            // types, plus any already loaded, non-dynamic assembly whose file name is one of the
            // four framework names. A framework assembly not yet loaded into the AppDomain is not
            // referenced.
            List<string> list = new List<string>();

            List<String> matchingNames = new List<String>();
            matchingNames.Add("System.dll");
            matchingNames.Add("System.Data.dll");
            matchingNames.Add("System.Core.dll");
            matchingNames.Add("System.Xml.dll");

            list.Add(typeof(SearchManager).Assembly.Location);     // Database.Base
            list.Add(typeof(XmlUtil).Assembly.Location);            // common framework
            list.Add(typeof(Common.Framework.Log.LogService).Assembly.Location);
            list.Add(typeof(DatabaseProvider).Assembly.Location);
            list.Add(typeof(Objects.Connection.BaseConnectionInfo).Assembly.Location);

            foreach (Assembly ass in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Dynamic assemblies have no file location, so they are skipped before Location is
                // read.
                if (!ass.IsDynamic)
                {
                    string name = ass.Location;
                    string name2 = Path.GetFileName(name);
                    if (matchingNames.Contains(name2))
                    {
                        list.Add(name);
                    }
                }
            }

            return list;
        }

        private DataTable ExecuteCode(DatabaseProvider provider, DataTable dtable, SearchDefinition sd)
        {
            // Argument order must match the generated DoSearch(provider, table, sd) signature; a
            // fresh instance is created for every chunk.
            object[] pars = new List<object>(2) { provider, dtable, sd }.ToArray();
            object instance = Activator.CreateInstance(sd.InstanceType);
            // Invoke wraps exceptions from DoSearch in a TargetInvocationException, which
            // MapSearch unwraps when reporting errors.
            DataTable result = (DataTable)sd.InstanceType.GetMethod("DoSearch").Invoke(instance, pars);

            return result;
        }
    }
}
