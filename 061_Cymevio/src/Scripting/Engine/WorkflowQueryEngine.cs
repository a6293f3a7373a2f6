/*
 * Runs workflow (.wfl) scripts as a specialised SQL query engine. _ExecuteScript fills default
 * parameter values, parses the text into steps with queryParser, and walks them in order. It hands
 * query and extension-command steps to extensionEngine.Execute, counts successes and errors, and
 * fires per-step and total events. Cancellation or the freemium item limit ends the walk early.
 * The private helpers below post-process a result table from step attributes and run statements
 * against a provider. For MongoDB they copy the named collections into a SQLite provider before
 * querying. They also open and close an in-memory SQLite provider.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using Newtonsoft.Json;
using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data.Query;
using Cymevio.Database.Query;
using Cymevio.Database.Query.Engine;
using Cymevio.Framework.Services;
using Cymevio.Scripting.Engine.Jql;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.Framework;
namespace Cymevio.Scripting.Engine
{
    using Language = Cymevio.Language.Framework.Language;

    public class WorkflowQueryEngine : SqlQueryEngine
    {
        Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public WorkflowQueryEngine(IMainService mainService, IProjectService projectService, DatabaseProvider provider):
        base(mainService, projectService, provider)
        { }
        /// <summary>
        /// Parsing and formatting both read provider.ProviderType, so they need a provider to be
        /// set.
        /// </summary>
        public override List<BaseQueryInfo> ParseScript(string text)
        {
            var sqlquery = queryParser.ParseQuery(text, 
                provider.ProviderType);
            return sqlquery;
        }
        public override string FormatScript(string sqlQuery)
        {
            return queryParser.FormatQuery(sqlQuery, provider.ProviderType);
        }
        public override string Filter
        {
            get
            {
                return "Workflow Script (*.wfl)|*.wfl";
            }
        }

        public override string Extension
        {
            get
            {
                return "wfl";
            }
        }

        protected override ExecuteResultData _ExecuteScript(DatabaseProvider provider, DataSet resulds, List<DataSet> dsList,
                Dictionary<string, String> paramsDic, string sqlQuery, string[] scripts)
        {
            // An empty script returns null without firing any event; a null script throws here.
            if (sqlQuery.Length == 0)
                return null;

            // With no provider the script is parsed using the default ProviderType.
            ProviderType ptype = provider != null ? provider.ProviderType : default(ProviderType);

            SetProvider(provider);
            cancelQuery = false;

            int noOfSuccess = 0;
            int noOfErrors = 0;

            // Defaults are substituted before parsing, so the parser sees the final text.
            sqlQuery = SetDefaultParameterValues(sqlQuery);

            List<BaseQueryInfo> qList = queryParser.ParseQuery(sqlQuery, ptype);
            FireTotalResult(QueryProcessStatus.Start, qList.Count, 0, 0, "");

            
            DataSet resultDS = null;
            // Only the first DataSet of dsList is kept; the loop never touches it, and it is
            // returned as ResultDataSet.
            if (dsList != null && dsList.Count > 0) resultDS = dsList[0];
            // A 1-based step number, incremented before each step runs, so the first step reports
            // 1.
            int counter = 0;
            int slen = qList.Count;
            for (int index = 0; index < slen; index++)
            {
                if (cancelQuery)
                {
                    break;
                }
                // The limit is checked by index. With NumberOfFreeItems at 5, steps 0 to 4 run and
                // the loop stops at index 5. Skipped steps count neither as successes nor errors,
                // yet the totals still report qList.Count.
                if (provider != null && provider.IsFreemium && index == NumberOfFreeItems)
                {
                    Log(string.Format("FREEMIUM Limitation. The application can only execute {0} items."
                        , NumberOfFreeItems));
                    break;
                }

                // The watch is reset for every step but started only in the query branch.
                // Extension steps that skip that branch therefore report an elapsed time of 0.
                watch.Reset();
                counter++;
                BaseQueryInfo qd = qList[index];

                try
                {
                    switch (qd.QueryType)
                    {
                        // An empty step does nothing but still counts as a success.
                        case QueryCommandType.EmptyScale:
                            {

                            }
                            break;
                        case QueryCommandType.NonSelecQuery:
                        case QueryCommandType.plQuery:
                        case QueryCommandType.UpdateQuery:
                        case QueryCommandType.SelectQuery:
                            {
                                watch.Start();
                                bool falied = false;
                                string errorMessage = "";
                                // Every query type here is run through extensionEngine, not
                                // directly through the provider.
                                qd.Value = extensionEngine.Execute(provider, qd, qList, out falied, out errorMessage);
                                watch.Stop();
                                // Only a failed step raises an event from this branch and is counted
                                // as an error; a step that succeeds is counted silently.
                                if (qd.QueryType == QueryCommandType.ExtUssdCommand)
                                    FireQueryResult(qd, QueryStatus.Finished, counter, qd.Query, string.Empty, watch.ElapsedMilliseconds);
                                else if (falied)
                                {
                                    FireQueryResult(qd, QueryStatus.Error, counter, qd.Query, errorMessage, watch.ElapsedMilliseconds);
                                    noOfErrors++;
                                    // Continue skips the success count, so a failed step is
                                    // counted only once, as an error.
                                    continue;
                                }
                            }
                            break;
                        case QueryCommandType.ExtUssdCommand:
                            // A sub-step of type ExtCommandName or NonSelecQuery replaces qd and
                            // jumps to that case. The inner step is then the one executed, given a
                            // Value, and named in events.
                            BaseQueryInfo subq = qd.SubQueryInfo;
                            if (subq != null && subq.QueryType == QueryCommandType.ExtCommandName)
                            {
                                qd = subq;
                                goto case QueryCommandType.ExtCommandName;
                            }
                            else if (subq != null && subq.QueryType == QueryCommandType.NonSelecQuery)
                            {
                                qd = subq;
                                goto case QueryCommandType.NonSelecQuery;
                            }

                            {
                                // With sub-query text "ext", the outer step enters the query
                                // branch unchanged. Its ExtUssdCommand type then makes that branch
                                // fire Finished and count a success.
                                if (subq != null && subq.Query != null && subq.Query.Equals("ext", StringComparison.OrdinalIgnoreCase))
                                {
                                    goto case QueryCommandType.NonSelecQuery;
                                }
                                else
                                {
                                    // A failure flag reported in this path counts the step as an
                                    // error, as a thrown exception does.
                                    bool falied = false;
                                    string errorMessage = "";
                                    // Any other sub-step leaves the outer step itself to be
                                    // executed, with the watch not started.
                                    qd.Value = extensionEngine.Execute(provider, qd, qList, out falied, out errorMessage);
                                    if (falied)
                                    {
                                        FireQueryResult(qd, QueryStatus.Error, counter, qd.Query, errorMessage, watch.ElapsedMilliseconds);
                                        noOfErrors++;
                                        continue;
                                    }
                                }
                            }



                            break;
                        case QueryCommandType.ExtCommandName:
                            {
                                // A failure flag reported here counts the step as an error as
                                // well.
                                object result = extensionEngine.Execute(provider, qd, qList, out bool falied, out string errorMessage);

                                qd.Value = result;
                                if (falied)
                                {
                                    FireQueryResult(qd, QueryStatus.Error, counter, qd.Query, errorMessage, watch.ElapsedMilliseconds);
                                    noOfErrors++;
                                    continue;
                                }
                            }
                            break;
                        default:
                            // Unknown step types are thrown, then caught below and counted as
                            // errors with the full query text in the message.
                            throw new Exception("Unknown Command. Could not execute the command:" + qd.FullQuery);
                    }
                    noOfSuccess++;
                }
                catch (Exception ex)
                {
                    watch.Stop();
                    // Up to three exception levels are joined with dots; for example, outer "A",
                    // inner "B" and root "C" give "A.B.C".
                    string exMsg = ex.Message;
                    if (ex.InnerException != null)
                    {
                        exMsg += "." + ex.InnerException.Message;
                        if (ex.InnerException.InnerException != null){
                            exMsg += "." + ex.InnerException.InnerException.Message;
                        }
                    }
                    FireQueryResult(qd, QueryStatus.Error, counter, qd.Query, exMsg, watch.ElapsedMilliseconds);
                    noOfErrors++;
                    // Only this catch path marks the step's QueryStatus as Error; failure flags
                    // from extensionEngine leave it unchanged.
                    qd.QueryStatus = QueryStatus.Error;
                }
            }
            watch.Stop();
            // Totals are fired even after a cancel or freemium stop.
            string msg = string.Format(SqlQueryInfo, qList.Count, noOfSuccess, noOfErrors);
            FireTotalResult(QueryProcessStatus.Finished, qList.Count, noOfSuccess, noOfErrors, msg);
            // The returned result carries only the kept DataSet; step values stay on the parsed
            // steps.
            ExecuteResultData paramsBack = new ExecuteResultData();
            paramsBack.ResultDataSet = resultDS;
            
            return paramsBack;
        }

        void BeforeQuery(DataTable result, BaseQueryInfo qInfo)
        { }

        /// <summary>
        /// Applies a step's attributes in order, returning the table unchanged when there are none.
        /// Attribute names are matched case-insensitively. NAME renames both the table and the
        /// step. ADDCOLUMN or ADD_COLUMN adds a column described by a JSON object with Type and
        /// Name, plus an optional Expression, or a Format with a source DataColumn.
        /// </summary>
        DataTable AfterQuery(DataTable result, BaseQueryInfo qInfo)
        {
            if (qInfo.Attributes == null) return result;

            bool changed = false;
            foreach (QueryAttribute qa in qInfo.Attributes)
            {
                string attr = qa.Name.ToUpperInvariant();
                switch (attr)
                {
                    case "NAME":
                        result.TableName = qa.Value;
                        qInfo.Name = qa.Value;
                        continue;
                    case "ADDCOLUMN":
                    case "ADD_COLUMN":
                        {
                            Dictionary<string, string> colInfo =
                                JsonConvert.DeserializeObject<Dictionary<string, string>>(qa.Value);
                            // A missing Type or Name key throws from the dictionary lookup.
                            string type = colInfo["Type"];
                            string name = colInfo["Name"];
                            // An existing column name skips the attribute without marking the
                            // table changed.
                            if (result.Columns.Contains(name)) continue;
                            Type t = null;
                            if (type.Equals("string", StringComparison.OrdinalIgnoreCase))
                                t = typeof(string);
                            else if (type.Equals("double", StringComparison.OrdinalIgnoreCase))
                                t = typeof(double);
                            else if (type.Equals("int", StringComparison.OrdinalIgnoreCase))
                                t = typeof(int);
                            else if (type.Equals("decimal", StringComparison.OrdinalIgnoreCase))
                                t = typeof(decimal);
                            else if (type.Equals("DateTime", StringComparison.OrdinalIgnoreCase))
                                t = typeof(DateTime);
                            else
                                t = Type.GetType("System." + type);
                            if (colInfo.ContainsKey("Expression"))
                            {
                                string expression = colInfo["Expression"];
                                result.BeginInit();
                                // An expression column is computed by the DataTable from the other
                                // columns.
                                var col = new DataColumn(name, t, expression);
                                result.Columns.Add(col);
                                result.EndInit();
                            }
                            else if (colInfo.ContainsKey("Format"))
                            {
                                string format = colInfo["Format"];
                                // DataColumn names the source column whose values are formatted
                                // into the new column. For example,
                                // {"Name":"Amt","Type":"string","Format":"0.00","DataColumn":"Price"}
                                // turns a Price of 3.5 into "3.50".
                                string colName = colInfo["DataColumn"];
                                result.BeginInit();
                                var col = new DataColumn(name, t);
                                result.Columns.Add(col);
                                result.EndInit();
                                result.BeginLoadData();
                                var col1 = result.Columns[colName];
                                foreach (DataRow row in result.Rows)
                                {
                                    object value = row[col1];
                                    // Null and DBNull source values leave the new cell empty.
                                    if (value == null || value == DBNull.Value)
                                        continue;
                                    else if (col1.DataType == typeof(DateTime))
                                    {
                                        DateTime value1 = (DateTime)value;
                                        row[col] = value1.ToString(format);
                                    }
                                    else if (col1.DataType == typeof(double))
                                    {
                                        double value1 = (double)value;
                                        row[col] = value1.ToString(format);
                                    }
                                    else if (col1.DataType == typeof(decimal))
                                    {
                                        decimal value1 = (decimal)value;
                                        row[col] = value1.ToString(format);
                                    }
                                    else
                                    {
                                        // For types other than DateTime, double and decimal, the
                                        // format is used as a composite string, so it needs a
                                        // placeholder such as "{0:N0}".
                                        row[col] = string.Format(format, value);
                                    }
                                }
                                result.EndLoadData();
                            }

                            // The table is marked changed even when neither Expression nor Format
                            // is given, so a plain empty column still counts.
                            changed = true;
                        }
                        break;
                    default:
                        break;
                }
            }
            // After any column is added a copy is returned; a NAME attribute alone returns the
            // same instance.
            if (changed) return result.Copy();
            return result;
        }
        string ExecuteNonSelect(DatabaseProvider _provider, BaseQueryInfo qd)
        {
            // On MongoDB only inserts are run: the SQL insert is turned into JSON and inserted
            // into the named table. Any other command returns a "not supported" message instead of
            // throwing.
            if (provider != null && provider.ProviderType == ProviderType.MongoDB)
            {
                if (qd.QueryType == QueryCommandType.InsertQuery)
                {
                    MongoProvider mp = (MongoProvider)provider;
                    var builder = new Sql.ParseInsertSql(qd.Query);
                    string json = builder.ToJson(false);
                    var result = mp.ExecuteInsert(builder.TableName, json);
                    return result;
                }
                else
                {
                    return "Command currently not supported:" + qd.Query;
                }
            }
            else
            {
                int result = provider.ExecuteNonQuery(qd.Query);
                // ADO.NET returns -1 for statements with no affected row count, which is reported
                // here as "0 rows affected".
                if (result == -1) result = 0;
                var final = result.ToString() + " rows affected";
                return final;
            }
        }
        DataTable ExecuteQuery(DatabaseProvider _provider, List<BaseQueryInfo> qList, DataTableEx resultTable, BaseQueryInfo qd)
        {
            if (provider != null && provider.ProviderType == ProviderType.MongoDB)
            {
                MongoProvider mp = (MongoProvider)provider;
                SqlQuerySlicer builder = new SqlQuerySlicer(qd.Query);
                builder.CanConvertToJson = false;
                if (builder.CanConvertToJson)
                {
                    string filter = builder.ToJson();
                    var ds = mp.ExecuteQueryAsDS(qd.Name, filter);
                    if (ds.Tables.Count > 0)
                    {
                        qd.Query = qd.Query + " JSON:" + filter;
                        return ds.Tables[0];
                    }
                }

                // Each table named in the query is copied once into _provider, which is queried
                // through sqlite_master: a table already present is skipped. Otherwise the whole
                // collection is fetched with find({}), and a table is created and filled, before
                // the query runs against _provider. Quotes in the name are doubled for the SQL
                // literal.
                foreach (string table in builder.tables)
                {
                    var res = _provider.ExecuteScaler(
                        "SELECT count(*) FROM sqlite_master WHERE type='table' AND name='" + (table ?? "").Replace("'", "''") + "'");
                    long total = (long)res;
                    if (total > 0) continue;
                    
                    string filter = "db." + table + ".find({})";
                    DataSet dsdoc = mp.ExecuteQueryAsDS(table, filter);
                    DbDataAdapter dbDataAdapter = null;
                    foreach (DataTable dt in dsdoc.Tables)
                        if (dt.Columns.Count > 0)
                        {
                            // The table name is the part after the first underscore, so
                            // "ds_orders" becomes "orders"; a name with no underscore is kept
                            // whole.
                            string tableName = dt.TableName.Substring(dt.TableName.IndexOf('_') + 1);
                            _provider.CreateTable(tableName, dt);
                            dbDataAdapter = _provider.InsertData(dt, tableName, null);
                        }
                    if (dbDataAdapter != null)
                        dbDataAdapter.Dispose();
                }
               
                DataTable result = _provider.ExecuteQuery(resultTable, qd.Name, qd.Query);
               
                return result;
               
            }
            else
                return provider.ExecuteQuery(qList, resultTable, qd.Name, qd.Query);
        }
        DatabaseProvider OpenInternalProvider()
        {
            // Returns null for any provider other than MongoDB; a MongoDB provider or no provider
            // gets a new SQLite provider.
            if (provider != null && provider.ProviderType != ProviderType.MongoDB) return null;

            DatabaseProvider _tempProvider = ProviderFactory.CreateProvider(ProviderType.SQLite, "");
            _tempProvider.Connect("Data Source=:memory:;Version=3;New=True;");
            // SQLite keeps an in-memory database only while its connection is open, so the
            // connection is forced open until CloseInternalProvider runs.
            _tempProvider.ForceOpenConnection();
            return _tempProvider;
        }
        void CloseInternalProvider(DatabaseProvider _tempProvider)
        {
            // Accepts null, so the result of OpenInternalProvider can be passed back whatever it
            // was.
            if (_tempProvider != null)
            {
                _tempProvider.ForceCloseConnection();
                _tempProvider.Disconnect();
            }
        }
        public override void Cancel()
        {
            base.Cancel();
            // The parser is cancelled as well, so a parse in progress can stop along with the step
            // loop.
            if (queryParser != null)
                queryParser.Cancel();
        }

        public override Language EditorType => Language.Workflow;
    }
}
