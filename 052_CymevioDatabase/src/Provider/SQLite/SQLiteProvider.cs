using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Provider.SQLite
{
    /// <summary>
    /// SQLite through System.Data.SQLite. The database is a file; the other SQLite files of its
    /// folder are listed beside it and ChangeDatabase opens one of them. The catalogue is
    /// sqlite_master and the PRAGMAs.
    /// </summary>
    public class SQLiteProvider : DatabaseProvider
    {
        /// <summary>
        /// Full path of the opened file. It is set only in InternConnect and stays empty until a
        /// file data source is connected; methods treat empty as "no file" and fall back to "main"
        /// or to the base behaviour.
        /// </summary>
        protected string databasePath = string.Empty;

        public SQLiteProvider()
        {
            ProviderType = ProviderType.SQLite;
            IsFileBaseDatabase = true;
            SupportProcedure = false;
            SupportsDatabaseCreate = true;
            SupportMaintenance = true;
        }

        protected override DbProviderFactory Factory => SQLiteFactory.Instance;

        /// <summary>
        /// With no schemas, each DbTable, DbView, DbTrigger and DbIndex below is created with
        /// string.Empty as its schema.
        /// </summary>
        protected override bool HasSchemas => false;

        // The library's builder names tables [main].[sqlite_default_schema].[t] and drops the middle part
        // only in its own [ ] quotes: with the provider's quotes the saved changes fail.
        public override DbCommandBuilder CreateCommandBuilder(DbDataAdapter adapter)
        {
            return new SQLiteCommandBuilder((SQLiteDataAdapter)adapter);
        }

        /// <summary>
        /// A consistent copy of the database file through SQLite's online backup; the schema file,
        /// when asked for, gets the CREATE statements of sqlite_master.
        /// </summary>
        public override void BackupDatabase(IDbLogService log, string schemaFile, string dataFile, bool withDrop, string databaseName)
        {
            if (!string.IsNullOrEmpty(schemaFile))
            {
                var script = new System.Text.StringBuilder();
                // The CASE orders tables before indexes and then everything else, such as views
                // and triggers, so that the script creates objects before the objects that refer
                // to them. Rows with NULL sql, such as automatic indexes, and internal sqlite_
                // objects are skipped.
                foreach (DataRow row in ExecuteQuery("SELECT type, name, sql FROM sqlite_master WHERE sql IS NOT NULL AND name NOT LIKE 'sqlite_%' ORDER BY CASE type WHEN 'table' THEN 0 WHEN 'index' THEN 1 ELSE 2 END").Rows)
                {
                    // With withDrop each object gets, for example, DROP TABLE IF EXISTS before its
                    // CREATE, so the script can be run again on an existing file.
                    if (withDrop)
                        script.AppendLine("DROP " + row["type"].ToString().ToUpperInvariant() + " IF EXISTS " + QuoteObjectName(row["name"].ToString()) + ";");
                    script.AppendLine(row["sql"] + ";");
                }
                System.IO.File.WriteAllText(schemaFile, script.ToString());
            }
            // Without a data file only the schema script is written, and nothing is logged.
            if (string.IsNullOrEmpty(dataFile))
                return;
            log?.Log(20, "Backing up " + databasePath + ".");
            // The old file is deleted so that the copy goes into a new, empty database file.
            if (System.IO.File.Exists(dataFile))
                System.IO.File.Delete(dataFile);
            try
            {
                OpenConnection();
                using (var target = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = dataFile }.ToString()))
                {
                    // The arguments copy main into main in one step (-1 means all pages), with no
                    // progress callback and no retry wait. The copy is consistent even while the
                    // source is in use.
                    target.Open();
                    ((SQLiteConnection)DbConnection).BackupDatabase(target, "main", "main", -1, null, 0);
                }
            }
            finally
            {
                CloseConnection();
            }
            log?.Log(100, "Backup written to " + dataFile + ".");
        }

        /// <summary>
        /// Copies a backup file into the open database through SQLite's online backup (every
        /// table of the database is replaced).
        /// </summary>
        public override void RestoreDatabase(IDbLogService log, string backupFile, string targetDbName)
        {
            // A different target name first switches this provider to that sibling file, so the
            // restore overwrites the file that is open, not the one named in the call.
            if (!string.IsNullOrEmpty(targetDbName) && !string.Equals(targetDbName, CurrentDatabaseName, StringComparison.OrdinalIgnoreCase))
                ChangeDatabase(targetDbName);
            log?.Log(20, "Restoring " + backupFile + " into " + databasePath + ".");
            try
            {
                OpenConnection();
                // The backup file is opened read-only; the online backup then copies it over the
                // whole main database of the open connection.
                using (var source = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = backupFile, ReadOnly = true }.ToString()))
                {
                    source.Open();
                    source.BackupDatabase((SQLiteConnection)DbConnection, "main", "main", -1, null, 0);
                }
            }
            finally
            {
                CloseConnection();
            }
            log?.Log(100, "Database restored from " + backupFile + ".");
        }

        internal override void InternConnect(string connectionString)
        {
            var builder = new SQLiteConnectionStringBuilder(connectionString);
            // ":memory:" and an empty data source stay as they are and leave databasePath
            // unchanged. Any file name is made absolute, so a relative name like shop.db is stored
            // as its full path.
            if (!string.IsNullOrEmpty(builder.DataSource) && builder.DataSource != ":memory:")
            {
                builder.DataSource = GetFullDbFilePath(builder.DataSource);
                databasePath = builder.DataSource;
            }
            base.InternConnect(builder.ToString());
        }

        protected override void ReadServerInfo()
        {
            DataSource = databasePath;
            HostName = "SQLite";
            HostVersion = DbConnection.ServerVersion;
            // With a file this reads "full path (SQLite version)"; without one only the
            // parenthesised part remains.
            ServerInfo = (databasePath.Length > 0 ? databasePath + " " : string.Empty) + "(SQLite " + HostVersion + ")";
            CurrentDatabaseName = databasePath.Length > 0 ? Path.GetFileName(databasePath) : "main";
        }

        public override void LoadDatabaseList()
        {
            var dbs = Host[DbObjectType.Database];
            dbs.Clear();
            // The display name is the bare file name, for example shop.db, which is also the key
            // that ChangeDatabase and AttachDatabases compare against.
            CurrentDatabaseName = databasePath.Length > 0 ? Path.GetFileName(databasePath) : "main";
            var db = new DBase(CurrentDatabaseName, this);
            db.IsSystemDatabase = true;
            db.DatabasePath = databasePath;
            // The size is filled in only when the file exists on disk, so an in-memory database
            // has no size.
            if (databasePath.Length > 0 && System.IO.File.Exists(databasePath))
                db.Size = DbUtil.GetDatabaseSizeAsString(databasePath);
            dbs.Add(db);
            // The current database is set before AttachDatabases runs, because that method skips
            // the entry whose name matches CurrentDatabaseName.
            CurrentDatabase = db;
            AttachDatabases();
        }

        /// <summary>
        /// The other SQLite files of the database's folder.
        /// </summary>
        public override void AttachDatabases()
        {
            if (databasePath.Length == 0)
                return;
            // Files with the usual SQLite extensions, plus the current file's own extension, are
            // listed. These are list entries only: no ATTACH is run, and ChangeDatabase opens one
            // when it is chosen.
            foreach (var file in SqlUtil.GetFiles(Path.GetDirectoryName(databasePath), ".db3|.sqlite|.db|" + Path.GetExtension(databasePath)))
            {
                var name = Path.GetFileName(file);
                // The open file is already in the list, so it is skipped by a case-insensitive
                // name match.
                if (name.Equals(CurrentDatabaseName, StringComparison.OrdinalIgnoreCase))
                    continue;
                Host[DbObjectType.Database].Add(new DBase(name, this) { DatabasePath = file });
            }
        }

        /// <summary>
        /// Opens another SQLite file of the folder.
        /// </summary>
        public override void ChangeDatabase(string dbName)
        {
            // Without a file, or when the name is already the current one, the base handling is
            // used and no reconnect happens.
            if (databasePath.Length == 0 || dbName.Equals(CurrentDatabaseName, StringComparison.OrdinalIgnoreCase))
            {
                base.ChangeDatabase(dbName);
                return;
            }
            // ForceConnectionOpen is switched off for the InternConnect call and restored
            // afterwards, and the connection is opened explicitly at the end only when it had been
            // on.
            var keepOpen = ForceConnectionOpen;
            var builder = new SQLiteConnectionStringBuilder(ConnectionString);
            // The new file is looked for in the current file's folder, so dbName is a bare file
            // name such as other.db.
            builder.DataSource = Path.Combine(Path.GetDirectoryName(databasePath), dbName);
            if (DbConnection != null)
                DbConnection.Dispose();
            ForceConnectionOpen = false;
            // InternConnect also sets databasePath to the new file, so later calls refer to it.
            InternConnect(builder.ToString());
            ForceConnectionOpen = keepOpen;
            ConnectionString = builder.ToString();
            // A name that is not in the listed databases still gets a fresh DBase entry.
            CurrentDatabase = Host[DbObjectType.Database][dbName] as DBase ?? new DBase(dbName, this);
            if (keepOpen)
                OpenConnection();
        }

        /// <summary>
        /// Typed access to the base connection for calls that only exist in System.Data.SQLite,
        /// such as BackupDatabase.
        /// </summary>
        public SQLiteConnection SQLiteConnection => (SQLiteConnection)DbConnection;

        /// <summary>
        /// Fills the table with the rows of sourceData, replacing its rows; the table is created
        /// from the DataTable's columns when it does not exist (scratch tables of the query
        /// engines, imported files).
        /// </summary>
        public override DbDataAdapter InsertData(DataTable sourceData, string targetTableName, DbDataAdapter targetAdapter)
        {
            // The name goes into the query as a SQL literal. A count above zero means a table of
            // that exact name exists.
            var exists = Convert.ToInt64(ExecuteScaler("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = " + ToSqlLiteral(targetTableName))) > 0;
            if (exists)
                ExecuteNonQuery("DELETE FROM " + QuoteObjectName(targetTableName));
            else
                CreateTable(targetTableName, sourceData);
            return base.InsertData(sourceData, targetTableName, targetAdapter);
        }

        private void FillMasterList(DbObjectType type, string masterType, Func<DataRow, DbSchemaObject> create)
        {
            var dbos = CurrentDatabase[type];
            dbos.Clear();
            // Internal sqlite_ objects are left out, and the results come sorted by name.
            // masterType is the sqlite_master type, such as table, view or trigger.
            var dt = SelectWithParameters("SELECT * FROM sqlite_master WHERE type = {0} AND name NOT LIKE 'sqlite_%' ORDER BY name", masterType);
            foreach (DataRow row in dt.Rows)
            {
                var dbo = create(row);
                dbo.Properties = new DynamicDataRowObject(row);
                dbo.Definition = row["sql"].ToString();
                // Only tables are filtered, and only when FilterTables is set; other types are
                // always added.
                if (type == DbObjectType.Table && FilterTables && SqlUtil.FilterDBObject(dbo.Name))
                    continue;
                dbos.Add(dbo);
            }
        }

        internal override void LoadTableList(DBase dbdata)
        {
            FillMasterList(DbObjectType.Table, "table", r => new DbTable(string.Empty, r["name"].ToString(), this));
        }

        internal override void LoadViewList(DBase dbData, bool refresh)
        {
            FillMasterList(DbObjectType.View, "view", r => new DbView(string.Empty, r["name"].ToString(), this));
        }

        internal override void LoadProcedureList()
        {
            // SQLite has no stored procedures, so the list is emptied and no query is run.
            CurrentDatabase[DbObjectType.Procedure].Clear();
        }

        protected override void LoadFunctionList()
        {
            // SQLite keeps no functions in sqlite_master, so this list is likewise emptied without
            // a query.
            CurrentDatabase[DbObjectType.Function].Clear();
        }

        protected override void LoadTriggerList()
        {
            // tbl_name in sqlite_master holds the table the trigger belongs to.
            FillMasterList(DbObjectType.Trigger, "trigger", r => new DbTrigger(string.Empty, r["name"].ToString(), this) { TableName = r["tbl_name"].ToString() });
        }

        internal override DbObjectCollection<DbObject> GetTriggers(DbTable tableData)
        {
            tableData.Triggers.Clear();
            // tbl_name is compared with the table's bare name, since SQLite has no schemas.
            var dt = SelectWithParameters("SELECT * FROM sqlite_master WHERE type = 'trigger' AND tbl_name = {0} ORDER BY name", tableData.Name);
            foreach (DataRow row in dt.Rows)
                tableData.Triggers.Add(new DbTrigger(string.Empty, row["name"].ToString(), this)
                {
                    TableName = tableData.Name,
                    Definition = row["sql"].ToString(),
                    Properties = new DynamicDataRowObject(row)
                });
            return tableData.Triggers;
        }

        private string Pragma(string pragma, string table)
        {
            return "PRAGMA " + pragma + "(" + ToSqlLiteral(table) + ")";
        }

        private void FillSQLiteColumns(DbObject dbo, DbObjectCollection<DbObject> columns)
        {
            columns.Clear();
            // table_info gives one row per column with cid, name, type, notnull, dflt_value and
            // pk, which the loop maps onto DbColumn.
            var info = ExecuteQuery(Pragma("table_info", dbo.Name));
            var fks = GetForeignKeys(string.Empty, dbo.Name);
            // Convert.ToString turns a missing row into an empty string, so the AUTOINCREMENT
            // search below never works on null.
            var sql = Convert.ToString(ExecuteScaler("SELECT sql FROM sqlite_master WHERE name = " + ToSqlLiteral(dbo.Name)));
            foreach (DataRow row in info.Rows)
            {
                var col = new DbColumn(dbo);
                col.Name = row["name"].ToString();
                col.Properties = new DynamicDataRowObject(row);
                col.ColumnTypeName = row["type"].ToString();
                col.NotNull = Convert.ToInt32(row["notnull"]) == 1;
                col.AllowDBNull = !col.NotNull;
                col.DefaultValue = row["dflt_value"] == DBNull.Value ? string.Empty : row["dflt_value"].ToString();
                col.IsPrimaryKey = Convert.ToInt32(row["pk"]) > 0;
                // cid starts at 0, so the first column gets position 1.
                col.Position = Convert.ToInt32(row["cid"]) + 1;
                // AUTOINCREMENT is searched for anywhere in the CREATE text, so every primary key
                // column of such a table is flagged.
                col.AutoIncrement = col.IsPrimaryKey && sql.IndexOf("AUTOINCREMENT", StringComparison.OrdinalIgnoreCase) >= 0;
                // Each foreign key row naming this column sets the reference, for example
                // customer(id); if several match, the last one wins.
                foreach (DataRow fk in fks.Rows)
                    if (fk["COLUMN_NAME"].ToString() == col.Name)
                    {
                        col.IsForeignKey = true;
                        col.ForeignKeyInfo = fk["REF_TABLE"] + "(" + fk["REF_COLUMN"] + ")";
                    }
                columns.Add(col);
            }
        }

        internal override void LoadTableColumns(DbTable dbo)
        {
            FillSQLiteColumns(dbo, dbo.Columns);
            // Only tables are marked as read; views are refilled each time their columns are
            // loaded.
            dbo.IsRead = true;
        }

        internal override void LoadViewColumns(DbView dbo)
        {
            FillSQLiteColumns(dbo, dbo.Columns);
        }

        internal override DataTable GetTableColumnInfo(string tableName)
        {
            return ExecuteQuery(Pragma("table_info", tableName));
        }

        protected override HashSet<string> GetPrimaryKeyColumns(DbObject dbo)
        {
            var info = ExecuteQuery(Pragma("table_info", dbo.Name));
            // pk holds the column's 1-based position in the primary key and 0 for other columns,
            // so every column above 0 belongs to the key.
            return new HashSet<string>(info.Rows.Cast<DataRow>().Where(r => Convert.ToInt32(r["pk"]) > 0).Select(r => r["name"].ToString()));
        }

        protected override DataTable GetForeignKeys(string schema, string tableName)
        {
            var result = new DataTable("ForeignKeys");
            // The columns follow the shape the base class uses for foreign keys; the schema
            // columns stay empty because SQLite has none.
            foreach (var c in new[] { "CONSTRAINT_NAME", "TABLE_SCHEMA", "TABLE_NAME", "COLUMN_NAME", "REF_SCHEMA", "REF_TABLE", "REF_COLUMN" })
                result.Columns.Add(c);
            // A null table name collects the foreign keys of every user table; the schema argument
            // is not used.
            var tables = tableName != null ? new List<string> { tableName }
                : ExecuteQuery("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%'").Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
            foreach (var table in tables)
                foreach (DataRow fk in ExecuteQuery(Pragma("foreign_key_list", table)).Rows)
                    result.Rows.Add("FK_" + table + "_" + fk["table"] + "_" + fk["id"], string.Empty, table, fk["from"], string.Empty, fk["table"], fk["to"]);
            return result;
        }

        internal override void LoadIndexes(DbTable table)
        {
            foreach (DataRow row in ExecuteQuery(Pragma("index_list", table.Name)).Rows)
            {
                var index = new DbIndex(string.Empty, row["name"].ToString(), this);
                index.TableName = table.Name;
                index.Unique = Convert.ToInt32(row["unique"]) == 1;
                // Older SQLite versions have no origin column in index_list, so its absence makes
                // the index a non-primary one. The value pk marks the index that backs a PRIMARY
                // KEY.
                index.PrimaryKey = row.Table.Columns.Contains("origin") && row["origin"].ToString() == "pk";
                index.Properties = new DynamicDataRowObject(row);
                // index_info lists the index's columns in key order.
                foreach (DataRow c in ExecuteQuery(Pragma("index_info", index.Name)).Rows)
                    index.Columns.Add(c["name"].ToString());
                // Automatic indexes have NULL sql, which leaves an empty definition.
                index.Definition = Convert.ToString(ExecuteScaler("SELECT sql FROM sqlite_master WHERE type = 'index' AND name = " + ToSqlLiteral(index.Name)));
                table.Indexes.Add(index);
            }
        }

        public override DataTable GetIndexInfo(string tableName)
        {
            return SelectWithParameters("SELECT * FROM sqlite_master WHERE type = 'index' AND tbl_name = {0}", tableName);
        }

        private string MasterSql(DbObject dbo)
        {
            return Convert.ToString(ExecuteScaler("SELECT sql FROM sqlite_master WHERE name = " + ToSqlLiteral(dbo.Name)));
        }

        public override string GetTableDefinition(DbTable table)
        {
            return MasterSql(table);
        }

        internal override string GetViewDefinition(DbView viewData)
        {
            return MasterSql(viewData);
        }

        internal override DbObjectCollection<DbObject> GetInformationSchema()
        {
            var dbos = CurrentDatabase[DbObjectType.InfoSchema];
            dbos.Clear();
            dbos.Add(new DbInfoTable(string.Empty, "sqlite_master", this));
            // sqlite_master does not list itself, so it is added by hand. The other internal
            // tables, for example sqlite_sequence, are found by their sqlite_ prefix.
            foreach (DataRow row in ExecuteQuery("SELECT name FROM sqlite_master WHERE name LIKE 'sqlite_%' AND type = 'table'").Rows)
                dbos.Add(new DbInfoTable(string.Empty, row[0].ToString(), this));
            return dbos;
        }

        public override string GetExplainCommand(string sqlCmd)
        {
            // EXPLAIN QUERY PLAN returns the planner's steps as rows instead of running the
            // statement.
            return "EXPLAIN QUERY PLAN " + sqlCmd;
        }

        public override List<DbObjectCategory> GetServerObjects()
        {
            return new List<DbObjectCategory> { new DbObjectCategory("Databases", DbObjectType.Database, ImageLib.DatasourceList16) };
        }

        public override List<DbObjectCategory> GetSchemaObjects()
        {
            return new List<DbObjectCategory>
            {
                new DbObjectCategory("Tables", DbObjectType.Table, ImageLib.Table16),
                new DbObjectCategory("Views", DbObjectType.View, ImageLib.View16),
                new DbObjectCategory("Triggers", DbObjectType.Trigger, ImageLib.Trigger16),
                new DbObjectCategory("Information Schema", DbObjectType.InfoSchema, ImageLib.Documents16),
            };
        }

        public override List<DbObjectCategory> GetBackupSchemaObjects()
        {
            // The same list as GetSchemaObjects, but without Information Schema, so the internal
            // tables are not offered for backup.
            return new List<DbObjectCategory>
            {
                new DbObjectCategory("Tables", DbObjectType.Table, ImageLib.Table16),
                new DbObjectCategory("Views", DbObjectType.View, ImageLib.View16),
                new DbObjectCategory("Triggers", DbObjectType.Trigger, ImageLib.Trigger16),
            };
        }

        public override List<DbObjectType> GetDbObjectTypes()
        {
            return new List<DbObjectType> { DbObjectType.Table, DbObjectType.View, DbObjectType.Trigger };
        }

        public override List<string> GetSupportedTypes()
        {
            return new List<string> { "INTEGER", "BIGINT", "SMALLINT", "TINYINT", "NUMERIC(10,5)", "DECIMAL", "REAL", "DOUBLE", "FLOAT", "BOOLEAN",
                "CHAR(10)", "VARCHAR(30)", "NVARCHAR(30)", "TEXT", "CLOB", "DATE", "DATETIME", "TIMESTAMP", "BLOB" };
        }

        internal override string GetSqlType(Type netType)
        {
            // Integer types and Boolean map to INTEGER, floating types to REAL, and text to TEXT.
            // byte[] has TypeCode.Object and gets BLOB, while other object types such as Guid fall
            // back to TEXT.
            switch (Type.GetTypeCode(netType))
            {
                case TypeCode.Boolean:
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64: return "INTEGER";
                case TypeCode.Single:
                case TypeCode.Double: return "REAL";
                case TypeCode.Decimal: return "NUMERIC";
                case TypeCode.DateTime: return "DATETIME";
                case TypeCode.String:
                case TypeCode.Char: return "TEXT";
                default: return netType == typeof(byte[]) ? "BLOB" : "TEXT";
            }
        }
    }
}
