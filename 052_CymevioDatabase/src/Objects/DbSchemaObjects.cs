/*
 * Defines the schema-level objects of the object tree besides tables: views, indexes, procedures,
 * functions, triggers and sequences. Each constructor calls Init with the name, object type and
 * icon. The constructors that take a provider also hand schema and name to the base. Statements
 * come from the attached provider, with generic SQL used when there is none. Index and trigger
 * drops send their own statement through the provider's ExecuteNonQuery.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Objects
{
    /// <summary>
    /// A view; its columns are loaded through the provider, its definition is the view's SELECT.
    /// </summary>
    [Serializable]
    public class DbView : DbSchemaObject, IDbColumn
    {
        /// <summary>
        /// Leaves the name empty and, unlike the provider constructor, does not set IsDataObject.
        /// </summary>
        public DbView()
        {
            Init(string.Empty, DbObjectType.View, ImageLib.View16);
        }

        public DbView(string schema, string name, DatabaseProvider provider) : base(schema, name, provider)
        {
            Init(name, DbObjectType.View, ImageLib.View16);
            IsDataObject = true;
        }

        /// <summary>
        /// The columns are the child objects filed under DbObjectType.Column. XmlIgnore keeps this
        /// view of them out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public DbObjectCollection<DbObject> Columns => this[DbObjectType.Column];

        /// <summary>
        /// IsRead is set even without a provider, so a detached view counts as read and has no
        /// columns.
        /// </summary>
        public void LoadViewColumns()
        {
            DbProvider?.LoadViewColumns(this);
            IsRead = true;
        }

        public DataDocument SelectData(int maxCount)
        {
            // Requires DbProvider to be set, because it is used without a null check. Reads the
            // view as a table, limited by maxCount.
            return DbProvider.LoadData(this, DataViewStyle.Table, Schema, Name, string.Empty, 1, maxCount);
        }

        public override string GetExecuteStatement()
        {
            // Without a provider, the fallback is an unbounded SELECT * on the qualified name.
            return DbProvider != null ? DbProvider.GetSqlSelectCommand(Schema, Name, 1, 1000) : "SELECT * FROM " + QualifiedName;
        }
    }

    [Serializable]
    public class DbIndex : DbSchemaObject
    {
        public DbIndex()
        {
            Init(string.Empty, DbObjectType.Index, ImageLib.Indexes16);
        }

        public DbIndex(string name) : this()
        {
            Name = name;
        }

        public DbIndex(string schema, string indexName, DatabaseProvider provider) : base(schema, indexName, provider)
        {
            Init(indexName, DbObjectType.Index, ImageLib.Indexes16);
        }

        public string TableName { get; set; } = string.Empty;

        public List<string> Columns { get; set; } = new List<string>();

        public bool Unique { get; set; }

        public bool PrimaryKey { get; set; }

        public bool Clustered { get; set; }

        /// <summary>
        /// A Definition already read from the database takes precedence. Otherwise the statement is
        /// built from TableName and Columns. For example, Unique, Name ix1, TableName t and Columns
        /// a, b give CREATE UNIQUE INDEX ix1 ON &lt;qualified t&gt; (&lt;a&gt;, &lt;b&gt;), where
        /// the provider quotes each column but not the index name.
        /// </summary>
        public override string GetCreateStatement(bool refresh = false)
        {
            if (!string.IsNullOrEmpty(Definition))
                return Definition;
            // The index's own Schema qualifies the table name.
            var table = DbProvider != null ? DbProvider.FullQualifiedName(Schema, TableName) : TableName;
            var cols = new List<string>();
            // An empty Columns list produces empty parentheses.
            foreach (var c in Columns)
                cols.Add(DbProvider != null ? DbProvider.QuoteObjectName(c) : c);
            return "CREATE " + (Unique ? "UNIQUE " : "") + "INDEX " + Name + " ON " + table + " (" + string.Join(", ", cols) + ")";
        }

        /// <summary>
        /// The other providers get DROP INDEX with only the qualified index name. The MySQL form
        /// quotes the table name but does not qualify it with a schema.
        /// </summary>
        public override string GetDropStatement()
        {
            // MySQL and MariaDB name the index's table.
            return "DROP INDEX " + QualifiedName + (DbProvider is Cymevio.Database.Provider.MySQL.MySQLProvider ? " ON " + DbProvider.QuoteObjectName(TableName) : string.Empty);
        }

        /// <summary>
        /// As a column, an index is dropped with its own statement; an error reaches the caller.
        /// </summary>
        public override bool Drop()
        {
            // With no provider, nothing runs but true is still returned.
            DbProvider?.ExecuteNonQuery(GetDropStatement());
            return true;
        }
    }

    /// <summary>
    /// A stored procedure. Parameters are read through the provider.
    /// </summary>
    [Serializable]
    public class DbProcedure : DbSchemaObject
    {
        public DbProcedure()
        {
            Init(string.Empty, DbObjectType.Procedure, ImageLib.Procedure16);
        }

        public DbProcedure(string schema, string name, DatabaseProvider provider) : base(schema, name, provider)
        {
            Init(name, DbObjectType.Procedure, ImageLib.Procedure16);
        }

        /// <summary>
        /// Asks the provider on each access and is null when there is no provider.
        /// </summary>
        public System.Data.DataTable Parameters => DbProvider?.GetPrametersAsTable(this);

        public override string GetExecuteStatement()
        {
            // The fallback passes no arguments.
            return DbProvider != null ? DbProvider.GetExecuteStatement(this) : "EXEC " + QualifiedName;
        }
    }

    [Serializable]
    public class DbFunction : DbSchemaObject
    {
        public DbFunction()
        {
            Init(string.Empty, DbObjectType.Function, ImageLib.Function16);
        }

        public DbFunction(string schema, string name, DatabaseProvider provider) : base(schema, name, provider)
        {
            Init(name, DbObjectType.Function, ImageLib.Function16);
        }

        public override string GetExecuteStatement()
        {
            // The fallback calls the function with an empty argument list.
            return DbProvider != null ? DbProvider.GetExecuteStatement(this) : "SELECT " + QualifiedName + "()";
        }
    }

    [Serializable]
    public class DbTrigger : DbSchemaObject
    {
        public DbTrigger()
        {
            Init(string.Empty, DbObjectType.Trigger, ImageLib.Trigger16);
        }

        public DbTrigger(string schema, string name, DatabaseProvider provider) : base(schema, name, provider)
        {
            Init(name, DbObjectType.Trigger, ImageLib.Trigger16);
        }

        public string TableName { get; set; } = string.Empty;

        public string OwnerName { get; set; } = string.Empty;

        public override string GetDropStatement()
        {
            // The provider builds the statement, since it may need TableName or OwnerName. Without
            // one, a plain DROP TRIGGER on the qualified name is used.
            return DbProvider != null ? DbProvider.GetDropTriggerStatement(this) : "DROP TRIGGER " + QualifiedName;
        }

        /// <summary>
        /// As an index, a trigger is dropped with its own statement; an error reaches the caller.
        /// </summary>
        public override bool Drop()
        {
            // Returns true also when no provider is attached and nothing ran.
            DbProvider?.ExecuteNonQuery(GetDropStatement());
            return true;
        }
    }

    [Serializable]
    public class DbSequence : DbSchemaObject
    {
        /// <summary>
        /// A sequence can only be built with schema, name and provider; it has no parameterless
        /// constructor.
        /// </summary>
        public DbSequence(string schema, string name, DatabaseProvider provider) : base(schema, name, provider)
        {
            Init(name, DbObjectType.Sequence, ImageLib.Sequence16);
        }
    }
}
