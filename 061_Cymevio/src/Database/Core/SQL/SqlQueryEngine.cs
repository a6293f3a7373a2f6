/*
 * Runs a block of SQL text as a batch and reports each step through the single OnQueryResult
 * event. The parser made from the provider splits the text into statements. Each statement is sent
 * to the provider as a select, a command or a snippet. Each QueryInfo sent carries either one
 * statement's result or a batch total, marked by its dataType. The connection is forced open for
 * the whole batch and closed at the end, and one stopwatch times each statement in turn. Cancel
 * sets a flag that is checked between statements.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Collections.Generic;

using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Database.Query.Engine;
using Cymevio.Database.Query.Application;

namespace Cymevio.Database.Core.SQL
{
    /// <summary>
    /// This is a SQL query engine.
    /// </summary>
    public class SqlQueryEngine : IDisposable, IQueryScriptEngine
    {
        /// <summary>
        /// Is called when the query result has end.
        /// </summary>
        public delegate void QueryResult<ResultEventArgs>(Object sender, ResultEventArgs reg);

        /// <summary>
        /// Is called when the query result has end.
        /// </summary>
        public event QueryResult<QueryInfo> OnQueryResult;

        /// <summary>
        /// Gets three arguments at the end of a batch: the statement count, the success count and
        /// the error count.
        /// </summary>
        private static readonly string infoFormat = Localized.SqlQueryInfo;

        private static readonly string queryFailed = Localized.SqlQueryFailed;
        
        /// <summary>
        /// A null provider is accepted but builds no parser, so SetProvider must give a real
        /// provider before any query runs.
        /// </summary>
        public SqlQueryEngine(DatabaseProvider provider)
        {
            if (provider!=null)
                queryParser = ParserFactory.GetSqlParser(provider);

            this.provider = provider; 
        }

        /// <summary>
        /// Sets new data resource.
        /// </summary>
        /// <param name="provider"></param>
        public void SetProvider(DatabaseProvider provider)
        {
            // A null provider is ignored, and the current provider and parser stay in place.
            if (provider != null)
            {
                queryParser = ParserFactory.GetSqlParser(provider);
                this.provider = provider;
            }
        }
        /// <summary>
        /// Executes the sql query.
        /// </summary>
        /// <param name="sqlQuery">Query being executed.</param>
        public void ExecuteQuery(string sqlQuery)
        {
            BatchSqlExecuter(sqlQuery);
        }

        /// <summary>
        /// Executes the sql query.
        /// </summary>
        /// <param name="qd">Query data being executed.</param>
        public void ExecuteQuery(SqlQueryData qd)
        {
            // Only the Query text is used, and it is parsed again like a plain string.
            BatchSqlExecuter(qd.Query);
        }

        /// <summary>
        /// Executes query within a database connection.
        /// </summary>
        /// <param name="sqlQuery">Query being executed.</param>
        public void BatchSqlExecuter(string sqlQuery)
        {
            // Empty text returns before any event is raised, so listeners get neither a Start nor
            // a Finished total.
            if (sqlQuery.Length == 0)
                return;

          
            // Clears any earlier Cancel so that it cannot stop this new batch.
            cancelQuery = false;
            int success = 0;
            int error = 0;

            // The statement count fixed here is the total reported in both the Start and the
            // Finished events.
            List<SqlQueryData> queries = queryParser.ParseQuery(sqlQuery, provider.ProviderType);
           
            //Notify that process is started.
            FireTotalResult(QueryProcessStatus.Start, queries.Count, 0, 0, "");

            //Prevents to open & close connection for each operation.
            provider.ForceOpenConnection();

            int opId = 0;
            foreach (SqlQueryData query in queries)
            {
                // Cancellation is only seen before a statement starts, so the remaining statements
                // are skipped and success plus error can end up below the total.
                if (cancelQuery)
                {
                    break;
                }

                // Resetting for each statement makes ElapsedMilliseconds cover only the current
                // one.
                watch.Reset();
                // Numbers start at 1: the first statement gets 1, the third gets 3.
                opId++;

                try
                {
                    switch (query.QueryType)
                    {
                        case SqlCommandType.Select:
                            watch.Start();
                            DataTable result = provider.ExecuteSelect(query.Query);
                            watch.Stop();

                            //Fire the query result.
                            FireQueryResult(QueryStatus.Success, opId, query.Query, string.Empty, result, watch.ElapsedMilliseconds);                           
                            break;
                        case SqlCommandType.NonSelect:
                            watch.Start();
                            int affected = provider.ExecuteCommand(query.Query);
                            watch.Stop();

                            string affectedResult = string.Empty;
                            // The provider gives -1 when it has no row count, and then the message
                            // stays empty; a count of 3 gives "3 rows affected".
                            if (affected!=-1)
                                affectedResult = affected + " rows affected";

                            //Fire the query result.
                            FireQueryResult(QueryStatus.Success, opId, query.Query, affectedResult, null, watch.ElapsedMilliseconds);
                            break;
                        case SqlCommandType.Snippet:
                            watch.Start();
                            // For snippets the statement's QueryName becomes the result message
                            // instead of a row count.
                            DataTable result1 = provider.ExecuteSelect(query.Query, SqlCommandType.Snippet);
                            watch.Stop();

                            //Fire the query result.
                            FireQueryResult(QueryStatus.Success, opId, query.Query, query.QueryName, result1, watch.ElapsedMilliseconds);
                            break;
                        default:
                            // Unknown statement types go to the catch below, so they are reported
                            // as errors like any failed statement.
                            throw new Exception("Unknown sql command");
                    }                   
                    success++; 
                }
                catch (Exception exc)
                {
                    // Stops the timer so the reported time runs up to the failure. The batch then
                    // goes on with the next statement instead of stopping.
                    watch.Stop();
                    FireQueryResult(QueryStatus.Error, opId, query.Query, exc.Message, null, watch.ElapsedMilliseconds);
                    error++;
                }     
            }

            // Matches ForceOpenConnection above; exceptions from single statements are caught
            // inside the loop, so this line runs after every statement has run or been skipped.
            provider.ForceCloseConnection();

            watch.Stop();
            string infoResult = string.Format(infoFormat, queries.Count, success, error);

            //Fire process has finished.
            FireTotalResult(QueryProcessStatus.Finished, queries.Count, success, error, infoResult);
        }

        /// <summary>
        ///  Fires a new query result.
        /// </summary>
        private void FireQueryResult(QueryStatus result, int number, string msg, string error, DataTable data, long time)
        {
            // Builds a per-statement result: Description joins the number and the query text, as
            // in "2:" followed by the SQL. Message holds the error text, the row-count text or the
            // snippet name. A handler must be attached to OnQueryResult before a batch runs.
            QueryResultData qr = new QueryResultData();
            qr.Data = data;
            qr.ExecutingTime = time;
            qr.Description = number + ":" + msg;
            qr.Message = error;
            qr.QResult = result;
            qr.Number = number;

            QueryInfo qre = new QueryInfo();
            qre.dataType = DataType.QueryResult;
            qre.queryResult = qr;
            OnQueryResult(this, qre);
        }

        /// <summary>
        /// Fires a new total query result.
        /// </summary>
        /// <param name="status"></param>
        /// <param name="total"></param>
        /// <param name="success"></param>
        /// <param name="error"></param>
        /// <param name="msg"></param>
        private void FireTotalResult(QueryProcessStatus status, int total, int success, int error, string msg)
        {
            // Wraps the batch status and counts in a QueryInfo marked TotalEvent, so listeners can
            // tell it from single statement results.
            TotalEventArgs qre = new TotalEventArgs(status, total, success, error, msg);

            QueryInfo qr = new QueryInfo();
            qr.dataType = DataType.TotalEvent;
            qr.totalInfo = qre;

            OnQueryResult(this, qr);
        }
     
        /// <summary>
        /// Cancel current process.
        /// </summary>
        public void Cancel()
        {
            // The parser and the provider are told to cancel first, and the loop flag is set last.
            queryParser.Cancel();
            provider.CancelProcess();
            cancelQuery = true;            
        }

        /// <summary>
        /// Disposes the engine.
        /// </summary>
        public void Dispose()
        {
            // The flag makes repeated calls harmless; disposing only stops the stopwatch.
            if (isDisposed == false)
            {
                //Stop the stopwatch.
                watch.Stop();
                isDisposed = true;
            }
        }

        private Stopwatch watch = new Stopwatch();

        /// <summary>
        /// Written by Cancel and read by the batch loop before each statement.
        /// </summary>
        private bool cancelQuery = false;

        private bool isDisposed = false;

        private SqlParser queryParser;
        public DatabaseProvider provider;
    }
}
