/*
 * Treats each Oracle user as a database, so that CurrentDatabaseName is the schema that catalogue
 * queries filter on. ReadServerInfo sets it to the connected user, and ChangeDatabase only
 * switches that name. Catalog and SchemaCondition insert an OWNER placeholder bound to that name
 * into the ALL_* queries. Objects with an empty schema fall back to the same user through Owner.
 * DDL comes from DBMS_METADATA, paging from OFFSET/FETCH, and calls are wrapped in PL/SQL blocks.
 * TunnelConnectionString redirects the data source to an SSH tunnel's local end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Linq;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Provider.Oracle
{
    /// <summary>
    /// Oracle through System.Data.OracleClient (it needs the Oracle client libraries). A schema
    /// is a user; the catalogue is the ALL_* views of the connected user's schema.
    /// </summary>
    public class OracleProvider : DatabaseProvider
    {
        public OracleProvider()
        {
            ProviderType = ProviderType.Oracle;
        }

        protected override DbProviderFactory Factory => OracleClientFactory.Instance;

        /// <summary>
        /// The HOST and PORT of the connect descriptor (or of host:port/service) become the
        /// tunnel's local end; a bare TNS alias cannot be redirected.
        /// </summary>
        protected override string TunnelConnectionString(string connectionString, string host, int port)
        {
            var builder = new OracleConnectionStringBuilder(connectionString);
            var source = builder.DataSource;
            if (System.Text.RegularExpressions.Regex.IsMatch(source, @"HOST\s*=", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                source = System.Text.RegularExpressions.Regex.Replace(source, @"HOST\s*=\s*[^)\s]+", "HOST=" + host, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                source = System.Text.RegularExpressions.Regex.Replace(source, @"PORT\s*=\s*\d+", "PORT=" + port, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            else
            {
                var m = System.Text.RegularExpressions.Regex.Match(source, @"^/*[^:/]+(?::\d+)?(/.+)$");
                if (!m.Success)
                    throw new NotSupportedException("A TNS alias cannot be reached through an SSH tunnel; give host, port and service instead.");
                source = "//" + host + ":" + port + m.Groups[1].Value;
            }
            builder.DataSource = source;
            return builder.ConnectionString;
        }

        protected override string ParameterMarker(int index)
        {
            // Parameters are named by position: index 0 gives ":p0", and so on.
            return ":p" + index;
        }

        protected override void ReadServerInfo()
        {
            base.ReadServerInfo();
            // The connected user becomes the current database, which makes the catalogue start in
            // the login's own schema.
            CurrentDatabaseName = Convert.ToString(ExecuteScaler("SELECT USER FROM DUAL"));
        }

        /// <summary>
        /// The schemas (users) of the server stand for its databases.
        /// </summary>
        public override void LoadDatabaseList()
        {
            // Every user visible in ALL_USERS is listed as a database.
            FillDatabaseList(ExecuteQuery("SELECT USERNAME, USER_ID, CREATED FROM ALL_USERS ORDER BY USERNAME"), "USERNAME");
        }

        public override void ChangeDatabase(string dbName)
        {
            CurrentDatabaseName = dbName;
            // No server call is made; only the schema used by catalogue queries changes. When the
            // host list gives no DBase for the name, a new DBase is used without being added to
            // that list.
            CurrentDatabase = Host[DbObjectType.Database][dbName] as DBase ?? new DBase(dbName, this);
        }

        protected override string SchemaCondition(string schemaColumn, List<object> values)
        {
            values.Add(CurrentDatabaseName);
            return schemaColumn + " = {" + (values.Count - 1) + "}";
        }

        /// <summary>
        /// OFFSET always follows the query. FETCH NEXT is added only for a real limit: with count
        /// 50 the query ends in "FETCH NEXT 50 ROWS ONLY", while count 0 or int.MaxValue returns
        /// every row after the offset.
        /// </summary>
        public override string GetSelectCmd(string sqlCmd, int start, int count)
        {
            var sql = sqlCmd + " OFFSET " + GetOffset(start) + " ROWS";
            return count > 0 && count != int.MaxValue ? sql + " FETCH NEXT " + count + " ROWS ONLY" : sql;
        }

        public override string GetExplainCommand(string sqlCmd)
        {
            return "EXPLAIN PLAN FOR " + sqlCmd;
        }

        private DataTable Catalog(string sql, params object[] values)
        {
            // The caller's values are copied first, and SchemaCondition appends the schema after
            // them. In LoadObjects the object type is {0}, so $schema becomes "OWNER = {1}".
            var list = new List<object>(values);
            return SelectWithParameters(sql.Replace("$schema", SchemaCondition("OWNER", list)), list.ToArray());
        }

        internal override void LoadTableList(DBase dbdata)
        {
            var dbos = CurrentDatabase[DbObjectType.Table];
            dbos.Clear();
            // The dbdata argument is not used; tables always come from CurrentDatabase's schema.
            foreach (DataRow row in Catalog("SELECT * FROM ALL_TABLES WHERE $schema ORDER BY TABLE_NAME").Rows)
            {
                var name = row["TABLE_NAME"].ToString();
                // When FilterTables is set, names that SqlUtil.FilterDBObject matches are left out
                // of the list.
                if (FilterTables && Util.SqlUtil.FilterDBObject(name))
                    continue;
                dbos.AddItem(new DbTable(row["OWNER"].ToString(), name, this) { Properties = new DynamicDataRowObject(row) });
            }
        }

        internal override void LoadViewList(DBase dbData, bool refresh)
        {
            var dbos = CurrentDatabase[DbObjectType.View];
            dbos.Clear();
            foreach (DataRow row in Catalog("SELECT OWNER, VIEW_NAME, TEXT_LENGTH FROM ALL_VIEWS WHERE $schema ORDER BY VIEW_NAME").Rows)
                dbos.Add(new DbView(row["OWNER"].ToString(), row["VIEW_NAME"].ToString(), this) { Properties = new DynamicDataRowObject(row) });
        }

        private void LoadObjects(DbObjectType type, string objectType)
        {
            var dbos = CurrentDatabase[type];
            dbos.Clear();
            foreach (DataRow row in Catalog("SELECT * FROM ALL_OBJECTS WHERE OBJECT_TYPE = {0} AND $schema ORDER BY OBJECT_NAME", objectType).Rows)
            {
                // The class follows the requested list. Function gives a DbFunction, Package gives
                // a plain schema object typed as Package, and anything else gives a DbProcedure.
                DbSchemaObject dbo = type == DbObjectType.Function ? (DbSchemaObject)new DbFunction(row["OWNER"].ToString(), row["OBJECT_NAME"].ToString(), this)
                    : type == DbObjectType.Package ? new DbSchemaObject(row["OWNER"].ToString(), row["OBJECT_NAME"].ToString(), this) { DbObjectType = DbObjectType.Package }
                    : (DbSchemaObject)new DbProcedure(row["OWNER"].ToString(), row["OBJECT_NAME"].ToString(), this);
                dbo.Properties = new DynamicDataRowObject(row);
                dbos.Add(dbo);
            }
        }

        internal override void LoadProcedureList()
        {
            LoadObjects(DbObjectType.Procedure, "PROCEDURE");
        }

        protected override void LoadFunctionList()
        {
            LoadObjects(DbObjectType.Function, "FUNCTION");
        }

        private DbTrigger NewTrigger(DataRow row)
        {
            var trigger = new DbTrigger(row["OWNER"].ToString(), row["TRIGGER_NAME"].ToString(), this);
            trigger.TableName = row["TABLE_NAME"].ToString();
            trigger.Properties = new DynamicDataRowObject(row);
            // The definition joins DESCRIPTION, which holds the trigger's header, with
            // TRIGGER_BODY after "CREATE OR REPLACE TRIGGER" to rebuild a runnable statement.
            trigger.Definition = "CREATE OR REPLACE TRIGGER " + row["DESCRIPTION"] + row["TRIGGER_BODY"];
            return trigger;
        }

        protected override void LoadTriggerList()
        {
            var dbos = CurrentDatabase[DbObjectType.Trigger];
            dbos.Clear();
            foreach (DataRow row in Catalog("SELECT * FROM ALL_TRIGGERS WHERE $schema ORDER BY TRIGGER_NAME").Rows)
                dbos.Add(NewTrigger(row));
        }

        internal override DbObjectCollection<DbObject> GetTriggers(DbTable tableData)
        {
            tableData.Triggers.Clear();
            // Triggers are matched on the table's owner and name, not on the trigger's own owner.
            // A trigger that another schema created on this table is therefore included.
            foreach (DataRow row in SelectWithParameters("SELECT * FROM ALL_TRIGGERS WHERE TABLE_OWNER = {0} AND TABLE_NAME = {1}", Owner(tableData), tableData.Name).Rows)
                tableData.Triggers.Add(NewTrigger(row));
            return tableData.Triggers;
        }

        private string Owner(DbObject dbo)
        {
            // An object loaded without a schema is looked up in the current user's schema.
            return string.IsNullOrEmpty(dbo.Schema) ? CurrentDatabaseName : dbo.Schema;
        }

        private void FillOracleColumns(DbObject dbo, DbObjectCollection<DbObject> columns)
        {
            columns.Clear();
            var dt = SelectWithParameters("SELECT * FROM ALL_TAB_COLUMNS WHERE OWNER = {0} AND TABLE_NAME = {1} ORDER BY COLUMN_ID", Owner(dbo), dbo.Name);
            // Primary key columns are fetched once before the loop, not once per column.
            var keys = GetPrimaryKeyColumns(dbo);
            foreach (DataRow row in dt.Rows)
            {
                var col = new DbColumn(dbo);
                col.Name = row["COLUMN_NAME"].ToString();
                col.Properties = new DynamicDataRowObject(row);
                var type = row["DATA_TYPE"].ToString();
                // NUMBER with a precision becomes, for example, "NUMBER(10,2)", while NUMBER
                // without one stays "NUMBER". Character types take their CHAR_LENGTH, as in
                // VARCHAR2 with 50. Every other type keeps DATA_TYPE as it is.
                col.ColumnTypeName = type == "NUMBER" && row["DATA_PRECISION"] != DBNull.Value ? "NUMBER(" + row["DATA_PRECISION"] + "," + row["DATA_SCALE"] + ")"
                    : type.Contains("CHAR") ? GetColumnTypeName(type, row["CHAR_LENGTH"].ToString()) : type;
                col.AllowDBNull = row["NULLABLE"].ToString() == "Y";
                col.NotNull = !col.AllowDBNull;
                // A null DATA_DEFAULT becomes an empty string, and other defaults are trimmed of
                // surrounding whitespace.
                col.DefaultValue = row["DATA_DEFAULT"] == DBNull.Value ? string.Empty : row["DATA_DEFAULT"].ToString().Trim();
                col.Position = Convert.ToInt32(row["COLUMN_ID"]);
                col.IsPrimaryKey = keys.Contains(col.Name);
                columns.Add(col);
            }
        }

        internal override void LoadTableColumns(DbTable dbo)
        {
            FillOracleColumns(dbo, dbo.Columns);
            dbo.IsRead = true;
        }

        internal override void LoadViewColumns(DbView dbo)
        {
            FillOracleColumns(dbo, dbo.Columns);
        }

        protected override HashSet<string> GetPrimaryKeyColumns(DbObject dbo)
        {
            // Constraint type 'P' is the primary key, and each of its columns is one row.
            var dt = SelectWithParameters(@"SELECT cc.COLUMN_NAME FROM ALL_CONSTRAINTS c JOIN ALL_CONS_COLUMNS cc ON cc.OWNER = c.OWNER AND cc.CONSTRAINT_NAME = c.CONSTRAINT_NAME
                WHERE c.CONSTRAINT_TYPE = 'P' AND c.OWNER = {0} AND c.TABLE_NAME = {1}", Owner(dbo), dbo.Name);
            return new HashSet<string>(dt.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        protected override DataTable GetForeignKeys(string schema, string tableName)
        {
            // 'R' constraints are foreign keys. They join their referenced constraint, and columns
            // are paired by POSITION so that composite keys line up. The aliases give the same
            // column names as the MySQL foreign-key query.
            var sql = @"SELECT c.CONSTRAINT_NAME, c.OWNER AS TABLE_SCHEMA, c.TABLE_NAME, cc.COLUMN_NAME, r.OWNER AS REF_SCHEMA, r.TABLE_NAME AS REF_TABLE, rc.COLUMN_NAME AS REF_COLUMN
                FROM ALL_CONSTRAINTS c JOIN ALL_CONS_COLUMNS cc ON cc.OWNER = c.OWNER AND cc.CONSTRAINT_NAME = c.CONSTRAINT_NAME
                JOIN ALL_CONSTRAINTS r ON r.OWNER = c.R_OWNER AND r.CONSTRAINT_NAME = c.R_CONSTRAINT_NAME
                JOIN ALL_CONS_COLUMNS rc ON rc.OWNER = r.OWNER AND rc.CONSTRAINT_NAME = r.CONSTRAINT_NAME AND rc.POSITION = cc.POSITION
                WHERE c.CONSTRAINT_TYPE = 'R' AND c.OWNER = {0}";
            var owner = string.IsNullOrEmpty(schema) ? CurrentDatabaseName : schema;
            return tableName == null ? SelectWithParameters(sql, owner) : SelectWithParameters(sql + " AND c.TABLE_NAME = {1}", owner, tableName);
        }

        internal override void LoadIndexes(DbTable table)
        {
            // Rows are ordered by index and then column position, so the columns of each index
            // arrive together and in key order.
            var dt = SelectWithParameters(@"SELECT i.INDEX_NAME, i.UNIQUENESS, ic.COLUMN_NAME FROM ALL_INDEXES i
                JOIN ALL_IND_COLUMNS ic ON ic.INDEX_OWNER = i.OWNER AND ic.INDEX_NAME = i.INDEX_NAME
                WHERE i.TABLE_OWNER = {0} AND i.TABLE_NAME = {1} ORDER BY i.INDEX_NAME, ic.COLUMN_POSITION", Owner(table), table.Name);
            DbIndex index = null;
            foreach (DataRow row in dt.Rows)
            {
                var name = row["INDEX_NAME"].ToString();
                if (index == null || index.Name != name)
                {
                    // A new index starts whenever INDEX_NAME changes, and uniqueness is taken from
                    // its first row. PrimaryKey is not set here.
                    index = new DbIndex(table.Schema, name, this) { TableName = table.Name, Unique = row["UNIQUENESS"].ToString() == "UNIQUE" };
                    index.Properties = new DynamicDataRowObject(row);
                    table.Indexes.Add(index);
                }
                index.Columns.Add(row["COLUMN_NAME"].ToString());
            }
        }

        public override string GetDefinition(DbObject dbObject)
        {
            // Tables, views, procedures, functions and triggers get their DDL from
            // DBMS_METADATA.GET_DDL(kind, name, owner). Other objects use the base definition, and
            // a query with no row gives an empty string.
            if (dbObject is DbTable || dbObject is DbView || dbObject is DbProcedure || dbObject is DbFunction || dbObject is DbTrigger)
            {
                // DbFunction is tested before the PROCEDURE fallback, so functions are asked for
                // as FUNCTION.
                var kind = dbObject is DbTable ? "TABLE" : dbObject is DbView ? "VIEW" : dbObject is DbFunction ? "FUNCTION" : dbObject is DbTrigger ? "TRIGGER" : "PROCEDURE";
                var dt = SelectWithParameters("SELECT DBMS_METADATA.GET_DDL({0}, {1}, {2}) FROM DUAL", kind, dbObject.Name, Owner(dbObject));
                return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : string.Empty;
            }
            return base.GetDefinition(dbObject);
        }

        internal override string GetViewDefinition(DbView viewData)
        {
            // Views take the same DBMS_METADATA path as tables.
            return GetDefinition(viewData);
        }

        internal override DataTable GetPrametersAsTable(DbObject dbo)
        {
            // Arguments come from ALL_ARGUMENTS in declaration order.
            return SelectWithParameters("SELECT * FROM ALL_ARGUMENTS WHERE OWNER = {0} AND OBJECT_NAME = {1} ORDER BY POSITION", Owner(dbo), dbo.Name);
        }

        public override string GetCallStatement(string call)
        {
            // An anonymous block runs the call. For example, "p(1)" becomes "BEGIN p(1); END;".
            return "BEGIN " + call + "; END;";
        }

        public override string GetExecuteStatement(DbObject dbo)
        {
            // A function is called with an empty argument list inside a SELECT from DUAL, so its
            // value comes back as a row. A procedure runs inside a BEGIN ... END block.
            return dbo is DbFunction ? "SELECT " + FullQualifiedName(dbo.Schema, dbo.Name) + "() FROM DUAL" : "BEGIN " + FullQualifiedName(dbo.Schema, dbo.Name) + "; END;";
        }

        protected override void LoadUserList(DbObjectCollection<DbObject> dbos)
        {
            GetDbObjectList(dbos, DbObjectType.User, "SELECT USERNAME, USER_ID, CREATED FROM ALL_USERS ORDER BY USERNAME", "USERNAME");
        }

        internal override void _GetCustomDbObjects(DbObjectCategory dboCat, DbObjectType dboType, DbObjectContainer dboParent)
        {
            // Canonical maps the requested type so that aliases reach the same branch.
            var type = DbObjectTypes.Canonical(dboType);
            if (type == DbObjectType.Sequence)
            {
                // Sequences are added to dboParent under the requested dboType and are bound
                // directly to the current schema.
                foreach (DataRow row in SelectWithParameters("SELECT SEQUENCE_OWNER AS OWNER, SEQUENCE_NAME, MIN_VALUE, MAX_VALUE, INCREMENT_BY, LAST_NUMBER FROM ALL_SEQUENCES WHERE SEQUENCE_OWNER = {0} ORDER BY SEQUENCE_NAME", CurrentDatabaseName).Rows)
                    dboParent[dboType].Add(new DbSequence(row["OWNER"].ToString(), row["SEQUENCE_NAME"].ToString(), this) { Properties = new DynamicDataRowObject(row) });
                return;
            }
            if (type == DbObjectType.Package)
            {
                // Packages are loaded through LoadObjects into CurrentDatabase's Package list.
                LoadObjects(DbObjectType.Package, "PACKAGE");
                return;
            }
            base._GetCustomDbObjects(dboCat, dboType, dboParent);
        }

        internal override DbObjectCollection<DbObject> GetInformationSchema()
        {
            var dbos = CurrentDatabase[DbObjectType.InfoSchema];
            dbos.Clear();
            // "_" is a LIKE wildcard, so it is escaped with a backslash. Only names beginning with
            // "ALL_" match, and a name such as ALLX does not.
            foreach (DataRow row in ExecuteQuery("SELECT TABLE_NAME FROM DICTIONARY WHERE TABLE_NAME LIKE 'ALL\\_%' ESCAPE '\\' ORDER BY TABLE_NAME").Rows)
                dbos.Add(new DbInfoTable(string.Empty, row[0].ToString(), this));
            return dbos;
        }

        public override List<DbObjectCategory> GetSchemaObjects()
        {
            var cats = base.GetSchemaObjects();
            // Packages, sequences and the information schema are added after the base categories.
            cats.Add(new DbObjectCategory("Packages", DbObjectType.Package, ImageLib.Package16));
            cats.Add(new DbObjectCategory("Sequences", DbObjectType.Sequence, ImageLib.Sequence16));
            cats.Add(new DbObjectCategory("Information Schema", DbObjectType.InfoSchema, ImageLib.Documents16));
            return cats;
        }

        public override List<string> GetSupportedTypes()
        {
            return new List<string> { "NUMBER", "NUMBER(10)", "NUMBER(18,2)", "FLOAT", "BINARY_DOUBLE", "CHAR(10)", "VARCHAR2(255)", "NVARCHAR2(255)", "CLOB", "NCLOB",
                "DATE", "TIMESTAMP", "BLOB", "RAW(16)" };
        }

        internal override string GetSqlType(Type netType)
        {
            // Int16, Int32 and Int64 all map to NUMBER(19), enough digits for any 64-bit integer.
            // Strings map to NVARCHAR2(2000). byte[] has TypeCode.Object and becomes BLOB. Other
            // types, including Byte and unsigned integers, fall to the base mapping.
            switch (Type.GetTypeCode(netType))
            {
                case TypeCode.Boolean: return "NUMBER(1)";
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64: return "NUMBER(19)";
                case TypeCode.Decimal: return "NUMBER";
                case TypeCode.Single:
                case TypeCode.Double: return "BINARY_DOUBLE";
                case TypeCode.DateTime: return "TIMESTAMP";
                case TypeCode.String: return "NVARCHAR2(2000)";
                default: return netType == typeof(byte[]) ? "BLOB" : base.GetSqlType(netType);
            }
        }
    }
}
