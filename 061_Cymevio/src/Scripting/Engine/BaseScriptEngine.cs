/*
 * Runs database scripts and turns everything they produce into BaseQueryInfo result events. The
 * abstract _ExecuteScript does the actual execution, either on the caller's thread through the
 * ExecuteScriptSynch overloads or on a BackgroundWorker through ExecuteScript. The
 * FireQueryResult, Output, Visualize*, Log and FireTotalResult members build BaseQueryInfo objects
 * and pass them to FireQueryResult(object, BaseQueryInfo), which sends them as progress reports of
 * that worker. A shared stopwatch and counter stamp those outputs with elapsed milliseconds and a
 * running number. AfterQuery reworks a result table from per-query attributes holding JSON
 * dictionaries, adding or rewriting columns through the string, convert, regex, file and URL
 * helpers and SplitDateTimes.
 */
using Newtonsoft.Json;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data.Query;
using Cymevio.Database.Provider.Parser;
using Cymevio.Database.Query;
using Cymevio.Framework.Services;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.Engine.Net.Builder;
using Cymevio.Scripting.Engine.Sql;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Cymevio.Scripting.Engine
{
    /// <summary>
    /// One object implements the engine, script and output service contracts, which is why
    /// GetService returns this same instance for every requested type except DatabaseProvider.
    /// </summary>
    public abstract class BaseScriptEngine : IScriptEngine, IScriptService, IOutputService
    {
        /// <summary>
        /// Used by ExecuteSubQuery, where mainService resolves a connection name to a provider, and
        /// both services are handed to the factory that builds the engine for that sub-query.
        /// </summary>
        public IProjectService projectService;
        public IMainService mainService;

        public const string NetFrameWorkVersion = "v4.6.2";
        public const string CompilerVersion = "v4.0";
        public const string EngineClassName = "Cymevio.Scripting.ScriptEngine";

        /// <summary>
        /// Created in the constructor with the argument false, so derived engines always start with
        /// a builder available.
        /// </summary>
        public BaseScriptBuilder scriptBuilder;
        public CodeDomProvider compiler;
        public CompilerParameters compParams;
        public Assembly assembly;
        /// <summary>
        /// Set to true by Cancel, but only while the worker is busy.
        /// </summary>
        public object linqEngine;
        public DatabaseProvider provider;
        public bool cancelQuery;

        public DatabaseProvider DbProvider { get; set; }
        public IFrameworkServiceProvider IFSProvider { get; set; }

        /// <summary>
        /// Created once by InitExecutingWorker. Only its DoWork handler is attached in this class,
        /// and FireQueryResult(object, BaseQueryInfo) and Cancel report through it.
        /// </summary>
        private BackgroundWorker executeWorker;

        /// <summary>
        /// Chosen by SetProvider to match the provider. Cancel forwards to it whether or not the
        /// worker is running.
        /// </summary>
        protected BaseLangParser queryParser;
        protected ExtensionEngine extensionEngine;

        public delegate void FinishedEventHandler(object source, string msg, Exception exp);
        public delegate void WorkEventHandler(object source, int step, string msg);

        /// <summary>
        /// Holds the percent from the last LogMessage call that passed one, so the overload without
        /// a percent can report at the same level.
        /// </summary>
        private int lastPercent;

        /// <summary>
        /// Every execution path in this class ends here. The overloads pass null for whichever of
        /// result set, parameter dictionary and sub-scripts they do not take, so an implementation
        /// has to accept nulls in those arguments.
        /// </summary>
        protected abstract ExecuteResultData _ExecuteScript(DatabaseProvider provider, DataSet result,
           List<DataSet> dsList, Dictionary<string, string> paramsDic, string script, string[] subScripts);

        /// <summary>
        /// Every FireQueryResult overload and FireTotalResult funnels into this method. It hands
        /// the query info to the worker as the UserState of a progress report at percent 0, which
        /// needs the WorkerReportsProgress flag that InitExecutingWorker sets.
        /// </summary>
        public void FireQueryResult(object sender, BaseQueryInfo qi)
        {
            executeWorker.ReportProgress(0, qi);
        }
        public bool IsFreemium { get; set; } = false;
        public int NumberOfFreeItems { get; set; } = 5;
        public bool SplitDateTimeColumn { get; set; } = false;
        public bool ReplaceParamtersWithDefaultValue = false; 

        /// <summary>
        /// Creates the worker here, so ExecuteScript, Cancel and the result events have one to use
        /// before Init or SetProvider are called.
        /// </summary>
        public BaseScriptEngine()
        {
            scriptBuilder = new BaseScriptBuilder(false);
            InitBackWorkers();
        }

        /// <summary>
        /// Routes finalization through Dispose. The disposed flag keeps the body to a single run,
        /// whether Dispose was already called explicitly or not.
        /// </summary>
        ~BaseScriptEngine()
        {
            Dispose();
        }

        /// <summary>
        /// The cancel message goes out at percent 100, then the flag is set and cancellation is
        /// requested, but only when a run is in progress. The parser is told to cancel even when
        /// the worker is idle.
        /// </summary>
        public virtual void Cancel()
        {
            if (executeWorker.IsBusy)
            {
                executeWorker.ReportProgress(100, "Cancelling...");
                cancelQuery = true;
                executeWorker.CancelAsync();
            }
            if (queryParser != null)
                queryParser.Cancel();
        }

        protected bool disposed = false;
        /// <summary>
        /// Sets the flag first, so a second call, including the one from the finalizer, does
        /// nothing. It cancels and releases the worker and stops the shared stopwatch.
        /// </summary>
        public virtual void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
                if (executeWorker != null)
                {
                    executeWorker.CancelAsync();
                    executeWorker.Dispose();
                }
                if (watch != null)
                    watch.Stop();
            }
        }

        private bool _FireResultEvents = true;
        public bool FireResultEvents
        {
            get { return _FireResultEvents; }
            set { _FireResultEvents = value; }
        }

        public event WorkEventHandler OnWorkEvent;
        public event FinishedEventHandler OnFinishedEvent;

        public void InitBackWorkers()
        {
            InitExecutingWorker();
        }

        /// <summary>
        /// Empty virtual hooks; derived engines override them to do their own setup.
        /// </summary>
        public virtual void Init()
        {

        }
        public virtual void Init(object[] args)
        {

        }
        public BackgroundWorker ExecuteWorker
        {
            get { return executeWorker; }
        }

        /// <summary>
        /// The null check keeps repeated calls from creating a second worker or attaching the
        /// DoWork handler twice, which would run each script twice per start.
        /// </summary>
        private void InitExecutingWorker()
        {
            if (executeWorker == null)
            {
                executeWorker = new BackgroundWorker();
                executeWorker.WorkerReportsProgress = true;
                executeWorker.WorkerSupportsCancellation = true;
                executeWorker.DoWork += executeWorker_DoWork;
            }
        }

        /// <summary>
        /// Maps how the worker finished to OnFinishedEvent. An error passes its message and the
        /// exception, a cancelled run passes a fixed text and no exception, and a normal finish
        /// passes the result's text.
        /// </summary>
        private void initWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if (OnFinishedEvent != null)
                    OnFinishedEvent(this, e.Error.Message, e.Error);
            }
            else if (e.Cancelled)
            {
                if (OnFinishedEvent != null)
                    OnFinishedEvent(this, "Process has been canceled.", null);
            }
            else
            {
                if (e.Result != null)
                    if (OnFinishedEvent != null)
                        OnFinishedEvent(this, e.Result.ToString(), null);
                    else
                    {
                        if (OnFinishedEvent != null)
                            OnFinishedEvent(this, "", null);
                    }
            }
        }

        /// <summary>
        /// Forwards the percent and the text of UserState to OnWorkEvent, or an empty text when the
        /// report carries no state object.
        /// </summary>
        private void initWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null && OnWorkEvent != null)
                OnWorkEvent(this, e.ProgressPercentage, e.UserState.ToString());
            else if (OnWorkEvent != null)
                OnWorkEvent(this, e.ProgressPercentage, string.Empty);
        }

        /// <summary>
        /// Empty virtual DoWork body that derived engines may override.
        /// </summary>
        protected virtual void initWorker_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// IOutputService and any other requested type get this engine cast with "as", so the
        /// result is null when the engine does not implement T. DatabaseProvider returns the
        /// provider field set by SetProvider, not the DbProvider property.
        /// </summary>
        public T GetService<T>() where T : class
        {
            var type = typeof(T);

            if (type == typeof(IOutputService))
                return this as T;
            else if (type == typeof(DatabaseProvider))
                return this.provider as T;
            else
                return this as T;
        }

        /// <summary>
        /// Returns null without starting anything if a run is already in progress. Otherwise it
        /// packs the arguments into one tuple, because RunWorkerAsync takes a single object, and
        /// returns the execResult field as it stands at the moment of the call. The worker stores
        /// this run's result there when DoWork finishes.
        /// </summary>
        public ExecuteResultData ExecuteScript(DatabaseProvider provider, List<DataSet> dsList, string script,
            string[] scripts)
        {
            if (executeWorker.IsBusy)
                return null;

            var work = new Tuple<DatabaseProvider, List<DataSet>, string, string[]>(provider, dsList, script, scripts);
            executeWorker.RunWorkerAsync(work);
            return execResult;
        }

        /// <summary>
        /// Holds the last result produced by any execute path. It is written both on the caller's
        /// thread by the synchronous overloads and on the worker thread by DoWork.
        /// </summary>
        private ExecuteResultData execResult = null;

        /// <summary>
        /// Runs on the caller's thread and keeps the result in execResult. The public and protected
        /// overloads below differ only in which of result set, parameter dictionary and sub-scripts
        /// they forward.
        /// </summary>
        public ExecuteResultData ExecuteScriptSynch(DatabaseProvider provider, DataSet resultds,
            List<DataSet> dsList, string script)
        {
            execResult = _ExecuteScript(provider, resultds, dsList, null, script, null);
            return execResult;
        }

        public ExecuteResultData ExecuteScriptSynch(DatabaseProvider provider, DataSet resultds,
            List<DataSet> dsList, string script, string[] scripts)
        {
            execResult = _ExecuteScript(provider, resultds, dsList, null, script, scripts);
            return execResult;
        }

        public ExecuteResultData ExecuteScriptSynch(DatabaseProvider provider, List<DataSet> dsList,
           Dictionary<string, string> paramsDic, string script)
        {
            execResult = _ExecuteScript(provider, null, dsList, paramsDic, script, null);
            return execResult;
        }

        public ExecuteResultData ExecuteScriptSynch(DatabaseProvider provider, List<DataSet> dsList,
          Dictionary<string, string> paramsDic, string script, string[] scripts)
        {
            execResult = _ExecuteScript(provider, null, dsList, paramsDic, script, scripts);
            return execResult;
        }

        /// <summary>
        /// Protected variants for derived engines that need to pass a parameter dictionary, with or
        /// without a result set, and no sub-scripts.
        /// </summary>
        protected ExecuteResultData _ExecuteScriptSynch(DatabaseProvider provider, DataSet resultds,
         List<DataSet> dsList, Dictionary<string, string> paramsDic, string script)
        {
            execResult = _ExecuteScript(provider, resultds, dsList, paramsDic, script, null);
            return execResult;
        }

        protected ExecuteResultData _ExecuteScriptSynch(DatabaseProvider provider, List<DataSet> dsList,
           Dictionary<string, string> paramsDic, string script)
        {
            execResult = _ExecuteScript(provider, null, dsList, paramsDic, script, null);
            return execResult;
        }

        /// <summary>
        /// Unpacks the tuple built by ExecuteScript and always passes null for the result set and
        /// the parameter dictionary. Each error in the result becomes its own Failed query info
        /// reported at percent 10. Only the first query result becomes the worker's result, and an
        /// exception is stored as the result object instead of propagating.
        /// </summary>
        private void executeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var parms = e.Argument as Tuple<DatabaseProvider, List<DataSet>, string, string[]>;
            try
            {
                var result = _ExecuteScript(parms.Item1, null, parms.Item2, null, parms.Item3, parms.Item4);

                if (result.Errors != null)
                {
                    foreach (var err in result.Errors)
                    {
                        var qinfo = new BaseQueryInfo();
                        qinfo.QueryStatus = QueryStatus.Failed;
                        qinfo.Value = err;
                        executeWorker.ReportProgress(10, qinfo);
                    }
                }

                if (result.QueryResult != null && result.QueryResult.Count > 0)
                {
                    e.Result = result.QueryResult[0];
                }
                execResult = result;
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// Does nothing when the query info has an empty connection name. Otherwise it resolves
        /// that connection through mainService and runs the query text synchronously on a separate
        /// engine built for that provider, passing the same dataset list, parameters and
        /// sub-scripts.
        /// </summary>
        protected void ExecuteSubQuery(BaseQueryInfo qinfo, DataSet resulds, List<DataSet> dsList, Dictionary<string, string> paramsDic, string[] scripts)
        {
            if (qinfo.Connection != "")
            {
                var dbProvider = mainService.GetDbProvider(qinfo.Connection);
                var engine = ScriptEngineFactory.CreateEngine(ScriptEngineType.None, mainService, projectService,
                    dbProvider);
                engine.ExecuteScriptSynch(dbProvider, dsList, paramsDic,qinfo.Query,scripts); 
            }
        }
        /// <summary>
        /// A null provider is ignored, which keeps the previous provider and parser. Otherwise the
        /// SQL parser is picked by ParserFactory for this provider, and the provider becomes what
        /// GetService&lt;DatabaseProvider&gt; returns.
        /// </summary>
        public virtual void SetProvider(DatabaseProvider provider)
        {
            if (provider != null)
            {
                queryParser = ParserFactory.GetSqlParser(provider);
                this.provider = provider;
            }
        }

        /// <summary>
        /// Reports at the percent remembered from the last three-argument call, or 0 before any.
        /// For example, LogMessage(t, 40, "a") followed by LogMessage(t, "b") sends both messages
        /// at 40.
        /// </summary>
        public void LogMessage(LogType logType, string message)
        {
            OnWorkEvent(this, lastPercent, message);
        }

        public void LogMessage(LogType logType, int percent, string message)
        {
            lastPercent = percent;
            OnWorkEvent(this, percent, message);
        }

        /// <summary>
        /// Takes the percent from the log data and does not update lastPercent, so a later
        /// percent-less call still uses the older value.
        /// </summary>
        public void LogMessage(Common.Framework.Data.LogData logData)
        {
            OnWorkEvent(this, logData.Percent, logData.Message);
        }

        /// <summary>
        /// Fills the name and data type, then hands off to the central overload below. That
        /// overload sets Id, Value and Message again and passes the error text on as the
        /// description.
        /// </summary>
        public virtual void FireQueryResult(QueryDataType dataType, QueryStatus result, int number,
          string name, string msg, string error, object data, long time)
        {
            var qinfo = new BaseQueryInfo()
            {
                DataType = dataType, Name = name,
                Value = data, QueryStatus = result, 
                Id=number, Message=msg
            };
           
            FireQueryResult(qinfo, VisualizerType.None, number, msg, error, data, time);
        }

        // Results reported with the time the engine's stopwatch shows.
        public void FireQueryResult(QueryStatus result, int number, string msg, string error, object data)
        {
            FireQueryResult(result, number, msg, error, data, watch.ElapsedMilliseconds);
        }

        /// <summary>
        /// Same as the overload above it, with the time read from the stopwatch.
        /// </summary>
        public void FireQueryResult(QueryDataType dataType, QueryStatus result, int number, string name, string msg, string error, object data)
        {
            FireQueryResult(dataType, result, number, name, msg, error, data, watch.ElapsedMilliseconds);
        }

        /// <summary>
        /// Leaves DataType at its default, because none is passed.
        /// </summary>
        public virtual void FireQueryResult(QueryStatus result, int number,
         string msg, string error, object data, long time)
        {
            var qinfo = new BaseQueryInfo()
            {                
                Value = data, QueryStatus = result,
                Id = number,
                Message = msg
            };
            FireQueryResult(qinfo, VisualizerType.None, number, msg, error, data, time);
        }

        /// <summary>
        /// Like the previous overload but carries a data type; the name stays unset.
        /// </summary>
        public virtual void FireQueryResult(QueryDataType dataType, QueryStatus result,
           int number, string msg, string error, object data, long time)
        {
            var qinfo = new BaseQueryInfo()
            {
                DataType = dataType,
                Value = data,
                QueryStatus = result,
                Id = number,
                Message = msg
            };
            FireQueryResult(qinfo, VisualizerType.None, number, msg, error, data, time);
        }

        /// <summary>
        /// Central builder for results that come from scripts. It stamps number, value, time,
        /// description, message and visualizer on the query info and sets Line to -1. Marking it as
        /// Added before firing is what the callers above rely on.
        /// </summary>
        public virtual void FireQueryResult(BaseQueryInfo qinfo, VisualizerType visType, int number, string msg,
          string desc, object data, long time)
        {
            qinfo.Id = number;
            qinfo.Value = data;            
            qinfo.ExecutingTime = time;
            qinfo.Line = -1;
            qinfo.Description = desc;
            qinfo.Message = msg;
            qinfo.Visualizer = visType;
            qinfo.EventDataType = QueryResultType.Added;
            FireQueryResult(this, qinfo);
        }

        /// <summary>
        /// Used for results tied to a parsed query: it keeps the existing Line, copies it into
        /// LineColumn and prefixes the message with the number. For example, no 3 with info "done"
        /// gives "3: done", and time 2500 gives "2 sec." through integer division, while 500 gives
        /// "500 ms.".
        /// </summary>
        public virtual void FireQueryResult(BaseQueryInfo qinfo, QueryStatus status, int no, string info,
          string desc, long time)
        {
            qinfo.ExecutingTime = time;
            qinfo.LineColumn = qinfo.Line.ToString() ?? "";
            qinfo.ExecutingTimeAsStr = time >= 10000
                ? (time / 10000).ToString() + " min."
                : (time >= 1000
                    ? (time / 1000).ToString() + " sec."
                    : time.ToString() + " ms.");
            qinfo.Description = desc;
            qinfo.Message = no.ToString() + ": " + info;
            qinfo.QueryStatus = status;
            qinfo.EventDataType = QueryResultType.Added;
            FireQueryResult(this, qinfo);
        }

        /// <summary>
        /// Sends a summary event with no value, marked Total, whose counts travel in the
        /// TotalEventArgs.
        /// </summary>
        public void FireTotalResult(QueryProcessStatus status, int total, int success, int error, string info)
        {
            var args = new TotalEventArgs(status, total, success, error, info);
            var qinfo = new BaseQueryInfo();
            qinfo.EventDataType = QueryResultType.Total;
            qinfo.TotalInfo = args;
            FireQueryResult(this, qinfo);
        }

        /// <summary>
        /// Default parsing yields no queries and default formatting returns the text unchanged;
        /// engines for specific languages override both.
        /// </summary>
        public virtual List<BaseQueryInfo> ParseScript(string text)
        {
            return new List<BaseQueryInfo>();
        }

        public virtual string FormatScript(string sqlQuery)
        {
            return sqlQuery;
        }

        /// <summary>
        /// Defaults to ".sql"; derived engines may override the property or set another value.
        /// </summary>
        private string _Extension = ".sql";        
        public virtual string Extension { get { return _Extension; } set { _Extension = value; } }

        /// <summary>
        /// Its ElapsedMilliseconds is the time stamped on every output, visualization and log entry
        /// here. Dispose stops it.
        /// </summary>
        protected readonly Stopwatch watch = new Stopwatch();
        /// <summary>
        /// Starts at 1 and goes up by one after each output, visualization or log entry, so each
        /// gets its own number. All tables of one DataSet share the same number, because DumpOutput
        /// adds one only after firing them all.
        /// </summary>
        protected int counter = 1;
        /// <summary>
        /// Format strings for summary and failure messages. For example,
        /// string.Format(SqlQueryInfo, 10, 8, 2) gives "Total: 10 Success: 8 Failed: 2".
        /// </summary>
        public static readonly string SqlQueryInfo = "Total: {0} Success: {1} Failed: {2}";
        public static readonly string SqlQueryFailed = "Message: {0} SQL: {1}";
        /// <summary>
        /// Converts whatever a script passes to Output before it is reported; the message is passed
        /// to it as well.
        /// </summary>
        private readonly ObjectToDataTable converter = new ObjectToDataTable();

        /// <summary>
        /// Uses an empty message, which DumpOutput needs to be non-null because it reads the
        /// message length.
        /// </summary>
        public void Output(object obj)
        {                  
            Output(string.Empty, obj);
        }

        public void Output(string message, object obj)
        {         
            var qi = new BaseQueryInfo();
            qi.Message = message;
            qi.Value = converter.ConvertObject(obj,message);       
            DumpOutput(string.Empty, qi);
        }

        /// <summary>
        /// Size.Empty until StartPlot is called, which makes VisualizePlot keep the image's own
        /// size.
        /// </summary>
        private Size plotSize = Size.Empty;

        // A plot a script wrote to an image file: StartPlot gives the size it is shown at,
        // VisualizePlot shows the file as an output result.
        public void StartPlot(int width, int height)
        {
            plotSize = new Size(width, height);
        }

        /// <summary>
        /// A missing file is skipped without any result. The image is copied into a new Bitmap, at
        /// plotSize if StartPlot set one, before the using block disposes the Image loaded from the
        /// file. That releases the file while the copy is reported under the file name without
        /// extension.
        /// </summary>
        public void VisualizePlot(string filePath)
        {
            if (!File.Exists(filePath))
                return;
            using (var image = Image.FromFile(filePath))
                Output(Path.GetFileNameWithoutExtension(filePath), new Bitmap(image, plotSize.IsEmpty ? image.Size : plotSize));
        }

        public void Output(string name, string message, object obj)
        {            
            var qi = new BaseQueryInfo();
            qi.Message = message;
            qi.Value = converter.ConvertObject(obj, message);
            DumpOutput(name,qi);
        }

        /// <summary>
        /// Builds the text "Output N" with ": message" appended when there is one. For example,
        /// counter 3 and message "rows" give "Output 3: rows". A converted DataSet is fired one
        /// table at a time as Result data, and anything else goes out once as Output data.
        /// </summary>
        private void DumpOutput(string name, BaseQueryInfo resultData)
        {
            var msg = "Output " + counter.ToString();
            if (resultData.Message.Length > 0)
                msg += ": " + resultData.Message;

            if (resultData.Value is DataSet)
            {
                DataSet dset = (DataSet)resultData.Value;
                foreach (DataTable dt in dset.Tables)
                    FireQueryResult(QueryDataType.Result, QueryStatus.Info, counter, name, msg, "", dt, watch.ElapsedMilliseconds);
            }
            else
            {
                FireQueryResult(QueryDataType.Output,QueryStatus.Info,counter,name,msg,"",resultData.Value,watch.ElapsedMilliseconds);
            }
            counter++;
        }

        /// <summary>
        /// The title becomes the result message and the control itself is the value, reported as
        /// Info.
        /// </summary>
        public void VisualizeControl(string title, Control control)
        {
           
            FireQueryResult(QueryStatus.Info, counter, title, "", control, watch.ElapsedMilliseconds);
            counter++;
        }

        /// <summary>
        /// Same pattern as VisualizeControl, with the image as the value.
        /// </summary>
        public void VisualizeImage(string title, Image img)
        {
            FireQueryResult(QueryStatus.Info, counter, title, "", img, watch.ElapsedMilliseconds);
            counter++;
        }

        /// <summary>
        /// Reported as StepInfo, with the text as the value and an empty message.
        /// </summary>
        public void Log(string message)
        {
            FireQueryResult(QueryStatus.StepInfo, counter, "", "", message, watch.ElapsedMilliseconds);
            counter++;
        }

        /// <summary>
        /// Passes a chart container the caller has already built as the value.
        /// </summary>
        public void VisualizeAsChart(string title, Common.Framework.Charting.IChartContainer chartContainer)
        {
            FireQueryResult(QueryStatus.Info, counter, title, "", chartContainer, watch.ElapsedMilliseconds);
            counter++;
        }

        /// <summary>
        /// Builds a container holding a single series from the raw numbers and chart type, then
        /// fires it through the central overload with the Chart visualizer.
        /// </summary>
        public void VisualizeAsChart(string title, string chartType, double[] data)
        {
            Common.Framework.Charting.IChartContainer chartContainer = new Common.Framework.Charting.ChartContainer();
            Common.Framework.IChartSerieData chartSerieData=new Common.Framework.Charting.ChartSerieData();
            chartSerieData.Data = data;
            chartSerieData.ChartType = chartType;
            chartContainer.Series.Add(chartSerieData);

            var qi = new BaseQueryInfo();
            qi.Value = chartContainer;
            qi.QueryStatus = QueryStatus.Info;
            FireQueryResult(qi, VisualizerType.Chart, counter, "", "", chartContainer,watch.ElapsedMilliseconds);
            counter++;
        }

        /// <summary>
        /// Wraps the object's text in a Label, so obj must not be null.
        /// </summary>
        public void VisualizeAsLabel(string title, object obj)
        {                                      
            Label label=new Label();
            label.Text = obj.ToString();
            FireQueryResult(QueryStatus.Info, counter, title, "", label, watch.ElapsedMilliseconds);
            counter++;
        }

        /// <summary>
        /// Returns the query unchanged.
        /// </summary>
        public string SetDefaultParameterValues(string query)
        {
            return query;
        }        

        public string SetDefaultParameterValues(string query, List<BaseQueryInfo> queryList)
        {
            int position = query.IndexOf("@");
            if (position != -1)
            {
                foreach (BaseQueryInfo qi in queryList)
                {
                    if (qi.QueryType == QueryCommandType.Declare)
                    {
                        if (qi.Value != null)
                        {
                            foreach (BaseQueryInfo qix in queryList)
                            {
                                if (qix.QueryType != QueryCommandType.Declare)
                                {
                                    qix.Query = qix.Query.Replace(qi.Name, qi.Value.ToString());
                                    qix.FullQuery = qix.FullQuery.Replace(qi.Name, qi.Value.ToString());
                                    qix.WhereQuery = qix.WhereQuery.Replace(qi.Name, qi.Value.ToString());
                                }
                            }
                        }
                    }
                }
            }
            return query;
        }
        /// <summary>
        /// Integer division maps months 1 to 12 onto quarters 1 to 4: month 5 gives (5 + 2) / 3 =
        /// 2, and month 12 gives 14 / 3 = 4.
        /// </summary>
        public static int GetQuarter(DateTime date)
        {
            return ((date.Month) + 2) / 3;
        }

        /// <summary>
        /// Moves the date back three months before taking the quarter, so April falls to January
        /// and gives 1, while March falls to the previous December and gives 4.
        /// </summary>
        public static int GetFinancialQuarter(DateTime date)
        {
            return ((date.AddMonths(-3).Month + 2) / 3);
        }

        /// <summary>
        /// Applies the table version to each table in the set.
        /// </summary>
        public void SplitDateTimes(DataSet ds)
        {
            foreach (DataTable dt in ds.Tables)
            {
                SplitDateTimes(dt);
            }
        }

        Type DateTimeType = typeof(DateTime);
        /// <summary>
        /// For each DateTime column it adds Int32 columns with the suffixes _Year, _Month, _Day,
        /// _Hour, _Minute and _Quarter. For example, a "Created" value in August gives
        /// Created_Month 8 and Created_Quarter 3. A column that already exists under one of those
        /// names is neither added nor overwritten, so a second call leaves the values alone. Rows
        /// holding DBNull keep null in the new columns.
        /// </summary>
        public void SplitDateTimes(DataTable dt)
        {
            // The columns are copied into an array first, because adding columns while enumerating
            // dt.Columns would throw for a modified collection. It also keeps the newly added
            // Int32 columns out of the loop.
            List<DataColumn> normalColumns = new List<DataColumn>(dt.Columns.Count);

            // Make a list of normal Columns.
            foreach (DataColumn dataColumn in dt.Columns)
            {
                normalColumns.Add(dataColumn);
            }
            DataColumn[] dColumns= normalColumns.ToArray();

            foreach (DataColumn dataColumn in dColumns)
            {
                if (dataColumn.DataType == DateTimeType)
                {
                    DataColumn year = new DataColumn(dataColumn.ColumnName + "_Year", typeof(System.Int32));
                    bool foundYear = dt.Columns.Contains(year.ColumnName); 
                    DataColumn month = new DataColumn(dataColumn.ColumnName + "_Month", typeof(System.Int32));
                    bool foundMonth = dt.Columns.Contains(month.ColumnName);
                    DataColumn day = new DataColumn(dataColumn.ColumnName + "_Day", typeof(System.Int32));
                    bool foundDay = dt.Columns.Contains(day.ColumnName);
                    DataColumn hr = new DataColumn(dataColumn.ColumnName + "_Hour", typeof(System.Int32));
                    bool foundHour = dt.Columns.Contains(hr.ColumnName);
                    DataColumn min = new DataColumn(dataColumn.ColumnName + "_Minute", typeof(System.Int32));
                    bool foundMinute = dt.Columns.Contains(min.ColumnName);
                    DataColumn quarter = new DataColumn(dataColumn.ColumnName + "_Quarter", typeof(System.Int32));
                    bool foundQuarter = dt.Columns.Contains(quarter.ColumnName);

                    if (!foundYear)
                        dt.Columns.Add(year);
                    if (!foundMonth)
                        dt.Columns.Add(month);
                    if (!foundDay)
                        dt.Columns.Add(day);
                    if (!foundHour)
                        dt.Columns.Add(hr);
                    if (!foundMinute)
                        dt.Columns.Add(min);
                    if (!foundQuarter)
                        dt.Columns.Add(quarter);
                    foreach (DataRow row in dt.Rows)
                    {
                        object ocd = row[dataColumn];
                        if (ocd == DBNull.Value) continue;
                        var cd = (DateTime)ocd;

                        if(!foundYear)
                            row[year] = cd.Year;
                        if(!foundMonth)
                            row[month] = cd.Month;
                        if(!foundDay)
                            row[day] = cd.Day;
                        if(!foundHour)
                            row[hr] = cd.Hour;
                        if(!foundMinute)
                            row[min] = cd.Minute;
                        if(!foundQuarter)
                            row[quarter] = GetQuarter(cd);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the query's attributes in order, matching their names without regard to case.
        /// NAME renames both the table and the query info. ADD_COLUMN adds a derived column,
        /// SPLIT_DATETIMES splits date columns, and STRING rewrites an existing column in place.
        /// With no attributes the table comes back untouched.
        /// </summary>
        internal DataTable AfterQuery(DataTable result, BaseQueryInfo qInfo)
        {
            if (qInfo.Attributes == null)
                return result;
            bool copyTable = false;
            foreach (QueryAttribute attrib in qInfo.Attributes)
            {
                string attrName = attrib.Name.ToUpperInvariant();

                switch (attrName)
                {
                    case "NAME":
                        result.TableName = attrib.Value;
                        qInfo.Name = attrib.Value;
                        break;
                    case "ADD_COLUMN":
                        // Parses the JSON once to read its Name. When the table already has that
                        // column, the attribute is skipped and the table is not copied on its
                        // account.
                        if (result.Columns.Contains(((Dictionary<string, string>)JsonConvert.DeserializeObject(attrib.Value, typeof(Dictionary<string, string>)))["Name"]))
                        {
                        }
                        else
                        {
                            // Name and Type must be present in the dictionary; Method, Class and
                            // DataColumn default to empty strings when absent.
                            Dictionary<string, string> dict = (Dictionary<string, string>)JsonConvert.DeserializeObject(attrib.Value, typeof(Dictionary<string, string>));
                            string method = dict.ContainsKey("Method") ? dict["Method"] : "";
                            string type = dict["Type"];
                            string attrType = dict.ContainsKey("Class") ? dict["Class"] : "";
                            string basecolumn = dict.ContainsKey("DataColumn") ? dict["DataColumn"] : "";

                            Type ctype = GetColumnType(dict);
                            string newcol = dict["Name"];

                            DataColumn dtnewcol = null;
                            

                            // An Expression key makes a computed column that DataTable evaluates
                            // itself. For example,
                            // {"Name":"Total","Type":"double","Expression":"Price * Qty"} fills
                            // Total from those two columns.
                            if (dict.ContainsKey("Expression"))
                            {
                                string expr = dict["Expression"];
                                result.BeginInit();
                                dtnewcol = new DataColumn(newcol, ctype, expr);
                                result.Columns.Add(dtnewcol);
                                result.EndInit();
                            }
                            else
                            {
                                result.BeginInit();
                                dtnewcol = new DataColumn(newcol, ctype);
                                result.Columns.Add(dtnewcol);
                                result.EndInit();
                            }

                            // Class selects the helper that fills the new column from the
                            // DataColumn source. "String" is matched without regard to case, while
                            // Convert, RegEx, File and Url must match exactly. Any other Class
                            // leaves the column empty, apart from an expression column.
                            if (attrType.Equals("String", StringComparison.OrdinalIgnoreCase))
                            {
                                DataColumn dbcn = result.Columns[basecolumn];
                                StringOperations(result, dict, newcol, dtnewcol, dbcn, method);
                            }
                            else if (attrType.Equals("Convert"))
                            {
                                DataColumn dbcn = result.Columns[basecolumn];
                                ConvertColumn(result, dict, dtnewcol, dbcn);
                            }
                            else if (attrType.Equals("RegEx"))
                            {
                                RegExOperations(result, dict, newcol, basecolumn, method);
                            }
                            else if (attrType.Equals("File"))
                            {
                                FileOperations(result, dict, newcol, basecolumn, method);
                            }
                            else if (attrType.Equals("Url"))
                            {
                                UrlOperations(result, dict, newcol, basecolumn, method);
                            }

                            // Set even when no Class matched, so any column added here makes the
                            // method return a copy.
                            copyTable = true;
                        }
                        break;
                    case "SPLIT_DATETIMES":
                        SplitDateTimes(result);
                        break;
                    case "STRING":
                        // The dictionary's Column names both the source and the target, so an
                        // attribute such as {"Column":"Name","Method":"UpperCase"} overwrites the
                        // column's own values.
                        Dictionary<string, string> dict2 = (Dictionary<string, string>)JsonConvert.DeserializeObject(attrib.Value, typeof(Dictionary<string, string>));
                        string m = dict2.ContainsKey("Method") ? dict2["Method"] : "";
                        string nc = dict2["Column"];                                

                        DataColumn dtnewcol2 = result.Columns[nc];
                        DataColumn dbcn2 = result.Columns[nc];
                        StringOperations(result, dict2, nc, dtnewcol2, dbcn2, m);
                        break;
                    case "CONVERT":
                        Dictionary<string, string> dict3 = (Dictionary<string, string>)JsonConvert.DeserializeObject(attrib.Value, typeof(Dictionary<string, string>));
                        string c = dict3["Column"];                    
                        break;
                }
            }
            // Returns a new table via Copy when ADD_COLUMN added a column, otherwise the same
            // instance that was passed in.
            if (copyTable)
                return result.Copy();
            else
                return result;
        }

        /// <summary>
        /// Maps the Type text without regard to case, treating "byte[]", "ByteArray" and "Blob" as
        /// byte[]. Other names are looked up as "System." plus the text with its case as given, so
        /// "Guid" resolves to System.Guid and a name with no such type yields null.
        /// </summary>
        internal Type GetColumnType(Dictionary<string, string> dict)
        {
            string type = dict["Type"];            

            Type coltype = typeof(string);

            if (type.Equals("string", StringComparison.OrdinalIgnoreCase))
                coltype = typeof(string);
            else if (type.Equals("double", StringComparison.OrdinalIgnoreCase))
                coltype = typeof(double);
            else if (type.Equals("int", StringComparison.OrdinalIgnoreCase))
                coltype = typeof(int);
            else if (type.Equals("long", StringComparison.OrdinalIgnoreCase))
                coltype = typeof(long);
            else if (type.Equals("decimal", StringComparison.OrdinalIgnoreCase))
                coltype = typeof(decimal);
            else if (type.Equals("float", StringComparison.OrdinalIgnoreCase))
                coltype = typeof(float);
            else if (type.Equals("DateTime", StringComparison.OrdinalIgnoreCase))
                coltype = typeof(DateTime);
            else if (type.Equals("byte[]", StringComparison.OrdinalIgnoreCase)
                || type.Equals("ByteArray", StringComparison.OrdinalIgnoreCase)
                || type.Equals("Blob", StringComparison.OrdinalIgnoreCase))
                coltype = typeof(byte[]);
            else if (type.Equals("TimeSpan", StringComparison.OrdinalIgnoreCase))
                coltype = typeof(TimeSpan);
            else
                coltype = Type.GetType("System." + type);

            return coltype;
        }

        /// <summary>
        /// Join, Convert and Format must match exactly and are handed to their helpers. The
        /// remaining methods, matched without regard to case, run per row on the source value's
        /// text and write to newcol. A DBNull cell reads as an empty string here.
        /// </summary>
        private void StringOperations(DataTable result, Dictionary<string, string> dict, string newcol, DataColumn dtnewcol, DataColumn sourceCol, string method)
        {
            result.BeginLoadData();
            if (method.Equals("Join"))
            {
                JoinColumns(result, dict, dtnewcol);
            }
            else if (method.Equals("Convert"))
            {
                ConvertColumn(result, dict, dtnewcol, sourceCol);
            }
            else if (method.Equals("Format"))
            {
                FormatColumn(result, dict, dtnewcol, sourceCol);
            }
            else
                foreach (DataRow row in result.Rows)
                {
                    object val = row[sourceCol];
                    if (val == null)
                    {
                        continue;
                    }
                    string sval = val.ToString();

                    if (method.Equals("UpperCase", StringComparison.OrdinalIgnoreCase))
                        row[newcol] = sval.ToUpperInvariant();
                    else if (method.Equals("LowerCase", StringComparison.OrdinalIgnoreCase))
                        row[newcol] = sval.ToLowerInvariant();
                    else if (method.Equals("Replace", StringComparison.OrdinalIgnoreCase))
                    {
                        // OldValue and NewValue are both required. An empty OldValue only fills
                        // cells whose text is empty: a DBNull or "" source becomes NewValue, and
                        // other rows are left as they are.
                        string oldval = dict["OldValue"];
                        string nval = dict["NewValue"];
                        if (oldval.Length > 0)
                            row[newcol] = sval.Replace(oldval, nval);
                        else if (sval.Length == 0 && oldval.Length == 0)
                        {
                            row[newcol] = nval;
                        }
                    }
                    else if (method.Equals("Trim", StringComparison.OrdinalIgnoreCase))
                    {
                        // TrimChars is required. Its characters act as a set, so "-_" strips any
                        // run of dashes and underscores. An empty value trims whitespace instead.
                        string chars = dict["TrimChars"];
                        if (chars.Length > 0)
                            row[newcol] = sval.Trim(chars.ToCharArray());
                        else
                            row[newcol] = sval.Trim();
                    }
                    else if (method.Equals("TrimStart", StringComparison.OrdinalIgnoreCase))
                    {
                        string chars = dict["TrimChars"];
                        if (chars.Length > 0)
                            row[newcol] = sval.TrimStart(chars.ToCharArray());
                        else
                            row[newcol] = sval.TrimStart();
                    }
                    else if (method.Equals("TrimEnd", StringComparison.OrdinalIgnoreCase))
                    {
                        string chars = dict["TrimChars"];
                        if (chars.Length > 0)
                            row[newcol] = sval.TrimEnd(chars.ToCharArray());
                        else
                            row[newcol] = sval.TrimEnd();
                    }
                    else if (method.Equals("Substring", StringComparison.OrdinalIgnoreCase))
                    {
                        // All four keys are read, so each must be present. The result is the text
                        // between the first Start and the first End. For example, "id=[42]" with
                        // Start "[" and End "]" gives idx 4 and endd 6, so the result is "42".
                        // Rows where either marker is missing, or where End comes first, are left
                        // unchanged.
                        string start = dict["Start"];
                        string end = dict["End"];
                        string stridx = dict["startIndex"];
                        string endidx = dict["EndIdx"];

                        int idx = sval.IndexOf(start);
                        if (idx == -1)
                            continue;
                        int endd = sval.IndexOf(end);
                        if (endd == -1)
                            continue;
                        idx += start.Length;
                        if (idx != -1 && endd != -1 && endd > idx)
                            row[newcol] = sval.Substring(idx, endd - idx);
                    }
                    else if (method.Equals("Contains", StringComparison.OrdinalIgnoreCase))
                    {
                        // Contains writes a bool. IndexOf writes the case-insensitive position, or
                        // -1 when the value is absent.
                        string val2 = dict["Value"];
                        row[newcol] = sval.Contains(val2);
                    }
                    else if (method.Equals("IndexOf", StringComparison.OrdinalIgnoreCase))
                    {
                        string val2 = dict["Value"];
                        row[newcol] = sval.IndexOf(val2, StringComparison.OrdinalIgnoreCase);
                    }
                }
            result.EndLoadData();
        }

        /// <summary>
        /// Reads the source by column name and writes by new-column name. Replace uses Pattern and
        /// Replacement. Matches joins every match with commas, so "a1b22" with \d+ gives "1,22".
        /// Match writes the first match and leaves the row alone when nothing matches.
        /// </summary>
        private void RegExOperations(DataTable result, Dictionary<string, string> dict, string newcol, string basecolumn, string method)
        {
            result.BeginLoadData();
            DataColumn ncol = result.Columns[newcol];
            foreach (DataRow row in result.Rows)
            {
                object val = row[basecolumn];
                if (val == null)
                {
                    continue;
                }
                string sval = val.ToString();
                if (method.Equals("Replace", StringComparison.OrdinalIgnoreCase))
                {
                    string pattern = dict["Pattern"];
                    string replacement = dict["Replacement"];
                    string nval = Regex.Replace(sval, pattern, replacement);

                    row[newcol] = nval;
                }
                else if (method.Equals("Matches", StringComparison.OrdinalIgnoreCase))
                {
                    string pattern = dict["Pattern"];
                    MatchCollection mc = Regex.Matches(sval, pattern);
                    string res = "";
                    for (int n = 0; n < mc.Count; n++)
                        res += mc[n].Value + ",";
                    row[newcol] = res.TrimEnd(',');
                }
                else if (method.Equals("Match", StringComparison.OrdinalIgnoreCase))
                {
                    string pattern = dict["Pattern"];
                    Match mc = Regex.Match(sval, pattern);
                    if (mc.Success)
                        row[newcol] = mc.Value;
                }
            }
        }

        /// <summary>
        /// Read methods treat the source value as a path and store the text or bytes in the new
        /// column. Write methods write the source value to the path held in the column named by the
        /// Path key, with WriteAllBytes casting the value to byte[]. Any failure is written into
        /// the new column as "#ERROR:" plus the exception message.
        /// </summary>
        private void FileOperations(DataTable result, Dictionary<string, string> dict, string newcol,
           string basecolumn, string method)
        {
            result.BeginLoadData();
            DataColumn ncol = result.Columns[newcol];
            foreach (DataRow row in result.Rows)
            {
                object val = row[basecolumn];
                if (val == null)
                {
                    continue;
                }
                string sval = val.ToString();
                try
                {
                    if (method.Equals("ReadAllText", StringComparison.OrdinalIgnoreCase))
                    {
                        row[newcol] = File.ReadAllText(sval);
                    }
                    else if (method.Equals("ReadAllBytes", StringComparison.OrdinalIgnoreCase))
                    {
                        row[newcol] = File.ReadAllBytes(sval);
                    }
                    else if (method.Equals("WriteAllBytes", StringComparison.OrdinalIgnoreCase))
                    {
                        string path = dict["Path"];
                        string cval = row[path].ToString();
                        File.WriteAllBytes(cval, (byte[])val);
                    }
                    else if (method.Equals("WriteAllText", StringComparison.OrdinalIgnoreCase))
                    {
                        string path = dict["Path"];
                        string cval = row[path].ToString();
                        File.WriteAllText(cval, val.ToString());
                    }
                }
                catch (Exception ex)
                {
                    row[newcol] = "#ERROR:" + ex.Message;
                }
            }
        }

        /// <summary>
        /// The source value is the URL. The download methods store data or text in the new column.
        /// DownloadFile and the upload methods take a second per-row value from the column named by
        /// Path, which UploadData reads as byte[] and the others as text. Failures are written as
        /// "#ERROR:" plus the message, as in FileOperations.
        /// </summary>
        private void UrlOperations(DataTable result, Dictionary<string, string> dict, string newcol,
           string basecolumn, string method)
        {
            result.BeginLoadData();
            DataColumn ncol = result.Columns[newcol];
            foreach (DataRow row in result.Rows)
            {
                object val = row[basecolumn];
                if (val == null)
                {
                    continue;
                }
                string sval = val.ToString();
                try
                {
                    WebClient wclient = new WebClient();
                    if (method.Equals("DownloadData", StringComparison.OrdinalIgnoreCase))
                    {
                        row[newcol] = wclient.DownloadData(sval);
                    }
                    else if (method.Equals("DownloadString", StringComparison.OrdinalIgnoreCase))
                    {
                        row[newcol] = wclient.DownloadString(sval);
                    }
                    else if (method.Equals("DownloadFile", StringComparison.OrdinalIgnoreCase))
                    {
                        string path = dict["Path"];
                        string cval = row[path].ToString();
                        wclient.DownloadFile(sval, cval);
                    }
                    else if (method.Equals("UploadData", StringComparison.OrdinalIgnoreCase))
                    {
                        string path = dict["Path"];
                        byte[] cval = row[path] as byte[];
                        wclient.UploadData(sval, cval);
                    }
                    else if (method.Equals("UploadFile", StringComparison.OrdinalIgnoreCase))
                    {
                        string path = dict["Path"];
                        string cval = row[path].ToString();
                        wclient.UploadFile(sval, cval);
                    }
                    else if (method.Equals("UploadString", StringComparison.OrdinalIgnoreCase))
                    {
                        string path = dict["Path"];
                        string cval = row[path].ToString();
                        wclient.UploadString(sval, cval);
                    }
                }
                catch (Exception ex)
                {
                    row[newcol] = "#ERROR:" + ex.Message;
                }
            }
        }

        /// <summary>
        /// Template holds column names in braces. The capturing group in the split pattern keeps
        /// the placeholders in the result, so "{First} {Last}" splits into "", "{First}", " ",
        /// "{Last}", "". The blank pieces are skipped, and a row with Ada and Lovelace becomes "Ada
        /// Lovelace". A placeholder naming no column stays in the output as written.
        /// </summary>
        private void JoinColumns(DataTable result,
            Dictionary<string, string> dict, DataColumn dtnewcol)
        {
            string template = dict["Template"];
            string pattern = @"(\{(?:.*?)\})";
            string[] arr = Regex.Split(template, pattern);

            result.BeginLoadData();
            foreach (DataRow dr in result.Rows)
            {
                string tmp = template;
                foreach (string cn in arr)
                {
                    string tcol = cn.TrimEnd();
                    tcol = tcol.TrimStart();

                    if (tcol == "")
                        continue;
                    tcol = cn.TrimEnd('}');
                    tcol = tcol.TrimStart('{');

                    DataColumn col = result.Columns[tcol];
                    if (col == null)
                        continue;

                    object val = dr[col];
                    if (val == null)
                        tmp = tmp.Replace(cn, string.Empty);
                    else
                        tmp = tmp.Replace(cn, val.ToString());
                }
                dr[dtnewcol] = tmp;
            }
            result.EndLoadData();

        }

        /// <summary>
        /// Inner join: a pair of rows is kept only when every predicate holds, so passing no
        /// predicates pairs every row of t1 with every row of t2. The result has the union of the
        /// column names, typed from whichever table has the name first. For a shared name, t2's
        /// value overwrites t1's, because it is copied second.
        /// </summary>
        private DataTable JoinDataTables(DataTable t1, DataTable t2, params Func<DataRow, DataRow, bool>[] joinOn)
        {
            DataTable result = new DataTable();
            foreach (DataColumn col in t1.Columns)
            {
                if (result.Columns[col.ColumnName] == null)
                    result.Columns.Add(col.ColumnName, col.DataType);
            }
            foreach (DataColumn col in t2.Columns)
            {
                if (result.Columns[col.ColumnName] == null)
                    result.Columns.Add(col.ColumnName, col.DataType);
            }
            foreach (DataRow row1 in t1.Rows)
            {
                var joinRows = t2.AsEnumerable().Where(row2 =>
                {
                    foreach (var parameter in joinOn)
                    {
                        if (!parameter(row1, row2)) return false;
                    }
                    return true;
                });
                foreach (DataRow fromRow in joinRows)
                {
                    DataRow insertRow = result.NewRow();
                    foreach (DataColumn col1 in t1.Columns)
                    {
                        insertRow[col1.ColumnName] = row1[col1.ColumnName];
                    }
                    foreach (DataColumn col2 in t2.Columns)
                    {
                        insertRow[col2.ColumnName] = fromRow[col2.ColumnName];
                    }
                    result.Rows.Add(insertRow);
                }
            }
            return result;
        }

        /// <summary>
        /// DateTime, double and decimal sources use Template as a format string, so 3.14159 with
        /// "F2" gives "3.14". Other types use it as a composite format, so 42 with "ID-{0}" gives
        /// "ID-42". DBNull rows are skipped.
        /// </summary>
        private void FormatColumn(DataTable result, Dictionary<string, string> dict,
      DataColumn newcol, DataColumn sourceCol)
        {
            string template = dict["Template"];

            result.BeginLoadData();
            foreach (DataRow row in result.Rows)
            {
                object val = row[sourceCol];
                if (val == null || val == DBNull.Value)
                    continue;

                if (sourceCol.DataType == typeof(DateTime))
                {
                    DateTime dtime = (DateTime)val;
                    row[newcol] = dtime.ToString(template);
                }
                else if (sourceCol.DataType == typeof(double))
                {
                    double d = (double)val;
                    row[newcol] = d.ToString(template);
                }
                else if (sourceCol.DataType == typeof(decimal))
                {
                    decimal d = (decimal)val;
                    row[newcol] = d.ToString(template);
                }
                else
                {
                    row[newcol] = string.Format(template, val);
                }
            }
            result.EndLoadData();
        }

        /// <summary>
        /// Method is required and matched without regard to case, and an unknown method leaves
        /// every row unchanged. ToYear, ToMonth, ToDay and ToQuarter cast the source to DateTime,
        /// so that column has to hold dates; for example, November with ToQuarter gives 4.
        /// FromBase64String stores a byte array. DBNull rows are skipped.
        /// </summary>
        private void ConvertColumn(DataTable result, Dictionary<string, string> dict,
        DataColumn newcol, DataColumn sourceCol)
        {
            string method = dict["Method"];

            result.BeginLoadData();
            foreach (DataRow row in result.Rows)
            {
                object val = row[sourceCol];
                if (val == null || val == DBNull.Value)
                    continue;

                if (method.Equals("ToString", StringComparison.OrdinalIgnoreCase))
                {
                    row[newcol] = Convert.ToString(val);
                }
                else if (method.Equals("ToInt32", StringComparison.OrdinalIgnoreCase))
                {
                    row[newcol] = Convert.ToInt32(val);
                }
                else if (method.Equals("ToDateTime", StringComparison.OrdinalIgnoreCase))
                {
                    row[newcol] = Convert.ToDateTime(val);
                }
                else if (method.Equals("ToDouble", StringComparison.OrdinalIgnoreCase))
                {
                    row[newcol] = Convert.ToDouble(val);
                }
                else if (method.Equals("ToDecimal", StringComparison.OrdinalIgnoreCase))
                {
                    row[newcol] = Convert.ToDecimal(val);
                }
                else if (method.Equals("ToSingle", StringComparison.OrdinalIgnoreCase))
                {
                    row[newcol] = Convert.ToSingle(val);
                }
                else if (method.Equals("ToBoolean", StringComparison.OrdinalIgnoreCase))
                {
                    row[newcol] = Convert.ToBoolean(val);
                }
                else if (method.Equals("ToYear", StringComparison.OrdinalIgnoreCase))
                {
                    row[newcol] = ((DateTime)val).Year;
                }
                else if (method.Equals("ToMonth", StringComparison.OrdinalIgnoreCase))
                {
                    row[newcol] = ((DateTime)val).Month;
                }
                else if (method.Equals("ToDay", StringComparison.OrdinalIgnoreCase))
                {
                    row[newcol] = ((DateTime)val).Day;
                }
                else if (method.Equals("ToQuarter", StringComparison.OrdinalIgnoreCase))
                {
                    row[newcol] = GetQuarter((DateTime)val);
                }
                else if (method.Equals("FromBase64String", StringComparison.OrdinalIgnoreCase))
                {
                    row[newcol] = Convert.FromBase64String(val.ToString());
                }
            }
            result.EndLoadData();
        }
    }
}
