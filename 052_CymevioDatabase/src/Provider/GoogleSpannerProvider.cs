using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Objects.Query;
using Cymevio.Database.Provider.Util;
using Cymevio.Database.Provider.SQLite;
using Google.Cloud.Spanner.Data;


namespace Cymevio.Database.Provider
{
    /// <summary>
    /// Exposes a Spanner connection string builder through the generic DbConnectionString contract.
    /// The builder is a public field created once per instance, so edits made through the object
    /// returned by ConnectionStringBuilder land on that same field.
    /// </summary>
    public class SpannerConnectionInfo : DbConnectionString
    {
        public SpannerConnectionStringBuilder ConnStrBuilder = new SpannerConnectionStringBuilder();
        public override DbConnectionStringBuilder ConnectionStringBuilder()
        {
            return ConnStrBuilder;
        }
    }
    public class GoogleSpannerProvider : DatabaseProvider
    {
        private static Type doubleType = typeof(double);
        /// <summary>
        /// Used by GetTableColumnInfo to parse a stored CREATE TABLE text into column descriptions.
        /// </summary>
        private readonly SQLiteHelper helper = new SQLiteHelper();
        /// <summary>
        /// AttachDatabases returns at once while this holds its initial empty value.
        /// </summary>
        private string dbFile = string.Empty;
        /// <summary>
        /// Static, so every provider instance shares one list. GetSupportedTypes fills it on its
        /// first call and hands out the same object afterwards, so a caller that changes it changes
        /// it for all.
        /// </summary>
        private static readonly List<string> list = new List<string>();
        private readonly SpannerConnectionStringBuilder connectionStringBuilder;
        /// <summary>
        /// Replaced by InternConnect and set to null by Disconnect. Methods that read it after
        /// Disconnect get null.
        /// </summary>
        internal SpannerConnection connection;

        /// <summary>
        /// Converts the caller's one-based start row into the zero-based OFFSET used by
        /// GetSelectCmd. For example, start 1 gives 0 and start 51 gives 50.
        /// </summary>
        public override int GetOffset(int defaultOffset)
        {
            return defaultOffset - 1;
        }

        /// <summary>
        /// Builds the connection and a separate string builder from the same text;
        /// ChangeConnectionString later keeps the two in step. Unlike the parameterless
        /// constructor, this one sets no ProviderType or capability flags.
        /// </summary>
        public GoogleSpannerProvider(string name, string connectionString)
        {
            connection = new SpannerConnection(connectionString);
            connectionStringBuilder = new SpannerConnectionStringBuilder(connectionString);
            Offset = 0;
        }


        /// <summary>
        /// Delegates to the four-argument overload with createTable set to true.
        /// </summary>
        public override DbDataAdapter InsertData(DataTable sourceData, string targetTableName, DbDataAdapter targetAdapter)
        {
            return InsertData(sourceData, targetTableName, true, targetAdapter);

        }

        /// <summary>
        /// Replaces the contents of the table named by sourceData.TableName with the rows of
        /// sourceData, optionally creating the table first. All inserts run under one transaction
        /// that is committed after the last row.
        /// </summary>
        public DbDataAdapter InsertData(DataTable sourceData, string targetTableName, bool createTable,
            DbDataAdapter targetAdapter)
        {
            // Any failure from CreateTable is swallowed, so a table that already exists still goes
            // on to the delete and insert steps.
            if (createTable)
            {
                try
                {
                    CreateTable(sourceData.TableName, sourceData);
                }
                catch (Exception e)
                {
                    //ignore
                }
            }

            try
            {
                OpenConnection();
                // Every existing row is deleted before any insert, so the call replaces the data
                // rather than appending to it. This statement runs before the transaction begins.
                var cmd = new SpannerCommand("delete from  \"" + sourceData.TableName + "\"", connection);
                cmd.ExecuteNonQuery();

                // Builds the shared column list with each name in double quotes. For example,
                // columns A and B give insert into "T" ("A","B", before the trailing comma is
                // trimmed.
                var sb = "insert into \"" + sourceData.TableName + "\" (";
                foreach (DataColumn col in sourceData.Columns)
                {
                    sb += "\"" + col.ColumnName + "\",";
                }

                // Removes the comma after the last column, so the example above becomes insert
                // into "T" ("A","B").
                sb = sb.TrimEnd(',');
                sb += ") ";

                using (var objCmd = new SpannerCommand())
                {
                    objCmd.Connection = connection;
                    // Commit is called only after every row succeeds. An exception leaves the
                    // using block without a commit and disposes the transaction.
                    using (var objTrans = connection.BeginTransaction())
                    {
                        var insertQuery = new StringBuilder();
                        foreach (DataRow row in sourceData.Rows)
                        {
                            // One command object is reused for every row, so both the text and the
                            // parameters are reset before each row is built.
                            insertQuery.Clear();
                            insertQuery.Append(sb);
                            insertQuery.Append(" values (");
                            objCmd.Parameters.Clear();
                            foreach (DataColumn col1 in sourceData.Columns)
                            {
                                // Every value is a parameter typed from its column's .NET type
                                // (STRING where Spanner has no match). DBNull stays NULL.
                                var p = "@p" + objCmd.Parameters.Count;
                                var type = SpannerDbType.FromClrType(col1.DataType);
                                objCmd.Parameters.Add(p, type == SpannerDbType.Unspecified ? SpannerDbType.String : type, row[col1.ColumnName]);

                                // Placeholders take their names from the running parameter count,
                                // so they follow column order. Two columns give values (@p0,@p1).
                                insertQuery.Append(p + ",");
                            }
                            // Drops the comma after the last placeholder before the closing
                            // parenthesis.
                            insertQuery.Remove(insertQuery.Length - 1, 1);
                            insertQuery.Append(")");

                            objCmd.CommandText = insertQuery.ToString();
                            objCmd.ExecuteNonQuery();
                        }

                        objTrans.Commit();
                    }
                }
            }
            finally
            {
                // Runs whether the inserts succeed or throw, so the connection is closed on both
                // paths.
                CloseConnection();
            }

            // Returns null in every case, so callers receive no adapter from this method.
            return null;
        }

