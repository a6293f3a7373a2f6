/*
 * Extends DbObject with one lazily created object collection per object type; DbSchemaObject and
 * DBase build on it. The type indexer creates and stores an empty collection on first access.
 * GetObjects fills a collection from the provider when it is empty or a refresh is requested. The
 * create statement is built from the type and QualifiedName rather than from Definition.
 */
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace Cymevio.Database.Objects
{
    public class DbObjectContainer : DbObject
    {
        bool _LoadObjectsShield = false;
        bool getShield = false;

        #region Properties
        private Dictionary<DbObjectType, DbObjectCollection<DbObject>> _objects = new Dictionary<DbObjectType, DbObjectCollection<DbObject>>();
        #endregion Properties

        public override string GetCreateStatement(bool refresh = false)
        {
            return "CREATE " + DbObjectType.ToString() + " " + QualifiedName;
        }

        public override string GetExecuteStatement()
        {
            throw new System.NotImplementedException();
        }

        #region constructor

        public DbObjectContainer()
        {
        }

        public DbObjectContainer(DataRow row)
        {
            Properties = new DynamicDataRowObject(row);
        }

        public DbObjectContainer(string name, DatabaseProvider provider)
        {
            DbProvider = provider;
            Name = name;
        }

        public DbObjectContainer(string schema, string name, DatabaseProvider provider)
        {
            DbProvider = provider;
            Name = name;
            Schema = schema;

            // Going through the QualifiedName setter also sets DisplayName to the qualified name.
            if (provider != null)
                QualifiedName = provider.FullQualifiedName(schema, name);
        }

        public DbObjectContainer(string name, DbObjectType oType, Image img)
        {
            Init(name, oType, img);
        }

        public DbObjectContainer(DbObject parentdbo, string name, DbObjectType dboType, Image img)
        {
            ParentData = parentdbo;
            Init(name, dboType, img);
        }
        #endregion constructor

        public Dictionary<DbObjectType, DbObjectCollection<DbObject>> GetDbObjects()
        {
            return _objects;
        }

        public DbObjectCollection<DbObject> this[DbObjectType dboType]
        {
            get
            {
                DbObjectCollection<DbObject> dbos;
                // The key is the value DbObjectTypes.Canonical returns, so the lookup and the
                // stored collection use the same key.
                dboType = DbObjectTypes.Canonical(dboType);
                if (!_objects.TryGetValue(dboType, out dbos))
                {
                    dbos = new DbObjectCollection<DbObject>();
                    _objects.Add(dboType, dbos);
                }
                return dbos;
            }
        }

        public DbObjectCollection<DbObject> GetObjects(DbObjectCategory dbo, DbObjectType dboType, DbObjectContainer parent, bool refresh)
        {
            DbObjectCollection<DbObject> dbos = this[dboType];

            // The non-short-circuit operators here still give the plain logical result. Without a
            // provider the cached collection is returned unchanged, even when refresh is true.
            bool dbosEmpty = (dbos.Count == 0) | refresh;

            if (DbProvider != null & dbosEmpty)
            {
                getShield = true;

                // The cached collection is emptied first. The method then returns whatever the
                // provider returns and does not store it in the dictionary. The last argument is
                // always true on this path.
                dbos.Clear();

                dbos = DbProvider._GetDbObjects(dbo, dboType, parent, dbosEmpty);
                getShield = false;
            }
            return dbos;
        }
    }
}
