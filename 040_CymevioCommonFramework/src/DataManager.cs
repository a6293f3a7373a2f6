/*
 * Wraps a DataSet that always holds a metadata table of typed key/value pairs and can build
 * flattened join tables from related tables. Callers store settings with AddValue or UpdateValue
 * and read them back with GetValue; each value sits in the one column that matches its runtime
 * type. For joins, SelectJoinInto first builds the target table's columns from a comma-separated
 * field list and then copies the filtered, sorted source rows into it. The parsed field list is
 * cached between those two steps. Save or Serialize writes the whole set with its schema as XML,
 * and Deserialize reloads it and re-attaches the metadata table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Common.Framework
{
    /// <summary>
    /// Acts both as the data container and as the object returned by Deserialize, so callers get
    /// the same instance back filled with the loaded tables.
    /// </summary>
    public class BaseStorage : DataSet, ICustomSerialization
    {
        public const string MetaInfoTableName = "_KeyValueTable";

        /// <summary>
        /// Metadata is always the first table in the DataSet
        /// </summary>
        DataTable _KeyValueTable = new DataTable();
        List<FieldInfo> _FieldInfoList = new List<FieldInfo>();
        string _FieldList = string.Empty;
        public BaseStorage()
        {
            InitKeyValue();
        }
        public BaseStorage(bool init)
        {
            InitKeyValue();
        }
        /// <summary>
        /// Sets invariant culture so numbers and dates keep one format in XML, and turns constraint
        /// checks off for the whole set. The order in which the value columns are added here fixes
        /// the indexes 1 to 7 that GetValueColumnIndex returns, so the two must change together.
        /// </summary>
        public virtual void InitKeyValue()
        {
            this.BeginInit();
            this.Locale = System.Globalization.CultureInfo.InvariantCulture;
            this.EnforceConstraints = false;

            #region KeyValue Table
            _KeyValueTable.BeginInit();

            _KeyValueTable.TableName = MetaInfoTableName;

            _KeyValueTable.Columns.Add(new DataColumn("Key", typeof(string)) { Unique = true });
            _KeyValueTable.Columns.Add(new DataColumn("ValueAsStr", typeof(string)));
            _KeyValueTable.Columns.Add(new DataColumn("ValueAsInt", typeof(int)));
            _KeyValueTable.Columns.Add(new DataColumn("ValueAsDouble", typeof(double)));
            _KeyValueTable.Columns.Add(new DataColumn("ValueAsFloat", typeof(float)));
            _KeyValueTable.Columns.Add(new DataColumn("ValueAsLong", typeof(long)));
            _KeyValueTable.Columns.Add(new DataColumn("ValueAsBool", typeof(bool)));
            _KeyValueTable.Columns.Add(new DataColumn("ValueAsByteArray", typeof(byte[])));

            _KeyValueTable.EndInit();

            // The metadata table is added to Tables before any other table, which puts it first in
            // the set.
            this.Tables.Add(KeyValueTable);
            #endregion

            this.EndInit();
        }
       /// <summary>
        /// Initialize the data storage
       /// </summary>
        public virtual void Init() { }

        

        /// <summary>
        /// The setter lets Deserialize point this property at the table read back from XML.
        /// </summary>
        public DataTable KeyValueTable
        {
            get { return _KeyValueTable; }
            set { _KeyValueTable = value; }
        }

       public string Name { get { return this.DataSetName; } set { this.DataSetName = value; } }

       public List<FieldInfo> FieldInfoList
       {
           get { return _FieldInfoList; }
           set { _FieldInfoList = value; }
       }

       public string FieldList
       {
           get { return _FieldList; }
           set { _FieldList = value; }
       }

        /// <summary>
        /// Extract value from the key value table
        /// will attempt to get value from each colum until non empty value found
        /// </summary>
        public object GetValue(string key)
        {
            foreach (DataRow dr in KeyValueTable.Rows)
            {
                if (dr[0].ToString().Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    for(int i = 1; i < KeyValueTable.Columns.Count; i++)
                    {
                        if (dr[i] != DBNull.Value) return dr[i];
                    }
                    break;
                }
            }
            return null;
        }

        /// <summary>
        /// index of key value table for appropriate value colun depending on value type
        /// </summary>
        private int GetValueColumnIndex(object value)
        {
            if (value == null || value == DBNull.Value) return -1;
            Type t = value.GetType();
            if (t == typeof(string)) return 1;
            if (t == typeof(int)) return 2;
            if (t == typeof(double)) return 3;
            if (t == typeof(float)) return 4;
            if (t == typeof(long)) return 5;
            if (t == typeof(bool)) return 6;
            if (t == typeof(byte[])) return 7;
            throw new Exception("Not supported value type to store:" + t.FullName);
        }

        /// <summary>
        /// Always appends a row, even when the key already exists. The row is added before the
        /// value's type is checked, so an unsupported type throws after the key row has been added,
        /// and that row stays with no value.
        /// </summary>
        public bool AddValue(string key, object value)
        {
            //we actually expect to have only one row per key but this is not the case and for backward compatibility we should not thow exception
            //Furthermoe even if key appear more than once only fist row is used to determine value

            DataRow dr = KeyValueTable.NewRow();
            KeyValueTable.Rows.Add(dr);
            dr[0] = key;

            int i = GetValueColumnIndex(value);
            if (i != -1)
            {
                dr[i] = value;
            }
            
            return true;
        }
        /// <summary>
        /// Update all rows with given key
        /// </summary>
        public bool UpdateValue(string key, object value)
        {
            bool keyFound = false;
            foreach (DataRow dr in KeyValueTable.Rows)
            {
                if (dr[0].ToString().Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    keyFound = true;
                    int i = GetValueColumnIndex(value);
                    if (i != -1)
                    {
                        for (int j = 1; j < KeyValueTable.Columns.Count; j++) dr[j] = DBNull.Value;
                        dr[i] = value;
                    }
                    else
                    {//else clear all
                        for (int j = 1; j < KeyValueTable.Columns.Count; j++)
                        {
                            dr[j] = DBNull.Value;
                        }
                    }
                }
            }

            if(!keyFound) AddValue(key, value);
            return true;
        }

        /// <summary>
        /// Target columns keep the source column names and expressions; the parsed alias is not
        /// used for naming. A field with a relation prefix takes its column from that relation's
        /// parent table. The new table is added to this DataSet, so its name must not already be in
        /// use here.
        /// </summary>
        public DataTable CreateJoinTable(string TableName, DataTable SourceTable, string FieldList)
        {

            if (FieldList == null)
            {
                throw new ArgumentException("You must specify at least one field in the field list.");
            }

            DataTable TargetTable = new DataTable(TableName);
            ParseFieldList(FieldList, true);
           
            foreach (FieldInfo Field in FieldInfoList)
            {
                if (Field.RelationName == null)
                {
                    DataColumn Column = SourceTable.Columns[Field.FieldName];
                    TargetTable.Columns.Add(Column.ColumnName, Column.DataType, Column.Expression);
                }
                else
                {
                    DataColumn Column = SourceTable.ParentRelations[Field.RelationName].ParentTable.Columns[Field.FieldName];
                    TargetTable.Columns.Add(Column.ColumnName, Column.DataType, Column.Expression);
                }
            }

            this.Tables.Add(TargetTable);
            return TargetTable;
        }

        /// <summary>
        /// Returns at once when the same string was parsed last, which lets SelectJoinInto parse
        /// once for both of its steps. Example: "Orders.Date OrderDate, Qty" gives Date with
        /// relation Orders and alias OrderDate, then Qty with alias Qty. Each field is trimmed and
        /// then split on single spaces, so two spaces between a name and its alias give three parts
        /// and throw.
        /// </summary>
        private void ParseFieldList(string FieldList, bool AllowRelation)
        {
          
            if (_FieldList == FieldList)
            {
                return;
            }

            _FieldInfoList.Clear();
            _FieldList = FieldList;

            FieldInfo Field;
            string[] FieldParts;

            // Get the Split string array 
            string[] FieldNames = FieldList.Split(new char[] { ',' });

            // Strip the Table name from the field name. 
            for (int CurrentField = 0; CurrentField <= (FieldNames.Length - 1); CurrentField++)
            {
                Field = new FieldInfo();

                // check for alias 
                FieldParts = FieldNames[CurrentField].Trim().Split(new char[] { ' ' });
                int nFieldParts = FieldParts.Length;

                switch (nFieldParts)
                {
                    case 1:
                        break;
                    case 2:
                        Field.FieldAlias = FieldParts[1];
                        break;
                    default:
                        throw new Exception("Too many spaces in field definition: '"
                          + FieldNames[CurrentField] + "'.");
                }

                // get field and relation name if any 
                FieldParts = FieldParts[0].Split(new Char[] { '.' });
                nFieldParts = FieldParts.Length;

                switch (nFieldParts)
                {
                    case 1:
                        Field.FieldName = FieldParts[0];
                        break;
                    case 2:
                        if (!(AllowRelation))
                        {
                            throw new Exception("Relation specifiers not permitted in field list: '"
                              + FieldNames[CurrentField] + "'.");
                        }
                        Field.RelationName = FieldParts[0].Trim();
                        Field.FieldName = FieldParts[1].Trim();
                        break;
                    default:
                        throw new Exception("Invalid field definition: "
                      + FieldNames[CurrentField] + "'.");
                }

                // With no alias given, the field name is used as the alias.
                if (Field.FieldAlias == null)
                {
                    Field.FieldAlias = Field.FieldName;
                }

                this._FieldInfoList.Add(Field);
            }
        }

        /// <summary>
        /// Values are written to destination columns named after the field name, so DestTable must
        /// have those columns, as tables from CreateJoinTable do. RowFilter and Sort follow
        /// DataTable.Select syntax.
        /// </summary>
        public void InsertJoinInto(DataTable DestTable, DataTable SourceTable, string FieldList, string RowFilter, string Sort)
        {

            // Check arguments
            if (FieldList == string.Empty)
            {
                throw new ArgumentException("You must specify at least one field in the field list.");
            }

            // Parse FieldList and populate the field info list
            ParseFieldList(FieldList, true);

            // Select values from SourceTable and loop through them
            foreach (DataRow sourceRow in SourceTable.Select(RowFilter, Sort))
            {
                // Make a new row
                DataRow destRow = DestTable.NewRow();

                // Add the fieldlist values to the new record
                foreach (FieldInfo Field in _FieldInfoList)
                {
                    if (Field.RelationName == null)
                    {
                        destRow[Field.FieldName] = sourceRow[Field.FieldName];
                    }
                    else
                    {
                        // For a relation field, the value is read from this row's parent row
                        // through the named relation.
                        DataRow drParent = sourceRow.GetParentRow(Field.RelationName);
                        destRow[Field.FieldName] = drParent[Field.FieldName];
                    }
                }

                DestTable.Rows.Add(destRow);
            }
        }

        /// <summary>
        /// Creating the table first and then filling it means both steps see the same parsed field
        /// list.
        /// </summary>
        public DataTable SelectJoinInto(string TableName, DataTable SourceTable, string FieldList, string RowFilter, string Sort)
        {

            // Create TargetTable
            DataTable TargetTable = CreateJoinTable(TableName, SourceTable, FieldList);

            // Insert Into
            InsertJoinInto(TargetTable, SourceTable, FieldList, RowFilter, Sort);

            return TargetTable;
        }

        /// <summary>
        /// Save the dataset to stream
        /// </summary>
        public MemoryStream Save()
        { 
            MemoryStream ms = new MemoryStream();
            this.Save(ms);
            return ms;
        }

        /// <summary>
        /// The stream is rewound before writing and again afterwards, so the caller can read it
        /// from the start right away.
        /// </summary>
        public void Save(MemoryStream ms)
        {
            //save the table schema and content to stream
            ms.Position = 0;
            // The schema is written with the data so Read can rebuild the tables and column types
            // instead of guessing them.
            this.WriteXml(ms, XmlWriteMode.WriteSchema);
            ms.Position = 0;
        }

        public void Read(MemoryStream ms)
        {
            ms.Position = 0;
            this.ReadXml(ms, XmlReadMode.ReadSchema);
            ms.Position = 0;
        }

        /// <summary>
        /// Every table is dropped before reading, the metadata table included. After the read,
        /// KeyValueTable is pointed at the loaded table of that name. If the XML has no such table,
        /// the old detached instance is kept.
        /// </summary>
        public object Deserialize(MemoryStream ms)
        {
            this.EnforceConstraints = false;
           this.Clear();
           this.Relations.Clear();
           this.Tables.Clear();
           this.Read(ms);
           KeyValueTable = this.Tables[MetaInfoTableName] ?? KeyValueTable;
           return this;
        }

        /// <summary>
        /// Writes the same output as Save() into a new stream that is already rewound to position
        /// 0.
        /// </summary>
        public MemoryStream Serialize()
        {
            MemoryStream ms = new MemoryStream();
            ms.Position = 0;
            this.WriteXml(ms, XmlWriteMode.WriteSchema);
            ms.Position = 0;
            return ms;
        }
    }

    /// <summary>
    /// Holds one parsed entry of a join field list: an optional relation name, the column name, and
    /// an alias that defaults to the column name.
    /// </summary>
    public class FieldInfo
    {
        public FieldInfo() { }

        public string RelationName;
        public string FieldName;
        public string FieldAlias;
        public string Aggregate;
    }
}
