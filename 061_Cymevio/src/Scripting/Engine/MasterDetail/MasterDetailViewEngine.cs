/*
 * Turns a master-detail view definition into one master query and a set of detail queries, then
 * runs them. Init parses the definition and must run before the other calls. GetMasterQuery runs
 * the master once, and GetDetailQueries runs each detail query once per given master row, filling
 * its @parameters from that row's columns. Each query gets a database provider, taken from its
 * Connection attribute or else the provider passed to Init. Failures are caught and reported
 * through empty or error tables plus the query's Message, never as exceptions.
 */
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data.Query;
using Cymevio.Database.Provider.Parser;
using Cymevio.Framework.Services;
using Cymevio.Scripting.Engine.Sql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Cymevio.Scripting.Engine.MasterDetail
{
    public class MasterDetailViewEngine
    {
        /// <summary>
        /// Default provider for every query without a Connection attribute; the master query always
        /// runs on it.
        /// </summary>
        public DatabaseProvider currentProvider;
        protected BaseLangParser queryParser;
        public IMainService mainService;
        public BaseQueryInfo MasterQuery { get; set; }
        /// <summary>
        /// Holds every parsed query except the master, in definition order, including Input queries
        /// placed before the master.
        /// </summary>
        public List<BaseQueryInfo> DetailQueries { get; set; } = new List<BaseQueryInfo>();
        public List<BaseQueryInfo> QueryList { get; set; }

        public void Init(IMainService mainService, DatabaseProvider provider, string mdviewDef)
        {
            this.mainService = mainService;
            this.currentProvider = provider;
            queryParser = ParserFactory.GetSqlParser(provider);
            QueryList = queryParser.ParseQuery(mdviewDef, provider.ProviderType);
            var mainDefined = false;
            foreach (var queryInfo in QueryList)
            {
                queryInfo.OriginalQuery = queryInfo.Query; // Keep a copy of the original query
                SetProvider(queryInfo);
                // The first query that is not an Input command becomes the master, and every other
                // query goes to DetailQueries. If every query is Input, MasterQuery stays null.
                if ((!mainDefined) && (queryInfo.QueryType != QueryCommandType.Input))
                {
                    MasterQuery = queryInfo;
                    mainDefined = true;
                }
                else
                    DetailQueries.Add(queryInfo);
            }
        }


        public DataDocument GetMasterQuery()
        {
            var dataDocument = new DataDocument();
            dataDocument.SupportsPaging = false;
            try
            {
                dataDocument.QueryInfo = MasterQuery;
                // Runs on currentProvider rather than on the provider that SetProvider stored in
                // MasterQuery.DbProvider.
                var dataTable = currentProvider.ExecuteQuery(MasterQuery.Query);
                dataDocument.DataTable = dataTable;
            }
            catch (Exception e)
            {
                dataDocument.DataTable = new DataTable();
                // The caller gets an empty table, with the error text in MasterQuery.Message.
                MasterQuery.Message = "Error:" + e.Message;
            }
            return dataDocument;
        }

        void SetProvider(BaseQueryInfo queryInfo)
        {
            foreach (var queryAttribute in queryInfo.Attributes)
            {
                // The first Connection attribute, matched case-insensitively, picks a named
                // provider from mainService, and the loop stops there.
                if (queryAttribute.Name.Equals("Connection", StringComparison.OrdinalIgnoreCase))
                {
                    queryInfo.DbProvider = mainService.GetDbProvider(queryAttribute.Value);
                    return;
                }
            }
            queryInfo.DbProvider = currentProvider;
        }
        public List<DataDocument> GetDetailQueries(List<DataRow> masterRows, BaseQueryInfo masterQueryInfo)
        {
            var dataSetList = new List<DataDocument>();
            foreach (var queryInfo in DetailQueries)
            {
                // Compared by reference, so a detail query passed in as this call's master is not
                // run again.
                if (masterQueryInfo != null && masterQueryInfo == queryInfo)
                    continue; // Already executed as we have a row context.
                SetProvider(queryInfo);
                var dataDocument = new DataDocument();
                dataDocument.QueryInfo = queryInfo;
                dataDocument.SupportsPaging = false;
                dataSetList.Add(dataDocument);
                try
                {
                    var parameterItems = FindParameters(queryInfo.OriginalQuery);
                    var paramValue = "";
                    var unresolvedText = "";
                    var masterIndex = 0;
                    var queryList = new List<string>();
                    // Builds one query text per master row. Example: for 'select * from Lines
                    // where OrderId = @Orders.Id' and two rows with Id 5 and 7, queryList holds
                    // the text with 5 and with 7, and paramValue joins the two with ' UNION '.
                    foreach (var masterRow in masterRows)
                    {
                        var query = queryInfo.OriginalQuery;
                        var unresolved = queryInfo.OriginalQuery;
                        foreach (var parameterItem in parameterItems)
                        {
                            // A parameter with no column name, or naming a column the master table
                            // lacks, stays in the text and keeps its @ in unresolved.
                            if (parameterItem.ColumnName != "" && masterRow.Table.Columns.Contains(parameterItem.ColumnName))
                            {
                                var columnValue = masterRow[parameterItem.ColumnName];
                                if (columnValue != null)
                                {
                                    // Doubling single quotes lets the value sit inside a quoted
                                    // SQL string literal.
                                    query = query.Replace("@" + parameterItem.ParameterDef, columnValue.ToString().Replace("'", "''"));
                                    unresolved = unresolved.Replace("@" + parameterItem.ParameterDef, "");
                                }
                            }
                        }
                        masterIndex++;
                        queryList.Add(query);
                        paramValue += query;
                        unresolvedText += unresolved;
                        if (masterIndex < masterRows.Count)
                            paramValue += " UNION ";
                    }
                    // Any @ left in any row's text skips execution and yields an empty table, even
                    // if that @ is not a parameter. With no master rows, nothing runs and the
                    // result is an empty table named after the query.
                    if (unresolvedText.IndexOf('@') != -1)
                    {
                        dataDocument.DataTable = new DataTable();
                    }
                    else
                    {
                        var resultTable = new DataTableEx();
                        foreach (var query in queryList)
                        {
                            var dataTable = queryInfo.DbProvider.ExecuteQuery(query);
                            // Each row's query runs on its own, and the results are merged into
                            // one table. The UNION text only goes into Message.
                            resultTable.Merge(dataTable);
                        }
                        dataDocument.DataTable = resultTable;
                        dataDocument.DataTable.TableName = queryInfo.Name != "" ? queryInfo.Name : "Result";
                        queryInfo.Message = paramValue + ":" + queryInfo.DbProvider.ConnectionData.Name;
                    }
                }
                catch (Exception e)
                {
                    // Errors become a single-row table with one Error column holding the message,
                    // so the failed detail still reaches the caller.
                    dataDocument.DataTable = new DataTable();
                    dataDocument.DataTable.Columns.Add("Error");
                    var row = dataDocument.DataTable.NewRow();
                    dataDocument.DataTable.Rows.Add(row);
                    row[0] = "Error:" + e.Message;
                    queryInfo.Message = "Error:" + e.Message + ":" + queryInfo.DbProvider.ConnectionData.Name;
                }
            }
            return dataSetList;
        }
        List<ParameterItem> FindParameters(string query)
        {
            var list = new List<ParameterItem>();
            // At first finds all words
            var items = query.TrimStart('?').Split(new char[4] { ' ', ',', ';', '=' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in items)
            {
                if (item.StartsWith("@"))
                {
                    var paramdef = item.TrimStart('@');
                    var arr = paramdef.Split('.');
                    var parameterItem = new ParameterItem();
                    parameterItem.ParameterDef = paramdef;
                    // Example: '@Orders.Id' gives ParentTableName 'Orders' and ColumnName 'Id',
                    // and '@Id' gives only ColumnName 'Id'. With more dots, only the first two
                    // parts are used.
                    parameterItem.ParentTableName = (arr.Length > 1) ? arr[0] : "";
                    parameterItem.ColumnName = (arr.Length > 1) ? arr[1] : "";
                    if (parameterItem.ColumnName == "")
                        parameterItem.ColumnName = (arr.Length == 1) ? arr[0] : "";
                    list.Add(parameterItem);
                }
            }
            return list;
        }
        public static Dictionary<string, string> DecodeQueryParameters(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException("uri");

            if (uri.Query.Length == 0)
                return new Dictionary<string, string>();

            // Pairs are split on & or ; and then on =, dropping empty pieces. Example:
            // '?a=1&a=2&b=x=y' gives a mapped to '1,2' and b to 'x=y'. A bare 'c' gives an empty
            // value, and '=v' gives key 'v' with an empty value.
            return uri.Query.TrimStart('?')
                           .Split(new[] { '&', ';' }, StringSplitOptions.RemoveEmptyEntries)
                           .Select(parameter => parameter.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries))
                           .GroupBy(parts => parts[0],
                                    parts => parts.Length > 2 ? string.Join("=", parts, 1, parts.Length - 1)
                                           : parts.Length > 1 ? parts[1]
                                           : "")
                           .ToDictionary(grouping => grouping.Key,
                                         grouping => string.Join(",", grouping));
        }
    }
}
