using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using MongoDB.Bson;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Logic;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// Example of a converter for database objects to .NET native objects
    /// If you create a provider for other databases, you have to create converter for that database too 
    /// to get that object into Applications cache
    /// </summary>
    public class BsonDocumentToDataSetConverter : IObjecToDataSetConverter
    {
        /// <summary>
        /// Main dataSet ofcourse is DataSet
        /// </summary>
        DataSet dataSet = new DataSet("MainDataSet");

        private readonly string childColumnName = "_parentid";
        private readonly string idColumnName = "_id";

        /// <summary>
        /// Create new document converter
        /// </summary>
        public BsonDocumentToDataSetConverter()
        {
            // Invariant culture keeps conversion of value text into typed columns the same on
            // every machine.
            dataSet.Locale = System.Globalization.CultureInfo.InvariantCulture;
            dataSet.EnforceConstraints = false;
        }

        /// <summary>
        /// Create document converter from existing dataset
        /// </summary>
        /// <param name="ds"></param>
        public BsonDocumentToDataSetConverter(DataSet ds)
        {
            // A null set keeps the new empty "MainDataSet".
            if (ds != null)
            {
                dataSet = ds;
            }

            // A set supplied by the caller gets the same culture and constraint settings as a new
            // one.
            dataSet.Locale = System.Globalization.CultureInfo.InvariantCulture;
            dataSet.EnforceConstraints = false;
        }

        /// <summary>
        /// Main data set that includes current document
        /// </summary>
        public DataSet MainDataSet
        {
            get { return dataSet; }
            set { dataSet = value; }
        }

        /// <summary>
        /// Converts multiple documents to one dataset
        /// Each document gets it's own table named after document collection
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public DataSet ConvertToDataSet(BsonDocument doc)
        {
            List<object> tmpDataList = new List<object>();
            tmpDataList.Add(doc);
            // The set is not cleared here, so a second call adds more rows to the "Main" table.
            ConvertToDataSet(tmpDataList, "Main", 1);

            return dataSet;
        }

        /// <summary>
        /// Convert datalist to dataSet
        /// </summary>
        /// <param name="dataList"></param>
        /// <param name="collName"></param>
        /// <returns></returns>
        public DataSet ConvertToDataSet(DataSet resultds, List<object> dataList, string collName)
        {
            // Replace the current dataset, if needed
            if (resultds != null)
            {
                dataSet = resultds;
            }

            return ConvertToDataSet(dataList, collName, 1, true);
        }

        /// <summary>
        /// Convert documents to dataSet
        /// </summary>
        /// <param name="dataList"></param>
        /// <param name="collName"></param>
        /// <returns></returns>
        public DataSet ConvertToDataSet(List<object> dataList, string collName)
        {
            return ConvertToDataSet(dataList, collName, 1, true);
        }

        /// <summary>
        /// Convert documents to dataSet
        /// </summary>
        /// <param name="dataList"></param>
        /// <param name="collName"></param>
        /// <param name="start"></param>
        /// <returns></returns>
        public DataSet ConvertToDataSet(List<object> dataList, string collName, int start)
        {
            return ConvertToDataSet(dataList, collName, start, true);
        }

        /// <summary>
        /// Convert the data tree
        /// </summary>
        /// <param name="dataTree"></param>
        /// <param name="collName"></param>
        /// <param name="start"></param>
        /// <returns></returns>
        public DataSet ConvertToDataSet(DataTree dataTree, string collName, int start)
        {
            // Clear existing set
            MainDataSet.Clear();

            // Get the main tabke
            DataTableEx mainTable = GetDataTable(collName, string.Empty, null);

            return ConvertToDataSet(mainTable, dataTree, collName, start, true);
        }

        /// <summary>
        /// Convert from ClrToNative to dataTable
        /// Please note, you have to give one, main table that includes all other tables that contains child documents (arrays)
        /// Also please note that there is no count or counter column, Cymevio.CymevioDataReader takes care about that
        /// (Cymevio.CymevioDataReader gives number when calling GetInt32 method for column named 'count')
        /// </summary>
        /// <param name="BsonDocument"></param>
        /// <param name="collName"></param>
        /// <returns></returns>
        public DataTable ConvertToDataTable(DataSet resultds, List<object> dataList, string collName)
        {
            // Replace the current dataset, if needed
            if (resultds != null)
            {
                dataSet = resultds;
            }

            // Clear removes the rows of every table but keeps tables, columns and relations, so
            // columns learned in earlier calls remain.
            MainDataSet.Clear();

            // Only the main table is returned. With sub tables off, nested documents and arrays
            // stay as JSON text in its columns.
            return (ConvertToDataSet(dataList, collName, 1, false)).Tables[collName] as DataTableEx;
        }

        /// <summary>
        /// Convert from ClrToNative to dataTable
        /// Please note, you have to give one, main table that includes all other tables that contains child documents (arrays)
        //// Also please note that there is no count or counter column, Cymevio.CymevioDataReader takes care about that
        /// </summary>
        /// <param name="BsonDocument"></param>
        /// <param name="collectionName"></param>
        /// <returns></returns>
        public DataTable ConvertToDataTable(List<object> dataList, string collectionName)
        {
            MainDataSet.Clear();

            return (ConvertToDataSet(dataList, collectionName, 1, false)).Tables[collectionName] as DataTableEx;
        }

        /// <summary>
        /// Convert from ClrToNative to dataTable
        /// Please note, you have to give one, main table that includes all other tables that contains child documents (arrays)
        //// Also please note that there is no count or counter column, Cymevio.CymevioDataReader takes care about that
        /// </summary>
        /// <param name="dataTree"></param>
        /// <returns></returns>
        public DataTable ConvertToDataTable(DataTree dataTree, string collName)
        {
            // Clear existing set
            MainDataSet.Clear();

            // Get the main tabke
            DataTableEx mainTable = GetDataTable(collName, string.Empty, null);

            ConvertToDataSet(mainTable, dataTree, collName, 1, false);

            // Return the main table
            return mainTable;
        }

        /// <summary>
        /// Convert from ClrToNative to dataTable
        /// Please note, you have to give one, main table that includes all other tables that contains child documents (arrays)
        //// Also please note that there is no count or counter column, Cymevio.CymevioDataReader takes care about that
        /// </summary>
        /// <param name="BsonDocument"></param>
        /// <param name="collectionName"></param>
        /// <returns></returns>
        public DataTable ConvertToDataTable(BsonDocument bdoc, string collName)
        {
            List<object> tmpDataList = new List<object>();
            tmpDataList.Add(bdoc);
            // The set is not cleared first, so rows add to any already there.
            return (ConvertToDataSet(tmpDataList, collName, 1, false)).Tables[collName] as DataTableEx;
        }

        /// <summary>
        /// Convert object to dataset
        /// </summary>
        /// <param name="bdoc"></param>
        /// <param name="collectionName"></param>
        /// <returns></returns>
        public DataSet ConvertToDataSet(List<object> dataList, string collectionName, int start, bool addSubTables)
        {
            // Get the main table
            DataTableEx mainTable = GetDataTable(collectionName, string.Empty, null);

            return ConvertToDataSet(mainTable, dataList, collectionName, start, addSubTables);
        }

        /// <summary>
        /// Convert object to dataset
        /// </summary>
        /// <param name="mainTable"></param>
        /// <param name="dataList"></param>
        /// <param name="collectionName"></param>
        /// <param name="start"></param>
        /// <param name="addSubTables"></param>
        /// <returns></returns>
        public DataSet ConvertToDataSet(DataTableEx mainTable, List<object> dataList, string collectionName, int start, bool addSubTables)
        {
            try
            {
                // Go thru each document of the object
                foreach (object item in dataList)
                {
                    // Each item must be a BsonDocument.
                    BsonDocument doc = item as BsonDocument;
                    string id = string.Empty;

                    if (doc.Contains(idColumnName))
                    {
                        id = doc[idColumnName].ToString();
                    }
                    else
                    {
                        // A document without _id gets a fresh Guid, so its rows link to each other
                        // but to nothing stored in the database.
                        id = Guid.NewGuid().ToString();
                    }

                    // Now go thru document data, and generate dataset for each documents
                    AddDocument(doc, mainTable, null, mainTable.TableName, id, string.Empty, false, addSubTables);
                }
            }
            finally
            {
                // End data load and init for each data table in dataset
                foreach (DataTableEx dataTable in dataSet.Tables)
                {
                    // The loop casts, so every table in the set must be a DataTableEx, including
                    // tables of a set handed in by the caller. This runs in finally so tables
                    // opened for loading in GetDataTable are closed even when a document fails
                    // part way.
                    dataTable.EndLoadData();
                    dataTable.EndInit();
                }
            }
            return dataSet;
        }

        /// <summary>
        /// Convert object to dataset
        /// </summary>
        /// <param name="mainTable"></param>
        /// <param name="dataList"></param>
        /// <param name="collectionName"></param>
        /// <param name="start"></param>
        /// <param name="addSubTables"></param>
        /// <returns></returns>
        public DataSet ConvertToDataSet2(DataTableEx mainTable, List<object> dataList, string collectionName, int start, bool addSubTables)
        {
            try
            {
                // Go thru each document of the object
                foreach (dynamic doc in dataList)
                {
                    string id = string.Empty;

                    if (doc.Contains(idColumnName))
                    {
                        id = doc[idColumnName].ToString();
                    }
                    else
                    {
                        id = Guid.NewGuid().ToString();
                    }

                    // Now go thru document data, and generate dataset for each documents
                    AddDocument((BsonDocument)doc, mainTable, null, mainTable.TableName, id, string.Empty, false, addSubTables);
                }
            }
            finally
            {
                // End data load and init for each data table in dataset
                foreach (DataTableEx dataTable in dataSet.Tables)
                {
                    dataTable.EndLoadData();
                    dataTable.EndInit();
                }
            }
            return dataSet;
        }

        /// <summary>
        /// Convert object to dataset
        /// </summary>
        /// <param name="bdoc"></param>
        /// <param name="collectionName"></param>
        /// <returns></returns>
        public DataSet ConvertToDataSet(DataTableEx mainTable, DataTree dataTree, string collectionName, int start, bool addSubTables)
        {
            try
            {
                // Go thru each document of the data tree
                foreach (BsonDocument doc in dataTree.Items)
                {
                    string id = string.Empty;

                    if (doc.Contains(idColumnName))
                    {
                        id = doc[idColumnName].ToString();
                    }
                    else
                    {
                        id = Guid.NewGuid().ToString();
                    }

                    // Now go thru document data, and generate dataset for each documents
                    AddDocument(doc, mainTable, null, mainTable.TableName, id, string.Empty, false, addSubTables);
                }
            }
            finally
            {
                // End data load and init for each data table in dataset
                foreach (DataTableEx dataTable in dataSet.Tables)
                {
                    dataTable.EndLoadData();
                    dataTable.EndInit();
                }
            }
            return dataSet;
        }

        /// <summary>
        /// Converts the data tree to dataset
        /// </summary>
        /// <param name="dataTree"></param>
        /// <returns></returns>
        public DataSet ConvertToTable(DataTree dataTree)
        {
            try
            {
                // Go thru each document of the data tree
                foreach (BsonDocument doc in dataTree.Items)
                {
                    string id = string.Empty;

                    if (doc.Contains(idColumnName))
                    {
                        id = doc[idColumnName].ToString();
                    }
                    else
                    {
                        id = Guid.NewGuid().ToString();
                    }

                    // Now go thru document data, and generate dataset for each documents
                    AddDocument(doc, dataTree, null, dataTree.TableName, id, string.Empty, false, dataTree.AddSubTables);
                }
            }
            finally
            {
                // End data load and init for each data table in dataset
                foreach (DataTableEx dataTable in dataSet.Tables)
                {
                    dataTable.EndLoadData();
                    dataTable.EndInit();
                }
            }
            return dataSet;
        }

        #region internal
        /// <summary>
        /// Get or create new data table
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="parentTableName"></param>
        /// <param name="parentRow"></param>
        /// <returns></returns>
        private DataTableEx GetDataTable(string tableName, string parentTableName, DataRow parentRow)
        {
            DataTableEx dataTable = null;
            DataTableEx parentTable = null;
            DataRelation relation = null;

            // The parent is looked up only by name; if it is not in the set, the table gets no
            // _parentid column and no relation.
            if (parentTableName != string.Empty && dataSet.Tables.Contains(parentTableName))
            {
                parentTable = dataSet.Tables[parentTableName] as DataTableEx;
            }

            // Tables are keyed by name alone, so the same nested key at the same path in every
            // document shares one table, e.g. "Main_address".
            if (dataSet.Tables.Contains(tableName))
            {
                dataTable = dataSet.Tables[tableName] as DataTableEx;
            }
            else
            {
                dataTable = new DataTableEx(tableName);
                dataTable.Locale = System.Globalization.CultureInfo.InvariantCulture;

                // Add table to the set
                dataSet.Tables.Add(dataTable);
                // Loading stays open until the finally block of the ConvertToDataSet methods ends
                // it.
                dataTable.BeginInit();
                dataTable.BeginLoadData();
            }

            // Add id column (no auto increment, we use bson id as primary key and all sub tables have to use same key
            if (!dataTable.Columns.Contains(idColumnName))
            {
                DataColumn idColumn = new DataColumn(idColumnName, typeof(string));

                dataTable.Columns.Add(idColumn);
            }

            // For example "Main_address_Main"; the same name is found again on later documents, so
            // the relation is added once.
            string relationName = tableName + "_" + parentTableName;

            // Do we have parent document (sub table)
            if (parentTableName != string.Empty && parentTable != null)
            {
                // Add child column
                if (!dataTable.Columns.Contains(childColumnName))
                {
                    DataColumn childColumn = new DataColumn(childColumnName, typeof(string));

                    dataTable.Columns.Add(childColumn);
                }

                // Check whether we have relation setup 
                if (dataSet.Relations.Contains(relationName))
                {
                    relation = dataSet.Relations[relationName];
                }
                else
                {
                    // Setup the relaton
                    relation = new DataRelation(relationName, parentTable.Columns[idColumnName], dataTable.Columns[childColumnName], false);
                    // The relation is built without constraints, so a _parentid need not match any
                    // _id in the parent table.
                    dataSet.Relations.Add(relation);
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Fill dataset with the document data
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="table"></param>
        /// <param name="row"></param>
        /// <param name="depth"></param>
        /// <param name="id"></param>
        /// <param name="parentId"></param>
        /// <param name="pid"></param>
        /// <param name="extId"></param>
        private void AddDocument(BsonDocument doc, DataTableEx table, DataRowEx parentRow, string parentTable, string id, string parentId, bool AddIdExtension, bool addSubTables)
        {
            // Create new data row
            DataRowEx tableRow = table.NewRow();

            // Store the document
            tableRow.Tag = doc;

            // Has parent row?
            if (parentRow != null)
            {
                // Yes - add parent id
                tableRow[childColumnName] = parentId;

                // Setup parant link in table
                tableRow.SetParentRow(parentRow);
            }

            // Set before the row is added, so the row enters the table with both its id and parent
            // id.
            tableRow[idColumnName] = id;

            // Add row to table
            table.Rows.Add(tableRow);

            // If we using id extension for child tables, lets add one
            if (AddIdExtension)
            {
                // The row is added before this, so Count includes it. The first row in a child
                // table gets "abc_1" and the next "abc_2", counting across all parents. This
                // suffixed id is what the row's own children receive as their _parentid.
                id = id + "_" + table.Rows.Count.ToString();
                tableRow[idColumnName] = id;
            }

            #region Go thru each document element

            int cnt = 0;

            // Go thru each element
            foreach (BsonElement element in doc.Elements)
            {
                string key = element.Name;
                BsonValue val = element.Value;

                if (val == null)
                {
                    // A missing value is treated as BSON null, so its cell becomes DBNull.
                    val = BsonNull.Value;
                }

                if (val.BsonType == BsonType.Document)
                {
                    BsonDocument child = val as BsonDocument;
                    // For example, key "address" in table "Main" gives "Main_address"; deeper
                    // levels keep appending.
                    string tableName = table.TableName + "_" + key;

                    // Add the sub item (will be a sub table)
                    AddKeyValueColumn(key, val, child.ToJson(), val.BsonType.ToString(), parentTable, table, tableRow);

                    // With sub tables off, a nested document stays only as JSON text in its column
                    // and no table is made for it.
                    if (addSubTables)
                    {
                        DataTableEx childTable = GetDataTable(tableName, table.TableName, parentRow);
                        cnt++;
                        // The child starts from this row's id; AddDocument then adds the row count
                        // suffix.
                        string childId = id;

                        // Recurse her with the next document element
                        AddDocument(child, childTable, tableRow, parentTable, childId, id, true, addSubTables);
                    }
                }
                else if (element.Value.BsonType == BsonType.Array)
                {
                    string tableName = table.TableName + "_" + key;

                    // Unlike nested documents, the child table and its relation for an array are
                    // created even when sub tables are off, so that table may stay empty.
                    DataTableEx childTable = GetDataTable(tableName, table.TableName, parentRow);

                    AddKeyValueColumn(key, val, element.Value.ToJson(), element.Value.BsonType.ToString(), parentTable, table, tableRow);

                    if (addSubTables)
                    {
                        // Go thru each element in array
                        foreach (BsonValue arrayElement in val as IList<BsonValue>)
                        {
                            // Only document elements become rows in the child table; other
                            // elements stay in the array JSON of the parent row's column.
                            if (arrayElement.BsonType == BsonType.Document)
                            {
                                BsonDocument child = (BsonDocument)arrayElement;
                                // Get the next available child id
                                string childId = id;

                                // Go for a next level with document (recurse child document alemenets)
                                AddDocument(child, childTable, tableRow, parentTable, childId, id, true, addSubTables);
                            }
                            else
                            {
                                // No nested document, plain old array element.
                                string valStr = val.ToJson();

                                AddKeyValueColumn(key, val, valStr, val.BsonType.ToString(), parentTable, table, tableRow);
                            }
                        }
                    }
                }
                else
                {
                    // Add the value, no recursion for this element
                    string valStr = val.ToString();

                    AddKeyValueColumn(key, val, valStr, val.GetType().Name, parentTable, table, tableRow);
                }
            }
            #endregion
        }

        /// <summary>
        /// Fill data row column with the document element data
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="valstr"></param>
        /// <param name="type"></param>
        /// <param name="parentKey"></param>
        /// <param name="table"></param>
        /// <param name="row"></param>
        private void AddKeyValueColumn(string key, BsonValue value, string valstr, string type, string parentKey, DataTableEx table, DataRow row)
        {
            // Types without a case below (ObjectId, nested documents, arrays, null and others) use
            // a string column under the plain key with no suffix. So a null for a key whose column
            // is typed is written to that same column.
            Type columnType = typeof(String);

            // Keyname normaly is the same as key
            string ColName = key;

            #region Figure column data type, and apply extension where needed

            if (value.BsonType == BsonType.String)
            {
                columnType = typeof(String);

                ColName += "_str";
            }
            else if (value.BsonType == BsonType.Int32)
            {
                columnType = typeof(int);

                ColName += "_i32";
            }
            else if (value.BsonType == BsonType.Int64)
            {
                columnType = typeof(long);

                ColName += "_i64";
            }
            else if (value.BsonType == BsonType.Double)
            {
                columnType = typeof(double);

                ColName += "_dou";
            }
            else if (value.BsonType == BsonType.Boolean)
            {
                columnType = typeof(Boolean);

                ColName += "_boo";
            }
            else if (value.BsonType == BsonType.DateTime)
            {
                columnType = typeof(DateTime);

                ColName += "_dat";
            }
            else if (value.BsonType == BsonType.Timestamp)
            {
                // Timestamps share the DateTime type with dates but get their own "_tis" suffix,
                // so the two never mix in one fallback column.
                columnType = typeof(DateTime);
                valstr = BsonUtils.ToDateTimeFromMillisecondsSinceEpoch(value.AsBsonTimestamp.Timestamp * 1000L).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

                ColName += "_tis";
            }
            #endregion

            // The first value seen for a key decides the type of the plain column. A later value
            // of another type goes to key plus suffix. For example, "age" first seen as Int32
            // makes int column "age", and a later string "n/a" lands in "age_str".
            string tableColumName = key;

            // Check whether we have given column already
            if (!(table.Columns.Contains(key)))
            {
                // Add the new column
                System.Data.DataColumn newColumn = new System.Data.DataColumn(key, columnType);

                table.Columns.Add(newColumn);
            }
            else if (table.Columns[key].DataType != columnType)
            {
                // Add extension column
                if (!table.Columns.Contains(ColName))
                {
                    // Add the new column
                    System.Data.DataColumn tmp_newColumn = new System.Data.DataColumn(ColName, columnType);

                    table.Columns.Add(tmp_newColumn);
                }

                tableColumName = ColName;
            }
            if (value.IsBsonNull)
            {
                row[tableColumName] = DBNull.Value;
            }
            else
            {
                // The text is converted to the column's type when assigned, which is why the table
                // locale is fixed to invariant culture.
                row[tableColumName] = valstr;
            }
        }

        /// <summary>
        /// Cut text to max 100 chars
        /// </summary>
        /// <param name="text"></param>
        private string CutString(string text)
        {
            // For example, 150 characters give the first 100 plus "...", 103 in all. Null text
            // throws.
            if (text.Length > 100)
            {
                return text.Substring(0, 100) + "...";
            }
            return text;
        }

        #endregion


    }
}
