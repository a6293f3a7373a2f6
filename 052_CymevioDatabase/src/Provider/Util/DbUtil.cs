/*
 * Helper routines that turn database data into ADO.NET DataTables and values for display. The
 * converters take arbitrary objects, typed lists, DataRows, BSON documents, JSON objects and
 * graph-query records. Most add a column the first time they meet a new property, element or key,
 * so a table widens as varied input arrives and earlier rows hold DBNull in the later columns. Two
 * converters work through a shared DataSet: object conversion keys tables by type name, and
 * graph-record conversion puts nested records into sibling tables named after their key. Smaller
 * helpers report file sizes, total MySQL table sizes, pick icons by object kind and strip
 * characters from table names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Esri.FileGDB;
using FirebirdSql.Data.FirebirdClient;
using MongoDB.Bson;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using Oracle.ManagedDataAccess.Client;
using System.Drawing;
using System.Text.RegularExpressions;
using Neo4j.Driver;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.MySQL;
using MongoDB.Bson.IO;
using Microsoft.CSharp.RuntimeBinder;

namespace Cymevio.Database.Provider.Util
{
    /// <summary>
    /// Stateless holder of static helpers; every member is static, so the class is used without
    /// creating an instance.
    /// </summary>
    public  class DbUtil
    {
        /// <summary>
        /// Delegates to the FirstName extension on the provider enum value.
        /// </summary>
        public static string GetProviderName(ProviderType pt)
        {
            return pt.FirstName();
        }

        /// <summary>
        /// Despite the parameter name, the text may appear anywhere in the column name, not only at
        /// its start, and case is ignored. For example, "size" matches a column "DataSize". Columns
        /// are tested in table order, the first hit wins, and string.Empty means none matched.
        /// </summary>
        public static string GetColumnName(DataTable table, string colNamePrefix)
        {
            foreach (DataColumn dc in table.Columns)
            {
                if (dc.ColumnName.IndexOf(colNamePrefix, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    return dc.ColumnName;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Sums DataSize and IndexSize over every row and counts each row as one table. For rows
        /// (100, 20) and (DBNull, 5), the data total is 100, the index total is 25, Size is
        /// formatted from 125 and TableCount is 2.
        /// </summary>
        public static void GetMySQLDatabaseInfo(DataTable dataTable, MySQLDatabase dbi)
        {
            long indexSz = 0;
            long dataSz = 0;
            int tblCnt = 0;

            foreach (DataRow table in dataTable.Rows)
            {
                var dataSize = table["DataSize"];

                var indexSize = table["IndexSize"];

                // A DBNull cell is skipped rather than converted, so a table with no reported size
                // adds nothing to the totals.
                if (!(dataSize is DBNull))
                {
                    // The value goes through its string form into an unsigned 64-bit number and is
                    // then cast to long before it is added.
                    dataSz += (long)Convert.ToUInt64(dataSize.ToString());
                }

                if (!(indexSize is DBNull))
                {
                    indexSz += (long)Convert.ToUInt64(indexSize.ToString());
                }

                tblCnt++;
            }

            // The combined data-plus-index byte count is turned into display text by FormatUtils.
            dbi.Size = FormatUtils.FileSizeToString(dataSz + indexSz);
            dbi.TableCount = tblCnt;
        }

        /// <summary>
        /// Returns the file's length in bytes; FileInfo.Length throws if the file does not exist.
        /// </summary>
        public static long GetDatabaseSize(string databasePath)
        {
            var f = new FileInfo(databasePath);

            return f.Length;
        }

        public static string GetDatabaseSizeAsString(string databasePath)
        {
            return FormatUtils.FileSizeToString(GetDatabaseSize(databasePath));
        }

        public static string GetDatabaseSizeAsString(FileInfo fi)
        {
            return FormatUtils.FileSizeToString(fi.Length);
        }

        /// <summary>
        /// Returns the directory part, trailing separator included, by cutting the path where the
        /// file name begins; for example "C:\db\shop.fdb" gives "C:\db\".
        /// </summary>
        public static string GetOnlyFilePath(string filePath)
        {
            var fileName = Path.GetFileName(filePath);
            // The cut is at the first case-insensitive occurrence of the file name. A path that
            // ends in a separator has an empty file name, which IndexOf finds at 0, so the result
            // is empty.
            var idx = filePath.IndexOf(fileName, StringComparison.OrdinalIgnoreCase);
            return filePath.Substring(0, idx);
        }

        /// <summary>
        /// Flattens an object into rows of a table in ds that is named after the object's runtime
        /// type, creating the table on first use. Objects of the same type therefore share one
        /// table, and each call appends a row. The table for the object's own type is returned,
        /// except when propNameToConvert selects a complex property; then the table built for that
        /// property's value is returned.
        /// </summary>
        public static DataTable ConvertObjectToDataTable(DataSet ds, object obj, bool topItem, string propNameToConvert)
        {
            if (obj == null)
            {
                // A null object yields a fresh empty table that is not added to ds.
                return new DataTableEx();
            }

            if (obj is DataTable dataTable)
            {
                return dataTable;
            }

            if (obj is DataSet dataSet)
            {
                // A DataSet input returns its first table as it stands; none of its other tables
                // are read.
                return dataSet.Tables[0];
            }

            var bTopItem = topItem;
            // Get the object's type, and its properties

            var t = obj.GetType();
            var pis = t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            // The lookup by type name is what lets repeated or recursive calls for one type append
            // to the same table instead of creating a second one.
            var table = ds.Tables[t.Name];

            if (table == null)
            {
                table = new DataTableEx(t.Name) {};
                ds.Tables.Add(table);
            }

            // Value types, enums and strings become a single "Value" column holding their ToString
            // text. This check runs before the IEnumerable branch, so a string is stored whole
            // rather than walked as characters.
            if (t.IsValueType || t.IsPrimitive || t.IsEnum || t == typeof(string))
            {
                if (!table.Columns.Contains("Value"))
                {
                    table.Columns.Add("Value");
                }

                var dr = table.NewRow();

                // The row is added before the cell is filled; a DataRow accepts values after it
                // has joined its table.
                table.Rows.Add(dr);

                dr[0] = obj.ToString();

                return table;
            }

            // Each element of a collection is converted on its own, so the elements land in the
            // tables of their own types. The table returned is the one created for the collection
            // type itself, which gets no columns or rows here.
            if (obj is IEnumerable)
            {
                foreach (var o in obj as IEnumerable<object>)
                {
                    ConvertObjectToDataTable(ds, o, bTopItem, propNameToConvert);
                }

                return table;
            }

            // An image is stored as PNG-encoded bytes in a byte[] "Image" column, one row per
            // image.
            if (obj is Image)
            {
                if (!table.Columns.Contains("Image"))
                {
                    table.Columns.Add("Image", typeof(byte[]));
                }

                var dr = table.NewRow();

                table.Rows.Add(dr);

                var img = (Image)obj;

                using (var stream = new MemoryStream())
                {
                    img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);

                    dr[0] = stream.ToArray();
                }

                return table;
            }

            //create all columns in the table; only for top object columns (no sub props)
            foreach (var pi in pis)
            {
                // Properties become columns of the default string type, so every value below is
                // stored as text. Columns already present from earlier calls are reused.
                if (pi != null && !table.Columns.Contains(pi.Name))
                {
                    table.Columns.Add(new DataColumn(pi.Name));
                }
            }

            var tdr = table.NewRow();
            table.Rows.Add(tdr);

            //populate the table with the Top item's props
            foreach (var pi in pis)
            {
                // Indexer properties are skipped because they cannot be read without index
                // arguments.
                if (pi.GetIndexParameters().Length == 0)
                {
                    var propName = pi.Name;

                    // With no property name given, every readable property is copied; otherwise
                    // only the property with exactly that name, compared case-sensitively, is
                    // considered.
                    if (string.IsNullOrEmpty(propNameToConvert) || propName == propNameToConvert)
                    {
                        var o = pi.GetValue(obj);

                        var propType = o != null ? o.GetType() : null;
                        var pname = pi.Name;

                        // Null property values leave their cell as DBNull.
                        if (propType != null)
                        {

                            // When a named property holds a complex value, that value is converted
                            // instead and its table is returned. The top object's row stays in its
                            // own table with the property left empty.
                            if (!string.IsNullOrEmpty(propNameToConvert) && !(propType.IsValueType || 
                                                                              propType.IsPrimitive ||
                                                                              propType.IsEnum || 
                                                                              propType == typeof(string)))
                            {
                                if (o is IEnumerable<object> enumerable)
                                {
                                    // A collection value recurses with the same property name, so
                                    // each element is filtered by that name again.
                                    return ConvertObjectToDataTable(ds, enumerable, false, propNameToConvert);
                                }

                                // A single complex value recurses with an empty name, so all of
                                // its properties are flattened into its type's table.
                                return ConvertObjectToDataTable(ds, o, false, "");
                            }

                            if (o != null)
                            {
                                // Simple values are stored through ToString, matching the
                                // string-typed columns created above.
                                tdr[pname] = o.ToString();
                            }
                        }
                    }
                }
            }

            return table;
        }

        /// <summary>
        /// Maps an object-kind enum value to its icon; any kind not listed, including new enum
        /// members, falls back to the generic DbObject16 image.
        /// </summary>
        public static Image GetImage(DbObjectType dboType)
        {
            switch (dboType)
            {
                case DbObjectType.Cluster:
                    return ImageLib.Olap24;
                case DbObjectType.Package:
                    return ImageLib.Package16;
                case DbObjectType.Event:
                    return ImageLib.DbEvent24;
                case DbObjectType.Job:
                    return ImageLib.Job16;
                case DbObjectType.Task:
                    return ImageLib.Task24;
                case DbObjectType.User:
                    return ImageLib.DbUser16;
                case DbObjectType.Schema:
                    return ImageLib.Schema16;
                case DbObjectType.Sequence:
                    return ImageLib.Sequence16;
                case DbObjectType.Constraint:
                    return ImageLib.constraint16;
                default:
                    return ImageLib.DbObject16;
            }
        }

        /// <summary>
        /// String counterpart of the enum mapping, matched case-sensitively. It covers partly
        /// different kinds: it adds Table, View, Trigger, Procedure and Index, and it maps "Job" to
        /// the Task24 image, while the enum maps Job to Job16.
        /// </summary>
        public static Image GetImage(string dboType)
        {
            switch (dboType)
            {
                case "Cluster":
                    return ImageLib.Olap24;
                case "Package":
                    return ImageLib.Package16;
                case "Event":
                    return ImageLib.DbEvent24;
                case "Job":
                case "Task":
                    return ImageLib.Task24;
                case "User":
                    return ImageLib.DbUser16;
                case "Table":
                    return ImageLib.Table16;
                case "View":
                    return ImageLib.View16;
                case "Trigger":
                    return ImageLib.Trigger16;
                case "Procedure":
                    return ImageLib.Procedure16;
                case "Index":
                    return ImageLib.Indexes16;
                default:
                    return ImageLib.DbObject16;
            }
        }


        /// <summary>
        /// Turns one row into a two-column Property/Value table with one output row per source
        /// column. For example, a row with Name="x" and Size=5 gives ("Name","x") and ("Size","5").
        /// </summary>
        public static DataTable ConvertDataRowToDataTable(DataRow drow)
        {
            var dtb = new DataTableEx("Properties");

            dtb.Columns.Add("Property");

            dtb.Columns.Add("Value");

            // BeginLoadData turns off notifications, index upkeep and constraint checks while the
            // rows are loaded; EndLoadData turns them back on.
            dtb.BeginLoadData();

            foreach (DataColumn dc in drow.Table.Columns)
            {
                var row = dtb.NewRow();

                dtb.Rows.Add(row);

                //add prop name
                row[0] = dc.ColumnName;

                //add prop value
                row[1] = drow[dc.ColumnName].ToString();
            }

            dtb.EndLoadData();

            return dtb;
        }

        /// <summary>
        /// Appends one row for the document to the caller's table and returns that row. Element
        /// names missing from the table are added first as string columns, so a table fed many
        /// documents ends up with the union of their fields. Earlier rows hold DBNull in columns
        /// added later.
        /// </summary>
        public static DataRow GetDataTableFromBsonDocument(BsonDocument doc, ref DataTableEx table)
        {
            foreach (var element in doc.Elements)
            {
                // BeginInit and EndInit are called in pairs around each column check, one pair per
                // element.
                table.BeginInit();
                if (!table.Columns.Contains(element.Name))
                {
                    var dc = new System.Data.DataColumn(element.Name, typeof(string));
                    table.Columns.Add(dc);
                }
                table.EndInit();
            }

            table.BeginLoadData();

            var row = table.NewRow();

            table.Rows.Add(row);

            foreach (var element in doc.Elements)
            {
                // Each BSON value is stored as its ToString text, which matches the string column
                // type.
                row[element.Name] = element.Value.ToString();
            }

            table.EndLoadData();

            return row;
        }

        /// <summary>
        /// BSON counterpart of the DataRow pivot: one Property/Value row per element, in document
        /// order, with values stored as text.
        /// </summary>
        public static DataTable ConvertBsonDocumentToDataTable(BsonDocument doc)
        {
            var dtb = new DataTableEx("Properties");

            dtb.Columns.Add("Property");

            dtb.Columns.Add("Value");

            dtb.BeginLoadData();

            foreach (var element in doc.Elements)
            {
                var row = dtb.NewRow();

                dtb.Rows.Add(row);

                //add prop name
                row[0] = element.Name;

                //add prop value
                row[1] = element.Value.ToString();
            }

            dtb.EndLoadData();

            return dtb;
        }

        /// <summary>
        /// Builds a table for the list inside a new DataSet, with no parent row.
        /// </summary>
        public static DataTable CreateDataTable<T>(IEnumerable<T> list)
        {
            return CreateDataTable(list, null, null);
        }

        /// <summary>
        /// Builds a typed table from the public properties of the static type T, not from each
        /// item's runtime type. The table is added to ds, or to a new DataSet when ds is null,
        /// before any row is linked to parentRow.
        /// </summary>
        public static DataTable CreateDataTable<T>(IEnumerable<T> list, DataSet ds, DataRow parentRow)
        {
            var propertyDescriptorCollection = typeof(T).GetProperties();

            if (ds == null)
            {
                ds = new DataSet();
            }

            var table = new DataTableEx();

            ds.Tables.Add(table);

            foreach (var prop in propertyDescriptorCollection)
            {
                // A Nullable<T> property becomes a column of its underlying type; for example, an
                // int? property gives an int column.
                table.Columns.Add(new DataColumn(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType));
            }

            foreach (var item in list)
            {
                var row = table.NewRow();

                table.Rows.Add(row);

                if (parentRow != null)
                {
                    row.SetParentRow(parentRow);
                }

                // Column i matches property i because the columns were just added to an empty
                // table in property order.
                for (var i = 0; i < table.Columns.Count; i++)
                {
                    var obj = propertyDescriptorCollection[i].GetValue(item);

                    // A null property value is stored as DBNull, which the typed column accepts.
                    row[i] = obj ?? DBNull.Value;
                }
            }

            return table;
        }

        /// <summary>
        /// Builds a "Result" table from each item's runtime properties, adding columns the first
        /// time a property name is met. Column types come from GetCoreType, so int? gives int and
        /// string stays string.
        /// </summary>
        public static DataTable ConvertToDataTable<dynamic>(IEnumerable<dynamic> items)
        {
            var tb = new DataTable("Result");

            foreach (var item in items)
            {
                var properties = item.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);

                foreach (var pi in properties)
                {
                    if (!tb.Columns.Contains(pi.Name))
                    {
                        var type = GetCoreType(pi.PropertyType);

                        tb.Columns.Add(pi.Name, type);
                    }
                }

                // Values are read in the item's own property order and passed to Rows.Add by
                // position, so they fill columns in that order.
                var values = new object[properties.Length];
                for (var i = 0; i < properties.Length; i++)
                {
                    values[i] = properties[i].GetValue(item, null);
                }

                tb.Rows.Add(values);
            }

            return tb;
        }

        /// <summary>
        /// True for reference types and for Nullable&lt;T&gt;: int gives false, while int? and
        /// string give true.
        /// </summary>
        public static bool IsNullable(Type t)
        { 
            return !t.IsValueType || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>)); 
        }

        /// <summary>
        /// Unwraps Nullable&lt;T&gt; to T and returns every other type, reference types included,
        /// unchanged. A null type is returned as null.
        /// </summary>
        public static Type GetCoreType(Type t)
        {
            if (t != null && IsNullable(t))
            {
                if (!t.IsValueType)
                {
                    return t;
                }
                else
                {
                    return Nullable.GetUnderlyingType(t);
                }
            }
            else
            {
                return t;
            }
        }

        /// <summary>
        /// Cleans the DataSet name and every table name in place with CleanName.
        /// </summary>
        public static void CleanDataSetTableNames(DataSet ds)
        {
            ds.DataSetName = CleanName(ds.DataSetName);

            foreach (DataTable dt in ds.Tables)
            {
                dt.TableName = CleanName(dt.TableName);
            }
        }

        /// <summary>
        /// Strips -, ', :, ., $, # and spaces, then removes digits at the start of each line. For
        /// example, "3rd-Qtr.Data" becomes "3rdQtrData" and then "rdQtrData".
        /// </summary>
        public static string CleanName(string dtTableName)
        {
            dtTableName = dtTableName.Replace("-", string.Empty);
            dtTableName = dtTableName.Replace("'", string.Empty);
            dtTableName = dtTableName.Replace(":", string.Empty);
            dtTableName = dtTableName.Replace(".", string.Empty);
            dtTableName = dtTableName.Replace("$", string.Empty);
            dtTableName = dtTableName.Replace("#", string.Empty);
            dtTableName = dtTableName.Replace(" ", string.Empty);
            // Because hyphens and spaces are already gone, this pattern in practice strips the
            // leading digits; the Multiline option applies it after each line break as well.
            dtTableName = Regex.Replace(dtTableName, @"^[\d-]*\s*", string.Empty, RegexOptions.Multiline);

            return dtTableName;
        }

        /// <summary>
        /// Puts each item, unchanged, in an object-typed "Item" column with one row per item. A
        /// cleaned form of tableName is used only when a new table has to be created.
        /// </summary>
        public static DataTableEx ValueTypeToDataTable(List<object> items, DataTable resultdt, string tableName)
        {
            var dtbex = resultdt as DataTableEx;
            var tnewname = tableName.Replace("-", string.Empty);
            tnewname = tnewname.Replace(".", string.Empty);
            tnewname = tnewname.Replace("$", string.Empty);
            tnewname = tnewname.Replace("#", string.Empty);
            tnewname = tnewname.Replace(" ", string.Empty);

            // With no table supplied, a new DataTableEx named after the cleaned name becomes the
            // result.
            if (resultdt == null)
            {
                dtbex = new DataTableEx(tnewname);
                resultdt = dtbex;
            }

            resultdt.Columns.Add("Item", typeof(object));

            foreach (var o in items)
            {
                var dr = dtbex.NewRowAndAdd();
                // The item goes into the first column of the new row.
                dr[0] = o;
            }

            return dtbex;
        }

        /// <summary>
        /// Appends one row per JObject in items, adding a column for each property name the first
        /// time it appears. A null tableName gives an empty table name for a newly created table.
        /// </summary>
        public static DataTable JObjectToDataTable(List<object> items, DataTable resultdt, string tableName)
        {
            var tnewname = tableName != null ? tableName.Replace("-", string.Empty) : "";
            tnewname = tnewname.Replace(".", string.Empty);
            tnewname = tnewname.Replace("$", string.Empty);
            tnewname = tnewname.Replace("#", string.Empty);

            if (resultdt == null)
            {
                resultdt = new DataTableEx(tnewname);
            }

            JObject jobj = null;
            JToken nextToken = null;

            // Items that are not JObject instances add no row.
            for (var i = 0; i <= items.Count - 1; i++)
            {
                jobj = items[i] as JObject;

                if (jobj != null && jobj.Type == JTokenType.Array)
                {
                    jobj = (JObject)((dynamic)items[i])[tableName];
                }
                else if (jobj == null)
                {
                    ((dynamic)items[i]).ToString();

                    continue;
                }

                // Properties are walked in order from First through Next; every child of a JObject
                // is a JProperty, which the cast below relies on.
                nextToken = jobj.First;

                var row = resultdt.NewRow();

                while (nextToken != null)
                {
                    var prop = (JProperty)nextToken;

                    if (!resultdt.Columns.Contains(prop.Name))
                    {
                        // The column type is chosen from the first value seen for that name.
                        // Integer becomes double, Float becomes float, Date becomes DateTime,
                        // TimeSpan and Bytes keep their types, and Boolean, Guid, Array and all
                        // other kinds become string. Later values under the same name are
                        // converted to that first type.
                        Type dctype = null;

                        if (prop.Value.Type == JTokenType.Boolean)
                        {
                            dctype = typeof(string);
                        }
                        else if (prop.Value.Type == JTokenType.Date)
                        {
                            dctype = typeof(DateTime);
                        }
                        else if (prop.Value.Type == JTokenType.TimeSpan)
                        {
                            dctype = typeof(TimeSpan);
                        }
                        else if (prop.Value.Type == JTokenType.Integer)
                        {
                            dctype = typeof(double);
                        }
                        else if (prop.Value.Type == JTokenType.Bytes)
                        {
                            dctype = typeof(byte[]);
                        }
                        else if (prop.Value.Type == JTokenType.Guid)
                        {
                            dctype = typeof(string);
                        }
                        else if (prop.Value.Type == JTokenType.Float)
                        {
                            dctype = typeof(float);
                        }
                        else if (prop.Value.Type == JTokenType.Array)
                        {
                            dctype = typeof(string);
                        } 
                        else
                        {
                            dctype = typeof(string);
                        }

                        resultdt.Columns.Add(prop.Name, dctype);
                    }

                    var colName = prop.Name.ToString();

                    // Text columns get invariant-culture text; other columns get the value
                    // converted to the column type, for example 3 into a double column.
                    var colType = resultdt.Columns[colName].DataType;
                    row[colName] = colType == typeof(string) ? Convert.ToString(prop.Value, System.Globalization.CultureInfo.InvariantCulture) : prop.Value.ToObject(colType);

                    nextToken = nextToken.Next;
                }
                // The row joins the table only after all its properties are written. Columns added
                // while this object was read stay DBNull in earlier rows.
                resultdt.Rows.Add(row);
            }

            return resultdt;
        }
        /// <summary>
        /// Turns graph-query records into rows, one per record. Node, path, plan, result-summary
        /// and relationship values are spread over fixed column groups rather than a column named
        /// after their key. Nested records go to sibling tables in the same DataSet, and any other
        /// value goes into a column named after its key.
        /// </summary>
        public static DataTable Neo4jRecordsToDataTable(DataTable resultdt, List<IRecord> items, string tableName)
        {
            var tnewname = tableName.Replace("-", string.Empty);
            tnewname = tnewname.Replace(".", string.Empty);
            tnewname = tnewname.Replace("$", string.Empty);
            tnewname = tnewname.Replace("#", string.Empty);

            // The DataSet holds nested-record tables. A new table goes into a new "MainDataSet", a
            // table already in a DataSet keeps that set so nested tables sit beside it, and a
            // table not in any set is added to the new one.
            DataSet ds = new DataSet("MainDataSet");

            if (resultdt == null)
            {
                resultdt = new DataTableEx(tnewname);
                ds.Tables.Add(resultdt);
            }
            else if (resultdt.DataSet != null)
            {
                ds = resultdt.DataSet;
            }
            else
            {
                ds.Tables.Add(resultdt);
            }

            for (var i = 0; i <= items.Count - 1; i++)
            {
                var irow = items[i];
                // The first pass only adds columns. The type checks run in a fixed order, so a
                // value matching several interfaces takes the first group that matches.
                foreach (var k in irow.Keys)
                {
                    var obj = irow[k];
                    var inode = obj as INode;
                    var ipath = obj as IPath;
                    var iplan = obj as IPlan;
                    var irresult = obj as IResult;
                    var irela = obj as IRelationship;

                    if (!resultdt.Columns.Contains(k))
                    {
                        if (inode != null)
                        {
                            if(!resultdt.Columns.Contains("Id"))
                            {
                                // Node values share one Id/Labels/Properties group, whatever their
                                // key, so a record with two node keys writes both nodes into the
                                // same cells.
                                resultdt.Columns.Add("Id", typeof(long));
                                resultdt.Columns.Add("Labels", typeof(string));
                                resultdt.Columns.Add("Properties", typeof(string)); 
                                // The scan moves on to the next key once the fixed columns are
                                // added, so keys after it still get their columns.
                                continue;
                            }
                        }

                        else if (ipath != null)
                        {
                            if(!resultdt.Columns.Contains("End"))
                            {
                                resultdt.Columns.Add("End", typeof(string));
                                resultdt.Columns.Add("Start", typeof(string));
                                resultdt.Columns.Add("Relationship", typeof(string));
                                resultdt.Columns.Add("Nodes", typeof(string));
                                continue;
                            }
                        }

                        else if (iplan != null)
                        {
                            if(!resultdt.Columns.Contains("Arguments"))
                            {
                                resultdt.Columns.Add("Arguments", typeof(string));
                                resultdt.Columns.Add("Children", typeof(string));
                                resultdt.Columns.Add("Identifiers", typeof(string));
                                resultdt.Columns.Add("OperatorType", typeof(string));
                                continue;
                            }
                        }

                        else if (irresult != null)
                        {
                            if(!resultdt.Columns.Contains("Keys"))
                            {
                                resultdt.Columns.Add("Keys", typeof(string));
                                continue;
                            }
                        }

                        else if (irela != null)
                        {
                            if(!resultdt.Columns.Contains("StartNodeId"))
                            {
                                resultdt.Columns.Add("StartNodeId", typeof(long));
                                resultdt.Columns.Add("EndNodeId", typeof(long));
                                resultdt.Columns.Add("Type", typeof(string));
                                continue;
                            }
                        }

                        else

                        {
                            // Plain values get a column named after the key, typed by the first
                            // value's runtime type, or object when that value is null.
                            resultdt.Columns.Add(k, obj != null ? obj.GetType() : typeof(object));
                        }
                    }
                }
                // The second pass fills one new row per record. Label lists, property maps, paths,
                // plan parts and summary keys are stored as JSON text from the MongoDB ToJson
                // extension.
                var row1 = resultdt.NewRow();
                foreach (var k in irow.Keys)
                {
                    var obj = irow[k];
                    var itable = obj as IRecord;
                    var inode = obj as INode;
                    var ipath = obj as IPath;
                    var iplan = obj as IPlan;
                    var irresult = obj as IResult;
                    var irela = obj as IRelationship;

                    if (inode != null)
                    {
                        row1["Labels"] = inode.Labels.ToJson();
                        row1["Id"] = inode.Id;
                        row1["Properties"] = inode.Properties.ToJson();
                    }
                    else if (ipath != null)
                    {
                        row1["End"] = ipath.End.ToJson();
                        row1["Start"] = ipath.Start.ToJson();
                        row1["Nodes"] = ipath.Nodes.ToJson();
                        row1["Relationship"] = ipath.Relationships.ToJson();
                    }
                    else if (iplan != null)
                    {
                        row1["Arguments"] = iplan.Arguments.ToJson<IDictionary<string, object>>();
                        row1["Children"] = iplan.Children.ToJson<IList<IPlan>>();
                        row1["Identifiers"] = iplan.Identifiers.ToJson<IList<string>>();
                        // Plan operator types and relationship ids and types are stored directly,
                        // without JSON conversion.
                        row1["OperatorType"] = iplan.OperatorType;
                    }
                    else if (irresult != null)
                    {
                        row1["Keys"] = irresult.Keys.ToJson();
                    }
                    else if (irela != null)
                    {
                        row1["StartNodeId"] = irela.StartNodeId;
                        row1["EndNodeId"] = irela.EndNodeId;
                        row1["Type"] = irela.Type;
                    }
                    else if (itable != null)
                    {
                        // A nested record goes into a table named after its key in the same
                        // DataSet. If that table is absent, the helper creates one under that
                        // key.
                        var newtable = ds.Tables[k];
                        _Neo4jRecordsToDataTable(ds, itable, newtable, k);
                    }
                    else
                    {
                        // A null plain value is stored as DBNull.
                        row1[k] = obj ?? DBNull.Value;
                    }
                }

                // The row is added only after all keys are written, so it joins the table
                // complete.
                resultdt.Rows.Add(row1);
            }

            return resultdt;
        }


        /// <summary>
        /// Adds one row for a nested record to resultdt, first creating a table under the cleaned
        /// key name in ds when none was passed. Columns are added for keys the table lacks, typed
        /// by the current value or object for null.
        /// </summary>
        public static void _Neo4jRecordsToDataTable(DataSet ds, IRecord irecord, DataTable resultdt, string tableName)
        {
            // The key is cleaned of -, ., $ and # for the new table's name; the caller looks the
            // table up by the raw key.
            var tnewname = tableName.Replace("-", string.Empty);
            tnewname = tnewname.Replace(".", string.Empty);
            tnewname = tnewname.Replace("$", string.Empty);
            tnewname = tnewname.Replace("#", string.Empty);

            if (resultdt == null)
            {
                resultdt = new DataTableEx(tnewname);
                ds.Tables.Add(resultdt);
            }

            foreach (var k in irecord.Keys)
            {
                var obj = irecord[k];

                if (!resultdt.Columns.Contains(k))
                {
                    resultdt.Columns.Add(k, obj != null ? obj.GetType() : typeof(object));
                }
            }

            var row = resultdt.NewRow();

            foreach (var k in irecord.Keys)
            {
                var obj = irecord[k];

                // Values are stored as they come, with null written as DBNull.
                row[k] = obj ?? DBNull.Value;
            }
            resultdt.Rows.Add(row);
        }

        /// <summary>
        /// Node form of the nested helper: it ensures the table exists in ds and appends one row,
        /// but it sets no cells from the node.
        /// </summary>
        public static void _Neo4jRecordsToDataTable(DataSet ds, INode inode, DataTable resultdt, string tableName)
        {
            var tnewname = tableName.Replace("-", string.Empty);
            tnewname = tnewname.Replace(".", string.Empty);
            tnewname = tnewname.Replace("$", string.Empty);
            tnewname = tnewname.Replace("#", string.Empty);

            if (resultdt == null)
            {
                resultdt = new DataTableEx(tnewname);
                ds.Tables.Add(resultdt);
            }

            var row = resultdt.NewRow();

            resultdt.Rows.Add(row);
        }
    }
}
