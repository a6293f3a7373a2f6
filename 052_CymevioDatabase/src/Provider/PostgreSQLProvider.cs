/*
 * Adapts the generic provider to PostgreSQL. Most catalog reads are pg_catalog or
 * information_schema queries run through SelectWithParameters, with {0} and {1} filled by object
 * name and schema. Each result row becomes a DbIndex, DbTrigger or DbSequence that carries the row
 * as its Properties. SchemaOrPublic supplies "public" when an object has no schema, and
 * SchemaCondition keeps system schemas out of whole-database lists. The other overrides adjust
 * statement text, type names and parameter typing to PostgreSQL's rules.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Cymevio.Database.Objects;
using Npgsql;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// PostgreSQL (and the engines that speak its protocol) through Npgsql. Another database of
    /// the server is reached with a new connection.
    /// </summary>
    public class PostgreSQLProvider : DatabaseProvider
    {
        public PostgreSQLProvider()
        {
            // ProviderFactory.CreateProvider sets ProviderType again after construction, so a
            // request for AmazonRedshift replaces this value.
            ProviderType = ProviderType.PostgreSQL;
            SupportMaintenance = true;
        }

        protected override DbProviderFactory Factory => NpgsqlFactory.Instance;

        /// <summary>
        /// A value given as text (as a parameter form gives it) is typed by the server where it stands.
        /// </summary>
        public override DbParameter CreateParameter(string paramName, object value)
        {
            var p = (NpgsqlParameter)base.CreateParameter(paramName, value);
            // Unknown sends the value untyped and the server infers its type from where it is
            // used, so "42" compared with an integer column is read as an integer instead of
            // failing as text = integer.
            if (value is string)
                p.NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Unknown;
            return p;
        }

        protected override string SchemaCondition(string schemaColumn, List<object> values)
        {
            // values is never touched, so callers pass an empty parameter array. The fixed filter
            // drops information_schema, pg_catalog and the toast and temporary schemas (pg_toast,
            // pg_toast_temp_N, pg_temp_N).
            return schemaColumn + " NOT IN ('information_schema', 'pg_catalog') AND " + schemaColumn + " NOT LIKE 'pg_toast%' AND " + schemaColumn + " NOT LIKE 'pg_temp%'";
        }

        public override void LoadDatabaseList()
        {
            // Template databases are left out, and the list is keyed by datname.
            FillDatabaseList(ExecuteQuery(@"SELECT datname, pg_encoding_to_char(encoding) AS encoding, datcollate, datctype, datallowconn, datconnlimit
                FROM pg_database WHERE NOT datistemplate ORDER BY datname"), "datname");
        }

        protected override string GetColumnTypeName(DataRow row)
        {
            var type = row["data_type"].ToString();
            // information_schema reports arrays and types such as enums only as "ARRAY" or
            // "USER-DEFINED"; udt_name holds the real name, for example "_int4" for integer[].
            if (type == "USER-DEFINED" || type == "ARRAY")
                return row["udt_name"].ToString();
            return base.GetColumnTypeName(row);
        }

        protected override bool IsAutoIncrement(DataRow columnRow)
        {
            // A serial column shows as a default beginning "nextval("; an identity column has
            // is_identity "YES", which is read only when the result has that column.
            return columnRow["column_default"].ToString().StartsWith("nextval(", StringComparison.Ordinal)
                || (columnRow.Table.Columns.Contains("is_identity") && columnRow["is_identity"].ToString() == "YES");
        }

        private static string SchemaOrPublic(DbObject dbo)
        {
            return string.IsNullOrEmpty(dbo.Schema) ? "public" : dbo.Schema;
        }

        internal override void LoadIndexes(DbTable table)
        {
            // Joining pg_attribute on attnum = ANY(indkey) gives one row per indexed column,
            // sorted by index name, so the rows of one index are adjacent.
            var dt = SelectWithParameters(@"SELECT i.relname AS index_name, ix.indisunique AS is_unique, ix.indisprimary AS is_primary,
                a.attname AS column_name, pg_get_indexdef(ix.indexrelid) AS definition
                FROM pg_class t JOIN pg_namespace n ON n.oid = t.relnamespace JOIN pg_index ix ON ix.indrelid = t.oid
                JOIN pg_class i ON i.oid = ix.indexrelid JOIN pg_attribute a ON a.attrelid = t.oid AND a.attnum = ANY(ix.indkey)
                WHERE t.relname = {0} AND n.nspname = {1} ORDER BY i.relname, a.attnum", table.Name, SchemaOrPublic(table));
            // index is the index being filled, and a new one starts whenever the name changes. An
            // index "ix_ab" on (a, b) yields two rows and one DbIndex with Columns a and b; its
            // flags, definition and Properties come from its first row.
            DbIndex index = null;
            foreach (DataRow row in dt.Rows)
            {
                var name = row["index_name"].ToString();
                if (index == null || index.Name != name)
                {
                    index = new DbIndex(table.Schema, name, this);
                    index.TableName = table.Name;
                    index.Unique = (bool)row["is_unique"];
                    index.PrimaryKey = (bool)row["is_primary"];
                    index.Definition = row["definition"].ToString();
                    index.Properties = new DynamicDataRowObject(row);
                    table.Indexes.Add(index);
                }
                index.Columns.Add(row["column_name"].ToString());
            }
        }

        /// <summary>
        /// Internal triggers, which PostgreSQL creates for constraints such as foreign keys, are
        /// excluded. The text ends inside WHERE, so callers append " AND ..." and their own ORDER
        /// BY.
        /// </summary>
        private const string TriggerSql = @"SELECT t.tgname AS trigger_name, n.nspname AS schema_name, c.relname AS table_name, pg_get_triggerdef(t.oid) AS definition
            FROM pg_trigger t JOIN pg_class c ON c.oid = t.tgrelid JOIN pg_namespace n ON n.oid = c.relnamespace WHERE NOT t.tgisinternal";

        private DbTrigger NewTrigger(DataRow row)
        {
            var trigger = new DbTrigger(row["schema_name"].ToString(), row["trigger_name"].ToString(), this);
            trigger.TableName = row["table_name"].ToString();
            trigger.Definition = row["definition"].ToString();
            trigger.Properties = new DynamicDataRowObject(row);
            return trigger;
        }

        protected override void LoadTriggerList()
        {
            var dbos = CurrentDatabase[DbObjectType.Trigger];
            // The list is cleared first, so each load replaces the triggers instead of adding to
            // them.
            dbos.Clear();
            var values = new List<object>();
            var dt = SelectWithParameters(TriggerSql + " AND " + SchemaCondition("n.nspname", values) + " ORDER BY t.tgname", values.ToArray());
            foreach (DataRow row in dt.Rows)
                dbos.Add(NewTrigger(row));
        }

        internal override DbObjectCollection<DbObject> GetTriggers(DbTable tableData)
        {
            // Cleared first as well; the same collection is filled and returned.
            tableData.Triggers.Clear();
            var dt = SelectWithParameters(TriggerSql + " AND c.relname = {0} AND n.nspname = {1} ORDER BY t.tgname", tableData.Name, SchemaOrPublic(tableData));
            foreach (DataRow row in dt.Rows)
                tableData.Triggers.Add(NewTrigger(row));
            return tableData.Triggers;
        }

        public override string GetDropTriggerStatement(DbTrigger trigger)
        {
            // A PostgreSQL trigger belongs to a table, so DROP TRIGGER must name it with ON.
            return "DROP TRIGGER " + QuoteObjectName(trigger.Name) + " ON " + FullQualifiedName(trigger.Schema, trigger.TableName);
        }

        protected override string GetRoutineDefinition(DbObject dbo)
        {
            var dt = SelectWithParameters(@"SELECT pg_get_functiondef(p.oid) FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
                WHERE p.proname = {0} AND n.nspname = {1}", dbo.Name, SchemaOrPublic(dbo));
            // Overloaded functions share a name, so several rows can match; the first definition
            // is returned, or an empty string when there is none.
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : string.Empty;
        }

        /// <summary>
        /// PostgreSQL's SPECIFIC_NAME is name_oid: the parameters are found through their routine.
        /// </summary>
        internal override DataTable GetPrametersAsTable(DbObject dbo)
        {
            // ordinal_position keeps the parameters in declaration order.
            return SelectWithParameters(@"SELECT p.* FROM information_schema.parameters p JOIN information_schema.routines r
                ON r.specific_schema = p.specific_schema AND r.specific_name = p.specific_name
                WHERE r.routine_name = {0} AND r.routine_schema = {1} ORDER BY p.ordinal_position", dbo.Name, SchemaOrPublic(dbo));
        }

        /// <summary>
        /// A function given as name(args) is read as a table of rows.
        /// </summary>
        public override string GetCallStatement(string call)
        {
            // Example: "my_func(1, 'a')" becomes "SELECT * FROM my_func(1, 'a')", so a
            // set-returning function shows its rows.
            return "SELECT * FROM " + call;
        }

        public override string GetExecuteStatement(DbObject dbo)
        {
            // Procedures run through CALL with an empty argument list; all other objects use the
            // base statement.
            return dbo is DbProcedure ? "CALL " + FullQualifiedName(dbo.Schema, dbo.Name) + "()" : base.GetExecuteStatement(dbo);
        }

        protected override void LoadUserList(DbObjectCollection<DbObject> dbos)
        {
            // pg_roles lists every role, including those that cannot log in; rolname keys the
            // list.
            GetDbObjectList(dbos, DbObjectType.User, "SELECT rolname, rolsuper, rolcreaterole, rolcreatedb, rolcanlogin, rolconnlimit, rolvaliduntil FROM pg_roles ORDER BY rolname", "rolname");
        }

        internal override void _GetCustomDbObjects(DbObjectCategory dboCat, DbObjectType dboType, DbObjectContainer dboParent)
        {
            // The type is compared in canonical form, but the sequences are added under dboType as
            // it was asked for.
            if (DbObjectTypes.Canonical(dboType) == DbObjectType.Sequence)
            {
                var values = new List<object>();
                var sql = "SELECT * FROM information_schema.sequences WHERE " + SchemaCondition("sequence_schema", values) + " ORDER BY sequence_schema, sequence_name";
                var dt = SelectWithParameters(sql, values.ToArray());
                foreach (DataRow row in dt.Rows)
                {
                    var seq = new DbSequence(row["sequence_schema"].ToString(), row["sequence_name"].ToString(), this);
                    seq.Properties = new DynamicDataRowObject(row);
                    dboParent[dboType].Add(seq);
                }
                return;
            }
            base._GetCustomDbObjects(dboCat, dboType, dboParent);
        }

        public override List<DbObjectCategory> GetSchemaObjects()
        {
            // The three categories are appended after the base ones.
            var cats = base.GetSchemaObjects();
            cats.Add(new DbObjectCategory("Sequences", DbObjectType.Sequence, ImageLib.Sequence16));
            cats.Add(new DbObjectCategory("Schemas", DbObjectType.Schema, ImageLib.Schema16));
            cats.Add(new DbObjectCategory("Information Schema", DbObjectType.InfoSchema, ImageLib.Documents16));
            return cats;
        }

        public override List<string> GetSupportedTypes()
        {
            return new List<string> { "integer", "bigint", "smallint", "serial", "bigserial", "numeric(18,2)", "real", "double precision", "char(10)",
                "varchar(255)", "text", "date", "time", "timestamp", "timestamptz", "interval", "boolean", "bytea", "uuid", "json", "jsonb" };
        }

        internal override string GetSqlType(Type netType)
        {
            // Strings map to unbounded text rather than varchar, byte arrays to bytea and Guid to
            // uuid; every other type falls back to the base mapping.
            if (netType == typeof(string))
                return "text";
            if (netType == typeof(byte[]))
                return "bytea";
            if (netType == typeof(Guid))
                return "uuid";
            return base.GetSqlType(netType);
        }
    }
}
