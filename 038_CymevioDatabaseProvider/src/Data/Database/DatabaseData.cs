/*
 * Adapts the provider's object tree to an older object model of servers, databases, views, columns
 * and foreign keys. ServerData hands out one DatabaseData per name, matched without regard to
 * case. Each DatabaseData reads its table, view, procedure, collection and relation lists from the
 * provider when first used, switching the provider to its database first. ColumnData converts to
 * and from DbColumn, and RelationData writes the ALTER TABLE statements that add or drop its
 * constraint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Mongo.Data;

namespace Cymevio.Database.Provider.Data.Database
{
    /// <summary>
    /// The server in the older object model: its databases and the one worked in. It is built
    /// from the provider's object tree (Host, CurrentDatabase).
    /// </summary>
    public class ServerData
    {
        private readonly DatabaseProvider provider;
        /// <summary>
        /// Keyed without regard to case, so Sales and sales share one DatabaseData and the lists
        /// already loaded on it.
        /// </summary>
        private readonly Dictionary<string, DatabaseData> databases = new Dictionary<string, DatabaseData>(StringComparer.OrdinalIgnoreCase);

        public ServerData(DatabaseProvider provider)
        {
            this.provider = provider;
        }

        public List<DatabaseData> Databases
        {
            get
            {
                // Calls LoadDatabaseList before every read, then maps each database node of Host
                // to its cached entry; a new List is returned each time.
                provider.LoadDatabaseList(false);
                return provider.Host[DbObjectType.Database].Select(d => Get(d.Name)).ToList();
            }
        }

        /// <summary>
        /// Resolved on every read by the provider's current name, so it follows the database
        /// switches that Load makes.
        /// </summary>
        public DatabaseData CurrentDatabase => Get(provider.CurrentDatabaseName);

        /// <summary>
        /// Creates and stores an entry on the first request; later requests return the same object.
        /// </summary>
        private DatabaseData Get(string name)
        {
            DatabaseData db;
            if (!databases.TryGetValue(name, out db))
            {
                db = new DatabaseData(name) { Provider = provider };
                databases.Add(name, db);
            }
            return db;
        }
    }

    /// <summary>
    /// A database in the older object model. Its lists are read from the provider when first
    /// used (the database is made the current one for that).
    /// </summary>
    [Serializable]
    public class DatabaseData : DbBaseData
    {
        private List<TableData> tables;
        private List<ViewData> views;
        private List<ProcedureData> procedures;
        private List<CollectionData> collections;
        private List<RelationData> relations;

        public DatabaseData()
        {
            DbObjectType = DbObjectType.Database;
        }

        public DatabaseData(string dbName) : this()
        {
            Name = dbName;
        }

        private DbObjectCollection<DbObject> Load(DbObjectType type, bool refresh)
        {
            // Switching leaves the provider on this database after the load; an empty Name skips
            // the switch and reads from whatever database is current. Provider must be set before
            // this runs.
            if (Provider.CurrentDatabaseName != Name && Name.Length > 0)
                Provider.ChangeDatabase(Name);
            return Provider.GetDbObjects(type, Provider.CurrentDatabase, refresh);
        }

        [Browsable(false)]
        public List<TableData> Tables
        {
            get
            {
                // A null list means it has not been read yet; an empty list counts as loaded and
                // is not read again.
                if (tables == null)
                    Refresh(DbObjectType.Table);
                return tables;
            }
        }

        [Browsable(false)]
        public List<ViewData> Views
        {
            get
            {
                if (views == null)
                    Refresh(DbObjectType.View);
                return views;
            }
        }

        [Browsable(false)]
        public List<ProcedureData> Procedures
        {
            get
            {
                if (procedures == null)
                    Refresh(DbObjectType.Procedure);
                return procedures;
            }
        }

        [Browsable(false)]
        public List<CollectionData> Collections
        {
            get
            {
                if (collections == null)
                    Refresh(DbObjectType.Collection);
                return collections;
            }
        }

        [Browsable(false)]
        public List<RelationData> Relations
        {
            get
            {
                if (relations == null)
                    Refresh(DbObjectType.Relation);
                return relations;
            }
        }

        /// <summary>
        /// Reads one list again from the database.
        /// </summary>
        public void Refresh(DbObjectType type)
        {
            // Always reloads with refresh true and replaces the cached list for that type; any
            // other type is loaded but not stored.
            var dbos = Load(type, true);
            switch (type)
            {
                case DbObjectType.Table:
                    tables = dbos.Select(d => new TableData(d.Schema, d.Name, Provider) { Properties = d.Properties }).ToList();
                    break;
                case DbObjectType.View:
                    views = dbos.Select(d => new ViewData(d.Name) { Schema = d.Schema, Provider = Provider, Definition = d.Definition, Properties = d.Properties }).ToList();
                    break;
                case DbObjectType.Procedure:
                    procedures = dbos.Select(d => new ProcedureData(d.Schema, d.Name, Provider) { Schema = d.Schema, Properties = d.Properties }).ToList();
                    break;
                case DbObjectType.Collection:
                    collections = dbos.Select(d => new CollectionData(d.Name, Provider) { Properties = d.Properties }).ToList();
                    break;
                case DbObjectType.Relation:
                    relations = new List<RelationData>();
                    // Expects each relation's Tag to be an object array holding the parent table,
                    // the parent columns, the child columns and the child table, in that order. A
                    // multi-column key becomes one RelationData per column pair, all with the same
                    // name, so two pairs give two entries.
                    foreach (RelationData rel in dbos.OfType<RelationData>())
                    {
                        var info = (object[])rel.Tag;
                        var pCols = (List<string>)info[1];
                        var cCols = (List<string>)info[2];
                        // Columns are paired by position, so the child list must be at least as
                        // long as the parent list.
                        for (int i = 0; i < pCols.Count; i++)
                            relations.Add(new RelationData { Name = rel.Name, ParentTable = (string)info[0], ParentColumn = new ColumnData { Name = pCols[i] }, ChildTable = (string)info[3], ChildColumn = new ColumnData { Name = cCols[i] } });
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// A column in the older object model.
    /// </summary>
    [Serializable]
    public class ColumnData
    {
        /// <summary>
        /// Each new column gets a fresh Guid, including those made by the DbColumn conversion.
        /// </summary>
        public Guid Identity { get; set; } = Guid.NewGuid();
        public string Name { get; set; } = string.Empty;
        public string ColumnTypeName { get; set; } = string.Empty;
        public string DefaultValue { get; set; } = string.Empty;
        public bool NotNull { get; set; }

        /// <summary>
        /// The opposite of NotNull.
        /// </summary>
        public bool AllowDBNull
        {
            get => !NotNull;
            set => NotNull = !value;
        }

        public bool Unique { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool AutoIncrement { get; set; }
        /// <summary>
        /// A column is a foreign key exactly when ParentColumn is set; ParentTable on its own does
        /// not count.
        /// </summary>
        public bool IsForeignKey => ParentColumn != null;
        public string ParentTable { get; set; } = string.Empty;

        /// <summary>
        /// The referenced column of a foreign key (its ParentTable names the table).
        /// </summary>
        public ColumnData ParentColumn { get; set; }

        public override string ToString()
        {
            return Name;
        }

        // The column dialog (058) edits this model; the column commands (055) hand it and take back DbColumns.
        public static implicit operator ColumnData(DbColumn col)
        {
            // NotNull is true if the source says NotNull or disallows nulls; foreign-key and
            // identity values are not carried over.
            return col == null ? null : new ColumnData { Name = col.Name, ColumnTypeName = col.ColumnTypeName, DefaultValue = col.DefaultValue, NotNull = col.NotNull || !col.AllowDBNull, IsPrimaryKey = col.IsPrimaryKey, AutoIncrement = col.AutoIncrement, Unique = col.Unique };
        }

        public static implicit operator DbColumn(ColumnData col)
        {
            // AllowDBNull is written as the negation of NotNull, so the two agree in the resulting
            // DbColumn.
            return col == null ? null : new DbColumn { Name = col.Name, ColumnTypeName = col.ColumnTypeName, DefaultValue = col.DefaultValue, NotNull = col.NotNull, AllowDBNull = col.AllowDBNull, IsPrimaryKey = col.IsPrimaryKey, AutoIncrement = col.AutoIncrement, Unique = col.Unique };
        }
    }

    /// <summary>
    /// A view in the older model; its Columns start as an empty container and are hidden from
    /// property grids.
    /// </summary>
    [Serializable]
    public class ViewData : DbBaseData
    {
        public ViewData()
        {
            DbObjectType = DbObjectType.View;
        }

        public ViewData(string viewName) : this()
        {
            Name = viewName;
        }

        [Browsable(false)]
        public Trigger.ColumnDataContainer Columns { get; set; } = new Trigger.ColumnDataContainer();
    }

    /// <summary>
    /// A foreign key: ChildTable(ChildColumn) refers to ParentTable(ParentColumn).
    /// </summary>
    [Serializable]
    public class RelationData : DbObject
    {
        public RelationData()
        {
            DbObjectType = DbObjectType.Relation;
        }

        public string ParentTable { get; set; } = string.Empty;
        public ColumnData ParentColumn { get; set; } = new ColumnData();
        public string ChildTable { get; set; } = string.Empty;
        public ColumnData ChildColumn { get; set; } = new ColumnData();

        public string GetAddCommand(DatabaseProvider provider)
        {
            // Covers one column pair. For FK1 from Orders(CustId) to Customers(Id), it gives ALTER
            // TABLE Orders ADD CONSTRAINT FK1 FOREIGN KEY (CustId) REFERENCES Customers (Id), with
            // each name passed through QuoteObjectName.
            return "ALTER TABLE " + provider.QuoteObjectName(ChildTable) + " ADD CONSTRAINT " + provider.QuoteObjectName(Name)
                + " FOREIGN KEY (" + provider.QuoteObjectName(ChildColumn.Name) + ") REFERENCES " + provider.QuoteObjectName(ParentTable)
                + " (" + provider.QuoteObjectName(ParentColumn.Name) + ")";
        }

        public string GetDropCommand(DatabaseProvider provider)
        {
            // Drops the constraint by name on the child table only; the columns are not needed.
            return "ALTER TABLE " + provider.QuoteObjectName(ChildTable) + " DROP CONSTRAINT " + provider.QuoteObjectName(Name);
        }
    }
}
