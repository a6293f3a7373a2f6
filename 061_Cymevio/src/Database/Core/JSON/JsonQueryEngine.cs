/*
 * Runs a JSON script through a provider cast to MongoProvider. A JsonParser splits the text into
 * per-statement query objects, and each statement is sent, by its command type, either to a
 * provider call or to the extension engine. Every outcome is raised as a result event through the
 * base class, and the batch ends with a total that carries success and error counts. One Stopwatch
 * is shared and reset for each statement. The constructor or SetProvider must receive a non-null
 * provider before parsing, executing or cancelling, and Cancel sets a flag that the loop reads
 * between statements.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Cymevio.Database.Objects;
using Cymevio.Database.Query;
using Cymevio.Database.Query.Engine;
using Cymevio.Database.Provider.Parser;
using Cymevio.Database.Provider;
using MongoDB.Driver;

namespace Cymevio.Database.Core.JSON
{
    // ReSharper disable InconsistentNaming
    public class JsonQueryEngine : BaseQueryEngine, IDisposable, IQueryScriptEngine
    // ReSharper restore InconsistentNaming
    {
        /// <summary>
        /// Shared by all statements and reset at the top of each loop pass. Branches that never
        /// start it, such as Blank, therefore report an elapsed time of zero.
        /// </summary>
        private readonly Stopwatch watch = new Stopwatch();
        private readonly ExtensionEngine extEngine = new ExtensionEngine();
        /// <summary>
        /// Composite format that receives the statement count, the success count and the error
        /// count, in that order, for the closing summary.
        /// </summary>
        private static readonly string infoFormat = Localized.SqlQueryInfo;
        private static readonly string queryFailed = Localized.SqlQueryFailed;
        /// <summary>
        /// Stays null when the engine is built with a null provider, so FormatQuery, ParseQuery and
        /// Cancel would then throw.
        /// </summary>
        private JsonParser queryParser;
        /// <summary>
        /// Null when the given provider is not a MongoProvider, because of the as-cast;
        /// BatchSqlExecuter rejects a null provider before doing any work.
        /// </summary>
        public MongoProvider provider;

        public string FormatQuery(string str)
        {
            return queryParser.FormatQuery(str);
        }

        #region IQueryEngine Members

        public JsonQueryEngine(DatabaseProvider provider)
        {
            if (provider != null) queryParser = new JsonParser();
            this.provider = provider as MongoProvider;
        }

        /// <summary>
        /// With a null argument, the previous parser and provider are kept unchanged.
        /// </summary>
        public void SetProvider(DatabaseProvider provider)
        {
            if (provider != null)
            {
                queryParser = new JsonParser();
                this.provider = provider as MongoProvider;
            }
        }

        public string Filter { get { return "JSON Script File (*.json)|*.json"; } }

        public string Extension { get { return ".json"; } }

        public Cymevio.Language.Framework.Language EditorType
        {
            get { return Cymevio.Language.Framework.Language.JSON; } 
        }

        /// <summary>
        /// Parses only, with nothing executed. The provider must be set, because its ProviderType
        /// is read.
        /// </summary>
        public List<BaseQueryInfo> ParseQuery(string text)
        {
             var list = queryParser.ParseQuery(text, provider.ProviderType);
             return list;
        }

        public void ExecuteQuery(string sqlQuery)
        {
            BatchSqlExecuter(sqlQuery);
        }

        public void ExecuteQuery(SqlQueryData qd)
        {
            BatchSqlExecuter(qd.Query);
        }

        #endregion

        #region IQueryEngine Members

        public void BatchSqlExecuter(string sqlQuery)
        {
            if (provider == null) throw new Exception("Could not find the database connection");
            // An empty script returns before any Start or Finished event is raised.
            if (sqlQuery.Length == 0) return;

            // Clears a cancel left over from an earlier run so it cannot stop this batch.
            cancelQuery = false;
            int success = 0, error = 0;
            List<BaseQueryInfo> list = queryParser.ParseQuery(sqlQuery, provider.ProviderType);

            FireTotalResult(QueryProcessStatus.Start, list.Count, 0, 0, "");
            // The connection is opened once for the whole batch and closed after the loop.
            // Exceptions thrown inside the per-statement try are caught, so a failing statement
            // does not skip the close.
            provider.ForceOpenConnection();

            // index is the 1-based statement number placed in each message; the third statement's
            // message starts with "3: ".
            int index = 0, count = list.Count;
            // Cancellation is checked only before each statement; a provider call already running
            // is interrupted only through provider.CancelProcess in Cancel.
            for (int i = 0; i < count; i++)
            {
                //try to break
                if (cancelQuery) break;

                watch.Reset();
                index++;
                // Every parsed entry is expected to be a JsonQueryData.
                JsonQueryData qd = (JsonQueryData)list[i];
                try
                {
                    switch (qd.QueryType)
                    {
                        case QueryCommandType.Insert:
                            watch.Start();
                            qd.Value = provider.ExecuteInsert(qd);
                            watch.Stop();
                            FireQueryResult(qd, QueryStatus.Success, index, qd.FullQuery, GetResultDesc(qd.Value), null, watch.ElapsedMilliseconds);
                            break;
                        case QueryCommandType.Save:
                            watch.Start();
                            qd.Value = provider.ExecuteSave(qd);
                            watch.Stop();
                            FireQueryResult(qd, QueryStatus.Success, index, qd.FullQuery, GetResultDesc(qd.Value), null, watch.ElapsedMilliseconds);
                            break;
                        case QueryCommandType.Delete:
                            watch.Start();
                            SafeModeResult sf = provider.ExecuteDelete(qd);
                            watch.Stop();
                            FireQueryResult(qd, QueryStatus.Success, index, qd.FullQuery, GetResultDesc(sf), null, watch.ElapsedMilliseconds);
                            break;
                        // A Blank entry carries the parser's error message. The decrement offsets
                        // the success++ after the switch, so the entry counts only as an error:
                        // three good statements and one blank give success 3 and error 1.
                        case QueryCommandType.Blank:
                            FireQueryResult(qd, QueryStatus.Error, index, qd.Query, qd.ErrorMsg, null, watch.ElapsedMilliseconds);
                            success--;
                            error++;
                            break;
                        case QueryCommandType.Eval:
                            watch.Start();
                            qd.Value = provider.ExecuteEval(qd);
                            watch.Stop();
                            FireQueryResult(qd, QueryStatus.Success, index, qd.FullQuery, string.Empty, qd.Value, watch.ElapsedMilliseconds);
                            break;
                        // Does nothing, yet still reaches success++ and counts as a success.
                        case QueryCommandType.Ext:
                            break;
                        // The function body comes from the extension engine, its arguments are
                        // resolved against earlier statements' variables, and the code runs as
                        // JavaScript through the provider.
                        case QueryCommandType.LibFunc:
                            watch.Start();
                            object code = extEngine.GetFunctionDefition(provider, qd, list);
                            object[] args = GetFunctionArgs(qd, list);
                            qd.Value = provider.EvalJSCode(code.ToString(), args);
                            watch.Stop();
                            FireQueryResult(qd, QueryStatus.Success, index, qd.Query, string.Empty, qd.Value, watch.ElapsedMilliseconds);
                            break;
                        case QueryCommandType.Distinct:
                            watch.Start();
                            qd.Value = provider.ExecuteDistinct(qd);
                            watch.Stop();
                            FireQueryResult(qd, QueryStatus.Success, index, qd.Query, string.Empty, qd.Value, watch.ElapsedMilliseconds);
                            break;
                        // A null result from the extension engine keeps any Value the statement
                        // already held.
                        case QueryCommandType.CmdVariable:
                        case QueryCommandType.SelectSubQuery:
                            watch.Start();
                            bool hasError = false;
                            string errorInfo = "";
                            var result = extEngine.Execute(provider, qd, list, out hasError, out errorInfo);
                            qd.Value = result != null ? result : qd.Value;
                            watch.Stop();
                            if (qd.QueryType == QueryCommandType.Execute)
                                FireQueryResult(qd, QueryStatus.Success, index, qd.Query, string.Empty, qd.Value, watch.ElapsedMilliseconds);
                            else
                            {
                                // An extension error is reported with Error status, but the
                                // counters are not adjusted, so the statement still counts as a
                                // success.
                                if (hasError)
                                    FireQueryResult(qd, QueryStatus.Error, index, qd.Query, errorInfo, null, watch.ElapsedMilliseconds);
                                else
                                    FireQueryResult(qd, QueryStatus.Success, index, qd.Query, string.Empty, null, watch.ElapsedMilliseconds);
                            }
                            break;
                        // When the wrapped subquery is LibFunc or CmdVariable, qd is replaced by
                        // the subquery and control jumps to that case, so timing, value and status
                        // are recorded on the subquery object. Otherwise the wrapper itself runs
                        // through the extension engine and its QueryName becomes the description.
                        case QueryCommandType.Execute:
                            JsonQueryData sub_qd = qd.SubQueryInfo as JsonQueryData;
                            if (sub_qd != null && sub_qd.QueryType == QueryCommandType.LibFunc)
                            {
                                qd = sub_qd;
                                goto case QueryCommandType.LibFunc;
                            }
                            if (sub_qd != null && sub_qd.QueryType == QueryCommandType.CmdVariable)
                            {
                                qd = sub_qd;
                                goto case QueryCommandType.CmdVariable;
                            }
                            // hasError and errorInfo are the variables declared in the CmdVariable
                            // section; switch sections share one scope, and the out arguments
                            // assign them here.
                            qd.Value = extEngine.Execute(provider, qd, list, out hasError, out errorInfo);
                            FireQueryResult(qd, QueryStatus.Success, index, qd.Query, qd.QueryName, qd.Value, watch.ElapsedMilliseconds);
                            break;
                        // Any other command runs as a runtime command returning a DataTree. An
                        // empty tree is stored as null, and the status follows CmdResult.Ok.
                        default:
                            watch.Start();
                            DataTree tree = provider.ExecuteCommandInRuntime(qd);
                            qd.Value = tree.Items.Count > 0 ? tree : null;
                            watch.Stop();
                            QueryStatus stat = qd.CmdResult.Ok ? QueryStatus.Success : QueryStatus.Error;
                            // With five items this yields "Item(s):5 " followed by the
                            // SafeModeResult description, which is empty when CmdResult is not a
                            // SafeModeResult.
                            string msg = "Item(s):" + tree.Items.Count + " " + GetResultDesc(qd.CmdResult);
                            FireQueryResult(qd, stat, index, qd.FullQuery, msg,
                                qd.Value, watch.ElapsedMilliseconds);
                            // A failed command offsets the coming success++, the same way Blank
                            // does.
                            if (stat == QueryStatus.Error)
                            {
                                success--;
                                error++;
                            }
                            break;
                    }
                    // Reached only when the branch did not throw, so a caught exception counts
                    // only as an error.
                    success++;
                }
                catch (Exception e)
                {
                    watch.Stop();
                    // The inner exception's message is preferred because it usually names the
                    // underlying failure rather than a wrapper.
                    Exception ex = e.InnerException != null ? e.InnerException : e;
                    FireQueryResult(qd, QueryStatus.Error, index, qd.Query, ex.Message, null, watch.ElapsedMilliseconds);
                    error++;
                }
            }
            // Also reached after a cancel break, so the connection is closed either way.
            provider.ForceCloseConnection();
            watch.Stop();

            // The total is the parsed count even after a cancel, so it may exceed success plus
            // error.
            string info = string.Format(infoFormat, list.Count, success, error);
            FireTotalResult(QueryProcessStatus.Finished, list.Count, success, error, info);
            cancelQuery = false;
        }

        #endregion

        #region Utility Functions
        /// <summary>
        /// Parses the statement text as an expression and reads the argument variables of its first
        /// member. Names beginning with "_" are looked up, case-insensitively, by VariableName in
        /// the statement list. The search throws once it reaches qd itself, so only values from
        /// statements before it can be used. Other names keep their parsed values. If an earlier
        /// statement has variable "_A" with value 7, argument "_a" becomes 7.
        /// </summary>
        public object[] GetFunctionArgs(BaseQueryInfo qd, List<BaseQueryInfo> queryList)
        {
            Cymevio.Scripting.Extensions.ExpressionData exp_data = new Cymevio.Scripting.Extensions.ExpressionData(qd.Query);
            Dictionary<string, object> keyValues = new Dictionary<string, object>();
            foreach (string key in exp_data.Members[0].ArgsVariables.Keys)
            {
                bool found = true;
                if (key.StartsWith("_"))
                {
                    found = false;
                    foreach (var item in queryList)
                    {
                        if (item.VariableName.Equals(key, StringComparison.OrdinalIgnoreCase))
                        {
                            keyValues.Add(key, item.Value);
                            found = true;
                            break;
                        }
                        if (qd == item)
                        {
                            throw new Exception("Could not find the variable:" + key);
                        }
                    }
                }

                // Reached when the list ends with no match and qd was not met on the way.
                if (!found)
                    throw new Exception("Could not find the variable:" + key);
            }

            // Values are written back only after enumeration, because changing ArgsVariables while
            // iterating its Keys would invalidate that enumeration.
            foreach (string key in keyValues.Keys)
            {
                exp_data.Members[0].ArgsVariables[key] = keyValues[key];
            }
            object[] args = new object[exp_data.Members[0].ArgsVariables.Values.Count];
            exp_data.Members[0].ArgsVariables.Values.CopyTo(args, 0);
            return args;
        }

        /// <summary>
        /// Any object that is not a SafeModeResult gives an empty string. Two affected documents
        /// give " Affected:2 Response:..." followed by error parts only when those messages are
        /// non-empty.
        /// </summary>
        private string GetResultDesc(object obj)
        {
            SafeModeResult sf = obj as SafeModeResult;
            if (sf == null) return string.Empty;
            string res = " Affected:" + sf.DocumentsAffected;
            res += " Response:" + sf.Response;

            if (!string.IsNullOrEmpty(sf.ErrorMessage))
                res += " Error:" + sf.ErrorMessage;

            if (!string.IsNullOrEmpty(sf.LastErrorMessage))
                res += " Last Error:" + sf.LastErrorMessage;

            return res;
        }

        private void FireQueryResult(JsonQueryData qre, QueryStatus result, int number, string info, string desc, object data, long time)
        {
            qre.ExecutingTime = time;
            qre.LineColumn = qre.Line + "";
            // Integer division truncates: 999 gives "999 ms.", 1500 gives "1 sec." and 125000
            // gives "2 min.".
            qre.ExecutingTimeAsStr = time >= 60000 ? (time / 60000) + " min." : (time >= 1000 ? (time / 1000) + " sec." : time + " ms.");
            qre.Description = desc;
            qre.Message = number + ": " + info;
            qre.QueryStatus = result;
            qre.dataType = QueryDataType.SqlData;
            // Passes the filled object to the base class overload that takes the sender and the
            // query info.
            FireQueryResult(this, qre);
        }

        /// <summary>
        /// Wraps the counts in TotalEventArgs on a fresh BaseQueryInfo marked TotalInfo, so
        /// listeners can tell batch totals apart from per-statement SqlData results.
        /// </summary>
        private void FireTotalResult(QueryProcessStatus status, int total, int success, int error, string info)
        {
            TotalEventArgs args = new TotalEventArgs(status, total, success, error, info);
            BaseQueryInfo qd = new BaseQueryInfo();
            qd.dataType = QueryDataType.TotalInfo;
            qd.totalInfo = args;
            FireQueryResult(this, qd);
        }

        /// <summary>
        /// Cancel the current execution.
        /// </summary>
        public void Cancel()
        {
            // Needs both parser and provider set; the flag stops the loop before the next
            // statement.
            queryParser.Cancel();
            provider.CancelProcess();
            cancelQuery = true;
        }

        private bool cancelQuery = false;

        #endregion

        #region IDisposable Members

        private bool isDisposed = false;

        /// <summary>
        /// Only stops the stopwatch and marks the engine disposed; the provider and parser are left
        /// untouched.
        /// </summary>
        public void Dispose()
        {
            if (!isDisposed)
            {
                watch.Stop();
                isDisposed = true;
            }
        }

        #endregion
    }
}
