/*
 * Defines the base node for database objects in the tree. It holds a name with an optional schema,
 * the provider that quotes, defines and drops the object, display data such as an image and
 * display text, and sub-category nodes. QualifiedName and Definition are computed lazily and
 * cached in fields. Later changes to Schema, Name or the provider therefore do not reach a value
 * already cached. SQL text comes from a chain: GetCreateStatement defaults to Definition,
 * GetAlterStatement rewrites its leading CREATE, and GetDropStatement builds DROP from the type
 * and QualifiedName. DbObjectCategory is a DbObject used as a grouping node that also stores type,
 * editor, column and info-table names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Resources;

using System.Data;
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using System.Linq;
using Cymevio.Common.Data;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace Cymevio.Database.Objects
{
    [Serializable()]
    public abstract class DbObject: BaseDbObject, IDbObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Derived classes override these. The default create text is whatever Definition yields,
        /// which may include a provider fetch; refresh is ignored here.
        /// </summary>
        public virtual string GetExecuteStatement() { return string.Empty; }
        public virtual string GetCreateStatement(bool refresh = false) { return Definition; }

        private string _moduleName = string.Empty;
        private string _schemaName = string.Empty;
        
        private string _category = string.Empty;
        private Type _editorType;
        private string _id = string.Empty;
        private string name = string.Empty;
        private DbObjectCategory _parentObjectName;
        private string _DisplayText = string.Empty;
        private string _QualifiedName = string.Empty;
        private string _dataSource = string.Empty;
        private string _Connection = string.Empty;
        private string description = string.Empty;
        DatabaseProvider dbProvider;
        private object _Tag = null;
        private DbObjectType dbObjectType = DbObjectType.None;
        public string DbObjectTypeName = string.Empty;
        private string _Group = string.Empty;
        private DbObject _ParentData;
        private bool _HasChildItems;
        private Image _Image;
        private int _ImageIndex = 0;
        private string _ImageKey = "Default";

        private string _Definition = string.Empty;
        /// <summary>
        /// Raised while the Definition getter's provider fetch runs, so that the fetch cannot start
        /// itself again.
        /// </summary>
        private bool _defCallShield = false;
        private bool isRead = false;

        private List<DbObjectCategory> _DbObjectItems = new List<DbObjectCategory>();


        DataTable propertiesTable;
        DataTable parentTable;
        DynamicDataRowObject _Property;

        object _PropertiesData;

        #region constructor

        public DbObject()
        {
        }

        public DbObject(string schema, string name, DatabaseProvider provider)
        {
            Init(schema, name, provider);
        }

        public DbObject(string name, DbObjectType oType, Image img)
        {
            Init(name, oType, img);
        }

        /// <summary>
        /// ParentData is set before Init runs. Each category Init builds gets this object as its
        /// own parent.
        /// </summary>
        public DbObject(DbObject parentdbo, string name, DbObjectType dboType, Image img)
        {
            ParentData = parentdbo;
            Init(name, dboType, img);
        }

        #endregion constructor

        #region initializer

        public virtual void Init() { }

        public virtual void Init(string schema, string name, DatabaseProvider provider)
        {
            DbProvider = provider;
            Name = name;
            Schema = schema;            
        }

        /// <summary>
        /// For a Table this adds Columns, Indexes and Triggers categories; for a Collection,
        /// Columns and Indexes; for any other type, nothing. The constructors call this virtual
        /// method, so an override runs before the derived constructor body. Categories are
        /// appended, so a second call adds a duplicate set.
        /// </summary>
        internal virtual void Init(string name, DbObjectType oType, Image img)
        {
            Name = name;
            DbObjectType = oType;
            Image = img;

            if (oType == DbObjectType.Table)
            {
                SubItems.Add(new DbObjectCategory(this, "Columns", DbObjectType.Column, (Image)ImageLib.Column16));
                SubItems.Add(new DbObjectCategory(this, "Indexes", DbObjectType.Index, (Image)ImageLib.Indexes16));
                SubItems.Add(new DbObjectCategory(this, "Triggers", DbObjectType.Trigger, (Image)ImageLib.Trigger16));
            }
            else if (oType == DbObjectType.Collection)
            {
                SubItems.Add(new DbObjectCategory(this, "Columns", DbObjectType.Column, (Image)ImageLib.Column16));
                SubItems.Add(new DbObjectCategory(this, "Indexes", DbObjectType.Index, (Image)ImageLib.Indexes16));
            }
        }

        #endregion initializer

        [Browsable(false)]
        public bool IsDataObject
        {
            get;
            set;
        }

        [Browsable(false)]
        public string ModuleName
        {
            get { return _moduleName; }
            set { _moduleName = value; }
        }

        [Category("Common")]
        [XmlIgnore]
        [ReadOnly(true)]
        public String Schema
        {
            get { return _schemaName; }
            set
            {
                // Notifies only on a real change; assigning the same text raises nothing. A
                // QualifiedName already cached does not follow a new schema.
                if (_schemaName != value)
                {
                    _schemaName = value;
                    OnPropertyChanged("Schema");
                }
            }
        }

        [Category("Common")]
        [XmlIgnore]
        [ReadOnly(true)]
        public String Category
        {
            get { return _category; }
            set
            {
                // A null value is ignored, so Category keeps its previous text and never becomes
                // null.
                if (value != null)
                    _category = value;
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type EditorType
        {
            get { return _editorType; }
            set { _editorType = value; }
        }


        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DbObjectCategory ParentObjectName
        {
            get { return _parentObjectName; }
            set { _parentObjectName = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [Category("Common")]
        [ReadOnly(true)]
        public string Name
        {
            get { return name; }
            set
            {
                // Trailing whitespace is trimmed, so "Orders  " is stored as "Orders". Leading
                // spaces stay, and null stays null.
                name = value;
                if (name != null)
                    name = name.TrimEnd();
            }
        }

        [Category("Common")]
        [ReadOnly(true)]
        public string FullName
        {
            get
            {
                if (!String.IsNullOrEmpty(Schema))
                    return Schema + "." + Name;
                else
                    return Name;
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public virtual string DisplayName
        {
            get
            {
                // Falls back to Name only while the display text is the empty string. Note that
                // the QualifiedName setter also writes this display text.
                if (_DisplayText == "")
                    return name;
                else
                    return _DisplayText;
            }
            set { _DisplayText = value; }
        }

        private string _NormalizedName;

        /// <summary>
        /// The name as it goes into SQL: the value set, else QualifiedName (quoted and, where the
        /// engine has schemas, qualified by the schema).
        /// </summary>
        [Category("Common")]
        [XmlIgnore]
        public string NormalizedName
        {
            get => string.IsNullOrEmpty(_NormalizedName) ? QualifiedName : _NormalizedName;
            set => _NormalizedName = value;
        }

        [Category("Common")]
        [Browsable(false)]
        [XmlIgnore]
        public String QualifiedName {

            get
            {
                // Once a non-empty value is cached it is returned as it is. Changing Schema, Name
                // or DbProvider afterwards does not update it; assigning an empty string makes it
                // recompute.
                if (_QualifiedName != string.Empty)
                    return _QualifiedName;

                // Without a provider the schema is left out: Schema "dbo" and Name "Orders" give
                // "Orders", whereas FullName gives "dbo.Orders". An empty Name leaves the cache
                // empty, so the next read tries again.
                if (DbProvider == null)
                    _QualifiedName = Name;
                else
                    _QualifiedName = DbProvider.FullQualifiedName(Schema, Name);

                return _QualifiedName;
            }
            set
            {
                _QualifiedName = value;
                // Null or empty makes the setter compute the value at once. It uses Name when
                // there is no provider or the provider returns null, and the result also becomes
                // DisplayName.
                if (string.IsNullOrEmpty(_QualifiedName))
                    _QualifiedName = DbProvider?.FullQualifiedName(Schema, Name) ?? Name;
                DisplayName = _QualifiedName;
            }
        }

        [Category("Data")]
        public String DataSource
        {
            get
            {
                return _dataSource;
            }
            set
            {
                if (_dataSource != value)
                {
                    _dataSource = value;

                    //this code conect dso objects to datasets
                    if (_dataSource.EndsWith(".dset") && _dataSource.Split(new char[] { '.' }).Length == 2)
                    {
                        // Only a value with exactly one dot that ends in ".dset" gets the prefix.
                        // "Sales.dset" becomes "DataSets.Sales.dset", while "X.Sales.dset" and
                        // "Sales" are stored as given.
                        _dataSource = "DataSets." + _dataSource;
                    }

                    OnPropertyChanged("DataSource");
                }
            }
        }


        [XmlIgnore]
        [Category("Common")]
        [ReadOnly(true)]
        public string Connection
        {
            get
            {
                // A non-empty DataSource takes precedence, so the value assigned below is only
                // seen while DataSource is empty.
                if (DataSource != String.Empty)
                    return DataSource;
                else
                    return _Connection;
            }
            set
            {
                _Connection = value;
                // The event is raised on every assignment, even when the value has not changed.
                OnPropertyChanged("Connection");

            }
        }

        [Category("Common")]
        [ReadOnly(true)]
        [XmlIgnore]
        public virtual string Description
        {
            get { return description; }
            set
            {
                description = value;
            }
        }

        [Obsolete("Use DbProvider")]
        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DatabaseProvider Provider
        {
            // Shares its field with DbProvider, so both names read and write the same provider.
            get { return dbProvider; }
            set { dbProvider = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public DatabaseProvider DbProvider
        {
            get { return dbProvider; }
            set { dbProvider = value; }
        }

        [Category("Common")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DbObjectType DbObjectType
        {
            get { return dbObjectType; }
            set { dbObjectType = value; }

        }

        [XmlIgnore]
        [Category("Common")]
        [Browsable(false)]
        public String Group
        {
            get { return _Group; }
            set { _Group = value; }
        }

        [Category("Common")]
        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DbObject ParentData
        {
            get { return _ParentData; }
            set { _ParentData = value; }
        }

        [Category("Common")]
        [Browsable(false)]
        [XmlIgnore]
        public bool HasChildItems
        {
            get { return _HasChildItems; }
            set { _HasChildItems = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image Image
        {
            get { return _Image; }
            set { _Image = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image ImageLarge
        {
            // Shares _Image with Image; there is no separate large picture.
            get { return _Image; }
            set { _Image = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ImageIndex
        {
            get { return _ImageIndex; }
            set { _ImageIndex = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ImageKey
        {
            get { return _ImageKey; }
            set { _ImageKey = value; }
        }

        [XmlIgnore]
        [Category("Common")]
        public string Definition
        {
            get
            {
                if (_Definition == "" && DbProvider != null && !_defCallShield)
                    try
                    {
                        // A fetch starts only when nothing is cached, a provider is set and no
                        // fetch is already running. A provider that reads Definition during its
                        // own work gets the cached text instead of another call.
                        _defCallShield = true;

                        // If GetDefinition throws, the error is swallowed and the cache stays
                        // empty, so the next read tries again. The finally block always lowers the
                        // shield.
                        _Definition = DbProvider.GetDefinition(this);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        _defCallShield = false;
                    }

                return _Definition;
            }
            set
            {
                // A non-empty value stops later reads from asking the provider.
                _Definition = value;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool IsRead
        {
            get { return isRead; }
            set { isRead = value; }
        }

        #region DataObjectAttributes

        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable PropertiesTable
        {
            get { return propertiesTable; }
            set { propertiesTable = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable ParentDataTable
        {
            get { return parentTable; }
            set { parentTable = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DynamicDataRowObject Properties
        {
            get { return _Property; }
            set { _Property = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object PropertiesData
        {
            get { return _PropertiesData; }
            set { _PropertiesData = value; }
        }

        #endregion DataObjectAttributes

        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsSelected
    {
            get;
            set;
        }

        [Browsable(false)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<DbObjectCategory> SubItems
        {
            get { return _DbObjectItems; }
            set { _DbObjectItems = value; }
        }

        public void SetProperties(DataRow row)
        {
            // Wraps the row for Properties; no other member is filled from it.
            Properties = new DynamicDataRowObject(row);
        }

        public override string GetDefinition()
        {
            // Unlike the Definition getter, this always refetches and lets provider exceptions
            // through. If the provider returns an empty string, reading Definition for the return
            // value makes a second fetch; a null result is returned as null.
            if (DbProvider == null)
            {
                return string.Empty;
            }
            else
            {
                Definition = DbProvider?.GetDefinition(this);
                return Definition;
            }
        }

        public virtual string GetDropStatement()
        {
            // Uses the enum name as the keyword, so a Table named Orders with no provider yields
            // "DROP Table Orders".
            return  "DROP " + DbObjectType.ToString() + " " + QualifiedName;
        }

        public virtual bool Drop()
        {
            try
            {
                // Returns true even when DbProvider is null and nothing is dropped. It returns
                // false only when the provider call throws.
                DbProvider?.DropDbObject(QualifiedName, DbObjectType);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override string ToString()
        {
            // Gives the same text as FullName.
            if (!String.IsNullOrEmpty(Schema))
                return Schema + "." + Name;
            else
                return Name;
        }

        public override string GetAlterStatement()
        {
            // GetCreateStatement is virtual, so subclasses decide the input. Where they throw
            // NotImplementedException, this method throws as well.
            string getCreateStatement = GetCreateStatement();

            if (!String.IsNullOrEmpty(getCreateStatement))
            {
                // Only a CREATE at the very start of the text, in upper case and after optional
                // whitespace, is replaced. "  CREATE VIEW v AS ..." becomes "ALTER VIEW v AS ...",
                // while "create view" is left unchanged.
                return Regex.Replace(getCreateStatement, @"^\s*CREATE\s+", "ALTER ");
            }
            else
                return string.Empty;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion INotifyPropertyChanged Members

        public void OnConnectionPropertyChanged(string name, string newValue, string oldValue)
        {
            // Raises the ordinary PropertyChanged event, but with
            // ConnectionPropertyChangedEventArgs carrying the new and old values. Handlers that
            // need those values must check the argument type.
            if (PropertyChanged != null)
                PropertyChanged(this, new ConnectionPropertyChangedEventArgs(name, newValue, oldValue));
        }
    }

    /// <summary>
    /// Grouping node for child objects of one type. The base constructors run Init, so a category
    /// built with type Table or Collection gets sub-categories of its own.
    /// </summary>
    [Serializable()]
    public class DbObjectCategory : DbObject
    {
        public bool GetItemsFromProjectFileSystem = false;
        private string _TypeName = string.Empty;
        public DbObjectCategory()
        { }

        public DbObjectCategory(DbObject parent, string name, DbObjectType oType, Image img)
            : base(parent, name, oType, img)
        { }

        /// <summary>
        /// Passes a null image to the base.
        /// </summary>
        public DbObjectCategory(string name, DbObjectType oType)
            : base(name, oType, null)
        { }

        public DbObjectCategory(string name, DbObjectType oType, Image img)
            : base(name, oType, img)
        { }

        public DbObjectCategory(string name, string typeName, DbObjectType oType, Image img)
            : base(name, oType, img)
        {
            TypeName = typeName;
        }

        public DbObjectCategory(string name, string typeName, DbObjectType oType, string editorName, Image img)
       : base(name, oType, img)
        {
            TypeName = typeName;
            EditorName = editorName;
        }

        public DbObjectCategory(string name, string typeName, string colName, DbObjectType oType, Image img)
   : base(name, oType, img)
        {
            TypeName = typeName;
            ColumnName = colName;
        }

        /// <summary>
        /// Stores the info table name and the name and schema column names as given; nothing in
        /// this class reads them.
        /// </summary>
        public DbObjectCategory(string name, string typeName, string nameCol, string schemaCol, string infotable, DbObjectType oType, Image img)
   : base(name, oType, img)
        {
            TypeName = typeName;
            ColumnName = nameCol;
            ColumnSchema = schemaCol;
            InfoTableName = infotable;
        }

        public string InfoTableName = "";
        public string ColumnName = string.Empty;
        public string ColumnSchema = string.Empty;
        public string EditorName = string.Empty;

        public DbObjectType ChildObjectType { get; set; }

        public String TypeName
        {
            get { return _TypeName; }
            set { _TypeName = value; }
        }

        /// <summary>
        /// Category nodes have no create or execute text. Both methods throw, and so does
        /// GetAlterStatement, which calls GetCreateStatement.
        /// </summary>
        public override string GetCreateStatement(bool refresh = false)
        {
            throw new NotImplementedException();
        }

        public override string GetExecuteStatement()
        {
            throw new NotImplementedException();
        }
    }
}
