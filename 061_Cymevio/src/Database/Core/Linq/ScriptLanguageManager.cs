/*
 * Runs user scripts through a script engine and turns everything they produce into result events
 * for a UI. The constructor picks or accepts an IScriptEngine, and Init hands that engine the
 * provider, the language and the program folder. An execute call first raises a Start total event.
 * It then lets the engine run with this object as its output service. Each engine callback
 * (Output, Log, Visualize*) raises one numbered result event, timed by the shared stopwatch.
 * Compile errors and a non-empty engine message become error events, and a Finished total event
 * with the success and error counts closes each run of non-empty code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Charting;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Linq;
using Cymevio.Database.Query;
using Cymevio.Database.Query.Engine;
using Cymevio.Database.Query.Engine.Linq;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.Linq
{
    public class ScriptLanguageManager : IOutputService, IDisposable
    {
        public delegate void QueryResult<ResultEventArgs>(object sender, ResultEventArgs reg);

        /// <summary>
        /// Carries every result event and both total events. It is invoked without a null check, so
        /// a handler must be attached before any run or output call.
        /// </summary>
        public event QueryResult<BaseQueryInfo> OnQueryResult;

        #region private fields

        /// <summary>
        /// Set to false at the start of each run and to true by Cancel.
        /// </summary>
        private bool cancelQuery;
        /// <summary>
        /// Format for the closing summary, filled with the total (always 1), the successes and the
        /// errors.
        /// </summary>
        private static readonly string infoFormat = Query.Localized.SqlQueryInfo;
        private static readonly string queryFailed = Query.Localized.SqlQueryFailed;

        #endregion

        /// <summary>
        /// Public and writable. Dispose cancels and disposes whichever engine it holds at that
        /// moment.
        /// </summary>
        public IScriptEngine lingEngine;
        public DatabaseProvider provider;
        /// <summary>
        /// Only the third constructor sets this; with the other two, Init passes the enum's default
        /// value to the engine.
        /// </summary>
        private readonly ScriptLanguage lang;

        public bool FullScript
        {
            get { return lingEngine.FullScript; }
        }

        public string AssemblyPath
        {
            get { return lingEngine.AssemblyPath; }
        }

        public string HeaderCode
        {
            get { return lingEngine.HeaderCode; }
        }

        public string FooterCode
        {
            get { return lingEngine.FooterCode; }
        }

        /// <summary>
        /// Header and footer are joined with nothing between them, so no user code appears in the
        /// result.
        /// </summary>
        public string FullCode
        {
            get { return lingEngine.HeaderCode + lingEngine.FooterCode; }
        }

        /// <summary>
        /// Chooses the engine by provider. MongoDB gets the MongoDB engine even if it also supports
        /// LINQ, other LINQ-capable providers get Entity Framework, and the rest fall back to
        /// DataSet. The provider is read before it is stored, so it must not be null here.
        /// </summary>
        public ScriptLanguageManager(DatabaseProvider provider, ScriptLanguage slang)
        {
            if (provider.ProviderType == ProviderType.MongoDB)
                lingEngine = LinqEngineFactory.CreateEngine(ScriptEngineType.LinqToMongoDB, slang);
            else if (provider.SupportsLINQ) lingEngine = LinqEngineFactory.CreateEngine(ScriptEngineType.LinqToEF, slang);
            else lingEngine = LinqEngineFactory.CreateEngine(ScriptEngineType.LinqToDataSet, slang);
            this.provider = provider;
        }

        public ScriptLanguageManager(DatabaseProvider provider, IScriptEngine linqEng)
        {      
            lingEngine = linqEng;
            this.provider = provider;
        }

        public ScriptLanguageManager(DatabaseProvider provider, IScriptEngine linqEng, ScriptLanguage lang)
        {
            lingEngine = linqEng;
            this.provider = provider;
            this.lang = lang;
        }

        #region private fields

        readonly Stopwatch watch = new Stopwatch();
        private int counter = 1;
        private readonly ObjectToDataTable converter = new ObjectToDataTable();
        #endregion

        /// <summary>
        /// Passes the engine a three-item array in the order provider, language, then the folder of
        /// the executing assembly.
        /// </summary>
        public void Init()
        {
            string exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            var initArgs = new List<object>();
            initArgs.Add(provider);
            initArgs.Add(lang);
            initArgs.Add(exePath);
            lingEngine.Init(initArgs.ToArray());
        }

        /// <summary>
        /// Ignores null, so this method never clears an existing provider.
        /// </summary>
        public void SetProvider(DatabaseProvider provider)
        {
            if (provider != null)
                this.provider = provider;
        }

        /// <summary>
        /// With a provider set, the run goes through ExecuteScriptWithProvider. Without one it goes
        /// through ExecuteScript, which passes the null provider on to the engine.
        /// </summary>
        public void ExecuteQuery(string sqlQuery)
        {
            if (this.provider != null)
                ExecuteScriptWithProvider(sqlQuery);
            else ExecuteScript(sqlQuery);
        }

        /// <summary>
        /// Always takes the provider path, whatever the provider field holds.
        /// </summary>
        public void ExecuteQuery(SqlQueryData qd)
        {
            ExecuteScriptWithProvider(qd.Query);
        }

        /// <summary>
        /// Runs one script as a single unit, so the total is always 1, with either one success or
        /// one error. The counter resets to 0 here, so the first Output during the run is labelled
        /// "Output 0". Engine errors raise one event each but do not count as a failure by
        /// themselves; only a thrown exception or a non-empty engine message makes the error count
        /// 1.
        /// </summary>
        private void ExecuteScriptWithProvider(string script)
        {
            if (script.Length == 0)
                return;
            cancelQuery = false;
            int success = 0, error = 0;
            FireTotalResult(QueryProcessStatus.Start, 1, 0, 0, "");
            counter = 0;
            watch.Reset();
            watch.Start();
            try
            {
                // Set before ExecuteCode so the engine's output calls during the run come back to
                // this object's counter and stopwatch.
                lingEngine.OutputService = this;
                var execResult = lingEngine.ExecuteCode(provider, script);

                // Each compile error becomes its own event, with the whole script as message and a
                // time of -1.
                if (execResult.Errors != null && execResult.Errors.Count > 0)
                {
                    foreach (var err in execResult.Errors)
                        FireQueryResult(QueryStatus.Error, counter, script, "", err, -1);
                }

                // A non-empty engine message is turned into an exception, so the catch reports it
                // like any other failure.
                if (execResult.Message != string.Empty)
                    throw new Exception(execResult.Message);
                success = success + 1;
            }
            catch (Exception ex)
            {
                // The stopwatch is started when the run begins, so the elapsed time reported here
                // covers the run up to the failure.
                watch.Stop();
                FireQueryResult(QueryStatus.Error, counter, ex.Message, ex.Message, null, watch.ElapsedMilliseconds);
                error = error + 1;
            }
            // On success this is the stop that ends timing; after a failure the stopwatch is
            // already stopped.
            watch.Stop();
            string info;

            info = string.Format(infoFormat, 1, success, error);
            FireTotalResult(QueryProcessStatus.Finished, 1, success, error, info);
        }

        /// <summary>
        /// Same flow as ExecuteScriptWithProvider, with two differences. A successful run advances
        /// the counter once more after the engine returns, and a failure event carries an empty
        /// message instead of the exception text.
        /// </summary>
        public void ExecuteScript(string linqQuery)
        {
            if (linqQuery.Length == 0)
                return;
            cancelQuery = false;
            int success = 0, error = 0;
            FireTotalResult(QueryProcessStatus.Start, 1, 0, 0, "");
            counter = 0;
            watch.Reset();
            watch.Start();
            try
            {
                lingEngine.OutputService = this;
                var execResult = lingEngine.ExecuteCode(provider, linqQuery);

                if (execResult.Errors != null && execResult.Errors.Count > 0)
                {
                    foreach (var err in execResult.Errors)
                        FireQueryResult(QueryStatus.Error, counter, linqQuery, "", err, -1);
                }

                if (execResult.Message != string.Empty)
                    throw new Exception(execResult.Message);
                success = success + 1;
                counter++;
            }
            catch (Exception ex)
            {
                watch.Stop();
                FireQueryResult(QueryStatus.Error, counter, "", ex.Message, null, watch.ElapsedMilliseconds);
                error = error + 1;
            }

            watch.Stop();
            string info;

            info = string.Format(infoFormat, 1, success, error);
            FireTotalResult(QueryProcessStatus.Finished, 1, success, error, info);
        }

        /// <summary>
        /// Overload that always uses the table view. It sets Value and status on a new
        /// BaseQueryInfo, and the other overload fills in the rest.
        /// </summary>
        private void FireQueryResult(QueryStatus result, int number, string msg, string error, object data, long time)
        {
            var queryInfo = new BaseQueryInfo { Value = data, QueryStatus = result };
            FireQueryResult(queryInfo, VisualizerType.TableView, number, msg, error, data, time);
        }

        #region fire methods

        /// <summary>
        /// Overwrites Value with data and fixes Line at -1, so callers pass only status and extra
        /// settings through qinfo.
        /// </summary>
        private void FireQueryResult(BaseQueryInfo qinfo, VisualizerType visType, int number, string msg, string desc, object data, long time)
        {
            qinfo.Value = data;
            qinfo.Number = number;
            qinfo.ExecutingTime = time;
            qinfo.Line = -1;
            qinfo.Description = desc;
            qinfo.Message = msg;
            qinfo.Visualier = visType;
            qinfo.dataType = QueryDataType.QueryResult;
            OnQueryResult(this, qinfo);
        }

        /// <summary>
        /// Total events carry no Value, and listeners tell them apart from result events by
        /// dataType.
        /// </summary>
        private void FireTotalResult(QueryProcessStatus status, int total, int success, int error, string info)
        {
            var totalEventArgs = new TotalEventArgs(status, total, success, error, info);
            var qinfo = new BaseQueryInfo { dataType = QueryDataType.TotalResult , totalInfo = totalEventArgs };
            OnQueryResult(this, qinfo);
        }

        #endregion

        /// <summary>
        /// Without a provider there is nothing to cancel, so cancelQuery also stays unchanged.
        /// </summary>
        public void Cancel()
        {
            if (provider == null)
                return;
            provider.CancelProcess();
            cancelQuery = true;
        }

        #region IDisposable Members

        bool isDisposed;

        /// <summary>
        /// The flag guards only the stopwatch stop. The engine is cancelled and disposed on every
        /// call while the field is not null.
        /// </summary>
        public void Dispose()
        {
            if (!isDisposed)
            {
                watch.Stop();
                isDisposed = true;
            }
            if (lingEngine != null)
            {
                lingEngine.Cancel();
                lingEngine.Dispose();
            }
        }

        #endregion

        #region IOutputService Members

        /// <summary>
        /// Output with no label, so the result is named plainly "Output n".
        /// </summary>
        public void Output(object obj)
        {
            Output(string.Empty, obj);
        }

        public void Output(string message, object obj)
        {
            var result = new LinqQueryResult();
            result.Message = message;
            // The message is handed to the converter together with the object.
            result.Result = converter.ConvertObject(obj, message);
            DumpOutput(result);
        }

        /// <summary>
        /// The label uses the counter before it advances: with counter 3 and message "rows" it
        /// reads "Output 3: rows". A DataSet is split into one event per table, all sharing that
        /// label and number, and the counter moves on by one for the whole call.
        /// </summary>
        private void DumpOutput(LinqQueryResult resultData)
        {
            string msg = "Output " + counter;
            if (resultData.Message.Length > 0)
                msg += ": " + resultData.Message;
            if (resultData.Result is DataSet)
            {
                var data = resultData.Result as DataSet;
                foreach (DataTable table in data.Tables)
                    FireQueryResult(QueryStatus.Success, counter, msg, "", table, watch.ElapsedMilliseconds);
            }
            else
            {
                FireQueryResult(QueryStatus.Success, counter, msg, "", resultData.Result, watch.ElapsedMilliseconds);
            }
            counter++;
        }

        // Plots of the script (R): the engine draws into a device of the given size, and the
        // finished picture is shown as a result titled with the given text.
        public void StartPlot(int width, int height)
        {
            (lingEngine as Cymevio.Database.Query.Engine.Linq.BaseScriptManager)?.StartPlot(width, height);
        }

        /// <summary>
        /// Shows nothing when the engine is not a BaseScriptManager or returns no plot.
        /// </summary>
        public void VisualizePlot(string title)
        {
            var plot = (lingEngine as Cymevio.Database.Query.Engine.Linq.BaseScriptManager)?.GetPlot();
            if (plot != null)
                VisualizeImage(title, plot);
        }

        public void VisualizeControl(string title, Control control)
        {
            FireQueryResult(QueryStatus.Success, counter, title, "", control, watch.ElapsedMilliseconds);
            counter++;
        }

        public void VisualizeImage(string title, Image img)
        {
            FireQueryResult(QueryStatus.Success, counter, title, "", img, watch.ElapsedMilliseconds);
            counter++;
        }

        public void Log(string message)
        {
            FireQueryResult(QueryStatus.Log, counter, "", "", message, watch.ElapsedMilliseconds);
            counter++;
        }

        public void VisualizeAsChart(string title, IChartContainer chartContainer)
        {
            FireQueryResult(QueryStatus.Success, counter, title, "", chartContainer, watch.ElapsedMilliseconds);
            counter++;
        }

        /// <summary>
        /// Wraps the numbers in one series of the given chart type inside a new container, and
        /// sends it with the Chart visualizer instead of the table view.
        /// </summary>
        public void VisualizeAsChart(string title, string chartType, double[] data)
        {
            IChartContainer chrtContainer = new ChartContainer();
            IChartSerieData serie = new ChartSerieData();
            serie.Data = data;
            serie.ChartType = chartType;
            chrtContainer.Series.Add(serie);
            BaseQueryInfo qinfo = new BaseQueryInfo{ Value = chrtContainer, QueryStatus = QueryStatus.Success };

            FireQueryResult(qinfo, VisualizerType.Chart, counter, "", "", chrtContainer, watch.ElapsedMilliseconds);
            counter++;
        }

        /// <summary>
        /// obj must not be null, since its text is read right away. The event value is a new Label
        /// control holding that text.
        /// </summary>
        public void VisualizeAsLabel(string title,object obj)
        {
            var label = new System.Windows.Forms.Label();
            label.Text = obj.ToString();
            FireQueryResult(QueryStatus.Success, counter, title, "", label, watch.ElapsedMilliseconds);
            counter++;
        }

        #endregion
    }
}
