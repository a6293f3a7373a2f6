/*
 * Runs a SQL script against a database provider and reports each statement's outcome through the
 * base class's result event. The provider-specific parser splits the script into statements, which
 * run in order; one total event is fired before the loop and one after. For MongoDB, SELECTs run
 * on a temporary in-memory SQLite database filled from the named collections, and INSERTs are
 * converted to JSON documents. A provider must be set, either in the constructor or through
 * SetProvider, before parsing or running, because the parser is built from it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using Cymevio.Common.XmlClient;
using Cymevio.Database.Core.SQL;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Query.Engine
{
    public class SqlQueryEngine : BaseQueryEngine, IDisposable, IQueryScriptEngine
    {
        /// <summary>
        /// Stays null if the constructor gets a null provider, until SetProvider is given a
        /// non-null one.
        /// </summary>
        private SqlParser queryParser;
        public DatabaseProvider provider;
        /// <summary>
        /// One stopwatch is shared by all statements and reset at the start of each one.
        /// </summary>
        private readonly Stopwatch watch = new Stopwatch();
        /// <summary>
        /// cancelQuery is checked before each statement, so after Cancel the loop stops before the
        /// next one.
        /// </summary>
        private bool cancelQuery, isDisposed;
        private Dictionary<string, System.Reflection.MethodInfo> methods = new Dictionary<string, System.Reflection.MethodInfo>();
        private readonly ExtensionEngine extEngine = new ExtensionEngine();

        public SqlQueryEngine(DatabaseProvider provider)
        {
            if (provider != null)
                queryParser = ParserFactory.GetSqlParser(provider);
            this.provider = provider;
        }

        /// <summary>
        /// A null argument is ignored, which keeps the current provider and parser.
        /// </summary>
        public void SetProvider(DatabaseProvider provider)
        {
            if (provider != null)
            {
                queryParser = ParserFactory.GetSqlParser(provider);
                this.provider = provider;
            }
        }

        public System.Collections.Generic.List<BaseQueryInfo> ParseQuery(string text)
        {
            var queryData = queryParser.ParseQuery(text, provider.ProviderType);
            return queryData;
        }

        public string FormatQuery(string sqlQuery)
        {
            return queryParser.FormatQuery(sqlQuery, provider.ProviderType);
        }

        public void ExecuteQuery(SqlQueryData qd)
        {
            ExecuteQuery(qd.Query);
        }

        public void ExecuteQuery(string sqlQuery)
        {
            if (sqlQuery.Length == 0) return;
            cancelQuery = false;
            int success = 0;
            int error = 0;
            // Parsing happens outside the try block below, so a parse exception ends the call
            // before any events are fired.
            var queryData = queryParser.ParseQuery(sqlQuery, provider.ProviderType);
            FireTotalResult(QueryProcessStatus.Start, queryData.Count, 0, 0, "");//fire start progress
            // memDb is null for every provider except MongoDB.
            var memDb = OpenInternalProvider();
            // The connection is opened once for the whole loop and closed after it, so all
            // statements share it.
            provider.ForceOpenConnection();

            int count = 0;
            int size = queryData.Count;
            for (int i = 0; i < size; i++)
            {
                if (cancelQuery) break;
                watch.Reset();
                // count is the 1-based statement number that appears at the start of each result
                // message.
                count++;
                var qd = queryData[i];

                try
                {
                    switch (qd.QueryType)
                    {
                        case QueryCommandType.Query:
                            {
                                watch.Start();
                                var reader = ExecuteQuery(memDb, qd);
                                watch.Stop();
                                qd.Value = reader;
                                FireQueryResult(qd, QueryStatus.Success, count, qd.Query, string.Empty, reader, watch.ElapsedMilliseconds);
                            }
                            break;
                        case QueryCommandType.NonQuery:
                            {
                                watch.Start();
                                var scalerValue = ExecuteNonSelect(memDb, qd);
                                watch.Stop();
                                FireQueryResult(qd, QueryStatus.Success, count, qd.Query, scalerValue, null, watch.ElapsedMilliseconds);
                            }
                            break;
                        case QueryCommandType.Explain:
                        case QueryCommandType.Execute:
                        case QueryCommandType.With:
                            {
                                watch.Start();
                                // Explain, Execute and With are all run in Explain mode. A result
                                // with no rows and no columns is reported as null data.
                                var data = provider.ExecuteQuery(qd.Query, QueryCommandType.Explain);
                                if (data.Rows.Count == 0 && data.Columns.Count == 0) data = null;//null if no data
                                watch.Stop();
                                FireQueryResult(qd, QueryStatus.Success, count, qd.Query, qd.QueryName, data, watch.ElapsedMilliseconds);
                            }
                            break;
                        case QueryCommandType.Delete:
                        case QueryCommandType.Truncate:
                        case QueryCommandType.Update:
                            {
                                watch.Start();
                                bool hasError = false;//this means there may be exception
                                string desc = "";
                                // The extension engine gets the full statement list as well as the
                                // current statement.
                                qd.Value = extEngine.Execute(provider, qd, queryData, out hasError, out desc);
                                watch.Stop();
                                // This is true only when control jumps here from the Select case
                                // for an "ext" subquery, where qd is still the Select. In that
                                // case the result data is passed on.
                                if (qd.QueryType == QueryCommandType.Select)
                                    FireQueryResult(qd, QueryStatus.Success, count, qd.Query, string.Empty, qd.Value, watch.ElapsedMilliseconds);
                                else
                                {
                                    if (hasError)
                                    {
                                        FireQueryResult(qd, QueryStatus.Error, count, qd.Query, desc, null,
                                                        watch.ElapsedMilliseconds);
                                        error++;
                                        // continue skips success++, so this statement is counted
                                        // as an error only.
                                        continue;
                                    }
                                    else
                                        FireQueryResult(qd, QueryStatus.Success, count, qd.Query, string.Empty, null,
                                                        watch.ElapsedMilliseconds);
                                }
                            }
                            break;
                        case QueryCommandType.Select:
                            {
                                // Select statements are routed by their subquery. An InnerQuery or
                                // Delete subquery replaces qd and runs in that case. An "ext"
                                // subquery jumps to the Delete case with qd unchanged.
                                var sub = qd.SubQueryInfo;
                                if (sub != null && sub.QueryType == QueryCommandType.InnerQuery)
                                {
                                    qd = sub;
                                    goto case QueryCommandType.InnerQuery;
                                }
                                else if (sub != null && sub.QueryType == QueryCommandType.Delete)
                                {
                                    qd = sub;
                                    goto case QueryCommandType.Delete;
                                }
                                else if (sub != null && sub.Query != null && sub.Query.Equals("ext", StringComparison.OrdinalIgnoreCase))
                                    goto case QueryCommandType.Delete;

                                bool selectError;
                                string selectDesc;
                                qd.Value = extEngine.Execute(provider, qd, queryData, out selectError, out selectDesc);
                                // The throw goes to the catch below, which reports the error and
                                // counts it.
                                if (selectError)
                                    throw new Exception(selectDesc);
                                FireQueryResult(qd, QueryStatus.Success, count, qd.Query, qd.QueryName, qd.Value, watch.ElapsedMilliseconds);
                            }
                            break;
                        // Inner queries only store their value. They fire no result event but
                        // still count as a success.
                        case QueryCommandType.InnerQuery:
                            bool innerError;
                            string innerDesc;
                            var ret = extEngine.Execute(provider, qd, queryData, out innerError, out innerDesc);
                            qd.Value = ret;
                            break;
                        default:
                            throw new Exception("Unknown Command. Could not execute the command.");
                    }
                    success++;
                }
                catch (Exception err)
                {
                    watch.Stop();
                    // The inner exception's message is preferred when there is one.
                    var message = (err.InnerException != null) ? err.InnerException : err;
                    FireQueryResult(qd, QueryStatus.Error, count, qd.Query, message.Message, null, watch.ElapsedMilliseconds);
                    error++;
                }
            }
            provider.ForceCloseConnection();
            CloseInternalProvider(memDb);
            watch.Stop();
            // infoFormat is a localized format string that gets the total, success and error
            // counts.
            string info = string.Format(infoFormat, queryData.Count, success, error);
            FireTotalResult(QueryProcessStatus.Finished, queryData.Count, success, error, info);
        }

        /// <summary>
        /// For MongoDB only INSERT is supported: it is turned into a bare JSON document and
        /// inserted into the parsed table. Any other command returns a message without throwing, so
        /// it counts as a success. For other providers, a result of -1 is shown as 0, e.g. 3 gives
        /// "3 rows affected".
        /// </summary>
        private string ExecuteNonSelect(DatabaseProvider _provider, BaseQueryInfo qd)
        {
            if (provider.ProviderType == ProviderType.MongoDB)
            {
                if (qd.CommandType == QueryCommandType.Insert)
                {
                    var mp = (MongoProvider)provider;
                    var parser = new ParseInsertSql(qd.Query);
                    string json = parser.ToJson(false);
                    var cnt = mp.ExecuteInsert(parser.TableName, json);
                    return cnt;
                }
                return "Command currently not supported:" + qd.Query;
            }
            else
            {
                var result = provider.ExecuteCommand(qd.Query);
                if (result == -1)
                    result = 0;
                string output = result + " rows affected";
                return output;
            }
        }

        /// <summary>
        /// For MongoDB, each collection named in the query is loaded into the in-memory SQLite
        /// database unless a table with that name already exists. The SQL then runs there
        /// unchanged. Other providers run the query directly.
        /// </summary>
        private DataTable ExecuteQuery(DatabaseProvider _provider, BaseQueryInfo qd)
        {
            if (provider.ProviderType == ProviderType.MongoDB)
            {
                var mp = (MongoProvider)provider;
                var slice = new SqlQuerySlicer(qd.Query);
                slice.CanConvertToJson = false;
                if (slice.CanConvertToJson)
                {
                    var jc = slice.ToJson();
                    DataSet ds = mp.ExecuteQueryAsDataset(jc);
                    if (ds.Tables.Count > 0)
                    {
                        qd.Query = qd.Query + " JSON:" + jc;
                        return ds.Tables[0];
                    }
                }

                foreach (var collection in slice.tables)
                {
                    // Single quotes are doubled to keep the name inside a SQL string literal. The
                    // cast below expects the count as a long.
                    object result = _provider.ExecuteScaler("SELECT count(*) FROM sqlite_master WHERE type='table' AND name='" + collection.Replace("'", "''") + "'");
                    long count = (long)result;
                    if (count > 0)
                        continue;
                    string cmd = "db." + collection + ".find({})";
                    DataSet tables = mp.ExecuteQueryAsDataset(cmd);
                    DbDataAdapter cmd1 = null;
                    foreach (DataTable table in tables.Tables)
                    {
                        if (table.Columns.Count <= 0)
                            continue;
                        // The table name is the part after the first underscore, e.g. "x_orders"
                        // gives "orders". With no underscore, IndexOf returns -1, so the whole
                        // name is kept.
                        string tableName = table.TableName.Substring(table.TableName.IndexOf('_') + 1);
                        _provider.CreateTable(tableName, table);
                        cmd1 = _provider.InsertData(table, tableName, null);
                    }
                    if (cmd1 != null)
                        cmd1.Dispose();
                }
                DataTable reader = _provider.ExecuteQuery(qd.Query);
                return reader;
            }
            else
            {
                var data = provider.ExecuteQuery(qd.Query);
                return data;
            }
        }

        /// <summary>
        /// Only MongoDB gets a temporary database. An in-memory SQLite database lasts only while
        /// its connection is open, so it is opened here and closed only after the whole loop.
        /// </summary>
        private DatabaseProvider OpenInternalProvider()
        {
            if (provider.ProviderType != ProviderType.MongoDB) return null;
            DatabaseProvider tempProvider = ProviderFactory.CreateProvider(ProviderType.System_Sqlite, "");
            tempProvider.Connect("Data Source=:memory:;Version=3;New=True;");
            tempProvider.ForceOpenConnection();
            return tempProvider;
        }

        /// <summary>
        /// Accepts null, which is what every provider other than MongoDB passes.
        /// </summary>
        private void CloseInternalProvider(DatabaseProvider _tempProvider)
        {
            if (_tempProvider != null)
            {
                _tempProvider.ForceCloseConnection();
                _tempProvider.Disconnect();
                _tempProvider.Dispose();
            }
        }

        /// <summary>
        /// Time is shown in whole units by integer division: 125000 gives "2 min.", 4500 gives "4
        /// sec.", and 800 gives "800 ms.". The message has the form "number: info".
        /// </summary>
        void FireQueryResult(BaseQueryInfo qdata, QueryStatus result, int number, string info, string desc, object data, long time)
        {
            qdata.LineColumn = qdata.Line + "";
            qdata.ExecutingTime = time;
            qdata.ExecutingTimeAsStr = time >= 60000 ? (time / 60000) + " min." :
                time >= 1000 ? (time / 1000) + " sec." : time + " ms.";
            qdata.Description = desc;
            qdata.Message = number + ": " + info;
            qdata.QueryStatus = result;
            qdata.dataType = QueryDataType.Query;

            FireQueryResult(this, qdata);
        }

        /// <summary>
        /// Totals go through the same event as single results, wrapped in a BaseQueryInfo marked as
        /// EndResult.
        /// </summary>
        void FireTotalResult(QueryProcessStatus status, int total, int success, int error, string info)
        {
            var eventInfo = new TotalEventArgs(status, total, success, error, info);
            var qdata = new BaseQueryInfo();
            qdata.dataType = QueryDataType.EndResult;
            qdata.totalInfo = eventInfo;
            FireQueryResult(this, qdata);
        }

        /// <summary>
        /// Cancels the parser and the provider, then sets the flag that stops the statement loop.
        /// </summary>
        public void Cancel()
        {
            queryParser.Cancel();
            provider.CancelProcess();
            cancelQuery = true;
        }

        /// <summary>
        /// Only stops the stopwatch, and only on the first call.
        /// </summary>
        public void Dispose()
        {
            if (!isDisposed)
            {
                watch.Stop();
                isDisposed = true;
            }
        }

        private static readonly string infoFormat = Localized.SqlQueryInfo;
        private static readonly string queryFailed = Localized.SqlQueryFailed;

        public string Filter
        {
            // This is a file dialog filter in the form "description|pattern".
            get { return "SQL Script File (*.sql)|*.sql"; }
        }

        public string Extension
        {
            get { return ".sql"; }
        }

        public Language.Framework.Language EditorType
        {
            get { return Language.Framework.Language.SQl; }
        }
    }
}
