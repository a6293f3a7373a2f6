using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Data;

namespace Cymevio.Database.Provider
{
    public abstract partial class DatabaseProvider
    {
        /// <summary>
        /// Volatile because other threads read it while a statement runs. It is set just before
        /// execution and reset in every finally.
        /// </summary>
        private volatile IDbCommand runningCommand;

        #region ADO.NET objects

        public virtual IDbCommand CreateCommand(string sqlCmd)
        {
            var cmd = DbConnection.CreateCommand();
            cmd.CommandText = sqlCmd;
            cmd.CommandType = CommandType.Text;
            return cmd;
        }

        public IDbCommand GetDbCommand(string commandText)
        {
            return CreateCommand(commandText);
        }

        public virtual DbDataAdapter CreateAdapter()
        {
            return Factory.CreateDataAdapter();
        }

        public virtual DbDataAdapter CreateAdapter(string sqlCmd)
        {
            var adapter = CreateAdapter();
            adapter.SelectCommand = (DbCommand)CreateCommand(sqlCmd);
            return adapter;
        }

        public virtual DbDataAdapter CreateAdapter(DbTable table, DbTableFilter filter)
        {
            return CreateAdapter(table.GetBaseSelectCommandText(filter));
        }

        /// <summary>
        /// Frees the adapter's commands (Firebird keeps a table in use while a statement on it is
        /// prepared).
        /// </summary>
        protected static void ReleaseAdapter(DbDataAdapter adapter)
        {
            // Each command is disposed before the adapter. Commands that were never set are null
            // and skipped.
            foreach (var cmd in new[] { adapter.SelectCommand, adapter.InsertCommand, adapter.UpdateCommand, adapter.DeleteCommand })
                cmd?.Dispose();
            adapter.Dispose();
        }

        public virtual DbCommandBuilder CreateCommandBuilder(DbDataAdapter adapter)
        {
            var builder = Factory.CreateCommandBuilder();
            builder.DataAdapter = adapter;
            builder.QuotePrefix = QuotePrefix;
            builder.QuoteSuffix = QuoteSuffix;
            return builder;
        }

        public virtual DbParameter CreateParameter(string paramName, object value)
        {
            // Without a factory, the parameter is created from a throwaway command.
            var p = Factory != null ? Factory.CreateParameter() : ((DbCommand)CreateCommand(string.Empty)).CreateParameter();
            p.ParameterName = paramName;
            // A null value is stored as DBNull.Value, since ADO.NET treats a null Value as "not
            // set".
            p.Value = value ?? DBNull.Value;
            return p;
        }

        public virtual DbParameter CreateParameter(string paraName, DbType dbType)
        {
            var p = CreateParameter(paraName, (object)null);
            p.DbType = dbType;
            return p;
        }

        /// <summary>
        /// A parameter typed by the name of a .NET or SQL type ("int", "varchar", "DateTime", ...).
        /// </summary>
        public virtual DbParameter CreateParameter(string paraName, string dbType, int size)
        {
            var p = CreateParameter(paraName, GetDbType(dbType));
            // A size of zero or less keeps the provider's default size.
            if (size > 0)
                p.Size = size;
            return p;
        }

        protected static DbType GetDbType(string typeName)
        {
            var t = (typeName ?? string.Empty).ToLowerInvariant();
            // Drops a length or precision: "varchar(50)" becomes "varchar", and "decimal (10,2)"
            // becomes "decimal". A name that starts with '(' is left whole.
            int paren = t.IndexOf('(');
            if (paren > 0)
                t = t.Substring(0, paren).Trim();
            switch (t)
            {
                case "int": case "int32": case "integer": case "mediumint": return DbType.Int32;
                case "bigint": case "int64": case "long": return DbType.Int64;
                case "smallint": case "int16": case "short": return DbType.Int16;
                case "tinyint": case "byte": return DbType.Byte;
                case "bit": case "bool": case "boolean": return DbType.Boolean;
                case "decimal": case "numeric": case "money": return DbType.Decimal;
                // "double precision" matches only as the whole two-word name.
                case "float": case "double": case "double precision": return DbType.Double;
                case "real": case "single": return DbType.Single;
                case "date": return DbType.Date;
                case "time": return DbType.Time;
                case "datetime": case "datetime2": case "timestamp": case "smalldatetime": return DbType.DateTime;
                case "datetimeoffset": return DbType.DateTimeOffset;
                case "uniqueidentifier": case "guid": case "uuid": return DbType.Guid;
                case "blob": case "binary": case "varbinary": case "image": case "bytea": case "byte[]": return DbType.Binary;
                // Unknown names, as well as empty and null ones, map to String.
                default: return DbType.String;
            }
        }

