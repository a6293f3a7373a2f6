/*
 * Represents one database as a node in the object tree, and keeps a list of databases looked up by
 * name. DBase builds on DbSchemaObject's per-type object collections. Init marks it as a Database
 * with child items. It keeps a schema DataSet that stays empty until DbSchema is first read, when
 * the provider fills it. Dispose empties the per-type dictionary, and DatabaseCollection finds,
 * replaces or appends databases by a case-insensitive name.
 */
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;

namespace Cymevio.Database.Objects
{
    [Serializable()]
    public class DBase : DbSchemaObject, System.IDisposable
    {
        private System.Data.DataSet _dbSchema;
        private bool _systemDatabase = false;
        private bool _isDisposed = false;
        public string _Size = string.Empty;
        public string _DatabasePath = string.Empty;

        public DBase()
        {
            Init();
        }

        /// <summary>
        /// Provider and DbProvider share one field, so this sets the provider that DbSchema and the
        /// container lookups use.
        /// </summary>
        public DBase(string dbName, DatabaseProvider provider)
        {
            Provider = provider;
            Name = dbName;
            Init();
        }

        [Browsable(false)]
        public DataSet DbSchema
        {
            get
            {
                // Init resets the set so it has no tables, so the first read replaces it with
                // DbProvider._GetSchema(). A result that still has no tables is fetched again on
                // the next read.
                if (_dbSchema == null)
                    _dbSchema = new DataSetEx();

                if (_dbSchema.Tables.Count == 0)
                    _dbSchema = DbProvider._GetSchema();

                return _dbSchema;
            }
            set { _dbSchema = value; }
        }

        #region initializer

        public override void Init()
        {
            Image = Cymevio.Database.Provider.ImageLib.Db16;
            DbObjectType = DbObjectType.Database;
            HasChildItems = true;

            if (_dbSchema == null)
                _dbSchema = new DataSetEx();

            _dbSchema.EnforceConstraints = false;
            _dbSchema.Reset();
        }

        #endregion initializer

        [System.ComponentModel.Browsable(false)]
        public bool IsSystemDatabase
        {
            get { return _systemDatabase; }
            set { _systemDatabase = value; }
        }

        [Category("Size")]
        [ReadOnly(true)]
        public string Size
        {
            get { return _Size; }
            set { _Size = value; }
        }

        [Category("Common")]
        [ReadOnly(true)]
        public string DatabasePath
        {
            get { return _DatabasePath; }
            set { _DatabasePath = value; }
        }

        public void Dispose()
        {
            if (!_isDisposed)
            {
                // The flag makes a second Dispose do nothing. Only the per-type collections are
                // cleared; the schema DataSet is kept.
                GetDbObjects().Clear();
            }
            _isDisposed = true;
        }
    }

    public class DatabaseCollection<T> : DbObjectCollection<DBase>
    {
        public DBase this[string name]
        {
            get
            {
                foreach (DBase dbo in this)
                {
                    if (dbo.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                        return dbo;
                }
                return null;
            }
            set
            {
                // Replaces the first case-insensitive match at its own index, or appends when no
                // name matches.
                DBase dbo = this[name];
                if (dbo != null)
                    this[IndexOf(dbo)] = value;
                else
                    Add(value);
            }
        }
    }
}
