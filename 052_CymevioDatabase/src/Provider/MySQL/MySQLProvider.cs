/*
 * Reads the MySQL or MariaDB catalogue from INFORMATION_SCHEMA and SHOW CREATE statements. Every
 * catalogue query is restricted to CurrentDatabaseName, either through SchemaCondition's
 * placeholder or through a {0} bound to that name. Index and foreign-key rows are fetched ordered,
 * so that the rows of one index or key arrive together. MySqlClientFactory supplies the
 * connections and commands, and names are quoted with backticks.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Cymevio.Database.Objects;
using MySql.Data.MySqlClient;

namespace Cymevio.Database.Provider.MySQL
{
    /// <summary>
    /// MySQL and MariaDB through MySql.Data. A schema is a database here, so objects carry no
    /// schema and the catalogue is read for the current database.
    /// </summary>
    public class MySQLProvider : DatabaseProvider
    {
        public MySQLProvider()
        {
            ProviderType = ProviderType.MySQL;
            QuotePrefix = "`";
            QuoteSuffix = "`";
            // Backticks are the MySQL identifier quotes. For example, a table named order is sent
            // as `order`, so a reserved word can still be used as a name.
            SupportMaintenance = true;
        }

        protected override DbProviderFactory Factory => MySqlClientFactory.Instance;

        protected override bool HasSchemas => false;

        protected override bool CanChangeDatabaseOnConnection => true;

        /// <summary>
        /// The current database name is appended to the caller's parameter list, and the returned
        /// condition points at its index. If the list already holds one value, the name lands at
        /// index 1 and the result is "TABLE_SCHEMA = {1}". Any schema carried by the object is
        /// ignored.
        /// </summary>
        protected override string SchemaCondition(string schemaColumn, List<object> values)
        {
            values.Add(CurrentDatabaseName);
            return schemaColumn + " = {" + (values.Count - 1) + "}";
        }

        public override void LoadDatabaseList()
        {
            // Each database becomes one list entry, named by its SCHEMA_NAME column.
            FillDatabaseList(ExecuteQuery("SELECT * FROM INFORMATION_SCHEMA.SCHEMATA ORDER BY SCHEMA_NAME"), "SCHEMA_NAME");
        }

        protected override string GetColumnTypeName(DataRow row)
        {
            // COLUMN_TYPE holds the full declared type, for example "varchar(50)" or "int(10)
            // unsigned", so lengths and modifiers stay in the column's type name.
            return row["COLUMN_TYPE"].ToString();
        }

        protected override bool IsAutoIncrement(DataRow columnRow)
        {
            // EXTRA holds markers such as "auto_increment", compared here without regard to case.
            return columnRow["EXTRA"].ToString().IndexOf("auto_increment", System.StringComparison.OrdinalIgnoreCase) >= 0;
        }

        protected override DataTable GetForeignKeys(string schema, string tableName)
        {
            // The schema argument is not used; the current database is always bound to {0}. The
            // REF_* aliases give the referenced side its column names. A null tableName returns
            // every foreign key of the database, and a name adds {1} for that single table.
            var sql = @"SELECT CONSTRAINT_NAME, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, REFERENCED_TABLE_SCHEMA AS REF_SCHEMA,
                REFERENCED_TABLE_NAME AS REF_TABLE, REFERENCED_COLUMN_NAME AS REF_COLUMN FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE
                WHERE REFERENCED_TABLE_NAME IS NOT NULL AND TABLE_SCHEMA = {0}";
            if (tableName == null)
                return SelectWithParameters(sql, CurrentDatabaseName);
            return SelectWithParameters(sql + " AND TABLE_NAME = {1}", CurrentDatabaseName, tableName);
        }

        internal override void LoadIndexes(DbTable table)
        {
            // Rows come ordered by index name and then by column position, so the columns of each
            // index are consecutive and in key order.
            var dt = SelectWithParameters("SELECT * FROM INFORMATION_SCHEMA.STATISTICS WHERE TABLE_SCHEMA = {0} AND TABLE_NAME = {1} ORDER BY INDEX_NAME, SEQ_IN_INDEX",
                CurrentDatabaseName, table.Name);
            DbIndex index = null;
            foreach (DataRow row in dt.Rows)
            {
                var name = row["INDEX_NAME"].ToString();
                // A new DbIndex starts whenever the name changes. For example, rows PRIMARY/id,
                // ix_ab/a and ix_ab/b give two indexes, the second with columns a and b.
                // Properties keep the first row of each index.
                if (index == null || index.Name != name)
                {
                    index = new DbIndex(string.Empty, name, this);
                    index.TableName = table.Name;
                    // NON_UNIQUE is 0 for a unique index. MySQL always names the primary key index
                    // PRIMARY.
                    index.Unique = row["NON_UNIQUE"].ToString() == "0";
                    index.PrimaryKey = name == "PRIMARY";
                    index.Properties = new DynamicDataRowObject(row);
                    table.Indexes.Add(index);
                }
                index.Columns.Add(row["COLUMN_NAME"].ToString());
            }
        }

        private string ShowCreate(string kind, DbObject dbo, int column)
        {
            // SHOW CREATE TABLE and SHOW CREATE VIEW return the DDL in column 1. SHOW CREATE
            // FUNCTION and SHOW CREATE PROCEDURE put sql_mode at column 1 and the DDL at column 2,
            // which is why the callers pass 1 or 2. With no row the result is an empty string.
            var dt = ExecuteQuery("SHOW CREATE " + kind + " " + QuoteObjectName(dbo.Name));
            return dt.Rows.Count > 0 ? dt.Rows[0][column].ToString() : string.Empty;
        }

        public override string GetTableDefinition(DbTable table)
        {
            return ShowCreate("TABLE", table, 1);
        }

        internal override string GetViewDefinition(DbView viewData)
        {
            return ShowCreate("VIEW", viewData, 1);
        }

        protected override string GetRoutineDefinition(DbObject dbo)
        {
            return ShowCreate(dbo is DbFunction ? "FUNCTION" : "PROCEDURE", dbo, 2);
        }

        protected override void LoadUserList(DbObjectCollection<DbObject> dbos)
        {
            // Each account is listed under its User column. Rows are sorted by user, so one user
            // with several hosts appears as several entries of the same name.
            GetDbObjectList(dbos, DbObjectType.User, typeof(Cymevio.Database.Data.User.MySQL.MySQLDbUser), "SELECT * FROM mysql.user ORDER BY User", "User", string.Empty);
            // Each row is one account, user@host: the listed user keeps its host for a drop or an edit.
            foreach (var user in dbos)
                if (user is Cymevio.Database.Data.User.MySQL.MySQLDbUser mUser)
                    mUser.Host = user.Properties.Data["Host"].ToString();
        }

        public override List<DbObjectCategory> GetSchemaObjects()
        {
            var cats = base.GetSchemaObjects();
            cats.Add(new DbObjectCategory("Information Schema", DbObjectType.InfoSchema, ImageLib.Documents16));
            return cats;
        }

        public override List<string> GetSupportedTypes()
        {
            return new List<string> { "INT", "BIGINT", "SMALLINT", "TINYINT", "DECIMAL(18,2)", "FLOAT", "DOUBLE", "CHAR(10)", "VARCHAR(255)",
                "TEXT", "LONGTEXT", "DATE", "TIME", "DATETIME", "TIMESTAMP", "YEAR", "BLOB", "LONGBLOB", "JSON", "BIT" };
        }

        internal override string GetSqlType(System.Type netType)
        {
            // bool maps to TINYINT(1), MySQL's usual boolean storage. string maps to TEXT, which
            // needs no length. Types not handled here fall through to the base mapping.
            if (netType == typeof(bool))
                return "TINYINT(1)";
            if (netType == typeof(double))
                return "DOUBLE";
            if (netType == typeof(System.DateTime))
                return "DATETIME";
            if (netType == typeof(string))
                return "TEXT";
            if (netType == typeof(byte[]))
                return "LONGBLOB";
            return base.GetSqlType(netType);
        }
    }
}