        /// <summary>
        /// The .NET type of values of a column type name (SQL or .NET names, as GetDbType reads them).
        /// </summary>
        internal static Type GetNetType(string typeName)
        {
            switch (GetDbType(typeName))
            {
                case DbType.Int32: return typeof(int);
                case DbType.Int64: return typeof(long);
                case DbType.Int16: return typeof(short);
                case DbType.Byte: return typeof(byte);
                case DbType.Boolean: return typeof(bool);
                case DbType.Decimal: return typeof(decimal);
                case DbType.Double: return typeof(double);
                case DbType.Single: return typeof(float);
                // Both Date and DateTime map to DateTime, while Time maps to TimeSpan.
                case DbType.Date: case DbType.DateTime: return typeof(DateTime);
                case DbType.Time: return typeof(TimeSpan);
                case DbType.DateTimeOffset: return typeof(DateTimeOffset);
                case DbType.Guid: return typeof(Guid);
                case DbType.Binary: return typeof(byte[]);
                default: return typeof(string);
            }
        }

        /// <summary>
        /// The placeholder of the i-th value in SQL this provider builds ("@p0"; "?" for ODBC and
        /// OLE DB, ":p0" for Oracle).
        /// </summary>
        protected virtual string ParameterMarker(int index)
        {
            return "@p" + index;
        }

        /// <summary>
        /// Runs SQL whose values are given as {0}, {1}, ...: each becomes a parameter.
        /// </summary>
        protected DataTable SelectWithParameters(string sql, params object[] values)
        {
            // The values go through string.Format, so any literal brace in sql must be doubled
            // ("{{", "}}").
            var markers = new object[values.Length];
            var pars = new DbParameter[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                markers[i] = ParameterMarker(i);
                // "?" placeholders are positional, so these parameters get the names "p0", "p1", …
                // and are bound by order. Otherwise the name equals the marker. For example,
                // "a={0} AND b={1}" becomes "a=@p0 AND b=@p1".
                pars[i] = CreateParameter(ParameterMarker(i) == "?" ? "p" + i : ParameterMarker(i), values[i]);
            }
            return ExecuteQuery(null, "Result", string.Format(sql, markers), pars);
        }

        #endregion ADO.NET objects

        #region Queries

        public DataTable ExecuteQuery(string cmdText)
        {
            return ExecuteQuery(null, "Result", cmdText, null);
        }

        public DataTable ExecuteQuery(string tableName, string queryCmd)
        {
            // The parameters of selectQuery are passed only when the text equals its key exactly.
            return ExecuteQuery(null, tableName, queryCmd, queryCmd == selectQuery.Key ? selectQuery.Value : null);
        }

        public DataTable ExecuteQuery(DataTable resultTable, string queryCmd)
        {
            return ExecuteQuery(resultTable, resultTable != null ? resultTable.TableName : "Result", queryCmd, null);
        }

        /// <summary>
        /// Fills the table of that name in the DataSet (adding it when missing).
        /// </summary>
        public DataTable ExecuteQuery(DataSet ds, string tableName, string queryCmd)
        {
            DataTable table = null;
            // An existing table of that name is reused, and Fill adds the rows to what it already
            // holds.
            if (ds != null && ds.Tables.Contains(tableName))
                table = ds.Tables[tableName];
            if (table == null)
            {
                table = new DataTableEx(tableName);
                if (ds != null)
                    ds.Tables.Add(table);
            }
            return ExecuteQuery(table, tableName, queryCmd, null);
        }