        /// <summary>
        /// Appends paging to caller-supplied SQL after converting start through GetOffset. For
        /// example, start 1 and count 50 append " LIMIT 50 OFFSET 0 ".
        /// </summary>
        public override string GetSelectCmd(string sqlCmd, int start, int count)
        {

            start = GetOffset(start);
            sqlCmd += string.Format(" LIMIT {0} OFFSET {1} ", count, start);
            return sqlCmd;
        }

        public override DbDataAdapter CreateAdapter(DbTable table, DbTableFilter filter)
        {
            // The pattern succeeds for any non-null table, so the ArgumentException below is
            // reached only when table is null.
            if (table is DbTable nTable)
            {
                return new SpannerDataAdapter(connection,
                    nTable.GetBaseSelectCommandText(filter));
            }

            throw new ArgumentException("Table must be of type SpannerTable", nameof(table));
        }


        /// <summary>
        /// Allowed only while disconnected. It updates both the stored builder and the live
        /// connection so that the two agree.
        /// </summary>
        public override void ChangeConnectionString(string newConnectionString)
        {
            if (IsConnected)
            {
                throw new InvalidOperationException("DBase must be disconnected in order to change the ConnectionString");
            }

            this.connectionStringBuilder.ConnectionString = newConnectionString;
            connection.ConnectionString = newConnectionString;
        }

        protected override void DoConnect()
        {
            connection.Open();
        }

        protected override void DoDisconnect()
        {
            connection.Close();
        }


        /// <summary>
        /// Sets the capability flags the host reads to decide which features it offers. The
        /// connection and the string builder stay null here; connection is first created by Connect
        /// through InternConnect.
        /// </summary>
        public GoogleSpannerProvider()
        {
            ProviderType = ProviderType.GoogleSpanner;
            IsFileBaseDatabase = true;
            SupportsBackup = true;
            SupportDataEdit = true;
            SupportsCopyTable = true;
            supportsConcurrent = false;
            SupportMaintenance = true;
            SupportView = true;
            SupportProcedure = false;
            SupportsDatabaseCreate = true;
            SupportsDatabaseCreateFromSQL = false;
            SupportsDatabaseDelete = false;
            SupportsColumnAdd = true;
            SupportsColumnAlter = false;
            SupportsColumnDrop = false;
            SupportsLINQ = true;
            SupportAutoIncrement = true;
            SupportDefaultValue = true;
            SupportsConsole = true;
            Offset = 0;
        }


        /// <summary>
        /// Clears every cached object collection of the current database. It then points the data
        /// source at dbName, reconnects, and looks up the matching DBase.
        /// </summary>
        public override void ChangeDatabase(string dbName)
        {
            if (CurrentDatabase != null)
            {
                CurrentDatabase[DbObjectType.Table].Clear();
                CurrentDatabase[DbObjectType.View].Clear();

                foreach (var objectCollection in CurrentDatabase.GetDbObjects().Values)
                {
                    objectCollection.Clear();
                }
            }

            var connStr = new SpannerConnectionStringBuilder(this.ConnectionString);
            // The new data source is dbName placed under the same parent path as the current data source.
            var directoryName = connStr.DataSource ?? string.Empty;
            // Keeps everything up to and including the last slash and appends dbName. For example,
            // "a/b/old" with "new" gives "a/b/new". With no slash, LastIndexOf returns -1, the
            // prefix is empty, and the result is just "new".
            connStr.DataSource = directoryName.Substring(0, directoryName.LastIndexOf('/') + 1) + dbName;
            this.InternConnect(connStr.ToString());

            // Looks up the database by CurrentDatabaseName, which InternConnect sets from the
            // connection string unless the bridge path returned early.
            CurrentDatabase = (DBase)Host[DbObjectType.Database]["", CurrentDatabaseName];
        }
        public override bool ChangeDatabase()
        {
            return false;
        }
        /// <summary>
        /// Delegates to InternConnect with the given connection string.
        /// </summary>
        public override void Connect(string connectionString, bool forceOpen)
        {
            InternConnect(connectionString);
        }

