/*
 * Connects to SAP HANA through the Sap.Data.Hana client and fills the program's object tree from
 * HANA system views. It reads databases from M_DATABASES, then tables, views, procedures, triggers
 * and their columns, using the current database name as the schema filter. Connect stores the
 * connection string, creates the shared _connection and reads its data source. Commands built by
 * CreateCommand or CreateAdapter(string) are bound to that same field, so Connect has to run
 * first. The list loaders clear their target collection and rebuild it from one query, and an
 * empty CurrentDatabaseName widens each schema filter to all schemas.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Sap.Data.Hana;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Util;
namespace Cymevio.Database.Provider
{
    public class SapHanaProvider : DatabaseProvider
    {
        /// <summary>
        /// The one connection that every command and adapter from this provider is bound to; it
        /// stays null until Connect gets past the bridge check, and it is not assigned at all when
        /// ConnectToDbBridge reports true.
        /// </summary>
        private HanaConnection _connection;
        
        public SapHanaProvider()
        {              
            this.ProviderType = ProviderType.Sap_Hana;
        }

        internal override void InternConnect(string connectionString)
        {
            // Delegates to Connect with forceOpen set to false.
            Connect(connectionString,false);
        }

        public override void Connect(string connectionString, bool forceOpen) 
        {
            // The string is stored before the bridge check so it is kept even when
            // ConnectToDbBridge returns true and the method returns early.
            ConnectionString = connectionString;          
            if (ConnectToDbBridge())
                return;

            new HanaConnectionStringBuilder(connectionString);
            ConnectionString = connectionString;

            this.ForceConnectionOpen = forceOpen;
            _connection = new HanaConnection();            
            _connection.ConnectionString = connectionString;
            DbConnection = _connection;
            // Read from the connection before Open is called; the list loaders below use this
            // value as their SCHEMA_NAME filter.
            CurrentDatabaseName = _connection.Database;
            // Open is needed only to read DataSource. The finally block passes the connection to
            // CloseConnection whether Open succeeded or threw, and an exception from Open still
            // reaches the caller.
            try
            {

                _connection.Open();
                ServerInfo = "Sap Hana " ;
                DataSource = _connection.DataSource;                     
            }
            finally
            {
               CloseConnection(_connection);
            }
        }

        public override string GetHostInformation()
        {
            return "";
        }

        public override DbDataAdapter CreateAdapter()
        {
            return new HanaDataAdapter();
        }

        public override DbDataAdapter CreateAdapter(string sqlCmd)
        {
            
            HanaDataAdapter adapter = new HanaDataAdapter();
            // The cast holds because CreateCommand always returns a HanaCommand, so the adapter's
            // select command is bound to the shared _connection.
            HanaCommand command = (HanaCommand)CreateCommand(sqlCmd);
            adapter.SelectCommand = command;
            return adapter;
        }

        public override IDbCommand CreateCommand(string sqlCmd)
        {
            // The command is plain text and takes _connection as it is at call time, so one
            // created before Connect carries a null connection.
            var cmd = new HanaCommand();
            cmd.CommandText = sqlCmd;
            cmd.CommandType = CommandType.Text;
            cmd.Connection = this._connection;
            return cmd;
        }
        public override DbCommandBuilder CreateCommandBuilder(DbDataAdapter adapter)
        {
            // The builder derives insert, update and delete commands from the adapter's select
            // command; the cast throws InvalidCastException for any adapter that is not a
            // HanaDataAdapter.
            HanaCommandBuilder cmb = new HanaCommandBuilder();
            cmb.DataAdapter = (HanaDataAdapter)adapter;
            return cmb;
        }
       

        public override DbParameter CreateParameter(string paraName, string dbType, int size)
        {
            // Only the name and DbType are set; the type name goes through GetSFDataType, so
            // "date" becomes DbType.Date and any unmapped name becomes DbType.String.
            var para = new HanaParameter();
            para.ParameterName = paraName;
            para.DbType = GetSFDataType(dbType);
            return para;
        }
       
        public override DbParameter CreateParameter(string paramName, object value)
        {
            return new HanaParameter();
        }

        #region Read


        public override void LoadDatabaseList()
        {
            // The host's database collection is cleared and refilled from M_DATABASES. Each row
            // becomes one DBase unless its name is template0, template1 or template2, and the
            // row's columns are kept as the DBase's Properties.
            var c = Host[DbObjectType.Database];
            c.Clear();

            var dt = ExecuteQuery("select * from \"SYS\".\"M_DATABASES\" ");
            foreach (DataRow drv in dt.Rows)
            {
                string dbName = drv["DATABASE_NAME"].ToString();
               
                if (dbName != "template0"
                    && dbName != "template1"
                    && dbName != "template2")
                {
                    var db = new DBase(dbName, this);
                    db.Properties = new DynamicDataRowObject(drv);
                    c.Add(db);

                }
            }
        }


        internal override void LoadTableList(DBase dbdata)
        {
            var dcol = CurrentDatabase[DbObjectType.Table];
            dcol.Clear();
            // Quotes inside the schema name are doubled by EscapeSqlLiteral. A null
            // CurrentDatabaseName is not caught by the empty check below and concatenates as empty
            // text, giving SCHEMA_NAME=''.
            var sqlCmd = "select * from SYS.M_TABLES where SCHEMA_NAME='" + EscapeSqlLiteral(CurrentDatabaseName) +"'";
            if (CurrentDatabaseName == "")
            {
                sqlCmd = "select * from SYS.M_TABLES";
            }
            var dt = ExecuteQuery(sqlCmd);
            foreach (DataRow drv in dt.Rows)
            {
                var name = drv["TABLE_NAME"].ToString();
                var schema = drv["SCHEMA_NAME"].ToString();
                // Rows that SqlUtil.FilterDBObject accepts are skipped before any DbTable is
                // built.
                if (SqlUtil.FilterDBObject(name)) continue;

                var table = new DbTable(schema, name, this);
                table.Properties = new DynamicDataRowObject(drv);
                dcol.AddItem(table);
            }
        }
        

        /// <summary>
        /// Rebuilds one table's column list from SYS.TABLE_COLUMNS ordered by POSITION, so columns
        /// come out in table order. IsRead is set only after the query and the loop finish without
        /// throwing.
        /// </summary>
        internal override void LoadTableColumns(DbTable dbo)
        {
            dbo.Columns.Clear();
            try
            {

                // OpenConnection here and CloseConnection in the finally block bracket the whole
                // read.
                OpenConnection();

                var sqlCmd = "SELECT * FROM SYS.TABLE_COLUMNS WHERE TABLE_NAME ='" + EscapeSqlLiteral(dbo.Name) + "' AND SCHEMA_NAME='" + EscapeSqlLiteral(CurrentDatabaseName) + "' ORDER BY POSITION";
                if (CurrentDatabaseName == "")
                {
                    // Without a current schema, the table's own schema keeps columns of same-named
                    // tables in other schemas out of the list.
                    sqlCmd = "SELECT * FROM SYS.TABLE_COLUMNS WHERE TABLE_NAME ='" + EscapeSqlLiteral(dbo.Name) + "' AND SCHEMA_NAME='" + EscapeSqlLiteral(dbo.Schema) + "' ORDER BY POSITION";
                }
                var dt = ExecuteQuery(sqlCmd);
                foreach (DataRow drv in dt.Rows)
                {
                    var tblName = drv["TABLE_NAME"].ToString();
                    var tblSchema = drv["SCHEMA_NAME"].ToString();
                    var col = new DbColumn(dbo);
                    col.Name = drv["COLUMN_NAME"].ToString();
                    col.Properties = new DynamicDataRowObject(drv);
                    var columntypename = drv["DATA_TYPE_NAME"].ToString();
                    var columnLen = drv["LENGTH"].ToString();
                    // The inherited GetColumnTypeName combines the type name with LENGTH, which is
                    // passed as text.
                    col.ColumnTypeName = GetColumnTypeName(columntypename, columnLen);
                    col.DefaultValue = drv["DEFAULT_VALUE"].ToString();
                    col.Collation = drv["COLLATION"].ToString();
                    // bool.Parse accepts "TRUE" or "FALSE" in any case and throws FormatException
                    // on anything else. That includes the empty text from a null value, which
                    // aborts the load with IsRead left unset.
                    col.AllowDBNull = bool.Parse(drv["IS_NULLABLE"].ToString());
                    dbo.Columns.Add(col);
                }
            }
            finally
            {
                CloseConnection();
            }
            dbo.IsRead = true;
        }

       

        internal override void LoadViewList(DBase dbData, bool refresh)
        {
            // Builds one DbView per SYS.VIEWS row, taking the schema from the row and storing the
            // DEFINITION column as the view's Definition.
            var dcol = CurrentDatabase[DbObjectType.View];
            dcol.Clear();
            // Like the other lists this filters on CurrentDatabaseName and lists every schema when
            // it is empty.
            var sqlCmd = "SELECT * FROM \"SYS\".\"VIEWS\" WHERE SCHEMA_NAME = '" + EscapeSqlLiteral(CurrentDatabaseName) + "';";
            if (CurrentDatabaseName == "")
            {
                sqlCmd = "SELECT * FROM \"SYS\".\"VIEWS\";";
            }
            var dt = ExecuteQuery(sqlCmd);
            foreach (DataRow drv in dt.Rows)
            {
                var name = drv["VIEW_NAME"].ToString();
                var view = new DbView(drv["SCHEMA_NAME"].ToString(), name, this);
                view.Properties = new DynamicDataRowObject(drv);
                view.Definition = drv["DEFINITION"].ToString();
                dcol.Add(view);
            }
        }

        /// <summary>
        /// Rebuilds one view's column list from SYS.VIEW_COLUMNS without an ORDER BY. With an empty
        /// CurrentDatabaseName only VIEW_NAME is filtered, so columns of same-named views in every
        /// schema are added together. IsRead is not set here.
        /// </summary>
        internal override void LoadViewColumns(DbView dbo)
        {
            dbo.Columns.Clear();
            try
            {

                OpenConnection();
                var sqlCmd = "SELECT * FROM \"SYS\".\"VIEW_COLUMNS\" WHERE SCHEMA_NAME = '" + EscapeSqlLiteral(CurrentDatabaseName) + "' AND VIEW_NAME = '" + EscapeSqlLiteral(dbo.Name) + "'";
                if (CurrentDatabaseName == "")
                {
                    sqlCmd = "SELECT * FROM \"SYS\".\"VIEW_COLUMNS\" WHERE VIEW_NAME = '" + EscapeSqlLiteral(dbo.Name) + "'";
                }
                var dt = ExecuteQuery(sqlCmd);
                foreach (DataRow drv in dt.Rows)
                {
                    var col = new DbColumn(dbo);
                    col.Properties = new DynamicDataRowObject(drv);
                    col.Name = drv["COLUMN_NAME"].ToString();
                    col.Schema = drv["SCHEMA_NAME"].ToString();
                    string columntypename = drv["DATA_TYPE_NAME"].ToString();
                    string columnLen = drv["LENGTH"].ToString();
                    col.ColumnTypeName = GetColumnTypeName(columntypename, columnLen);
                    col.DefaultValue = drv["DEFAULT_VALUE"].ToString();
                    col.AllowDBNull = bool.Parse(drv["IS_NULLABLE"].ToString());
                    dbo.Columns.Add(col);
                }
            }
            finally
            {
                CloseConnection();
            }
        }

        internal override void LoadProcedureList()
        {

            // Procedures come from sys.procedures, with CurrentDatabaseName used as the schema
            // filter in the same way as for tables and views.
            var c = CurrentDatabase[DbObjectType.Procedure];
            c.Clear();
            var sqlCmd = "select * from sys.procedures where SCHEMA_NAME='" + EscapeSqlLiteral(CurrentDatabaseName) +"'" ;
            if (CurrentDatabaseName=="")
            {
                sqlCmd = "select * from sys.procedures";
            }
            
            DataTable dt = ExecuteQuery(sqlCmd);
            foreach (DataRow drv in dt.Rows)
            {
                var name = drv["PROCEDURE_NAME"].ToString();
                var proc = new DbProcedure(drv["SCHEMA_NAME"].ToString(), name, this);
                proc.Properties = new DynamicDataRowObject(drv);
                c.Add(proc);

            }
        }

        internal override DataTable GetPrametersAsTable(DbObject dbo)
        {
            // The object's name goes in as the third restriction value of the "Procedure
            // Parameters" collection, and the first two restrictions are left null.
            return GetSchema("Procedure Parameters", new string[] { null, null, dbo.Name });            
        }

        /// <summary>
        /// Fills the InfoSchema collection from a fixed list of catalog view names instead of a
        /// query. Each name becomes a DbInfoTable with an empty schema and comment, and
        /// GetSchema(DbObject) later reads that view by name.
        /// </summary>
        internal override DbObjectCollection<DbObject> GetInformationSchema()
        {
            var dbi = CurrentDatabase[DbObjectType.InfoSchema];
            var schema = @"ACCESSIBLE_VIEWS,AFL_AREAS,AFL_FUNCTIONS,AFL_FUNCTION_PARAMETERS,AFL_FUNCTION_PROPERTIES,AFL_PACKAGES,AFL_TEXTS,APPLICATION_ENCRYPTION_KEYS,
            ASSOCIATIONS,AUDIT_ACTIONS,AUDIT_LOG,AUDIT_POLICIES,AUTHORIZATION_GRAPH,AUTHORIZATION_TYPES,BIMC_CUBES,BIMC_DIMENSION_VIEW,BIMC_MEASURES,BIMC_VARIABLE_VIEW,CDS_ANNOTATION_VALUES,CDS_ARTIFACT_NAMES,CDS_ASSOCIATIONS,CDS_ENTITIES,CDS_VIEWS,CERTIFICATES,CONSTRAINTS,CREDENTIALS,CS_ALL_COLUMNS,CS_BO_VIEWS,CS_FREESTYLE_COLUMNS,CS_JOIN_CONDITIONS,CS_JOIN_CONSTRAINTS,CS_JOIN_PATHS,CS_JOIN_TABLES,CS_KEY_FIGURES,CS_VIEW_COLUMNS,CS_VIEW_PARAMETERS,DATA_STATISTICS,DATA_TYPES,EFFECTIVE_APPLICATION_PRIVILEGES,EFFECTIVE_PRIVILEGE_GRANTEES,EFFECTIVE_PRIVILEGES,EFFECTIVE_ROLES,EFFECTIVE_ROLE_GRANTEES,EFFECTIVE_STRUCTURED_PRIVILEGES,ELEMENT_TYPES,ENCRYPTION_ROOT_KEYS,EPM_MODELS,EPM_QUERY_SOURCES,EXPLAIN_PLAN_TABLE,FLEXIBLE_TABLES,FULL_SYSTEM_INFO_DUMPS,FULLTEXT_INDEXES,FUNCTIONS,FUNCTION_PARAMETER_COLUMNS,
            FUNCTION_PARAMETERS,GEOCODE_INDEXES,GRANTED_PRIVILEGES,GRANTED_ROLES,GRAPH_WORKSPACES,HINTS,INDEXES,INDEX_COLUMNS,INVALID_CONNECT_ATTEMPTS,LCM_PRODUCTS,LCM_PRODUCT_INSTANCES,LCM_PRODUCT_INSTANCES_INCLUDED,LCM_SOFTWARE_COMPONENTS,LCM_SWID,LDAP_PROVIDER_URLS,LDAP_PROVIDERS,LDAP_USERS,LIBRARIES,OBJECTS,OBJECT_DEPENDENCIES,OBJECT_PRIVILEGES,OWNERSHIP,PARTITIONED_TABLES,PINNED_SQL_PLANS,PRIVILEGES,PROCEDURES,PROCEDURE_OBJECTS,PROCEDURE_PARAMETERS,PROCEDURE_PARAMETER_COLUMNS,PROJECTION_VIEW_COLUMN_SOURCES,PSES,PSE_CERTIFICATES,QUERY_PLANS,REFERENTIAL_CONSTRAINTS,REMOTE_SOURCES,REMOTE_USERS,REORG_OVERVIEW,REORG_PLAN,REORG_PLAN_INFOS,REORG_STEPS,RESERVED_KEYWORDS,RESULT_CACHE,RESULT_CACHE_COLUMNS,ROLE_LDAP_GROUPS,ROLES,SAML_PROVIDER,
            SAML_USER_MAPPINGS,SCHEMAS,SEARCH_RULE_SETS,SEARCH_RULE_SET_CONDITIONS,SEQUENCES,SERIES_KEY_COLUMNS,SERIES_TABLES,SESSION_COOKIES,SQLSCRIPT_TRACE,STATEMENT_HINTS,STATISTICS,STRUCTURED_PRIVILEGES,ST_GEOMETRY_COLUMNS,ST_SPATIAL_REFERENCE_SYSTEMS,ST_UNITS_OF_MEASURE,SYNONYMS,TABLES,TABLE_COLUMNS,TABLE_COLUMNS_ODBC,TABLE_GROUPS,TABLE_PARTITIONS,TABLE_PLACEMENT,TABLE_REPLICAS,TEXT_CONFIGURATIONS,TIMEZONES,TRANSACTION_HISTORY,TRIGGERS,USERS,USER_PARAMETERS,VIEWS,VIEW_COLUMNS,VIRTUAL_COLUMN_PROPERTIES,VIRTUAL_COLUMNS,VIRTUAL_FUNCTION_PACKAGES,VIRTUAL_FUNCTIONS,VIRTUAL_TABLE_PARAMETERS,VIRTUAL_TABLE_PROPERTIES,VIRTUAL_TABLES,VIRTUAL_PACKAGES,VIRTUAL_PROCEDURES,WORKLOAD_CLASSES,WORKLOAD_MAPPINGS,X509_USER_MAPPINGS
            ";

            try
            {
                string[] cola;
                // The line breaks inside the verbatim string stay in some pieces, so each name is
                // trimmed and whitespace-only pieces are skipped.
                cola = schema.Split(',');
                foreach (var t in cola)
                {
                    if (t.Trim() == "") continue;
                    var dbt = new DbInfoTable(string.Empty, t.Trim(), this);
                    dbt.Comment = "";
                    dbi.Add(dbt);
                }

                return dbi;
            }
            finally
            {
                CloseConnection();
            }
        }
        public override DataTable GetSchema(DbObject dbo)
        {
            // The object name is joined to the query as is, so it must be a plain catalog view
            // name, as the trimmed entries from GetInformationSchema are.
            return ExecuteQuery("select * from sys." + dbo.Name);
        }
        #endregion Read

        public override List<string> GetSupportedTypes()
        {
            // Only TEXT and DATE get their own mapping in GetSFDataType; every other name here
            // falls back to DbType.String when used for a parameter.
            List<string> types = new List<string>()
            {
                "TEXT",
                "REAL",
                "TIME",
                "DATE",
                "OBJECT",
                "ARRAY",
                "BINARY",
                "BOOLEAN"
            };

            return types;
        }

        public override List<DbObjectCategory> GetServerObjects()
        {

            // Besides Databases there is a Security category holding Users and Roles, whose
            // DbObjectType values match branches in _GetCustomDbObjects.
            List<DbObjectCategory> cats = new List<DbObjectCategory>()
            {
                new DbObjectCategory("Databases", DbObjectType.Database, ImageLib.DatasourceList16)
            };
            var secCat = new DbObjectCategory("Security", DbObjectType.None, null);

            cats.Add(secCat);

            secCat.SubItems.Add(new DbObjectCategory("Users", nameof(DbObjectType.User), DbObjectType.User, nameof(DbObjectType.User), DbUtil.GetImage(DbObjectType.User)));
            secCat.SubItems.Add(new DbObjectCategory("Roles", "Roles", DbObjectType.Role, "Roles", DbUtil.GetImage(DbObjectType.Role)));
            return cats;
        }

        public override List<DbObjectCategory> GetBackupSchemaObjects()
        {
            var cats = new List<DbObjectCategory>()
            {
                new DbObjectCategory("Tables", DbObjectType.Table),
                 new DbObjectCategory("Views", DbObjectType.View, ImageLib.View16),
                new DbObjectCategory("Procedures", DbObjectType.Procedure),
                new DbObjectCategory("Triggers", DbObjectType.Trigger)

            };

            return cats;
        }
        
        /// <summary>
        /// Loads the object kinds that the base loaders do not cover, chosen by dboType. Triggers
        /// are filtered by CurrentDatabaseName as schema, while users, schemas, roles and sequences
        /// are read across the whole server. Results are added to dboParent's collection for that
        /// type, and any other type adds nothing.
        /// </summary>
        internal override void _GetCustomDbObjects(DbObjectCategory dboCat, DbObjectType dboType, DbObjectContainer dboParent)
        {
            var dbColl = dboParent[dboType];

            if (dboType == DbObjectType.Trigger)
            {
                
                var sqlCmd = "select * from sys.triggers where SCHEMA_NAME='" + EscapeSqlLiteral(CurrentDatabaseName) + "'";
                if (CurrentDatabaseName == "")
                {
                    sqlCmd = "select * from sys.triggers";
                }
                DataTable dt = ExecuteQuery(sqlCmd);
                foreach (DataRow drv in dt.Rows)
                {
                    var tName = drv["TRIGGER_NAME"].ToString();
                    var tSchema = drv["SCHEMA_NAME"].ToString();
                    var tOwner = drv["OWNER_NAME"].ToString();
                    var tg = new DbTrigger(tSchema, tName, this);
                    
                    tg.OwnerName = tOwner;
                    tg.Definition = drv["DEFINITION"].ToString();
                    tg.Properties= new DynamicDataRowObject(drv);
                    dbColl.Add(tg);
                }
            }
            else if (dboType == DbObjectType.User)
            {
                
                var sqlCmd = "select * from sys.users";
                DataTable dt = ExecuteQuery(sqlCmd);
                foreach (DataRow drv in dt.Rows)
                {
                    var uName = drv["USER_NAME"].ToString();
                    // Users are not schema-bound, so an empty schema is passed.
                    var sq = new Cymevio.Database.Data.User.DbUser("", uName, this);
                    sq.Properties = new DynamicDataRowObject(drv);
                    dbColl.Add(sq);
                }
            }
            else if (dboType == DbObjectType.Schema)
            {
                string sqlCmd = "select * from sys.SCHEMAS";
                // GetDbObjectList takes each object's name from the SCHEMA_NAME column of its row.
                GetDbObjectList(dbColl, dboType, sqlCmd, "SCHEMA_NAME");
                
            
            }
            else if (dboType == DbObjectType.Role)
            {
               
                string sqlCmd = "select * from sys.ROLES";
                GetDbObjectList(dbColl, dboType, sqlCmd, "ROLE_NAME");
            
            }
            else if (dboType == DbObjectType.Sequence)
            {
                
                var sqlCmd = "select * from sys.SEQUENCES ";
                DataTable dt = ExecuteQuery(sqlCmd);
                foreach (DataRow drv in dt.Rows)
                {
                    var seqName = drv["SEQUENCE_NAME"].ToString();
                    var sq = new DbSequence(drv["SCHEMA_NAME"].ToString(), seqName, this);
                    sq.Properties = new DynamicDataRowObject(drv);
                    dbColl.Add(sq);
                }
            }
            
        }

        public override string GetSampleQuery()
        {
            return "--Sample  Query" + Environment.NewLine;
        }

        public override List<DbObjectType> GetDbObjectTypes()
        {
            var list = new List<DbObjectType>()
            {
                DbObjectType.Table,
                DbObjectType.View,
            };
            return list;
        }

        public override List<DbObjectCategory> GetSchemaObjects()
        {
            // Triggers, Sequences and Schemas here match branches in _GetCustomDbObjects.
            var sysObject = new List<DbObjectCategory>()
            {
                new DbObjectCategory("Tables", DbObjectType.Table, ImageLib.Table16),
                new DbObjectCategory("Views", DbObjectType.View, ImageLib.View16),
                new DbObjectCategory("Triggers", DbObjectType.Trigger,ImageLib.Trigger16),
                new DbObjectCategory("Sequences", DbObjectType.Sequence,ImageLib.DbEvent24),
                new DbObjectCategory("Schemas", DbObjectType.Schema, ImageLib.Schema16)
            };

            return sysObject;
        }

        #region Util_Functions

        /// <summary>
        /// Maps a type name to an ADO.NET DbType without regard to case by upper-casing it first; a
        /// null name throws at ToUpper.
        /// </summary>
        private System.Data.DbType GetSFDataType(string typeName)
        {
            switch (typeName.ToUpper())
            {
                case "TEXT":
                    return DbType.String;

                case "DATE":
                    return DbType.Date;

                default:
                    return DbType.String;
            }

        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal; for example a'b
        /// becomes a''b. Null stays null and concatenates as empty text.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
