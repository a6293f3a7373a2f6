/*
 * Runs SQL scripts against a database provider. The dialect parser splits the script into
 * statements, and the engine executes them one by one, opening a single connection that spans the
 * whole run. Each statement is dispatched on its command type to query, non-query, procedure or
 * extension handling. Per-statement events report status and timing, and a final event reports
 * totals. Failures are counted and reported, and the loop then goes on to the next statement.
 * Cancel stops the run only between statements. A MongoDB provider also gets an in-memory SQLite
 * provider for the run, and its INSERTs go through ParseInsertSql.
 */
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.Engine.Sql;
using Cymevio.Scripting.Framework;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace Cymevio.Scripting.Engine
{
    using Language = Cymevio.Language.Framework.Language;
    #region Sql Engine
    /// <summary>
    /// Engiene for parsing and execution of SQL scripts
    /// </summary>
    public class SqlQueryEngine : BaseScriptEngine, IQueryScriptEngine
    {
        private Dictionary<string, System.Reflection.MethodInfo> methods = new Dictionary<string, System.Reflection.MethodInfo>();

        /// <summary>
        /// The parser is chosen once, from the provider given here. The extension engine gets this
        /// engine so extension commands can call back into it.
        /// </summary>
        public SqlQueryEngine(Cymevio.Framework.Services.IMainService mainService, Business.Framework.IProjectService projectService, DatabaseProvider provider)
        {
            this.provider = provider;
            this.projectService = projectService;
            this.mainService = mainService;
            this.queryParser = ParserFactory.GetSqlParser(provider);
            this.extensionEngine = new ExtensionEngine(projectService, this);
        }

        /// <summary>
        /// Parses the script text into a list of BaseQueryInfo items.
        /// </summary>
        public override List<BaseQueryInfo> ParseScript(string text)
        {
            // When no provider is set, parsing uses the default ProviderType.
            List<BaseQueryInfo> qList = this.queryParser.ParseQuery(text, this.provider?.ProviderType ?? default(ProviderType));
            return qList;
        }

        public override string FormatScript(string sqlQuery)
        {
            return this.queryParser.FormatQuery(sqlQuery, this.provider?.ProviderType ?? default(ProviderType));
        }

        protected override ExecuteResultData _ExecuteScript(DatabaseProvider provider, DataSet resulds, List<DataSet> dsList, Dictionary<string, string> paramsDic, string sqlQuery, string[] scripts)
        {
            // An empty script returns null, and a null provider returns an empty result. Both
            // return before any start event fires or any connection opens.
            if (sqlQuery.Length == 0)
                return null;

            if (provider == null)
                return new ExecuteResultData();

            base.SetProvider(provider);

            // Clears the flag at the start so a Cancel from an earlier run does not stop this one.
            this.cancelQuery = false;
            int successCount = 0;
            int failureCount = 0;
            List<BaseQueryInfo> qList = this.queryParser.ParseQuery(sqlQuery, provider.ProviderType);
            SetDefaultParameterValues(sqlQuery, qList);

            base.FireTotalResult(QueryProcessStatus.Started, qList.Count, 0, 0, "");

            // Only the first DataSet in dsList collects result tables. Without one, results exist
            // only on each statement's Value and Value2.
            DataSet ds = null;
            if (dsList != null && dsList.Count > 0)
                ds = dsList[0];

            // Returns a provider only for MongoDB, and null otherwise. It is closed after the
            // loop.
            DatabaseProvider _tempProvider = OpenInternalProvider();
            // The connection is opened once for all statements and closed after the loop,
            // including after a cancel.
            provider.ForceOpenConnection();
            int count = 0;
            int cnt2 = qList.Count;
            for (int j = 0; j < qList.Count; j++)
            {
                // Cancellation is checked only between statements, so a statement already running
                // finishes first. Breaking out still closes connections and fires the Ended event.
                if (cancelQuery)
                {
                    break;
                }
                this.watch.Reset();
                BaseQueryInfo qd = qList[j];
                count++;

                // A statement with its own connection is handed off and skips the success and
                // failure counters.
                if (qd.Connection != "")
                {
                    // query results are stored with qd.Name key in ResultData.sc[] dictionary ds.Tables[] array
                    this.ExecuteSubQuery(qd, resulds, dsList, paramsDic, scripts);
                    continue;
                }
                try
                {
                    switch (qd.QueryType)
                    {
                        case QueryCommandType.Query:
                            watch.Start();
                            // Query results are timed on their own. AfterQuery's table goes into
                            // the DataSet, and the raw table is kept too.
                            System.Data.DataTable resultTable = this.ExecuteQuery(_tempProvider, qList, null, qd, paramsDic);
                            watch.Stop();

                            DataTable afterTable = AfterQuery(resultTable, qd);
                            if (ds != null)
                            {
                                // Unnamed statements' tables all come back as "Result"; a taken
                                // name gives way to the DataSet's next free one (Table1, ...).
                                if (ds.Tables.Contains(afterTable.TableName))
                                    afterTable.TableName = string.Empty;
                                ds.Tables.Add(afterTable);
                            }

                            // A "Metrics" extended property on the raw table becomes the status
                            // text for the event.
                            string status = resultTable.ExtendedProperties.ContainsKey("Metrics") ? resultTable.ExtendedProperties["Metrics"].ToString() : "";
                            qd.Value = resultTable;
                            qd.Value2 = afterTable;
                            this.FireQueryResult(qd, QueryStatus.Completed, count, qd.Query, status, watch.ElapsedMilliseconds);
                            break;
                        case QueryCommandType.Exec: // non select sql
                            watch.Start();
                            // The returned text, such as "3 rows affected", becomes the event's
                            // status.
                            string result = this.ExecuteNonSelect(_tempProvider, qd);
                            watch.Stop();

                            this.FireQueryResult(qd, QueryStatus.Completed, count, qd.Query, result, watch.ElapsedMilliseconds);
                            break;
                        case QueryCommandType.Procedure:
                        case QueryCommandType.Function:
                        case QueryCommandType.Package:
                            watch.Start();
                            // Procedures, functions and packages all run as Procedure on the main
                            // provider. A result with no rows and no columns is stored as null, so
                            // callers can tell "no output" from an empty table.
                            DataTable res2 = provider.ExecuteQuery(qd.Query, QueryCommandType.Procedure); // fix for postgre
                            if (res2.Rows.Count == 0 && res2.Columns.Count == 0)
                                res2 = null;
                            qd.Value = res2;
                            watch.Stop();
                            this.FireQueryResult(qd, QueryStatus.Completed, count, qd.Query, qd.Name, watch.ElapsedMilliseconds);
                            break;
                        case QueryCommandType.Extension:
                        case QueryCommandType.Schema:
                        case QueryCommandType.Sp:
                            watch.Start();
                            bool message = false;
                            string messageText = "";
                            // The extension engine signals failure through the message flag, not
                            // an exception. A flagged statement is reported as Error and counted
                            // as a failure.
                            qd.Value = this.extensionEngine.Execute(provider, qd, qList, out message, out messageText);
                            watch.Stop();
                            if (qd.QueryType == QueryCommandType.Go)
                                this.FireQueryResult(qd, QueryStatus.Completed, count, qd.Query, string.Empty, watch.ElapsedMilliseconds);
                            else if (message)
                            {
                                this.FireQueryResult(qd, QueryStatus.Error, count, qd.Query, messageText, watch.ElapsedMilliseconds);
                                failureCount++;
                                // continue skips the successCount increment, so the statement
                                // counts only as a failure.
                                continue;
                            }
                            else
                                this.FireQueryResult(qd, QueryStatus.Completed, count, qd.Query, string.Empty, watch.ElapsedMilliseconds);
                            break;
                        case QueryCommandType.Source:
                            // Source commands set their value but fire no per-statement event, and
                            // still count as a success.
                            object messageo = this.extensionEngine.Execute(provider, qd, qList, out message, out messageText);
                            qd.Value = messageo;
                            break;
                        default:
                            // The exception is caught below and reported as an error for this
                            // statement.
                            throw new Exception("Unknown Command. Could not execute the command.");
                    }
                    successCount++;
                }
                catch (Exception ex)
                {
                    watch.Stop();
                    // Messages from up to three levels are joined with "."; for example, "Outer"
                    // wrapping "Inner" reports "Outer.Inner".
                    Exception realEx = ex.InnerException != null ? ex.InnerException : ex;
                    string exText = ex.Message;
                    if (ex.InnerException != null)
                    {
                        exText += "." + ex.InnerException.Message;
                        if (ex.InnerException.InnerException != null)
                        {
                            exText += "." + ex.InnerException.InnerException.Message;
                        }
                    }

                    this.FireQueryResult(qd, QueryStatus.Error, count, qd.Query, exText, watch.ElapsedMilliseconds);
                    failureCount++;
                    // The statement is marked as failed, and the loop goes on with the next one.
                    qd.QueryStatus = QueryStatus.Error;
                }
            }

            provider.ForceCloseConnection();
            CloseInternalProvider(_tempProvider);

            watch.Stop();
            // The totals use the parsed statement count even if a cancel stopped the loop early.
            string sscript = string.Format(Cymevio.Scripting.Engine.BaseScriptEngine.SqlQueryInfo,
                qList.Count, successCount, failureCount);

            base.FireTotalResult(QueryProcessStatus.Ended, qList.Count, successCount, failureCount, sscript);

            ExecuteResultData ret = new ExecuteResultData();
            // Only the DataSet is returned, which is null when no dsList was given.
            ret.ResultDataSet = ds;
            return ret;
        }

        private void BeforeQuery(DataTable result, BaseQueryInfo qInfo)
        {
        }

        private string ExecuteNonSelect(DatabaseProvider _provider, BaseQueryInfo qd)
        {
            // For MongoDB, only NoSql-typed statements are run. They are parsed as INSERT, turned
            // into an unwrapped JSON object and sent to ExecuteInsert on the parsed table. Any
            // other type returns a "not supported" message instead of executing.
            if (provider != null && provider.ProviderType == ProviderType.MongoDB)
            {
                if (qd.QueryType == QueryCommandType.NoSql)
                {
                    MongoProvider mp = (MongoProvider)provider;
                    ParseInsertSql insSql = new ParseInsertSql(qd.Query); // parse insert cmd
                    string json = insSql.ToJson(false);
                    string result = mp.ExecuteInsert(insSql.TableName, json);// execute parsed insert cmd
                    return result;
                }
                else
                {
                    return "Command currently not supported:" + qd.Query;
                }
            }
            else
            {
                int result = this.provider.ExecuteNonQuery(qd.Query);
                // A -1 count is reported as 0, giving "0 rows affected".
                if (result == -1)
                    result = 0;
                string cmdEx = result.ToString() + " rows affected";
                return cmdEx;
            }

        }

        private DataTable ExecuteQuery(DatabaseProvider _provider, List<BaseQueryInfo> qList, DataTableEx resultTable, BaseQueryInfo qd, Dictionary<string, string> paramsDic)
        {
            string fullSqlText = SetDefaultParameterValues(qd.Query, qList);
            // The named values (@name) this statement uses go with it as command parameters.
            DbParameter[] parameters = paramsDic?.Where(p => fullSqlText.Contains(p.Key)).Select(p => this.provider.CreateParameter(p.Key, p.Value)).ToArray();
            return this.provider.ExecuteQuery(qList, resultTable, qd.Name, fullSqlText, parameters);
        }

        private DatabaseProvider OpenInternalProvider()
        {
            // Any provider other than MongoDB gets null. The in-memory SQLite provider is created
            // only for MongoDB or a null provider.
            if (this.provider != null && this.provider.ProviderType != ProviderType.MongoDB)
                return null;

            // inmemory sqlite provider
            DatabaseProvider _tempProvider =
                    ProviderFactory.CreateProvider(ProviderType.SQLite, "");
            _tempProvider.Connect("Data Source=:memory:;Version=3;New=True;");
            _tempProvider.ForceOpenConnection();
            return _tempProvider;
        }



        private void CloseInternalProvider(DatabaseProvider _tempProvider)
        {
            // Accepts null, since OpenInternalProvider returns null for most providers.
            if (_tempProvider != null)
            {
                _tempProvider.ForceCloseConnection();
                _tempProvider.Disconnect();
            }
        }

        public override void Cancel()
        {
            base.Cancel();
            // The active parser is cancelled too, besides the base engine's cancel.
            this.queryParser?.Cancel();
        }

        public virtual string Filter
        {
            get
            {
                // File-dialog filter in "description|pattern" form.
                return "SQL Script (*.sql)|*.sql";
            }
        }

        public virtual Language EditorType => Language.Sql;

        public override string Extension => ".sql";

    }
    #endregion
}