        /// <summary>
        /// Stores the connection string, then tries ConnectToDbBridge; when that returns true, the
        /// method stops and the connection field is left as it was. Otherwise it builds a new
        /// connection, publishes it as DbConnection, and opens it once to read the database name
        /// and set ServerInfo. The connection is closed in finally, so an Open failure still closes
        /// it before the exception propagates.
        /// </summary>
        internal override void InternConnect(string connectionString)
            
        {
            this.ConnectionString = connectionString;
            if (ConnectToDbBridge())
            {
                return;
            }

            ConnectionString = connectionString;
            var conStr = new SpannerConnectionStringBuilder(connectionString);
            this.connection = new SpannerConnection(conStr.ToString());
            DbConnection = connection;
            try
            {
                connection.Open();
                this.CurrentDatabaseName = conStr.SpannerDatabase;
                this.ServerInfo = "Spanner ";
            }
            finally
            {
                CloseConnection(connection);
            }
        }

        /// <summary>
        /// Sends three statements in a single string through the inherited ExecuteNonQuery.
        /// </summary>
        private void CreateTempTable()
        {
            var objTransHolder = "create table temp(ID int); insert into temp values('1'); drop table temp;";
            ExecuteNonQuery(objTransHolder);
        }

        /// <summary>
        /// Sets ServerInfo to "Spanner &lt;version&gt;", or to the data source followed by that
        /// text in parentheses when the connection string has one. Any exception falls back to
        /// HostName and HostVersion as far as they were set before the failure.
        /// </summary>
        public override string GetHostInformation()
        {
            try
            {
                ServerInfo = ProviderType.FirstName();

                HostName = "Spanner";
                HostVersion = connection.ServerVersion;
                ServerInfo = HostName + " " + HostVersion;
                string fileLogation = SqlUtil.GetValue("Data Source", connection.ConnectionString.Split(';'));
                if (fileLogation != string.Empty)
                {
                    // Long locations are shortened to their first 20 and last 20 characters joined
                    // by "...". A 60-character location becomes 43 characters; locations of 45
                    // characters or fewer are kept whole.
                    if (fileLogation.Length > 45)
                    {
                        fileLogation = fileLogation.Substring(0, 20) + "..." +
                                       fileLogation.Substring(fileLogation.Length - 20, 20);
                    }

                    ServerInfo = fileLogation + " (" + HostName + " " + HostVersion + ")";
                }


                // Assigned even when empty, so DataSource is cleared when no Data Source entry
                // exists.
                DataSource = fileLogation;
            }
            catch (Exception ex)
            {
                ServerInfo = HostName + " " + HostVersion;
                return ServerInfo;
            }

            return ServerInfo;
        }
        /// <summary>
        /// Closes, disposes and clears the connection, ignoring any error, so base.Disconnect runs
        /// in every case.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                if (connection != null)
                {
                    CloseConnection(connection);
                    connection.Dispose();
                    connection = null;
                }
            }
            catch (Exception)
            {
                //Ignore
            }

