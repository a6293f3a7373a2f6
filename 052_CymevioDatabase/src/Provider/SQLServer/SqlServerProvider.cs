/*
 * Adapts the shared DatabaseProvider to SQL Server through SqlClient, with bracket quoting and
 * catalogue queries against the sys views for databases, indexes, triggers, users and module
 * definitions. ObjectId turns a DbObject into a bracket-quoted name, which SelectWithParameters
 * receives as its {0} value and OBJECT_ID resolves on the server. Backup and restore run as native
 * BACKUP/RESTORE commands through RunLong, which opens the connection, runs one parameterized
 * command without a timeout and then closes the connection. Paging rewrites a query into
 * OFFSET/FETCH, adding a neutral ORDER BY when the query has none at its top level.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Provider.SQLServer
{
    /// <summary>
    /// Microsoft SQL Server and Azure SQL through System.Data.SqlClient.
    /// </summary>
    public class SqlServerProvider : DatabaseProvider
    {
        public SqlServerProvider()
        {
            ProviderType = ProviderType.SQLServer;
            // Bracket quotes match the form that ObjectId produces, where a ] inside a name is
            // doubled.
            QuotePrefix = "[";
            QuoteSuffix = "]";
            SupportMaintenance = true;
            SupportsSystemBackup = true;
        }

        protected override DbProviderFactory Factory => SqlClientFactory.Instance;

        /// <summary>
        /// SQL Server names its server as Data Source=host,port.
        /// </summary>
        protected override string TunnelConnectionString(string connectionString, string host, int port)
        {
            // Only the server part is replaced and every other key is kept, so host localhost and
            // port 14330 give Data Source=localhost,14330 with the same credentials and catalog.
            var builder = new SqlConnectionStringBuilder(connectionString) { DataSource = host + "," + port };
            return builder.ConnectionString;
        }

        /// <summary>
        /// BACKUP DATABASE to a file on the server (the path is the server's); a schema file, when
        /// asked for, gets the tables' script as in the base.
        /// </summary>
        public override void BackupDatabase(IDbLogService log, string schemaFile, string dataFile, bool withDrop, string databaseName)
        {
            // An empty name falls back to the connection's current database, and the schema script
            // and the backup both use that resolved name.
            var db = string.IsNullOrEmpty(databaseName) ? CurrentDatabaseName : databaseName;
            // Null is passed as the data file, so the data goes only into the native backup below
            // and not into the base class's copy.
            if (!string.IsNullOrEmpty(schemaFile))
                base.BackupDatabase(log, schemaFile, null, withDrop, db);
            log?.Log(20, "BACKUP DATABASE " + db + " TO DISK = '" + dataFile + "'");
            // WITH INIT overwrites any backup sets already in the file instead of appending to
            // them. NAME labels the set, for example "Sales backup". The path is resolved on the
            // SQL Server machine, not on the client.
            RunLong("BACKUP DATABASE @db TO DISK = @file WITH INIT, NAME = @name", db, dataFile, db + " backup");
            log?.Log(100, "Backup of " + db + " written to " + dataFile + " (on the server).");
        }

        /// <summary>
        /// RESTORE DATABASE from a backup file on the server, replacing the target; the
        /// connection moves to master for it.
        /// </summary>
        public override void RestoreDatabase(IDbLogService log, string backupFile, string targetDbName)
        {
            var db = string.IsNullOrEmpty(targetDbName) ? CurrentDatabaseName : targetDbName;
            log?.Log(20, "RESTORE DATABASE " + db + " FROM DISK = '" + backupFile + "'");
            // The session switches to master first because a database cannot be restored while the
            // session is using it. WITH REPLACE lets the restore overwrite an existing database of
            // that name.
            RunLong("USE [master]; RESTORE DATABASE @db FROM DISK = @file WITH REPLACE", db, backupFile);
            log?.Log(100, "Database " + db + " restored from " + backupFile + ".");
        }

        /// <summary>
        /// A command without time limit; the values are @db, @file and @name.
        /// </summary>
        private void RunLong(string sql, string db, string file, string name = null)
        {
            // The connection is closed in finally, so a failed BACKUP or RESTORE does not leave it
            // open.
            try
            {
                OpenConnection();
                using (var cmd = (DbCommand)CreateCommand(sql))
                {
                    // A timeout of 0 means no limit in ADO.NET, which long backups and restores
                    // need.
                    cmd.CommandTimeout = 0;
                    cmd.Parameters.Add(CreateParameter("@db", db));
                    cmd.Parameters.Add(CreateParameter("@file", file));
                    // Only BACKUP supplies a name, because the RESTORE text has no @name
                    // placeholder.
                    if (name != null)
                        cmd.Parameters.Add(CreateParameter("@name", name));
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                CloseConnection();
            }
        }

        protected override bool CanChangeDatabaseOnConnection => true;

        protected override string SchemaCondition(string schemaColumn, List<object> values)
        {
            // The values list is not used here; the condition hides only the two system schemas by
            // literal name.
            return schemaColumn + " NOT IN ('INFORMATION_SCHEMA', 'sys')";
        }

        public override void LoadDatabaseList()
        {
            // The rows are listed alphabetically, and the name column serves as the key for each
            // database entry.
            FillDatabaseList(ExecuteQuery("SELECT name, database_id, create_date, compatibility_level, state_desc, recovery_model_desc FROM sys.databases ORDER BY name"), "name");
        }

        /// <summary>
        /// OFFSET/FETCH, which needs an ORDER BY (the query's own or none in particular).
        /// </summary>
        public override string GetSelectCmd(string sqlCmd, int start, int count)
        {
            // Trailing whitespace and semicolons are stripped so that clauses can be appended to
            // the statement.
            var sql = sqlCmd.TrimEnd().TrimEnd(';');
            // The lookahead ignores an ORDER BY inside parentheses: "SELECT * FROM (SELECT a FROM
            // t ORDER BY a) x" still gets ORDER BY (SELECT NULL), because OFFSET is not allowed
            // without an ORDER BY.
            if (!Regex.IsMatch(sql, @"\border\s+by\b(?![^(]*\))", RegexOptions.IgnoreCase))
                sql += " ORDER BY (SELECT NULL)";
            sql += " OFFSET " + GetOffset(start) + " ROWS";
            // With count 50 the query ends "OFFSET … ROWS FETCH NEXT 50 ROWS ONLY". A count of 0
            // or less, or int.MaxValue, leaves out FETCH, so every row after the offset is
            // returned.
            if (count > 0 && count != int.MaxValue)
                sql += " FETCH NEXT " + count + " ROWS ONLY";
            return sql;
        }

        private static string ObjectId(DbObject dbo)
        {
            // Schema dbo with name a]b gives [dbo].[a]]b]. An empty schema gives only [a]]b],
            // which the server resolves against the default schema.
            return (string.IsNullOrEmpty(dbo.Schema) ? string.Empty : "[" + dbo.Schema.Replace("]", "]]") + "].") + "[" + dbo.Name.Replace("]", "]]") + "]";
        }

        protected override bool IsAutoIncrement(DataRow columnRow)
        {
            // The identifier text is built in place, with single quotes doubled so that it fits
            // inside the SQL string literals passed to OBJECT_ID and COLUMNPROPERTY.
            var id = ExecuteScaler("SELECT COLUMNPROPERTY(OBJECT_ID('" + ("[" + columnRow["TABLE_SCHEMA"] + "].[" + columnRow["TABLE_NAME"] + "]").Replace("'", "''")
                + "'), '" + columnRow["COLUMN_NAME"].ToString().Replace("'", "''") + "', 'IsIdentity')");
            // COLUMNPROPERTY returns NULL when the object or column is not found, which counts as
            // not auto-increment here, just like 0.
            return id != null && id != DBNull.Value && Convert.ToInt32(id) == 1;
        }

        internal override void LoadIndexes(DbTable table)
        {
            // The rows come sorted by index name and then key position, so all columns of one
            // index arrive together and in key order.
            var dt = SelectWithParameters(@"SELECT i.name AS INDEX_NAME, i.is_unique AS IS_UNIQUE, i.is_primary_key AS PRIMARY_KEY, i.type_desc AS INDEX_TYPE, c.name AS COLUMN_NAME
                FROM sys.indexes i JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id
                JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id
                WHERE i.object_id = OBJECT_ID({0}) ORDER BY i.name, ic.key_ordinal", ObjectId(table));
            DbIndex index = null;
            foreach (DataRow row in dt.Rows)
            {
                var name = row["INDEX_NAME"].ToString();
                // A new DbIndex starts whenever the name changes, and the flags and Properties
                // come from that index's first row. Every row, including the first, then adds its
                // column.
                if (index == null || index.Name != name)
                {
                    index = new DbIndex(table.Schema, name, this);
                    index.TableName = table.Name;
                    index.Unique = (bool)row["IS_UNIQUE"];
                    index.PrimaryKey = (bool)row["PRIMARY_KEY"];
                    // Any type_desc other than CLUSTERED, such as NONCLUSTERED or HEAP, counts as
                    // not clustered.
                    index.Clustered = row["INDEX_TYPE"].ToString() == "CLUSTERED";
                    index.Properties = new DynamicDataRowObject(row);
                    table.Indexes.Add(index);
                }
                index.Columns.Add(row["COLUMN_NAME"].ToString());
            }
        }

        /// <summary>
        /// parent_class = 1 keeps triggers defined on tables and views and leaves out
        /// database-level DDL triggers. Callers append further conditions and their own ORDER BY.
        /// </summary>
        private const string TriggerSql = @"SELECT t.name AS TRIGGER_NAME, OBJECT_SCHEMA_NAME(t.parent_id) AS SCHEMA_NAME, OBJECT_NAME(t.parent_id) AS TABLE_NAME,
            t.is_disabled, OBJECT_DEFINITION(t.object_id) AS DEFINITION FROM sys.triggers t WHERE t.parent_class = 1";

        /// <summary>
        /// Both LoadTriggerList and GetTriggers build their entries here from the TriggerSql
        /// columns.
        /// </summary>
        private DbTrigger NewTrigger(DataRow row)
        {
            var trigger = new DbTrigger(row["SCHEMA_NAME"].ToString(), row["TRIGGER_NAME"].ToString(), this);
            trigger.TableName = row["TABLE_NAME"].ToString();
            trigger.Definition = row["DEFINITION"].ToString();
            trigger.Properties = new DynamicDataRowObject(row);
            return trigger;
        }

        protected override void LoadTriggerList()
        {
            // The cached collection is cleared and then refilled from the server, so triggers that
            // were dropped disappear from it.
            var dbos = CurrentDatabase[DbObjectType.Trigger];
            dbos.Clear();
            foreach (DataRow row in ExecuteQuery(TriggerSql + " ORDER BY t.name").Rows)
                dbos.Add(NewTrigger(row));
        }

        internal override DbObjectCollection<DbObject> GetTriggers(DbTable tableData)
        {
            tableData.Triggers.Clear();
            foreach (DataRow row in SelectWithParameters(TriggerSql + " AND t.parent_id = OBJECT_ID({0}) ORDER BY t.name", ObjectId(tableData)).Rows)
                tableData.Triggers.Add(NewTrigger(row));
            return tableData.Triggers;
        }

        private string ObjectDefinition(DbObject dbo)
        {
            // OBJECT_DEFINITION returns NULL, for example for an encrypted module or an unknown
            // name, and that NULL becomes an empty string.
            var value = SelectWithParameters("SELECT OBJECT_DEFINITION(OBJECT_ID({0}))", ObjectId(dbo)).Rows[0][0];
            return value == DBNull.Value ? string.Empty : value.ToString();
        }

        internal override string GetViewDefinition(DbView viewData)
        {
            return ObjectDefinition(viewData);
        }

        protected override string GetRoutineDefinition(DbObject dbo)
        {
            return ObjectDefinition(dbo);
        }

        /// <summary>
        /// EXEC name args for a call given as name(args).
        /// </summary>
        public override string GetCallStatement(string call)
        {
            int open = call.IndexOf('(');
            // dbo.p(1, 'x') becomes EXEC dbo.p 1, 'x'. The call must contain ( and a later );
            // otherwise Substring throws.
            return "EXEC " + call.Substring(0, open) + " " + call.Substring(open + 1, call.LastIndexOf(')') - open - 1);
        }

        public override string GetExplainCommand(string sqlCmd)
        {
            // SET SHOWPLAN_ALL must be the only statement in its batch, so GO separates it from
            // the query. With the setting on, the query returns its plan rows instead of being
            // run.
            return "SET SHOWPLAN_ALL ON\r\nGO\r\n" + sqlCmd + "\r\nGO\r\nSET SHOWPLAN_ALL OFF";
        }

        protected override void LoadUserList(DbObjectCollection<DbObject> dbos)
        {
            // Type S covers SQL users, U Windows users and G Windows groups; roles and other
            // principal types are left out.
            GetDbObjectList(dbos, DbObjectType.User, "SELECT name, type_desc, default_schema_name, create_date FROM sys.database_principals WHERE type IN ('S', 'U', 'G') ORDER BY name", "name");
        }

        public override List<DbObjectCategory> GetSchemaObjects()
        {
            // The base categories are kept, and Information Schema is added as an extra category.
            var cats = base.GetSchemaObjects();
            cats.Add(new DbObjectCategory("Information Schema", DbObjectType.InfoSchema, ImageLib.Documents16));
            return cats;
        }

        /// <summary>
        /// The INFORMATION_SCHEMA views are system views, which INFORMATION_SCHEMA.TABLES leaves out.
        /// </summary>
        internal override DbObjectCollection<DbObject> GetInformationSchema()
        {
            var dbos = CurrentDatabase[DbObjectType.InfoSchema];
            dbos.Clear();
            // These views live in sys.all_views under their own schema id, which is why they are
            // read from there.
            foreach (DataRow row in ExecuteQuery("SELECT name FROM sys.all_views WHERE schema_id = SCHEMA_ID('INFORMATION_SCHEMA') ORDER BY name").Rows)
                dbos.Add(new DbInfoTable("INFORMATION_SCHEMA", row[0].ToString(), this));
            return dbos;
        }

        public override List<string> GetSupportedTypes()
        {
            return new List<string> { "int", "bigint", "smallint", "tinyint", "bit", "decimal(18,2)", "money", "float", "real", "char(10)", "varchar(50)",
                "nvarchar(50)", "nvarchar(max)", "text", "date", "time", "datetime", "datetime2", "datetimeoffset", "uniqueidentifier", "varbinary(max)", "xml" };
        }

        /// <summary>
        /// Types not matched here, such as int or decimal, fall through to the base mapping.
        /// </summary>
        internal override string GetSqlType(Type netType)
        {
            if (netType == typeof(bool))
                return "bit";
            if (netType == typeof(string))
                return "nvarchar(max)";
            if (netType == typeof(DateTime))
                return "datetime2";
            if (netType == typeof(double))
                return "float";
            if (netType == typeof(Guid))
                return "uniqueidentifier";
            if (netType == typeof(byte[]))
                return "varbinary(max)";
            return base.GetSqlType(netType);
        }
    }
}
