/*
 * Reads a Firebird database's catalogue from the RDB$ and SEC$ system tables into the provider's
 * shared object collections, and builds the SQL text this dialect needs for paging and for running
 * procedures. Each list loader clears a CurrentDatabase collection and refills it from one query,
 * most of them through FillList. Column loading runs three queries per table or view: the columns,
 * the primary key and the foreign keys. It then merges them per column. ReadServerInfo sets
 * CurrentDatabaseName, which LoadDatabaseList later uses. Backup and restore run gbak through the
 * services API, and restore calls ForceCloseConnection before it executes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using Cymevio.Database.Objects;
using FirebirdSql.Data.FirebirdClient;

namespace Cymevio.Database.Provider.FireBird
{
    /// <summary>
    /// Firebird (and InterBase) through FirebirdSql.Data.FirebirdClient. The catalogue is the
    /// RDB$ system tables; a database is one file.
    /// </summary>
    public class FireBirdProvider : DatabaseProvider
    {
        public FireBirdProvider()
        {
            ProviderType = ProviderType.FireBird;
            // Kept false to match GetExplainCommand, which always throws NotSupportedException.
            SupportExplainPlan = false;
            SupportsSystemBackup = true;
        }

        /// <summary>
        /// A gbak backup through the server's services API (the file is on the server).
        /// </summary>
        public override void BackupDatabase(IDbLogService log, string schemaFile, string dataFile, bool withDrop, string databaseName)
        {
            // The schema script is written only when schemaFile is given. The base call gets null
            // for the data file, because the data goes into the gbak file written below.
            if (!string.IsNullOrEmpty(schemaFile))
                base.BackupDatabase(log, schemaFile, null, withDrop, databaseName);
            var backup = new FirebirdSql.Data.Services.FbBackup(ServiceConnectionString());
            backup.BackupFiles.Add(new FirebirdSql.Data.Services.FbBackupFile(dataFile));
            // Verbose output is asked for only when there is a log, and only then is ServiceOutput
            // subscribed. Each output line is logged at 50, and 100 is logged once Execute
            // returns.
            backup.Verbose = log != null;
            if (log != null)
                backup.ServiceOutput += (s, e) => log.Log(50, e.Message);
            backup.Execute();
            log?.Log(100, "Backup written to " + dataFile + " (on the server).");
        }

        /// <summary>
        /// A gbak restore through the services API, replacing the connection's database (or the
        /// file targetDbName names).
        /// </summary>
        public override void RestoreDatabase(IDbLogService log, string backupFile, string targetDbName)
        {
            var cs = new FbConnectionStringBuilder(ServiceConnectionString());
            // targetDbName replaces the database only when it contains a slash or backslash. A
            // bare name such as "emp" is ignored, so the restore then overwrites the connection's
            // own database.
            if (!string.IsNullOrEmpty(targetDbName) && (targetDbName.Contains("/") || targetDbName.Contains("\\")))
                cs.Database = targetDbName;
            var restore = new FirebirdSql.Data.Services.FbRestore(cs.ToString());
            restore.BackupFiles.Add(new FirebirdSql.Data.Services.FbBackupFile(backupFile));
            // Replace lets gbak overwrite a database file that already exists.
            restore.Options = FirebirdSql.Data.Services.FbRestoreFlags.Replace;
            restore.Verbose = log != null;
            if (log != null)
                restore.ServiceOutput += (s, e) => log.Log(50, e.Message);
            // Called before Execute so that this provider's own connection is not holding the
            // database being replaced.
            ForceCloseConnection();
            restore.Execute();
            log?.Log(100, "Database restored from " + backupFile + ".");
        }

        private string ServiceConnectionString()
        {
            // Parses the provider's connection string and writes it back out through the builder;
            // the service classes take it in this form.
            return new FbConnectionStringBuilder(ConnectionString).ToString();
        }

        protected override DbProviderFactory Factory => FirebirdClientFactory.Instance;

        /// <summary>
        /// Without schemas, every object below is created with string.Empty as its schema and
        /// quoted by name alone.
        /// </summary>
        protected override bool HasSchemas => false;

        protected override void ReadServerInfo()
        {
            base.ReadServerInfo();
            // Path.GetFileName keeps only the file part of the connection's database, e.g.
            // "C:\data\emp.fdb" gives "emp.fdb".
            CurrentDatabaseName = Path.GetFileName(DbConnection.Database);
        }

        public override void LoadDatabaseList()
        {
            // Only one database is ever listed: the one the connection opened. DatabasePath keeps
            // the full path from the connection string.
            var dbs = Host[DbObjectType.Database];
            dbs.Clear();
            var db = new DBase(CurrentDatabaseName, this);
            db.DatabasePath = new FbConnectionStringBuilder(ConnectionString).Database;
            dbs.Add(db);
        }

        public override bool ChangeDatabase()
        {
            // Always false; a Firebird database is one file, so switching to another needs a new
            // connection.
            return false;
        }

        /// <summary>
        /// ROWS m TO n, which counts rows from 1.
        /// </summary>
        public override string GetSelectCmd(string sqlCmd, int start, int count)
        {
            // Adding 1 turns the 0-based offset from GetOffset into Firebird's 1-based row
            // numbers. For an offset of 20 and a count of 10, the result ends in ROWS 21 TO 30.
            var first = GetOffset(start) + 1;
            // A count of zero or less, or int.MaxValue, means no limit. At offset 0 the command is
            // returned unchanged; otherwise the range is left open up to int.MaxValue.
            if (count <= 0 || count == int.MaxValue)
                return first > 1 ? sqlCmd + " ROWS " + first + " TO " + int.MaxValue : sqlCmd;
            return sqlCmd + " ROWS " + first + " TO " + (first + count - 1);
        }

        public override string GetExplainCommand(string sqlCmd)
        {
            throw new NotSupportedException("Firebird shows query plans in isql only (SET PLAN).");
        }

        /// <summary>
        /// Requires a NAME column in the query. Each row becomes one object with the whole row as
        /// its properties. definitionColumn is optional, and a DBNull value leaves Definition
        /// unset.
        /// </summary>
        private void FillList(DbObjectType type, string sql, Func<string, DbSchemaObject> create, string definitionColumn)
        {
            var dbos = CurrentDatabase[type];
            dbos.Clear();
            foreach (DataRow row in ExecuteQuery(sql).Rows)
            {
                var dbo = create(row["NAME"].ToString());
                dbo.Properties = new DynamicDataRowObject(row);
                if (definitionColumn != null && row[definitionColumn] != DBNull.Value)
                    dbo.Definition = row[definitionColumn].ToString();
                // Table filtering applies only when FilterTables is set, and it uses the name
                // after the object is built.
                if (type == DbObjectType.Table && FilterTables && Util.SqlUtil.FilterDBObject(dbo.Name))
                    continue;
                dbos.Add(dbo);
            }
        }

        internal override void LoadTableList(DBase dbdata)
        {
            // RDB$VIEW_BLR IS NULL separates tables from views. COALESCE treats a missing system
            // flag as 0, so such relations count as user objects. TRIM strips the padding of the
            // fixed-length name columns.
            FillList(DbObjectType.Table, @"SELECT TRIM(RDB$RELATION_NAME) AS NAME, RDB$DESCRIPTION AS DESCRIPTION, RDB$OWNER_NAME AS OWNER_NAME
                FROM RDB$RELATIONS WHERE RDB$VIEW_BLR IS NULL AND COALESCE(RDB$SYSTEM_FLAG, 0) = 0 ORDER BY 1", n => new DbTable(string.Empty, n, this), null);
        }

        internal override void LoadViewList(DBase dbData, bool refresh)
        {
            FillList(DbObjectType.View, @"SELECT TRIM(RDB$RELATION_NAME) AS NAME, RDB$VIEW_SOURCE AS VIEW_SOURCE, RDB$OWNER_NAME AS OWNER_NAME
                FROM RDB$RELATIONS WHERE RDB$VIEW_BLR IS NOT NULL AND COALESCE(RDB$SYSTEM_FLAG, 0) = 0 ORDER BY 1", n => new DbView(string.Empty, n, this), null);
            // Views get no definitionColumn in FillList, so the CREATE VIEW header is added here
            // from VIEW_SOURCE, in the same form GetViewDefinition returns.
            foreach (DbView view in CurrentDatabase[DbObjectType.View].OfType<DbView>())
                view.Definition = "CREATE VIEW " + QuoteObjectName(view.Name) + " AS\r\n" + view.Properties.Data["VIEW_SOURCE"];
        }

        internal override void LoadProcedureList()
        {
            // Definition holds the raw SOURCE body, and GetRoutineDefinition returns that body
            // unchanged.
            FillList(DbObjectType.Procedure, @"SELECT TRIM(RDB$PROCEDURE_NAME) AS NAME, RDB$PROCEDURE_SOURCE AS SOURCE FROM RDB$PROCEDURES
                WHERE COALESCE(RDB$SYSTEM_FLAG, 0) = 0 ORDER BY 1", n => new DbProcedure(string.Empty, n, this), "SOURCE");
        }

        protected override void LoadFunctionList()
        {
            FillList(DbObjectType.Function, @"SELECT TRIM(RDB$FUNCTION_NAME) AS NAME, RDB$FUNCTION_SOURCE AS SOURCE FROM RDB$FUNCTIONS
                WHERE COALESCE(RDB$SYSTEM_FLAG, 0) = 0 ORDER BY 1", n => new DbFunction(string.Empty, n, this), "SOURCE");
        }

        /// <summary>
        /// Left without ORDER BY so that callers can append an AND filter before ordering.
        /// </summary>
        private const string TriggerSql = @"SELECT TRIM(RDB$TRIGGER_NAME) AS NAME, TRIM(RDB$RELATION_NAME) AS TABLE_NAME, RDB$TRIGGER_SOURCE AS SOURCE,
            RDB$TRIGGER_TYPE AS TRIGGER_TYPE, RDB$TRIGGER_INACTIVE AS INACTIVE FROM RDB$TRIGGERS WHERE COALESCE(RDB$SYSTEM_FLAG, 0) = 0";

        private DbTrigger NewTrigger(DataRow row)
        {
            var trigger = new DbTrigger(string.Empty, row["NAME"].ToString(), this);
            trigger.TableName = row["TABLE_NAME"].ToString();
            trigger.Definition = row["SOURCE"].ToString();
            trigger.Properties = new DynamicDataRowObject(row);
            return trigger;
        }

        protected override void LoadTriggerList()
        {
            var dbos = CurrentDatabase[DbObjectType.Trigger];
            dbos.Clear();
            foreach (DataRow row in ExecuteQuery(TriggerSql + " ORDER BY 1").Rows)
                dbos.Add(NewTrigger(row));
        }

        internal override DbObjectCollection<DbObject> GetTriggers(DbTable tableData)
        {
            tableData.Triggers.Clear();
            // The {0} placeholder is passed to SelectWithParameters together with the table name.
            foreach (DataRow row in SelectWithParameters(TriggerSql + " AND RDB$RELATION_NAME = {0} ORDER BY 1", tableData.Name).Rows)
                tableData.Triggers.Add(NewTrigger(row));
            return tableData.Triggers;
        }

        /// <summary>
        /// The SQL type of a column from RDB$FIELDS (type code, sub type, length, scale).
        /// </summary>
        private static string FieldType(DataRow row)
        {
            // FieldType maps the RDB$FIELDS type code to SQL text.
            int type = Convert.ToInt32(row["FIELD_TYPE"]);
            int sub = row["SUB_TYPE"] == DBNull.Value ? 0 : Convert.ToInt32(row["SUB_TYPE"]);
            // The stored scale is negated, so a FIELD_SCALE of -2 becomes a scale of 2.
            int scale = row["FIELD_SCALE"] == DBNull.Value ? 0 : -Convert.ToInt32(row["FIELD_SCALE"]);
            int precision = row["FIELD_PRECISION"] == DBNull.Value ? 0 : Convert.ToInt32(row["FIELD_PRECISION"]);
            // CHARS is used when it is set, and FIELD_LENGTH otherwise.
            var chars = row["CHARS"] == DBNull.Value ? row["FIELD_LENGTH"] : row["CHARS"];
            // Codes 7, 8 and 16 with a positive scale or subtype become exact numerics, with
            // subtype 2 choosing DECIMAL. For example, type 8, subtype 1, precision 9 and scale -2
            // give NUMERIC(9,2).
            if ((type == 7 || type == 8 || type == 16) && (scale > 0 || sub > 0))
                return (sub == 2 ? "DECIMAL(" : "NUMERIC(") + precision + "," + scale + ")";
            switch (type)
            {
                case 7: return "SMALLINT";
                case 8: return "INTEGER";
                case 16: return "BIGINT";
                case 10: return "FLOAT";
                case 27: return "DOUBLE PRECISION";
                case 12: return "DATE";
                case 13: return "TIME";
                case 35: return "TIMESTAMP";
                case 23: return "BOOLEAN";
                case 14: return "CHAR(" + chars + ")";
                case 37: return "VARCHAR(" + chars + ")";
                // Subtype 1 prints as TEXT; any other subtype is printed as its number.
                case 261: return sub == 1 ? "BLOB SUB_TYPE TEXT" : "BLOB SUB_TYPE " + sub;
                // An unmapped code yields UNKNOWN(code) instead of throwing.
                default: return "UNKNOWN(" + type + ")";
            }
        }

        private void FillFbColumns(DbObject dbo, DbObjectCollection<DbObject> columns)
        {
            columns.Clear();
            // COALESCE prefers the column's own null flag and default over those of the domain it
            // is based on.
            var dt = SelectWithParameters(@"SELECT TRIM(rf.RDB$FIELD_NAME) AS COLUMN_NAME, f.RDB$FIELD_TYPE AS FIELD_TYPE, f.RDB$FIELD_SUB_TYPE AS SUB_TYPE,
                f.RDB$FIELD_LENGTH AS FIELD_LENGTH, f.RDB$CHARACTER_LENGTH AS CHARS, f.RDB$FIELD_PRECISION AS FIELD_PRECISION, f.RDB$FIELD_SCALE AS FIELD_SCALE,
                COALESCE(rf.RDB$NULL_FLAG, f.RDB$NULL_FLAG) AS NULL_FLAG, COALESCE(rf.RDB$DEFAULT_SOURCE, f.RDB$DEFAULT_SOURCE) AS DEFAULT_SOURCE,
                rf.RDB$FIELD_POSITION AS FIELD_POSITION, rf.RDB$IDENTITY_TYPE AS IDENTITY_TYPE
                FROM RDB$RELATION_FIELDS rf JOIN RDB$FIELDS f ON f.RDB$FIELD_NAME = rf.RDB$FIELD_SOURCE
                WHERE rf.RDB$RELATION_NAME = {0} ORDER BY rf.RDB$FIELD_POSITION", dbo.Name);
            // Keys and foreign keys are fetched once per object rather than once per column.
            var keys = GetPrimaryKeyColumns(dbo);
            var fks = GetForeignKeys(string.Empty, dbo.Name);
            foreach (DataRow row in dt.Rows)
            {
                var col = new DbColumn(dbo);
                col.Name = row["COLUMN_NAME"].ToString();
                col.Properties = new DynamicDataRowObject(row);
                col.ColumnTypeName = FieldType(row);
                // Only a NULL_FLAG of 1 means NOT NULL; a missing flag leaves the column nullable.
                col.NotNull = row["NULL_FLAG"] != DBNull.Value && Convert.ToInt32(row["NULL_FLAG"]) == 1;
                col.AllowDBNull = !col.NotNull;
                var def = row["DEFAULT_SOURCE"] == DBNull.Value ? string.Empty : row["DEFAULT_SOURCE"].ToString().Trim();
                // DEFAULT_SOURCE holds the whole clause, so a source of "DEFAULT 0" yields "0".
                // The prefix is matched case-insensitively.
                col.DefaultValue = def.StartsWith("DEFAULT ", StringComparison.OrdinalIgnoreCase) ? def.Substring(8).Trim() : def;
                // FIELD_POSITION starts at 0, so the first column gets Position 1.
                col.Position = Convert.ToInt32(row["FIELD_POSITION"]) + 1;
                // Any non-null IDENTITY_TYPE marks the column as auto-increment.
                col.AutoIncrement = row["IDENTITY_TYPE"] != DBNull.Value;
                col.IsPrimaryKey = keys.Contains(col.Name);
                // When several foreign keys use the same column, the last matching row sets
                // ForeignKeyInfo.
                foreach (DataRow fk in fks.Rows)
                    if (fk["COLUMN_NAME"].ToString() == col.Name)
                    {
                        col.IsForeignKey = true;
                        // Written as table(column), e.g. "ORDERS(ID)".
                        col.ForeignKeyInfo = fk["REF_TABLE"] + "(" + fk["REF_COLUMN"] + ")";
                    }
                columns.Add(col);
            }
        }

        internal override void LoadTableColumns(DbTable dbo)
        {
            FillFbColumns(dbo, dbo.Columns);
            // Only tables are marked IsRead; LoadViewColumns leaves that flag untouched.
            dbo.IsRead = true;
        }

        internal override void LoadViewColumns(DbView dbo)
        {
            FillFbColumns(dbo, dbo.Columns);
        }

        internal override DataTable GetTableColumnInfo(string tableName)
        {
            // A temporary table object, not added to any collection, is used only to run the
            // column load. Its columns are flattened into four text columns.
            var table = new DbTable(tableName, this);
            LoadTableColumns(table);
            var dt = new DataTable(tableName);
            dt.Columns.Add("COLUMN_NAME");
            dt.Columns.Add("DATA_TYPE");
            dt.Columns.Add("IS_NULLABLE");
            dt.Columns.Add("COLUMN_DEFAULT");
            foreach (DbColumn c in table.Columns.OfType<DbColumn>())
                dt.Rows.Add(c.Name, c.ColumnTypeName, c.AllowDBNull ? "YES" : "NO", c.DefaultValue);
            return dt;
        }

        protected override HashSet<string> GetPrimaryKeyColumns(DbObject dbo)
        {
            var dt = SelectWithParameters(@"SELECT TRIM(s.RDB$FIELD_NAME) FROM RDB$RELATION_CONSTRAINTS rc JOIN RDB$INDEX_SEGMENTS s ON s.RDB$INDEX_NAME = rc.RDB$INDEX_NAME
                WHERE rc.RDB$CONSTRAINT_TYPE = 'PRIMARY KEY' AND rc.RDB$RELATION_NAME = {0} ORDER BY s.RDB$FIELD_POSITION", dbo.Name);
            // A HashSet loses the key order given by ORDER BY; callers use it only for Contains.
            return new HashSet<string>(dt.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        protected override DataTable GetForeignKeys(string schema, string tableName)
        {
            // RDB$CONST_NAME_UQ leads to the referenced key's constraint. Index segments are
            // paired by position, so a two-column key yields two rows that line up column by
            // column. The schema columns are empty strings because there are no schemas.
            var sql = @"SELECT TRIM(rc.RDB$CONSTRAINT_NAME) AS CONSTRAINT_NAME, '' AS TABLE_SCHEMA, TRIM(rc.RDB$RELATION_NAME) AS TABLE_NAME,
                TRIM(s.RDB$FIELD_NAME) AS COLUMN_NAME, '' AS REF_SCHEMA, TRIM(prc.RDB$RELATION_NAME) AS REF_TABLE, TRIM(ps.RDB$FIELD_NAME) AS REF_COLUMN
                FROM RDB$RELATION_CONSTRAINTS rc
                JOIN RDB$REF_CONSTRAINTS r ON r.RDB$CONSTRAINT_NAME = rc.RDB$CONSTRAINT_NAME
                JOIN RDB$RELATION_CONSTRAINTS prc ON prc.RDB$CONSTRAINT_NAME = r.RDB$CONST_NAME_UQ
                JOIN RDB$INDEX_SEGMENTS s ON s.RDB$INDEX_NAME = rc.RDB$INDEX_NAME
                JOIN RDB$INDEX_SEGMENTS ps ON ps.RDB$INDEX_NAME = prc.RDB$INDEX_NAME AND ps.RDB$FIELD_POSITION = s.RDB$FIELD_POSITION
                WHERE rc.RDB$CONSTRAINT_TYPE = 'FOREIGN KEY'";
            // A null tableName returns the foreign keys of every table; any other value, including
            // an empty one, filters by relation name.
            return tableName == null ? ExecuteQuery(sql) : SelectWithParameters(sql + " AND rc.RDB$RELATION_NAME = {0}", tableName);
        }

        internal override void LoadIndexes(DbTable table)
        {
            var dt = SelectWithParameters(@"SELECT TRIM(i.RDB$INDEX_NAME) AS INDEX_NAME, i.RDB$UNIQUE_FLAG AS UNIQUE_FLAG, TRIM(s.RDB$FIELD_NAME) AS COLUMN_NAME,
                (SELECT COUNT(*) FROM RDB$RELATION_CONSTRAINTS rc WHERE rc.RDB$INDEX_NAME = i.RDB$INDEX_NAME AND rc.RDB$CONSTRAINT_TYPE = 'PRIMARY KEY') AS IS_PRIMARY
                FROM RDB$INDICES i JOIN RDB$INDEX_SEGMENTS s ON s.RDB$INDEX_NAME = i.RDB$INDEX_NAME
                WHERE i.RDB$RELATION_NAME = {0} ORDER BY i.RDB$INDEX_NAME, s.RDB$FIELD_POSITION", table.Name);
            // Rows arrive sorted by index name and then position. Consecutive rows with the same
            // name extend the current index, and a new name starts a new one. For example, two
            // rows of IDX_A on A and B give one index with columns A, B.
            DbIndex index = null;
            foreach (DataRow row in dt.Rows)
            {
                var name = row["INDEX_NAME"].ToString();
                if (index == null || index.Name != name)
                {
                    index = new DbIndex(string.Empty, name, this);
                    index.TableName = table.Name;
                    index.Unique = row["UNIQUE_FLAG"] != DBNull.Value && Convert.ToInt32(row["UNIQUE_FLAG"]) == 1;
                    // IS_PRIMARY counts the PRIMARY KEY constraints that use this index; any count
                    // above 0 marks it as the primary key.
                    index.PrimaryKey = Convert.ToInt32(row["IS_PRIMARY"]) > 0;
                    index.Properties = new DynamicDataRowObject(row);
                    table.Indexes.Add(index);
                }
                index.Columns.Add(row["COLUMN_NAME"].ToString());
            }
        }

        internal override string GetViewDefinition(DbView viewData)
        {
            var dt = SelectWithParameters("SELECT RDB$VIEW_SOURCE FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = {0}", viewData.Name);
            // When the view is not found, the result is an empty string.
            return dt.Rows.Count > 0 ? "CREATE VIEW " + QuoteObjectName(viewData.Name) + " AS\r\n" + dt.Rows[0][0] : string.Empty;
        }

        protected override string GetRoutineDefinition(DbObject dbo)
        {
            // Definition was already filled from SOURCE by FillList, so no query is needed here.
            return dbo.Definition;
        }

        internal override DataTable GetPrametersAsTable(DbObject dbo)
        {
            // Parameters are grouped by RDB$PARAMETER_TYPE and numbered within each group.
            return SelectWithParameters(@"SELECT TRIM(RDB$PARAMETER_NAME) AS PARAMETER_NAME, RDB$PARAMETER_TYPE AS PARAMETER_TYPE, RDB$PARAMETER_NUMBER AS ORDINAL_POSITION
                FROM RDB$PROCEDURE_PARAMETERS WHERE RDB$PROCEDURE_NAME = {0} ORDER BY RDB$PARAMETER_TYPE, RDB$PARAMETER_NUMBER", dbo.Name);
        }

        /// <summary>
        /// A selectable procedure given as name(args) is read as rows.
        /// </summary>
        public override string GetCallStatement(string call)
        {
            // The call text is appended as given, so "GET_ROWS(1)" becomes "SELECT * FROM
            // GET_ROWS(1)".
            return "SELECT * FROM " + call;
        }

        public override string GetExecuteStatement(DbObject dbo)
        {
            // Procedures are named with quotes and no argument list; other objects use the base
            // statement.
            return dbo is DbProcedure ? "EXECUTE PROCEDURE " + QuoteObjectName(dbo.Name) : base.GetExecuteStatement(dbo);
        }

        internal override DbObjectCollection<DbObject> GetInformationSchema()
        {
            var dbos = CurrentDatabase[DbObjectType.InfoSchema];
            dbos.Clear();
            // System relations need a flag of exactly 1, unlike the user lists, which compare
            // COALESCE with 0.
            foreach (DataRow row in ExecuteQuery("SELECT TRIM(RDB$RELATION_NAME) FROM RDB$RELATIONS WHERE RDB$SYSTEM_FLAG = 1 ORDER BY 1").Rows)
                dbos.Add(new DbInfoTable(string.Empty, row[0].ToString(), this));
            return dbos;
        }

        protected override void LoadUserList(DbObjectCollection<DbObject> dbos)
        {
            GetDbObjectList(dbos, DbObjectType.User, "SELECT TRIM(SEC$USER_NAME) AS USER_NAME, SEC$FIRST_NAME, SEC$LAST_NAME, SEC$ACTIVE, SEC$ADMIN FROM SEC$USERS ORDER BY 1", "USER_NAME");
        }

        internal override void _GetCustomDbObjects(DbObjectCategory dboCat, DbObjectType dboType, DbObjectContainer dboParent)
        {
            // Canonical folds the type, so Generator and Sequence take the same path. Objects are
            // added under the requested dboType key, and that collection is not cleared here.
            var type = DbObjectTypes.Canonical(dboType);
            if (type == DbObjectType.Generator || type == DbObjectType.Sequence)
            {
                foreach (DataRow row in ExecuteQuery("SELECT TRIM(RDB$GENERATOR_NAME) AS NAME FROM RDB$GENERATORS WHERE COALESCE(RDB$SYSTEM_FLAG, 0) = 0 ORDER BY 1").Rows)
                    dboParent[dboType].Add(new DbSequence(string.Empty, row[0].ToString(), this) { Properties = new DynamicDataRowObject(row) });
                return;
            }
            if (type == DbObjectType.Domain)
            {
                // Names starting with RDB$ are left out, so only the remaining non-system domains
                // are listed.
                GetDbObjectList(dboParent[dboType], DbObjectType.Domain, "SELECT TRIM(RDB$FIELD_NAME) AS NAME FROM RDB$FIELDS WHERE COALESCE(RDB$SYSTEM_FLAG, 0) = 0 AND RDB$FIELD_NAME NOT STARTING WITH 'RDB$' ORDER BY 1", "NAME");
                return;
            }
            base._GetCustomDbObjects(dboCat, dboType, dboParent);
        }

        public override List<DbObjectCategory> GetSchemaObjects()
        {
            var cats = base.GetSchemaObjects();
            // These category types are the ones handled by _GetCustomDbObjects and
            // GetInformationSchema above; they are appended after the base categories.
            cats.Add(new DbObjectCategory("Generators", DbObjectType.Generator, ImageLib.Sequence16));
            cats.Add(new DbObjectCategory("Domains", DbObjectType.Domain, ImageLib.DbObject16));
            cats.Add(new DbObjectCategory("System Tables", DbObjectType.InfoSchema, ImageLib.Documents16));
            return cats;
        }

        public override List<string> GetSupportedTypes()
        {
            return new List<string> { "INTEGER", "BIGINT", "SMALLINT", "NUMERIC(18,2)", "DECIMAL(18,2)", "FLOAT", "DOUBLE PRECISION", "CHAR(10)", "VARCHAR(255)",
                "DATE", "TIME", "TIMESTAMP", "BOOLEAN", "BLOB SUB_TYPE TEXT", "BLOB" };
        }

        internal override string GetSqlType(Type netType)
        {
            // .NET strings become VARCHAR(8191) and byte arrays become BLOB; every other type is
            // left to the base mapping.
            if (netType == typeof(string))
                return "VARCHAR(8191)";
            if (netType == typeof(byte[]))
                return "BLOB";
            return base.GetSqlType(netType);
        }
    }
}