            base.Disconnect();
        }

        /// <summary>
        /// Takes the first connection-string segment that contains both "Data" and "Source", in any
        /// case and any order, and uses the text after its first '=' as the database path.
        /// </summary>
        public override void LoadDatabaseList()
        {
            Host[DbObjectType.Database].Clear();
            string[] strArray = connection.ConnectionString.Split(';');
            var filePath = string.Empty;
            foreach (var t in strArray)
            {
                if (!string.IsNullOrEmpty(t) && t.IndexOf("Source", StringComparison.OrdinalIgnoreCase) != -1 &&
                    t.IndexOf("Data", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    // When the segment has no '=', IndexOf returns -1, the start index becomes 0,
                    // and the whole segment is taken.
                    int separatorIndex = t.IndexOf('=') + 1;
                    filePath = t.Substring(separatorIndex, t.Length - separatorIndex);
                    break;
                }
            }

            // Removes surrounding double quotes first, then leading and trailing spaces.
            filePath = filePath.Trim('"');
            filePath = filePath.TrimStart(' ');
            filePath = filePath.TrimEnd(' ');
            
            if (filePath.Length > 0)
            {
                // The database name is the last path segment, for example "db1" from "a/b/db1".
                // When no path was found, the name "main" is used instead.
                CurrentDatabaseName = Path.GetFileName(filePath);
            }
            else
            {
                CurrentDatabaseName = "main";
            }

            // Registers a single database marked as system and makes it current before
            // AttachDatabases adds any others.
            var systemdb = new DBase(CurrentDatabaseName, this);
            systemdb.IsSystemDatabase = true;
            systemdb.DatabasePath = filePath;


            Host[DbObjectType.Database].Add(systemdb);
            CurrentDatabase = systemdb;
            AttachDatabases();
        }

        /// <summary>
        /// Lists the files in dbFile's directory that match the listed extensions or dbFile's own
        /// extension. Each file whose name differs, by ordinal comparison, from CurrentDatabaseName
        /// becomes a non-system DBase.
        /// </summary>
        public override void AttachDatabases()
        {
            if (string.IsNullOrEmpty(dbFile))
            {
                return;
            }

            var files = SqlUtil.GetFiles(Path.GetDirectoryName(dbFile), ".db3|.sqlite|.db|" + Path.GetExtension(dbFile));
            foreach (var file in files)
            {
                var name = Path.GetFileName(file);
                if (!name.Equals(CurrentDatabaseName))
                {
                    var db = new DBase(name, this);
                    Host[DbObjectType.Database].Add(db);
                    db.IsSystemDatabase = false;
                    db.DatabasePath = file;
                }
            }
        }

        public override void LoadDatabaseInfo(DBase dbi)
        { }

        /// <summary>
        /// The command is bound to the connection field as it is when the call is made, which is
        /// null after Disconnect.
        /// </summary>
        public override IDbCommand CreateCommand(string sqlCmd)
        {
            IDbCommand cmd = new SpannerCommand();
            cmd.CommandText = sqlCmd;
            cmd.CommandType = CommandType.Text;
            cmd.Connection = connection;
            return cmd;
        }

        /// <summary>
        /// The schema argument plays no part, and tableName is inserted without quoting. For
        /// example, ("", "T", 1, 10) gives "select * from T LIMIT 10 OFFSET 0 ".
        /// </summary>
        public override string GetSqlSelectCommand(string schema, string tableName, int start, int count)
        {
            string sqlCmd = "select * from " + tableName;
            sqlCmd = GetSelectCmd(sqlCmd, start, count);
            return sqlCmd;
        }

        /// <summary>
        /// Returns an adapter with no command or connection; the caller must supply both.
        /// </summary>
        public override DbDataAdapter CreateAdapter()
        {
            return new SpannerDataAdapter();
        }

        public override DbDataAdapter CreateAdapter(string sqlCmd)
        {
            return new SpannerDataAdapter(connection, sqlCmd);
        }


        /// <summary>
        /// The parameter starts with a null value and a type mapped from dbTypeName by
        /// GetSpannerDbType.
        /// </summary>
        public override DbParameter CreateParameter(string paraName, string dbTypeName, int size)
        {
            var dbType = GetSpannerDbType(dbTypeName);
            return new SpannerParameter(paraName, dbType, null);
        }
        /// <summary>
        /// Typed from the runtime type of value; String for null, DBNull and types Spanner has no
        /// match for.
        /// </summary>
        public override DbParameter CreateParameter(string paraName, object value)
        {
            // null and DBNull are tested first because value.GetType() cannot be called on null.
            var type = value == null || value is DBNull ? SpannerDbType.Unspecified : SpannerDbType.FromClrType(value.GetType());
            return new SpannerParameter(paraName, type == SpannerDbType.Unspecified ? SpannerDbType.String : type, value);
        }




        /// <summary>
        /// Reads the Indexes schema collection for the table. Each flag is assigned only when its
        /// column text is non-empty, so an empty cell leaves the DbIndex default in place.
        /// </summary>
        internal override void LoadIndexes(DbTable baseData)
        {
            DbTable dbtable = baseData;
            DataTable dataTable = GetSchemaInfo(CollectionNames.Indexes, GetTableString(dbtable.Name));
            foreach (DataRow dataRow in dataTable.Rows)
            {
                var index = new DbIndex(dataRow["INDEX_NAME"].ToString());
                string s = dataRow["PRIMARY_KEY"].ToString();
                if (s != string.Empty)
                {
                    index.PrimaryKey = GetTrueFalse(s);
                }

                string s1 = dataRow["CLUSTERED"].ToString();
                if (s1 != string.Empty)
                {
                    index.Clustered = GetTrueFalse(s1);
                }

                string s2 = dataRow["UNIQUE"].ToString();
                if (s2 != string.Empty)
                {
                    index.Unique = GetTrueFalse(s2);
                }

                index.TableName = dbtable.Name;
                dbtable.Indexes.Add(index);
            }
        }


        public override DataTable GetIndexInfo(string tableName)
        {
            // Single quotes in the name are doubled, for example O'Hara becomes O''Hara, and a
            // null name becomes an empty string.
            var str = string.Format("select * from sqlite_master where type='index'and tbl_name='{0}'", (tableName ?? string.Empty).Replace("'", "''"));

            return ExecuteQuery(str);
        }

        /// <summary>
        /// Views are added to the view collection of CurrentDatabase, which must already be set.
        /// </summary>
        internal override void LoadViewList(DBase dbData, bool refresh)
        {
            var viewCollection = CurrentDatabase[DbObjectType.View];

            var commandText = "select * from sqlite_master where type='view' ORDER BY name";
            var dt = ExecuteQuery(commandText);
            foreach (DataRow dataRow in dt.Rows)
            {
                var name = dataRow["name"].ToString();

                var dbView = new DbView("", name, this);

                dbView.Properties = new DynamicDataRowObject(dataRow);
                // Puts a line break before each comma to make the definition easier to read, for
                // example "a,b" becomes "a\r\n,b".
                dbView.Definition = dataRow["sql"].ToString().Replace(",", "\r\n,");
                viewCollection.Add(dbView);
            }
        }

        internal override string GetViewDefinition(DbView viewData)
        {
            var str =
                string.Format("select sql from sqlite_master where type='view'and name='{0}'", (viewData.Name ?? string.Empty).Replace("'", "''"));

            // Applies the same comma-to-newline change as LoadViewList, so both views of a
            // definition match.
            return ExecuteScaler(str).ToString().Replace(",", "\r\n,");
            
        }

        /// <summary>
        /// Clears the column list and rebuilds it from the ViewColumns schema collection. The
        /// schema call is bracketed by OpenConnection and CloseConnection, with the close in
        /// finally.
        /// </summary>
        internal override void LoadViewColumns(DbView viewData)
        {
            viewData.Columns.Clear();
            try
            {
                OpenConnection();
                var dataTable = this.GetSchema(CollectionNames.ViewColumns, GetTableString(viewData.Name));

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    var column = new DbColumn(viewData);
                    column.Name = dataRow["VIEW_COLUMN_NAME"].ToString();
                    column.IsPrimaryKey = GetTrueFalse(dataRow["PRIMARY_KEY"].ToString());
                    column.Unique = GetTrueFalse(dataRow["UNIQUE"].ToString());
                    column.AutoIncrement = GetTrueFalse(dataRow["AUTOINCREMENT"].ToString());
                    viewData.Columns.Add(column);
                }
            }
            finally
            {
                CloseConnection();
            }
   
        }

        /// <summary>
        /// Adds one DbTable per sqlite_master table row, keeping the whole row as Properties and
        /// the stored CREATE text as Definition.
        /// </summary>
        internal override void LoadTableList(DBase dbdata)
        {
            var tableCollection = CurrentDatabase[DbObjectType.Table];
            var commandText = "select * from sqlite_master where type='table' ORDER BY name";
            var dt = ExecuteQuery(commandText);

            foreach (DataRow dataRow in dt.Rows)
            {
                var table = new DbTable(dataRow["name"].ToString(), this);

                table.Properties = new DynamicDataRowObject(dataRow);
                table.Definition = dataRow["sql"].ToString();
                tableCollection.AddItem(table);
            }
        }

        internal override DataTable GetTableColumnInfo(string tableName)
        {
            var commandText =
                string.Format("select * from sqlite_master where type='table'and name='{0}'", (tableName ?? string.Empty).Replace("'", "''"));

            var dataTable = ExecuteQuery(commandText);

            // Reads the first matching row, so when no table matches, Rows[0] throws.
            var columnSql = dataTable.Rows[0]["sql"].ToString();
            var dataTableEx = new DataTableEx(tableName);
            // Builds a fixed four-column result (Primary Key, Name, Type, Not Null) with one row
            // per column parsed from the stored CREATE text.
            var dataColumn = new DataColumn("Primary Key", typeof(bool));
            var dataColumn1 = new DataColumn("Name", typeof(string));
            var dataColumn2 = new DataColumn("Type", typeof(string));
            var dataColumn3 = new DataColumn("Not Null", typeof(bool));
            dataTableEx.Columns.AddRange(new[] { dataColumn, dataColumn1, dataColumn2, dataColumn3 });
            var dbColumns = helper.ParseTableText(columnSql);
            foreach (var col in dbColumns)
            {
                var dr = dataTableEx.NewRow();
                dr["Primary Key"] = col.IsPrimaryKey;
                dr["Name"] = col.Name;
                dr["Type"] = col.ColumnTypeName;
                dr["Not Null"] = col.NotNull;
                dataTableEx.Rows.Add(dr);
            }

            return dataTableEx;
        }

        internal override void LoadTableColumns(DbTable dbo)
        {
            dbo.Columns.Clear();
            string sql = "PRAGMA table_info('" + (dbo.Name ?? string.Empty).Replace("'", "''") + "')";
            DataTable tableInfo = ExecuteQuery(sql);
            DataTable dataTable = this.GetForeignKeys(dbo);
            tableInfo.Columns.Add("fk", typeof(int));
            tableInfo.Columns.Add("fk table", typeof(string));
            tableInfo.Columns.Add("fk column", typeof(string));
            foreach (DataRow dataRow in tableInfo.Rows)
            {
                var column = new JalvaRiaColumn(dbo);
                column.Properties = new DynamicDataRowObject(dataRow);
                dbo.Columns.Add(column);
                column.Name = dataRow["name"].ToString();
                column.ColumnTypeName = dataRow["type"].ToString();
                // The pk and notnull cells must parse as integers, or int.Parse throws. Each flag
                // is true only when its value is exactly 1.
                column.IsPrimaryKey = int.Parse(dataRow["pk"].ToString()) == 1;
                column.NotNull = int.Parse(dataRow["notnull"].ToString()) == 1;
                column.DefaultValue = dataRow["dflt_value"].ToString();
                // Starts each row at 0 so that columns with no matching foreign key still carry a
                // value.
                dataRow["fk"] = 0;
                foreach (DataRow row2 in dataTable.Rows)
                {
                    string fk_table = row2["FKEY_TO_TABLE"].ToString();
                    string fk_column = row2["FKEY_TO_COLUMN"].ToString();
                    string s4 = row2["FKEY_FROM_COLUMN"].ToString();
                    // The first foreign key whose source column has this column's name wins, and
                    // the loop stops there.
                    if (column.Name == s4)
                    {
                        dataRow["fk"] = 1;
                        dataRow["fk table"] = fk_table;
                        dataRow["fk column"] = fk_column;
                        column.IsForeignKey = true;
                        column.ForeignKeyInfo = fk_table + "(" + fk_column + ")";
                        break;
                    }
                }
            }
        }

        public DataTable GetForeignKeys(DbTable dbo)
        {
            var dataTableEx = new DataTableEx("ForeignKeys");
            dataTableEx.Locale = System.Globalization.CultureInfo.InvariantCulture;
            dataTableEx.Columns.Add("CONSTRAINT_CATALOG", typeof(string));
            dataTableEx.Columns.Add("CONSTRAINT_SCHEMA", typeof(string));
            dataTableEx.Columns.Add("CONSTRAINT_NAME", typeof(string));
            dataTableEx.Columns.Add("TABLE_CATALOG", typeof(string));
            dataTableEx.Columns.Add("TABLE_SCHEMA", typeof(string));
            dataTableEx.Columns.Add("TABLE_NAME", typeof(string));
            dataTableEx.Columns.Add("CONSTRAINT_TYPE", typeof(string));
            dataTableEx.Columns.Add("IS_DEFERRABLE", typeof(bool));
            dataTableEx.Columns.Add("INITIALLY_DEFERRED", typeof(bool));
            dataTableEx.Columns.Add("FKEY_ID", typeof(int));
            dataTableEx.Columns.Add("FKEY_FROM_COLUMN", typeof(string));
            dataTableEx.Columns.Add("FKEY_FROM_ORDINAL_POSITION", typeof(int));
            dataTableEx.Columns.Add("FKEY_TO_CATALOG", typeof(string));
            dataTableEx.Columns.Add("FKEY_TO_SCHEMA", typeof(string));
            dataTableEx.Columns.Add("FKEY_TO_TABLE", typeof(string));
            dataTableEx.Columns.Add("FKEY_TO_COLUMN", typeof(string));
            dataTableEx.Columns.Add("FKEY_ON_UPDATE", typeof(string));
            dataTableEx.Columns.Add("FKEY_ON_DELETE", typeof(string));
            dataTableEx.Columns.Add("FKEY_MATCH", typeof(string));

            try
            {
                var dataTable = ExecuteQuery(string.Format("PRAGMA foreign_key_list('{0}')", (dbo.Name ?? string.Empty).Replace("'", "''")));
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    DataRow dataRow1 = dataTableEx.NewRow();
                    dataRow1["CONSTRAINT_CATALOG"] = this.CurrentDatabaseName;

                    // For example, table Orders referencing Customers with seq 0 gives
                    // FK_Orders_Customers_0.
                    dataRow1["CONSTRAINT_NAME"] = string.Format(
                        System.Globalization.CultureInfo.InvariantCulture, "FK_{0}_{1}_{2}", dbo.Name, dataRow[2],
                        dataRow[1]);
                    dataRow1["TABLE_CATALOG"] = this.CurrentDatabaseName;
                    dataRow1["TABLE_NAME"] = dataRow[2];
                    dataRow1["CONSTRAINT_TYPE"] = "FOREIGN KEY";
                    dataRow1["IS_DEFERRABLE"] = false;
                    dataRow1["INITIALLY_DEFERRED"] = false;
                    dataRow1["FKEY_ID"] = dataRow[0];
                    dataRow1["FKEY_FROM_COLUMN"] = dataRow[3].ToString();
                    dataRow1["FKEY_TO_CATALOG"] = this.CurrentDatabaseName;
                    dataRow1["FKEY_TO_TABLE"] = dataRow[2].ToString();
                    dataRow1["FKEY_TO_COLUMN"] = dataRow[4].ToString();
                    dataRow1["FKEY_FROM_ORDINAL_POSITION"] = dataRow[1];
                    // The optional action and match cells are read only when the result has that
                    // many columns; otherwise they are left as empty strings.
                    dataRow1["FKEY_ON_UPDATE"] = dataTable.Columns.Count > 5 ? dataRow[5] : string.Empty;
                    dataRow1["FKEY_ON_DELETE"] = dataTable.Columns.Count > 6 ? dataRow[6] : string.Empty;
                    dataRow1["FKEY_MATCH"] = dataTable.Columns.Count > 7 ? dataRow[7] : string.Empty;
                    dataTableEx.Rows.Add(dataRow1);
                }
            }
            catch (SpannerException ex)
            {
            }

            // Marks every added row as unchanged, so the result carries no pending changes.
            dataTableEx.EndLoadData();
            dataTableEx.AcceptChanges();
            return dataTableEx;
        }

        /// <summary>
        /// Wraps the name in double quotes, for example Orders becomes "Orders".
        /// </summary>
        public override string QuoteObjectName(string name)
        {
            return "\"" + name + "\"";
        }

        /// <summary>
        /// Clears the current relations, then adds one relation for each foreign key of every
        /// loaded table. Each relation gets the target column, source column, target table and
        /// owning table name, in that order.
        /// </summary>
        internal override void LoadRelations()
        {
            CurrentDatabase[DbObjectType.Relation].Clear();
            foreach (DbObject dbo in CurrentDatabase[DbObjectType.Table])
            {
                DataTable table = this.GetForeignKeys((DbTable)dbo);
                foreach (DataRow dataRow in table.Rows)
                {
                    string name = dataRow["CONSTRAINT_NAME"].ToString();
                    string fkTable = dataRow["FKEY_TO_TABLE"].ToString();
                    string fkColumn = dataRow["FKEY_TO_COLUMN"].ToString();
                    string fromColumn = dataRow["FKEY_FROM_COLUMN"].ToString();
                    this.AddRelation(name, fkColumn, fromColumn, fkTable, dbo.Name, "");
                }
            }
        }

        internal override DbObjectCollection<DbObject> GetTriggers(DbTable tableData)
        {
            // Clears and refills the table's trigger list from sqlite_master, then returns that
            // same collection.
            tableData.Triggers.Clear();
            string s = string.Format("select * from sqlite_master where type='trigger'and tbl_name='{0}'",
                (tableData.Name ?? string.Empty).Replace("'", "''"));
            var dataTable = ExecuteQuery(s);

            foreach (DataRow dataRow in dataTable.Rows)
            {
                var text = dataRow["name"].ToString();
                var trigger = new DbTrigger("", text, this);
                trigger.Definition = dataRow["sql"].ToString();
                trigger.TableName = tableData.Name;
                tableData.Triggers.Add(trigger);
            }
            return tableData.Triggers;
        }

        /// <summary>
        /// Returns null, so callers must handle a missing privilege map.
        /// </summary>
        public override Dictionary<string, string> GetPriviliges()
        {
            return null;
        }

        /// <summary>
        /// Returns null, the same as GetPriviliges.
        /// </summary>
        public override Dictionary<string, string> GetServerPriviliges()
        {
            return null;
        }

        /// <summary>
        /// After the first call returns the cached 22 entries in the order they were added.
        /// </summary>
        public override List<string> GetSupportedTypes()
        {
            if (list.Count > 0)
            {
                return list;
            }

            list.Add("INTEGER");
            list.Add("VARCHAR(30)");
            list.Add("NVARCHAR(30)");
            list.Add("CHAR(10)");
            list.Add("DATETIME");
            list.Add("TIMESTAMP");

            // types defined by SQLite
            list.Add("TEXT");
            list.Add("SMALLINT");
            list.Add("TINYINT");
            list.Add("BIGINT");
            list.Add("NUMERIC(10,5)");
            list.Add("BOOLEAN");
            list.Add("BLOB");
            list.Add("CLOB");
            list.Add("FLOAT");
            list.Add("DOUBLE");
            list.Add("DECIMAL");
            list.Add("REAL");

            // types defined by Access
            list.Add("MEMO");
            list.Add("VARYING CHARACTER (24)");
            list.Add("NATIONAL VARYING CHARACTER(16)");
            list.Add("ROWID");
            return list;
        }

        /// <summary>
        /// Returns an empty string for any table.
        /// </summary>
        private string GetTableDef(DataTable table)
        {
            var create = "";


            return create;
        }


        /// <summary>
        /// Returns three categories. Tables and Views are tied to CurrentDatabase; Information
        /// Schema is not tied to any database.
        /// </summary>
        public override List<DbObjectCategory> GetSchemaObjects()
        {
            var schemaObjects = new List<DbObjectCategory>();

            schemaObjects.Add(new DbObjectCategory(CurrentDatabase, "Tables",
                DbObjectType.Table, ImageLib.Table16));
            schemaObjects.Add(new DbObjectCategory(CurrentDatabase, "Views",
                DbObjectType.View, ImageLib.View16));
            schemaObjects.Add(new DbObjectCategory("Information Schema",
                DbObjectType.InfoSchema, ImageLib.Documents16));
            return schemaObjects;
        }

        /// <summary>
        /// Lists only tables and views as object types for this provider.
        /// </summary>
        public override List<DbObjectType> GetDbObjectTypes()
        {
            return new List<DbObjectType>
            {
                DbObjectType.Table, DbObjectType.View,
            };
        }

        internal override void _GetCustomDbObjects(DbObjectCategory dboCat, DbObjectType dboType,
            DbObjectContainer dboParent)
        {
            var x = dboParent[dboType];
        }

        /// <summary>
        /// This will map generic .Net suported types to their SQL counterparts
        /// </summary>
        internal override string GetSqlType(Type netType)
        {
            // The first matching type wins, and any type not listed falls back to "text". For
            // example, Guid gives "guid" and byte gives "int".
            if (netType == SystemTypeUtil.StringType)
            {
                return "text";
            }

            if (netType == SystemTypeUtil.IntType)
            {
                return "INTEGER";
            }

            if (netType == SystemTypeUtil.int32Type)
            {
                return "INTEGER";
            }

            if (netType == SystemTypeUtil.DoubleType)
            {
                return "real";
            }

            if (netType == SystemTypeUtil.int16Type)
            {
                return "INTEGER";
            }

            if (netType == SystemTypeUtil.LongType)
            {
                return "INTEGER";
            }

            if (netType == SystemTypeUtil.DecimalType)
            {
                return "NUMERIC";
            }

            if (netType == SystemTypeUtil.FloatType)
            {
                return "real";
            }

            if (netType == SystemTypeUtil.DateTimeType)
            {
                return "datetime";
            }

            if (netType == SystemTypeUtil.DateTimeOffsetType)
            {
                return "datetimeoffset";
            }

            if (netType == SystemTypeUtil.BoolType)
            {
                return "boolean";
            }

            if (netType == SystemTypeUtil.ByteArrayType)
            {
                return "blob";
            }

            if (netType == SystemTypeUtil.ByteType)
            {
                return "int";
            }

            if (netType == SystemTypeUtil.TimeSpanType)
            {
                return "time";
            }

            if (netType == SystemTypeUtil.GuidType)
            {
                return "guid";
            }

            if (netType == SystemTypeUtil.SingleType)
            {
                return "real";
            }

            return "text";
        }


        /// <summary>
        /// Map Sql Database data types to Spanner Data types
        /// </summary>
        private SpannerDbType GetSpannerDbType(string typeName)
        {
            // Matching is exact and case-sensitive, and anything unmatched becomes String. For
            // example, "varchar(40)" gives String, "int" gives Int64, and "INT" also falls through
            // to String. A null typeName fails the equality tests and then throws at StartsWith.
            if (typeName == "text" || typeName == "string" || typeName.StartsWith("varchar"))
            {
                return SpannerDbType.String;
            }

            if (typeName == "int" || typeName == "Int64" || typeName == "long")
            {
                return SpannerDbType.Int64;
            }

            if (typeName == "Date" || typeName == "DateTime" || typeName == "Date")
            {
                return SpannerDbType.Date;
            }

            if (typeName == "Float64" || typeName == "Float" || typeName == "float")
            {
                return SpannerDbType.Float64;
            }

            if (typeName == "Timestamp" || typeName == "Time" || typeName == "time")
            {
                return SpannerDbType.Timestamp;
            }

            return SpannerDbType.String;
        }

        /// <summary>
        /// Always throws NotSupportedException, so no command builder is available from this
        /// provider.
        /// </summary>
        public override DbCommandBuilder CreateCommandBuilder(DbDataAdapter adapter)
        {
            throw new NotSupportedException();
        }
    }
}