        /// <summary>
        /// Runs an explained query (Explain), a procedure call given as name(args) (Procedure), or
        /// the text as it is.
        /// </summary>
        public DataTable ExecuteQuery(string cmdText, QueryCommandType commandType)
        {
            if (commandType == QueryCommandType.Explain)
                return ExecuteQuery(GetExplainCommand(cmdText));
            // Both Procedure and Text queries shaped as name(args) are rewritten as a call, with
            // an optional trailing ';'. The name may contain dots and "", [] or ` quoting. For
            // example, "dbo.GetOrders(5);" becomes GetCallStatement("dbo.GetOrders(5)").
            if ((commandType == QueryCommandType.Procedure || commandType == QueryCommandType.Text)
                && Regex.IsMatch(cmdText.Trim(), @"^[\w.""\[\]`]+\s*\(.*\)\s*;?$", RegexOptions.Singleline))
                return ExecuteQuery(GetCallStatement(cmdText.Trim().TrimEnd(';')));
            return ExecuteQuery(cmdText);
        }

        /// <summary>
        /// The statement that calls a procedure given as name(args).
        /// </summary>
        public virtual string GetCallStatement(string call)
        {
            return "CALL " + call;
        }

        /// <summary>
        /// Runs a SELECT (or any statement returning rows) into resultTable, or into a new table
        /// named tableName, with the given parameters.
        /// </summary>
        public virtual DataTable ExecuteQuery(DataTable resultTable, string tableName, string queryCmd, DbParameter[] parameters = null)
        {
            var table = resultTable ?? new DataTableEx(string.IsNullOrEmpty(tableName) ? "Result" : tableName);
            if (DataClient != null)
            {
                var parser = DataClient.GetSelectParser();
                parser.Parse(queryCmd);
                // The DataClient path opens no connection and does not use the parameters. A
                // resultTable that is not a DataTableEx is replaced by a new one of the same name,
                // so the caller's table stays empty.
                return DataClient.GetDataTable(parser.TableName, table as DataTableEx ?? new DataTableEx(table.TableName), parser, queryCmd);
            }

            try
            {
                OpenConnection();
                using (var cmd = CreateCommand(queryCmd))
                {
                    if (parameters != null)
                        foreach (var p in parameters)
                            cmd.Parameters.Add(p);
                    // Published before execution so that it is visible for the whole run.
                    runningCommand = cmd;
                    var adapter = CreateAdapter();
                    // The adapter is used when the factory supplies one. Otherwise rows are loaded
                    // through a data reader.
                    if (adapter != null && cmd is DbCommand)
                    {
                        adapter.SelectCommand = (DbCommand)cmd;
                        adapter.Fill(table);
                    }
                    else
                    {
                        using (var reader = cmd.ExecuteReader())
                            table.Load(reader);
                    }
                    // Detaches the parameters before the command is disposed, so the same
                    // DbParameter objects can be added to another command.
                    cmd.Parameters.Clear();
                }
            }
            finally
            {
                runningCommand = null;
                // Runs on success and on failure alike.
                CloseConnection();
            }
            return table;
        }

        /// <summary>
        /// A script of several statements: runs the whole text and returns its (last) result.
        /// Engines that work statement by statement override it.
        /// </summary>
        public virtual DataTable ExecuteQuery(List<BaseQueryInfo> queryList, DataTable resultTable, string tableName, string queryCmd, DbParameter[] parameters = null)
        {
            // queryList is not used here.
            return ExecuteQuery(resultTable, tableName, queryCmd, parameters);
        }

        /// <summary>
        /// Rows start .. start+count-1 (start counts from 1) of a SELECT.
        /// </summary>
        public DataTable ExecuteQuery(string queryCmd, int start, int count)
        {
            return ExecuteQuery(null, "Result", GetSelectCmd(queryCmd, start, count), null);
        }

        public virtual DataTable ExecuteQuery(string tableName, string queryCmd, int start, int count)
        {
            return ExecuteQuery(null, tableName, GetSelectCmd(queryCmd, start, count), null);
        }

        /// <summary>
        /// One page of the rows of a table or view.
        /// </summary>
        public DataTable ExecuteQuery(DbObject dbo, int start, int count)
        {
            var table = ExecuteQuery(null, dbo.Name, GetSqlSelectCommand(dbo.Schema, dbo.Name, start, count), null);
            // Sets the returned table's name to the object's name, whichever path filled it.
            table.TableName = dbo.Name;
            return table;
        }

        public DataTable ExecuteSelect(string sql)
        {
            return ExecuteQuery(sql);
        }

