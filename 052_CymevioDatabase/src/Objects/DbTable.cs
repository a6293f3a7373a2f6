using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Objects
{
    /// <summary>
    /// A table of a database: its columns, indexes and triggers are loaded through the provider on
    /// demand; Parents and Childs hold the tables it is related to by foreign keys.
    /// </summary>
    [Serializable]
    public class DbTable : DbSchemaObject, IDbColumn
    {
        public DbTable()
        {
            Init(string.Empty, DbObjectType.Table, ImageLib.Table16);
        }

        public DbTable(string name, DatabaseProvider provider) : base(name, provider)
        {
            Init(name, DbObjectType.Table, ImageLib.Table16);
            IsDataObject = true;
        }

        public DbTable(string schema, string name, DatabaseProvider provider) : base(schema, name, provider)
        {
            Init(name, DbObjectType.Table, ImageLib.Table16);
            IsDataObject = true;
        }

        /// <summary>
        /// Describes a DataTable as a table of the provider: one column per DataColumn, typed with
        /// the provider's SQL type for the column's .NET type, the DataTable's primary key kept.
        /// </summary>
        public DbTable(DataTable table, DatabaseProvider provider) : this(table.TableName, provider)
        {
            foreach (DataColumn dc in table.Columns)
            {
                var col = new DbColumn(this);
                col.Name = dc.ColumnName;
                col.ColumnTypeName = provider != null ? provider.GetSqlType(dc.DataType) : dc.DataType.Name;
                col.NotNull = !dc.AllowDBNull;
                col.AllowDBNull = dc.AllowDBNull;
                col.AutoIncrement = dc.AutoIncrement;
                col.IsPrimaryKey = table.PrimaryKey.Contains(dc);
                col.Unique = dc.Unique;
                Columns.Add(col);
            }
            IsRead = true;
        }

        [XmlIgnore]
        public DbObjectCollection<DbObject> Columns => this[DbObjectType.Column];

        [XmlIgnore]
        public DbObjectCollection<DbObject> Indexes => this[DbObjectType.Index];

        [XmlIgnore]
        public DbObjectCollection<DbObject> Triggers => this[DbObjectType.Trigger];

        [XmlIgnore]
        public List<DbTable> Parents { get; } = new List<DbTable>();

        [XmlIgnore]
        public List<DbTable> Childs { get; } = new List<DbTable>();

        public string Comment { get; set; } = string.Empty;

        public string QuotedName => DbProvider != null ? DbProvider.QuoteObjectName(Name) : Name;

        public void LoadColumns(bool refresh)
        {
            if (DbProvider == null || (IsRead && !refresh && Columns.Count > 0))
                return;
            DbProvider.LoadTableColumns(this);
            IsRead = true;
        }

        public void LoadIndexList()
        {
            if (DbProvider == null)
                return;
            Indexes.Clear();
            DbProvider.LoadIndexes(this);
        }

        /// <summary>
        /// Columns, then indexes and triggers where the provider has them.
        /// </summary>
        public void LoadDbTable(bool refresh)
        {
            LoadColumns(refresh);
            if (DbProvider == null)
                return;
            if (DbProvider.SupportIndexes && (refresh || Indexes.Count == 0))
                LoadIndexList();
            if (DbProvider.SupportTriggers && (refresh || Triggers.Count == 0))
                DbProvider.GetTriggers(this);
        }

        public DataDocument SelectData(int maxCount)
        {
            return DbProvider.LoadData(this, DataViewStyle.Table, Schema, Name, string.Empty, 1, maxCount);
        }

        public void SaveTable(DataTable dataTable)
        {
            DbProvider.SaveTable(dataTable, this);
        }

        /// <summary>
        /// An empty DataTable of this design: one column per column, typed from its type name, the primary key kept.
        /// </summary>
        public DataTable GetAsDataTable()
        {
            var table = new DataTable(Name);
            var key = new List<DataColumn>();
            foreach (DbColumn col in Columns)
            {
                var dc = table.Columns.Add(col.Name, DatabaseProvider.GetNetType(col.ColumnTypeName));
                dc.AllowDBNull = !col.NotNull;
                dc.AutoIncrement = col.AutoIncrement;
                dc.Unique = col.Unique;
                if (col.IsPrimaryKey)
                    key.Add(dc);
            }
            table.PrimaryKey = key.ToArray();
            return table;
        }

        public string GetBaseSelectCommandText(DbTableFilter filter)
        {
            var sql = "SELECT * FROM " + QualifiedName;
            if (filter != null && !string.IsNullOrEmpty(filter.Where))
                sql += " WHERE " + filter.Where;
            return sql;
        }

        public override string GetCreateStatement(bool refresh = false)
        {
            if (refresh)
                Definition = string.Empty;
            return Definition;
        }

        public override string GetExecuteStatement()
        {
            return DbProvider != null ? DbProvider.GetSqlSelectCommand(Schema, Name, 1, 1000) : "SELECT * FROM " + QualifiedName;
        }
    }

    /// <summary>
    /// A row filter on a table: the condition of a WHERE clause.
    /// </summary>
    public class DbTableFilter
    {
        public string Where { get; set; } = string.Empty;
    }

    public class DbTableSort
    {
    }

    /// <summary>
    /// A table or view of the engine's own catalogue (information schema, system tables).
    /// </summary>
    [Serializable]
    public class DbInfoTable : DbTable
    {
        public DbInfoTable(string schema, string name, DatabaseProvider provider) : base(schema, name, provider)
        {
            DbObjectType = DbObjectType.InfoSchema;
            SubItems.Clear();
            HasChildItems = false;
            Image = ImageLib.Documents16;
        }
    }
}
