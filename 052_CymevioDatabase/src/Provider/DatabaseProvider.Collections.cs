/*
 * Builds the catalogue of tables, views, columns and procedures from DbConnection.GetSchema
 * collections. Each loader clears its target collection before refilling it, so a call replaces
 * rather than adds. Every field is read through Column, which accepts several candidate names
 * because providers label the same field differently.
 */
using System;
using System.Data;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// The catalogue read from the client's metadata collections (DbConnection.GetSchema), for
    /// engines reached through ODBC or OLE DB whose own catalogue is not known.
    /// </summary>
    public abstract partial class DatabaseProvider
    {
        /// <summary>
        /// Returns the first listed column that exists and is not DBNull, else an empty string, so
        /// TABLE_SCHEM and TABLE_SCHEMA both work and a missing column compares as empty.
        /// </summary>
        private static string Column(DataRow row, params string[] names)
        {
            foreach (var n in names)
                if (row.Table.Columns.Contains(n) && row[n] != DBNull.Value)
                    return row[n].ToString();
            return string.Empty;
        }

        /// <summary>
        /// Tables ("TABLE") or views ("VIEW") of the Tables collection.
        /// </summary>
        protected void LoadObjectsFromCollection(DbObjectType type, string tableType)
        {
            var dbos = CurrentDatabase[type];
            dbos.Clear();
            var dt = GetSchema(CollectionNames.Tables, null);
            foreach (DataRow row in dt.Rows)
            {
                // TABLE_TYPE is matched in any case; rows of any other type are skipped.
                if (!string.Equals(Column(row, "TABLE_TYPE"), tableType, StringComparison.OrdinalIgnoreCase))
                    continue;
                var schema = Column(row, "TABLE_SCHEM", "TABLE_SCHEMA");
                var name = Column(row, "TABLE_NAME");
                DbSchemaObject dbo = type == DbObjectType.View ? (DbSchemaObject)new DbView(schema, name, this) : new DbTable(schema, name, this);
                dbo.Properties = new DynamicDataRowObject(row);
                // Filtering applies only to tables and only when FilterTables is set; views are
                // kept.
                if (type == DbObjectType.Table && FilterTables && Util.SqlUtil.FilterDBObject(name))
                    continue;
                dbos.Add(dbo);
            }
        }

        protected void LoadColumnsFromCollection(DbObject dbo, DbObjectCollection<DbObject> columns)
        {
            columns.Clear();
            // An empty schema becomes a null restriction, leaving the schema unrestricted; the
            // catalogue restriction is null.
            var dt = GetSchema(CollectionNames.Columns, new string[] { null, string.IsNullOrEmpty(dbo.Schema) ? null : dbo.Schema, dbo.Name });
            var keys = GetSchema(CollectionNames.Indexes, new string[] { null, string.IsNullOrEmpty(dbo.Schema) ? null : dbo.Schema, dbo.Name });
            foreach (DataRow row in dt.Rows)
            {
                var col = new DbColumn(dbo);
                col.Name = Column(row, "COLUMN_NAME");
                col.Properties = new DynamicDataRowObject(row);
                var type = Column(row, "TYPE_NAME", "DATA_TYPE");
                col.ColumnTypeName = GetColumnTypeName(type, Column(row, "COLUMN_SIZE", "CHARACTER_MAXIMUM_LENGTH"));
                var nullable = Column(row, "IS_NULLABLE", "NULLABLE");
                // Only YES or true in any case, or 1, mean nullable, so a missing or unknown flag
                // yields NOT NULL; NULLABLE "0" gives AllowDBNull false.
                col.AllowDBNull = nullable.Equals("YES", StringComparison.OrdinalIgnoreCase) || nullable.Equals("true", StringComparison.OrdinalIgnoreCase) || nullable == "1";
                col.NotNull = !col.AllowDBNull;
                col.DefaultValue = Column(row, "COLUMN_DEF", "COLUMN_DEFAULT");
                // A column is a key when an index row names it (case-sensitive) and has
                // PRIMARY_KEY "True" or an index named PrimaryKey in any case.
                foreach (DataRow k in keys.Rows)
                    if (Column(k, "COLUMN_NAME") == col.Name && (Column(k, "PRIMARY_KEY") == "True" || Column(k, "INDEX_NAME").Equals("PrimaryKey", StringComparison.OrdinalIgnoreCase)))
                        col.IsPrimaryKey = true;
                columns.Add(col);
            }
        }

        protected void LoadProceduresFromCollection()
        {
            var dbos = CurrentDatabase[DbObjectType.Procedure];
            dbos.Clear();
            foreach (DataRow row in GetSchema(CollectionNames.Procedures, null).Rows)
            {
                var name = Column(row, "PROCEDURE_NAME");
                // A numbered name like "GetOrders;1" is cut to "GetOrders"; a ';' at position 0
                // leaves the name whole.
                var semi = name.IndexOf(';');
                var proc = new DbProcedure(Column(row, "PROCEDURE_SCHEM", "PROCEDURE_SCHEMA"), semi > 0 ? name.Substring(0, semi) : name, this);
                proc.Properties = new DynamicDataRowObject(row);
                proc.Definition = Column(row, "PROCEDURE_DEFINITION");
                dbos.Add(proc);
            }
        }
    }
}
