using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Data;

namespace Cymevio.Database.Provider.Mongo.Data
{
    /// <summary>
    /// A collection of a document store: its documents are read as a tree, its indexes through
    /// the provider. The sizes are those the store reports for it. It is a table to the code that
    /// draws or lists tables (its fields are the columns).
    /// </summary>
    [Serializable]
    public class DbCollection : DbTable
    {
        public DbCollection()
        {
            Init();
        }

        public DbCollection(string docName, DatabaseProvider provider) : base(docName, provider)
        {
            Name = docName;
            Init();
        }

        public override void Init()
        {
            IsDataObject = true;
            DbObjectType = DbObjectType.Collection;
            HasChildItems = true;
            Image = ImageLib.Collection16;
        }

        [Category("Size")] public object StorageSize { get; set; }
        [Category("Size")] public object SizeStr { get; set; }
        [Category("Size")] public object TotalIndexSize { get; set; }
        [Category("Common")] public object NameSpace { get; set; }
        [Category("Common")] public object Flags { get; set; }
        [Category("Common")] public object PaddingFactor { get; set; }

        [Browsable(false)]
        public new IEnumerable<MongoDbIndex> Indexes => this[DbObjectType.Index].OfType<MongoDbIndex>();

        public new void LoadIndexList()
        {
            DbProvider.GetDbObjects(DbObjectType.Index, this, true);
        }

        public new void LoadDbTable(bool refresh)
        {
            DbProvider.GetDbObjects(DbObjectType.Column, this, refresh);
        }

        public DataDocument SelectData(int start, int count)
        {
            return DbProvider.LoadData(this, DataViewStyle.Tree, Schema, Name, string.Empty, start, count);
        }

        public string DropAllIndexes()
        {
            return ((MongoProvider)DbProvider).DropAllIndexes(this);
        }

        public string ReIndex()
        {
            return ((MongoProvider)DbProvider).ReIndex(this);
        }
    }

    [Serializable]
    public class MongoDbIndex : DbIndex
    {
        public MongoDbIndex()
        {
        }

        public MongoDbIndex(string name) : base(name)
        {
        }

        /// <summary>
        /// The index key document, e.g. { "name" : 1 }.
        /// </summary>
        public string Key { get; set; } = string.Empty;

        /// <summary>
        /// The collection the index belongs to, as database.collection.
        /// </summary>
        public string NameSpace { get; set; } = string.Empty;

        /// <summary>
        /// The indexed fields, comma separated.
        /// </summary>
        public string ColumnsAsString => string.Join(", ", Columns);

        public bool Sparse { get; set; }

        public bool DropDups { get; set; }

        /// <summary>
        /// The index was read from the server (not only defined here).
        /// </summary>
        public bool IsRead { get; set; }
    }

    /// <summary>
    /// A collection in the older object model.
    /// </summary>
    [Serializable]
    public class CollectionData : DbBaseData
    {
        public CollectionData(string collName, DatabaseProvider provider)
        {
            Name = collName;
            Provider = provider;
            DbObjectType = DbObjectType.Collection;
        }

        public CollectionType CollectionType { get; set; } = CollectionType.General;
        public long CountAsNumber { get; set; }
        public long StorageSize { get; set; }
        public bool IsSystemCollection => Name.StartsWith("system.", StringComparison.Ordinal);

        [Browsable(false)]
        public List<IndexData> Indexes { get; } = new List<IndexData>();
    }
}