        public DataTable ExecuteSelect(string tableName, string queryCmd)
        {
            return ExecuteQuery(tableName, queryCmd);
        }

        public DataTable ExecuteSelect(string queryCmd, int start, int count)
        {
            return ExecuteQuery(queryCmd, start, count);
        }

        public DataSet ExecuteSelectAsDS(string sqlQuery)
        {
            var ds = new DataSet();
            ds.Tables.Add(ExecuteQuery(sqlQuery));
            return ds;
        }

        // What a C# script's Query(sql) returns (061's script templates).
        public virtual DataSet ExecuteQueryAsDataset(string sqlQuery)
        {
            return ExecuteQueryAsDS(null, sqlQuery);
        }

        /// <summary>
        /// A query that returns several result sets, each in its own table of the DataSet.
        /// </summary>
        public virtual DataSet ExecuteQueryAsDS(string tableName, string queryCmd)
        {
            var ds = new DataSet();
            try
            {
                OpenConnection();
                var adapter = CreateAdapter(queryCmd);
                runningCommand = adapter.SelectCommand;
                // The first result set goes into "Result" (or tableName), and further ones follow
                // ADO.NET naming as "Result1", "Result2", ….
                adapter.Fill(ds, string.IsNullOrEmpty(tableName) ? "Result" : tableName);
                ReleaseAdapter(adapter);
            }
            finally
            {
                runningCommand = null;
                CloseConnection();
            }
            return ds;
        }

        /// <summary>
        /// The pivot query "SELECT ... PIVOT(...)" run by the engine itself.
        /// </summary>
        public DataTable ExecutePivotQuery(string query)
        {
            return ExecuteQuery(query);
        }

