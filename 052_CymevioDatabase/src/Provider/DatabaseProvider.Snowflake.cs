/*
 * Connects to Snowflake through Snowflake.Data.Client and fills the object tree from the current
 * database's INFORMATION_SCHEMA, on top of the inherited PostgreSQLProvider. Connect stores the
 * connection string, creates the shared _connection and reads its data source, and commands and
 * adapters are bound to that field afterwards. The database list holds only CurrentDatabaseName.
 * Tables and views each come from one INFORMATION_SCHEMA.TABLES query and are split by TABLE_TYPE.
 * Parameter types map to Snowflake's SFDataType instead of DbType.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Util;
using Snowflake.Data.Client;



namespace Cymevio.Database.Provider
{
    public class SnowflakeProvider : PostgreSQLProvider
    {
        /// <summary>
        /// Shared by every command and adapter created here; it stays null until Connect gets past
        /// the bridge check.
        /// </summary>
        private SnowflakeDbConnection _connection;

        public SnowflakeProvider()
        {                               
            this.ProviderType = ProviderType.Snowflake;
        }

        internal override void InternConnect(string connectionString)
        {
            Connect(connectionString,false);
        }

        public override void Connect(string connectionString, bool forceOpen)
        {

            // Stored before the bridge check so the string is kept even when ConnectToDbBridge
            // returns true.
            ConnectionString = connectionString;          
            if (ConnectToDbBridge())
                return;

            ConnectionString = connectionString;

            this.ForceConnectionOpen = forceOpen;
            _connection = new SnowflakeDbConnection();            
            _connection.ConnectionString = connectionString;
            DbConnection = _connection;
            // Open is needed only to read DataSource, and the finally block passes the connection
            // to CloseConnection whether Open succeeded or threw.
            try
            {
  
                _connection.Open();
                ServerInfo = "Snowflake " ;
                DataSource = _connection.DataSource;
                
            }
            finally
            {
               
                CloseConnection(_connection);
            }
        }

        public override void LoadDatabaseList()
        {
            // Adds a single DBase named after CurrentDatabaseName without querying the server.
            var db = new DBase(CurrentDatabaseName, this);            
            Host[DbObjectType.Database].Add(db);
        }


        internal override void LoadTableList(DBase dbdata)
        {
            var dcol = CurrentDatabase[DbObjectType.Table];
            dcol.Clear();

            // The database name is placed unquoted in front of INFORMATION_SCHEMA, so it has to be
            // a valid identifier as written; EscapeSqlLiteral only handles literals.
            var sqlCmd = $"select * from {CurrentDatabaseName}.INFORMATION_SCHEMA.TABLES";
            var dt = ExecuteQuery(sqlCmd);
            foreach (DataRow drv in dt.Rows)
            {

                var name = drv["TABLE_NAME"].ToString();
                var tableType = drv["TABLE_TYPE"].ToString();
                var schema=string.Empty;
                // INFORMATION_SCHEMA.TABLES lists views as well; only BASE TABLE rows become
                // tables here, and LoadViewList picks the views out of the same query.
                if (tableType == "BASE TABLE")
                {
                    // Without a TABLE_SCHEMA column the table keeps an empty schema, which
                    // LoadTableColumns then treats as no schema filter.
                    if(dt.Columns.Contains("TABLE_SCHEMA"))
                        schema = drv["TABLE_SCHEMA"].ToString();
                    if (SqlUtil.FilterDBObject(name)) continue;
                        
                        var table = new DbTable(name, this);
                        table.Schema = schema;
                        table.Properties = new DynamicDataRowObject(drv);
                        dcol.AddItem(table);
                   
                }
            }
        }

        internal override void LoadViewList(DBase dbData, bool refresh)
        {
            var dcol = CurrentDatabase[DbObjectType.View];
            // The view list is cleared before this, so a refresh does not add the same views again.
            dcol.Clear();
            var sqlCmd = $"select * from {CurrentDatabaseName}.INFORMATION_SCHEMA.TABLES";
            var dt = ExecuteQuery(sqlCmd);
            foreach (DataRow drv in dt.Rows)
            {

                var tableType = drv["TABLE_TYPE"].ToString();                                
                var schema = String.Empty;
                if (tableType == "VIEW")
                {
                    // The lower-case column names still resolve, because DataRow lookup by name
                    // falls back to a case-insensitive match. Views in INFORMATION_SCHEMA itself
                    // are skipped.
                    schema = drv["table_schema"].ToString();
                    if (schema == "INFORMATION_SCHEMA") continue;
                    var name = drv["table_name"].ToString();
                    var view = new DbView(schema, name, this) { Properties = new DynamicDataRowObject(drv) };
                    view.Catalog = drv["table_catalog"].ToString();                    
                    dcol.Add(view);

                }
            }
        }

        

        internal override void LoadTableColumns(DbTable dbo)
        {
            dbo.Columns.Clear();
            try
            {

                OpenConnection();
                // Filters on table name and, when the table has a schema, on that schema too, so
                // same-named tables in other schemas of the database are not mixed in.
                var sqlCmd = $"select * from {CurrentDatabaseName}.INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = '{EscapeSqlLiteral(dbo.Name)}'";
                if (!string.IsNullOrEmpty(dbo.Schema))
                    sqlCmd += $" AND TABLE_SCHEMA = '{EscapeSqlLiteral(dbo.Schema)}'";
                var dt = ExecuteQuery(sqlCmd);
                // Returning here still runs the finally block, but IsRead stays false.
                if (dt == null) return;
                foreach (DataRow drv in dt.Rows)
                {

                    var col = new DbColumn(dbo);
                    col.Name = drv["COLUMN_NAME"].ToString();
                    col.Properties = new DynamicDataRowObject(drv);
                    var columntypename = drv["DATA_TYPE"].ToString();
                    // CHARACTER_MAXIMUM_LENGTH is null for non-character types, and DBNull's
                    // ToString gives an empty length string.
                    var columnLen = drv["CHARACTER_MAXIMUM_LENGTH"].ToString();
                    col.ColumnTypeName = GetColumnTypeName(columntypename, columnLen);
                    dbo.Columns.Add(col);
                }
            }
            finally
            {
                CloseConnection();
            }
            dbo.IsRead = true;
        }

        

        #region Usr_Functions

        public override string GetHostInformation()
        {
            return "";
        }

        #endregion

        public override DbDataAdapter CreateAdapter()
        {
            return new SnowflakeDbDataAdapter();
        }

        public override DbDataAdapter CreateAdapter(string sqlCmd)
        {

            // The adapter is created with its select text and the shared _connection together,
            // while the parameterless overload leaves both unset.
            return new SnowflakeDbDataAdapter(sqlCmd, _connection);
        }

        public override IDbCommand CreateCommand(string sqlCmd)
        {
            var cmd = new SnowflakeDbCommand();
            cmd.CommandText = sqlCmd;
            cmd.CommandType = CommandType.Text;
            cmd.Connection = this._connection;
            return cmd;
        }
        public override DbCommandBuilder CreateCommandBuilder(DbDataAdapter adapter)
        {
            SnowflakeDbCommandBuilder cmb = new SnowflakeDbCommandBuilder();
            // The cast throws InvalidCastException for any adapter that is not a
            // SnowflakeDbDataAdapter.
            cmb.DataAdapter = (SnowflakeDbDataAdapter)adapter;
            return cmb;
        }
       

        public override DbParameter CreateParameter(string paraName, string dbType, int size)
        {
            // The type name is mapped by GetSFDataType; for example "timestamp_tz" is upper-cased
            // to TIMESTAMP_TZ.
            return new SnowflakeDbParameter(paraName, GetSFDataType(dbType));
        }

        public override DbParameter CreateParameter(string paramName, object value)
        {
            return new SnowflakeDbParameter();
        }

        #region Read


        public override List<string> GetSupportedTypes()
        {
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

            List<DbObjectCategory> cats = new List<DbObjectCategory>()
            {
                new DbObjectCategory("Databases", DbObjectType.Database, ImageLib.DatasourceList16)
            };
            return cats;
        }



        public override string GetSampleQuery()
        {
            return "--Sample Snowflake Query" + Environment.NewLine;
        }

        public override List<DbObjectType> GetDbObjectTypes()
        {
            var list = new List<DbObjectType>()
            {
                DbObjectType.Table,
                DbObjectType.View,
                DbObjectType.Function
                
            };
            return list;
        }

        public override List<DbObjectCategory> GetSchemaObjects()
        {
            // Adds an Information Schema category next to Tables and Views.
            var sysObject = new List<DbObjectCategory>()
            {
                new DbObjectCategory("Tables", DbObjectType.Table, ImageLib.Table16),
                new DbObjectCategory("Views", DbObjectType.View, ImageLib.View16),
                new DbObjectCategory("Information Schema", "Information_Schema", "", "collection_name", "", DbObjectType.InfoSchema, DbUtil.GetImage(DbObjectType.InfoSchema))

            };

            return sysObject;
        }
        
        #endregion Read

        #region Util_Functions

        /// <summary>
        /// Maps without regard to case. It also accepts the three TIMESTAMP kinds, which
        /// GetSupportedTypes does not offer, and any other name falls back to TEXT. A null name
        /// throws at ToUpper.
        /// </summary>
        private Snowflake.Data.Core.SFDataType GetSFDataType(string typeName)
        {
            switch (typeName.ToUpper())
            {
                case "TEXT":
                    return Snowflake.Data.Core.SFDataType.TEXT;

                case "ARRAY":
                    return Snowflake.Data.Core.SFDataType.ARRAY;

                case "BINARY":
                    return Snowflake.Data.Core.SFDataType.BINARY;

                case "BOOLEAN":
                    return Snowflake.Data.Core.SFDataType.BOOLEAN;

                case "REAL":
                    return Snowflake.Data.Core.SFDataType.REAL;

                case "OBJECT":
                    return Snowflake.Data.Core.SFDataType.OBJECT;

                case "TIME":
                    return Snowflake.Data.Core.SFDataType.TIME;

                case "DATE":
                    return Snowflake.Data.Core.SFDataType.DATE;

                case "TIMESTAMP_LTZ":
                    return Snowflake.Data.Core.SFDataType.TIMESTAMP_LTZ;


                case "TIMESTAMP_NTZ":
                    return Snowflake.Data.Core.SFDataType.TIMESTAMP_NTZ;


                case "TIMESTAMP_TZ":
                    return Snowflake.Data.Core.SFDataType.TIMESTAMP_TZ;

                default:
                    return Snowflake.Data.Core.SFDataType.TEXT;
            }

        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' literal, as used for
        /// TABLE_NAME and TABLE_SCHEMA; null passes through unchanged.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
