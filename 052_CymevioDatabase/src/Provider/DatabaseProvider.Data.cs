using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Cymevio.Database.Objects;
using Newtonsoft.Json;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// Reading pages of data, and writing data back: changed rows through a DbDataAdapter with a
    /// DbCommandBuilder, imported rows one by one with parameters.
    /// </summary>
    public abstract partial class DatabaseProvider
    {
        private volatile bool cancelInsert;

        #region Reading

        /// <summary>
        /// A page of a table, view or query for the data views: count rows from row start (from 1).
        /// With no command the object's rows are read.
        /// </summary>
        public virtual DataDocument LoadData(DbObject currentData, DataViewStyle dataStyle, string schema, string tableName, string sqlCmd, int start, int count)
        {
            if (string.IsNullOrEmpty(sqlCmd))
                sqlCmd = GetSelectCmd(schema, tableName, currentData);
            var doc = new DataDocument();
            doc.Dbo = currentData;
            doc.Name = tableName;
            doc.Query = sqlCmd;
            doc.Start = start;
            doc.SupportsPaging = SupportPaging;
            doc.SupportsEditing = SupportDataEdit && currentData is DbTable;
            var pageCmd = SupportPaging && count > 0 && count != int.MaxValue ? GetSelectCmd(sqlCmd, start, count) : sqlCmd;
            if (dataStyle == DataViewStyle.Tree)
            {
                var tree = new DataTree(this);
                tree.TableName = tableName;
                FillTree(tree, ExecuteQuery(null, tableName, pageCmd, null));
                doc.DataTree = tree;
            }
            else
            {
                var table = ExecuteQuery(null, tableName, pageCmd, null);
                table.TableName = tableName;
                doc.DataTable = table;
            }
            return doc;
        }

        /// <summary>
        /// A page of a table read with its key, ready to be edited and saved with UpdateData.
        /// </summary>
        public DataDocument LoadEditData(string schemaName, string tableName, string command, int start, int count)
        {
            var table = new DataTableEx(tableName);
            table.Schema = schemaName ?? string.Empty;
            try
            {
                OpenConnection();
                var adapter = CreateAdapter(GetSelectCmd(string.IsNullOrEmpty(command) ? GetSelectCmd(schemaName, tableName, null) : command, start, count));
                adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                adapter.Fill(table);
                ReleaseAdapter(adapter);
            }
            finally
            {
                CloseConnection();
            }
            var doc = new DataDocument();
            doc.Name = tableName;
            doc.Query = command;
            doc.Start = start;
            doc.SupportsEditing = SupportDataEdit;
            doc.DataTable = table;
            return doc;
        }

        public virtual DataTree ExecuteQueryAsDataTree(DbObject dbo, int start, int count)
        {
            var tree = new DataTree(this);
            tree.TableName = dbo.Name;
            FillTree(tree, ExecuteQuery(dbo, start, count));
            return tree;
        }

        public virtual DataTree ExecuteQueryAsDataTree(JsonQueryData qdata)
        {
            var tree = new DataTree(this);
            tree.TableName = string.IsNullOrEmpty(qdata.CollName) ? "Result" : qdata.CollName;
            FillTree(tree, ExecuteQuery(qdata.FullQuery));
            return tree;
        }

        /// <summary>
        /// The rows as items of the tree: one dictionary (column to value) per row.
        /// </summary>
        private static void FillTree(DataTree tree, DataTable table)
        {
            tree.ItemType = typeof(Dictionary<string, object>);
            foreach (DataRow row in table.Rows)
            {
                var item = new Dictionary<string, object>();
                foreach (DataColumn col in table.Columns)
                    item[col.ColumnName] = row[col] == DBNull.Value ? null : row[col];
                tree.Items.Add(item);
            }
        }

        public virtual DataTable ExecuteJQLQuery(JsonQueryData jqdata)
        {
            return ExecuteQuery(jqdata.FullQuery);
        }

        /// <summary>
        /// A server command given by name ("dbstats"), or the rows of a table.
        /// </summary>
        public virtual DataTable ExecuteResult(string command)
        {
            return ExecuteQuery(command);
        }

        public virtual DataTable ExecuteResult(Dictionary<string, string> command)
        {
            throw new NotSupportedException(ProviderType + " has no server commands given as documents.");
        }

        public DataTable ExecuteResult(string name, int startIndex, int recordCount)
        {
            return ExecuteQuery(new DbTable(name, this), startIndex, recordCount);
        }

        /// <summary>
        /// The SELECT of a form's search: the rows of the table whose columns equal the filled-in
        /// (non-null) fields of the row. The values are parameters, which ExecuteQuery(tableName,
        /// query) passes with this query.
        /// </summary>
        public string GetSelectQuery(DbTable dbo, DataTable parentdt, DataRow drow)
        {
            var conditions = new List<string>();
            var values = new List<DbParameter>();
            foreach (DataColumn dc in parentdt.Columns.Cast<DataColumn>().Where(c => drow[c] != DBNull.Value))
            {
                string marker = ParameterMarker(values.Count);
                conditions.Add(QuoteObjectName(dc.ColumnName) + " = " + marker);
                values.Add(CreateParameter(marker == "?" ? "p" + values.Count : marker, drow[dc]));
            }
            var sql = "SELECT * FROM " + dbo.QualifiedName;
            selectQuery = new KeyValuePair<string, DbParameter[]>(conditions.Count > 0 ? sql + " WHERE " + string.Join(" AND ", conditions) : sql, values.ToArray());
            return selectQuery.Key;
        }

        private KeyValuePair<string, DbParameter[]> selectQuery;

        /// <summary>
        /// A value written as an SQL literal (strings quoted with their quotes doubled).
        /// </summary>
        public virtual string ToSqlLiteral(object value)
        {
            if (value == null || value == DBNull.Value)
                return "NULL";
            if (value is string || value is char || value is Guid)
                return "'" + value.ToString().Replace("'", "''") + "'";
            if (value is DateTime)
                return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            if (value is bool)
                return (bool)value ? "1" : "0";
            if (value is byte[])
                return "X'" + BitConverter.ToString((byte[])value).Replace("-", "") + "'";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        #endregion Reading

        #region Saving

        /// <summary>
        /// An adapter for the table with commands for changed rows made by the command builder.
        /// </summary>
        private DbDataAdapter CreateUpdateAdapter(string selectCmd, DataTable changes = null)
        {
            var adapter = CreateAdapter(selectCmd);
            var builder = CreateCommandBuilder(adapter);
            adapter.InsertCommand = builder.GetInsertCommand(true);
            // Added rows alone (an import) need no key: a table without one has no UPDATE or DELETE commands.
            if (changes != null && changes.GetChanges(DataRowState.Modified | DataRowState.Deleted) == null)
                return adapter;
            adapter.UpdateCommand = builder.GetUpdateCommand(true);
            adapter.DeleteCommand = builder.GetDeleteCommand(true);
            return adapter;
        }

        private string SelectOf(DataTable table)
        {
            var ex = table as DataTableEx;
            return "SELECT * FROM " + FullQualifiedName(ex != null ? ex.Schema : string.Empty, table.TableName);
        }

        /// <summary>
        /// Writes the changes of the table (added, changed and deleted rows) to the database table.
        /// </summary>
        public void SaveTable(DataTable table, DbTable dbo)
        {
            // A table described by its columns (a CSV import into a new name) is made first where it isn't there.
            if (dbo != null && dbo.Columns.Count > 0 && !GetDbObjects(DbObjectType.Table, CurrentDatabase, true).Any(t => t.Name.Equals(dbo.Name, StringComparison.OrdinalIgnoreCase)))
                CreateTable(dbo);
            else if (dbo != null)
            {
                // Rows with the table's own columns, typed apart from them (a CSV gives every value as a string), take its column types;
                // rows that don't fit the table are saved as they are, and the database refuses them.
                var typed = ExecuteQuery("SELECT * FROM " + FullQualifiedName(dbo.Schema, dbo.Name) + " WHERE 1 = 0");
                if (typed.Columns.Count == table.Columns.Count && table.Columns.Cast<DataColumn>().All(c => typed.Columns.Contains(c.ColumnName))
                    && table.Columns.Cast<DataColumn>().Any(c => typed.Columns[c.ColumnName].DataType != c.DataType))
                {
                    foreach (DataRow row in table.Rows)
                        typed.Rows.Add(typed.Columns.Cast<DataColumn>().Select(c => row[c.ColumnName]).ToArray());
                    table = typed;
                }
            }
            SaveTable(dbo, dbo != null ? dbo.Name : table.TableName, table, null);
        }

        public void SaveTable(DbTable dbTable, string tableName, DataTable dataTable, string sql_cmd)
        {
            if (string.IsNullOrEmpty(sql_cmd))
                sql_cmd = "SELECT * FROM " + (dbTable != null ? FullQualifiedName(dbTable.Schema, dbTable.Name) : QuoteObjectName(tableName));
            try
            {
                OpenConnection();
                var adapter = CreateUpdateAdapter(sql_cmd, dataTable);
                adapter.Update(dataTable);
                ReleaseAdapter(adapter);
            }
            finally
            {
                CloseConnection();
            }
        }

        public void SaveRows(DataRow[] dataRow, string selectCmd)
        {
            try
            {
                OpenConnection();
                var adapter = CreateUpdateAdapter(selectCmd);
                adapter.Update(dataRow);
                ReleaseAdapter(adapter);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Writes one changed, added or deleted row of a table read with LoadEditData.
        /// </summary>
        public void UpdateData(DataTable dataTable, DataRow dr)
        {
            if (dr.RowState == DataRowState.Unchanged || dr.RowState == DataRowState.Detached)
                return;
            SaveRows(new[] { dr }, SelectOf(dataTable));
        }

        public void UpdateData(DataTable dataTable, DataRow currRow, Guid adapterId)
        {
            UpdateData(dataTable, currRow);
        }

        /// <summary>
        /// Deletes the row from the database table; the row itself is left as it is.
        /// </summary>
        public void DeleteData(DataTable dataTable, DataRow dr)
        {
            var copy = dataTable.Clone();
            copy.ImportRow(dr);
            copy.AcceptChanges();
            copy.Rows[0].Delete();
            SaveRows(new[] { copy.Rows[0] }, SelectOf(dataTable));
        }

        /// <summary>
        /// Copies the rows of sourceData into the table targetTableName.
        /// </summary>
        public virtual DbDataAdapter InsertData(DataTable sourceData, string targetTableName, DbDataAdapter targetAdapter)
        {
            var copy = sourceData.Copy();
            copy.AcceptChanges();
            foreach (DataRow row in copy.Rows)
                row.SetAdded();
            try
            {
                OpenConnection();
                var adapter = targetAdapter;
                if (adapter == null)
                {
                    // Only inserts: a table without a key has no UPDATE or DELETE commands.
                    adapter = CreateAdapter("SELECT * FROM " + QuoteObjectName(targetTableName));
                    adapter.InsertCommand = CreateCommandBuilder(adapter).GetInsertCommand(true);
                }
                adapter.Update(copy);
                return adapter;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Inserts the rows of a stream written by ExportData into the table; stops after more
        /// than errorLimit failed rows.
        /// </summary>
        public virtual void InsertData(Stream stream, DbObject targetdbo, string name, ref long successCount, ref long errorCount, int errorLimit)
        {
            var table = new DataTable();
            stream.Position = 0;
            table.ReadXml(stream);
            InsertDataTable(table, targetdbo != null ? targetdbo.QualifiedName : QuoteObjectName(name), ref successCount, ref errorCount, errorLimit);
        }

        /// <summary>
        /// Inserts the rows one INSERT at a time, the values as parameters. Returns the errors.
        /// </summary>
        public string InsertDataTable(DataTable dataTable, string tableName, ref long success, ref long error, int errorLimit)
        {
            cancelInsert = false;
            var errors = new StringBuilder();
            var columns = dataTable.Columns.Cast<DataColumn>().ToList();
            var markers = columns.Select((c, i) => ParameterMarker(i)).ToList();
            var target = tableName.IndexOf('.') >= 0 || tableName.StartsWith(QuotePrefix, StringComparison.Ordinal) ? tableName : QuoteObjectName(tableName);
            var sql = "INSERT INTO " + target + " (" + string.Join(", ", columns.Select(c => QuoteObjectName(c.ColumnName))) + ") VALUES (" + string.Join(", ", markers) + ")";
            try
            {
                OpenConnection();
                foreach (DataRow row in dataTable.Rows)
                {
                    if (cancelInsert)
                        break;
                    try
                    {
                        using (var cmd = CreateCommand(sql))
                        {
                            for (int i = 0; i < columns.Count; i++)
                                cmd.Parameters.Add(CreateParameter(markers[i] == "?" ? "p" + i : markers[i], row[columns[i]]));
                            cmd.ExecuteNonQuery();
                        }
                        success++;
                    }
                    catch (Exception ex)
                    {
                        error++;
                        errors.AppendLine(ex.Message);
                        if (errorLimit >= 0 && error > errorLimit)
                            break;
                    }
                }
            }
            finally
            {
                CloseConnection();
            }
            return errors.ToString();
        }

        public void CancelInsertDataTable()
        {
            cancelInsert = true;
        }

        /// <summary>
        /// Inserts a JSON array of objects (or one object) as rows of the table.
        /// </summary>
        public virtual string InsertJsonData(string json, string targetTable, ref long success, ref long error, int errorLimit)
        {
            var text = json.Trim();
            if (!text.StartsWith("[", StringComparison.Ordinal))
                text = "[" + text + "]";
            var table = JsonConvert.DeserializeObject<DataTable>(text);
            return InsertDataTable(table, targetTable, ref success, ref error, errorLimit);
        }

        public virtual string ExecuteInsert(string tableName, string json)
        {
            long success = 0, error = 0;
            var errors = InsertJsonData(json, tableName, ref success, ref error, 0);
            if (error > 0)
                throw new InvalidOperationException(errors);
            return success + " row(s) inserted.";
        }

        public virtual string ExecuteInsert(JsonQueryData qd)
        {
            return ExecuteInsert(qd.CollName, qd.MainQuery);
        }

        public virtual string ExecuteUpdate(string tableName, string json)
        {
            throw new NotSupportedException(ProviderType + ": rows are changed with UPDATE statements.");
        }

        public virtual string ExecuteJQLInsert(string name, string jqlstr)
        {
            return ExecuteInsert(name, jqlstr);
        }

        public void ExecuteSQLInsert(string tableName, string command)
        {
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// The rows startLimit .. startLimit+endLimit-1 of a table written as XML with schema, read
        /// back by InsertData(Stream, ...).
        /// </summary>
        public MemoryStream ExportData(DbObject sourcedbo, int startLimit, int endLimit)
        {
            var table = ExecuteQuery(sourcedbo, startLimit, endLimit);
            var stream = new MemoryStream();
            table.WriteXml(stream, XmlWriteMode.WriteSchema);
            stream.Position = 0;
            return stream;
        }

        public MemoryStream ExportJsonData(DbObject tableData, int startLimit, int endLimit)
        {
            var table = ExecuteQuery(tableData, startLimit, endLimit);
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(table));
            return new MemoryStream(bytes);
        }

        #endregion Saving

        #region Objects

        /// <summary>
        /// CREATE TABLE from the columns of a DbTable.
        /// </summary>
        public virtual void CreateTable(DbTable dbtab)
        {
            var lines = new List<string>();
            var keys = new List<string>();
            foreach (DbColumn col in dbtab.Columns.OfType<DbColumn>())
            {
                lines.Add(QuoteObjectName(col.Name) + " " + col.ColumnTypeName + (col.NotNull ? " NOT NULL" : string.Empty));
                if (col.IsPrimaryKey)
                    keys.Add(QuoteObjectName(col.Name));
            }
            if (keys.Count > 0)
                lines.Add("PRIMARY KEY (" + string.Join(", ", keys) + ")");
            ExecuteNonQuery("CREATE TABLE " + FullQualifiedName(dbtab.Schema, dbtab.Name) + " (" + string.Join(", ", lines) + ")");
        }

        /// <summary>
        /// A table with the columns (and key) of a DataTable.
        /// </summary>
        public void CreateTable(string tableName, DataTable sourceData)
        {
            var copy = sourceData.Clone();
            copy.TableName = tableName;
            CreateTable(new DbTable(copy, this));
        }

        public bool DropDbObject(string name, DbObjectType dbObjectType)
        {
            var keyword = DbObjectTypes.Canonical(dbObjectType).ToString().ToUpperInvariant();
            ExecuteNonQuery("DROP " + keyword + " " + name);
            return true;
        }

        /// <summary>
        /// A new, unsaved object of the type with that name, or, for a statement (CREATE ...), the
        /// object it creates.
        /// </summary>
        public virtual DbObject CreateDbObject(string text, DbObjectType dboType)
        {
            if (text.TrimStart().StartsWith("CREATE", StringComparison.OrdinalIgnoreCase))
            {
                ExecuteNonQuery(text);
                return null;
            }
            switch (DbObjectTypes.Canonical(dboType))
            {
                case DbObjectType.Table: return new DbTable(text, this);
                case DbObjectType.View: return new DbView(string.Empty, text, this);
                case DbObjectType.Procedure: return new DbProcedure(string.Empty, text, this);
                case DbObjectType.Function: return new DbFunction(string.Empty, text, this);
                case DbObjectType.Trigger: return new DbTrigger(string.Empty, text, this);
                case DbObjectType.Index: return new DbIndex(string.Empty, text, this);
                default: return new DbSchemaObject(string.Empty, text, this);
            }
        }

        #endregion Objects

        #region Values

        public virtual string GetDateTimeFormat()
        {
            return "yyyy-MM-dd HH:mm:ss";
        }

        public object ConvertDateTime(DateTime value)
        {
            return value.ToString(GetDateTimeFormat(), CultureInfo.InvariantCulture);
        }

        public string FormatDateTime(object obj)
        {
            return obj is DateTime ? ((DateTime)obj).ToString(GetDateTimeFormat(), CultureInfo.InvariantCulture) : Convert.ToString(obj, CultureInfo.InvariantCulture);
        }

        public string FormatExcelDateTime(object obj)
        {
            return obj is DateTime ? ((DateTime)obj).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : Convert.ToString(obj, CultureInfo.InvariantCulture);
        }

        public object FormatToNetDateTime(object obj)
        {
            DateTime d;
            if (obj is string && DateTime.TryParse((string)obj, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                return d;
            return obj;
        }

        /// <summary>
        /// A value as text for an export: dates in the given format, numbers in the culture.
        /// </summary>
        public string ConvertValue(DbColumn dbocol, CultureInfo cultureInfo, string dateTimeFormat, object ob)
        {
            if (ob == null || ob == DBNull.Value)
                return string.Empty;
            if (ob is DateTime)
                return ((DateTime)ob).ToString(string.IsNullOrEmpty(dateTimeFormat) ? GetDateTimeFormat() : dateTimeFormat, cultureInfo);
            if (ob is byte[])
                return Convert.ToBase64String((byte[])ob);
            var formattable = ob as IFormattable;
            return formattable != null ? formattable.ToString(null, cultureInfo) : ob.ToString();
        }

        public string GetDescription(string cellValue)
        {
            return cellValue;
        }

        #endregion Values
    }
}