        public virtual int ExecuteNonQuery(string sqlCmd)
        {
            if (DataClient != null)
                return DataClient.ExecuteNonQuery(sqlCmd);
            try
            {
                OpenConnection();
                using (var cmd = CreateCommand(sqlCmd))
                {
                    runningCommand = cmd;
                    return cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                runningCommand = null;
                CloseConnection();
            }
        }

        /// <summary>
        /// A command with its values given as {0}, {1}, ... (each becomes a parameter).
        /// </summary>
        protected int ExecuteWithParameters(string sql, params object[] values)
        {
            try
            {
                OpenConnection();
                var markers = new object[values.Length];
                for (int i = 0; i < values.Length; i++)
                    markers[i] = ParameterMarker(i);
                using (var cmd = CreateCommand(string.Format(sql, markers)))
                {
                    for (int i = 0; i < values.Length; i++)
                        cmd.Parameters.Add(CreateParameter(ParameterMarker(i) == "?" ? "p" + i : ParameterMarker(i), values[i]));
                    return cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                CloseConnection();
            }
        }

        public int ExecuteCommand(string sqlCmd)
        {
            return ExecuteNonQuery(sqlCmd);
        }

        public virtual object ExecuteScaler(string sqlCmd)
        {
            try
            {
                OpenConnection();
                using (var cmd = CreateCommand(sqlCmd))
                {
                    runningCommand = cmd;
                    return cmd.ExecuteScalar();
                }
            }
            finally
            {
                runningCommand = null;
                CloseConnection();
            }
        }

        /// <summary>
        /// The statement that shows the engine's plan of a query.
        /// </summary>
        public virtual string GetExplainCommand(string sqlCmd)
        {
            return "EXPLAIN " + sqlCmd;
        }

        #endregion Queries

        #region Paging

        /// <summary>
        /// The SQL offset of row number start (see Offset).
        /// </summary>
        public virtual int GetOffset(int defaultOffset)
        {
            // Turns a 1-based row number into an SQL offset, never below 0. With Offset 1, start 1
            // gives 0 and start 101 gives 100.
            return Math.Max(0, defaultOffset - Offset);
        }

        /// <summary>
        /// Adds the engine's paging to a SELECT: count rows from row start (LIMIT/OFFSET here).
        /// </summary>
        public virtual string GetSelectCmd(string sqlCmd, int start, int count)
        {
            // A count of 0 or less, or int.MaxValue, means all rows. LIMIT/OFFSET needs a LIMIT
            // before OFFSET, so the largest long serves as "no limit". For example, start 101 with
            // Offset 1 appends "LIMIT 9223372036854775807 OFFSET 100".
            if (count <= 0 || count == int.MaxValue)
                return GetOffset(start) > 0 ? sqlCmd + " LIMIT " + long.MaxValue + " OFFSET " + GetOffset(start) : sqlCmd;
            // For example, count 50, start 101 and Offset 1 append "LIMIT 50 OFFSET 100".
            return sqlCmd + " LIMIT " + count + " OFFSET " + GetOffset(start);
        }

        /// <summary>
        /// SELECT of all columns of a table (with the checked columns of the object only).
        /// </summary>
        public virtual string GetSelectCmd(string schema, string tableName, DbObject dbo, bool useCheckedColumns)
        {
            string columns = "*";
            var table = dbo as IDbColumn;
            // Lists only the selected columns, quoted. With none selected, or for an object
            // without columns, it stays "*".
            if (useCheckedColumns && table != null)
            {
                var names = new List<string>();
                foreach (DbObject col in table.Columns)
                    if (col.IsSelected)
                        names.Add(QuoteObjectName(col.Name));
                if (names.Count > 0)
                    columns = string.Join(", ", names);
            }
            return "SELECT " + columns + " FROM " + FullQualifiedName(schema, tableName);
        }

        public string GetSelectCmd(string schema, string tableName, DbObject dbo)
        {
            return GetSelectCmd(schema, tableName, dbo, false);
        }

        public string GetSelectCmd(string tableName, DbObject dbo)
        {
            // With no dbo, tableName is used with an empty schema.
            return GetSelectCmd(dbo != null ? dbo.Schema : string.Empty, dbo != null ? dbo.Name : tableName, dbo, false);
        }

        public string GetSelectCmd(string tableName, DbBaseData table)
        {
            // table must also be a DbObject, or the cast throws InvalidCastException.
            return GetSelectCmd(tableName, (DbObject)table);
        }

        /// <summary>
        /// One page of a table: count rows from row start.
        /// </summary>
        public virtual string GetSqlSelectCommand(string schema, string tableName, int start, int count)
        {
            return GetSelectCmd("SELECT * FROM " + FullQualifiedName(schema, tableName), start, count);
        }

        public virtual string GetSqlSelectCommand(string tableName, int start, int count)
        {
            return GetSqlSelectCommand(string.Empty, tableName, start, count);
        }

        /// <summary>
        /// Pages of pagingCount rows: first row number (from 1) to the number of rows of the page.
        /// </summary>
        public Dictionary<int, int> ComputeSelectSteps(int rowCount, int pagingCount)
        {
            return ComputeSelectStepsAsLong(rowCount, pagingCount);
        }

        public Dictionary<int, int> ComputeSelectStepsAsLong(long rowCount, int pagingCount)
        {
            var steps = new Dictionary<int, int>();
            // A page size of 0 or less falls back to 1000 rows.
            if (pagingCount <= 0)
                pagingCount = 1000;
            // For example, 2500 rows with pages of 1000 give {1:1000, 1001:1000, 2001:500}. A row
            // count of 0 gives an empty dictionary.
            for (long start = 1; start <= rowCount; start += pagingCount)
                steps.Add((int)start, (int)Math.Min(pagingCount, rowCount - start + 1));
            return steps;
        }

        public virtual long GetRowCountAsLong(string qualifiedName)
        {
            if (DataClient != null)
                return DataClient.GetRowCount(qualifiedName.Replace(QuotePrefix, string.Empty).Replace(QuoteSuffix, string.Empty));
            var value = ExecuteScaler("SELECT COUNT(*) FROM " + qualifiedName);
            // A null or DBNull result counts as 0 rows.
            return value == null || value == DBNull.Value ? 0 : Convert.ToInt64(value);
        }

        public int GetRowCount(string qualifiedName)
        {
            // Use GetRowCountAsLong where a count can exceed int.MaxValue.
            return (int)GetRowCountAsLong(qualifiedName);
        }

        public int GetRowCount(DataTable table)
        {
            // The DataTable's name is taken as the table name, with no schema.
            return GetRowCount(FullQualifiedName(string.Empty, table.TableName));
        }

        #endregion Paging
    }
}
