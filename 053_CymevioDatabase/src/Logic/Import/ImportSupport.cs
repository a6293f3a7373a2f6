/*
 * Supports imports in two ways: ordering table-creation scripts by their foreign-key references,
 * and streaming JSON or XML files into batches. TableSorter reads each CREATE TABLE script for its
 * name and REFERENCES targets and sorts the resulting entries so that referenced tables come
 * first. The two ITextDataReader classes read their input token by token or node by node and
 * collect item texts or rows. They hand each batch to an IReaderSubResultCallback, with one final
 * call after the loop. The container passed to the callback is reused and cleared once the call
 * returns. Cancel sets a flag that ends the loop at the next token or node.
 */
using Cymevio.Common.Log;
using Cymevio.Common.Util;
using Cymevio.Database.Enterprise.Import;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Export;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Design;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Cymevio.Database.Shared;
using System.Threading.Tasks;
using System.Runtime.Serialization.Formatters.Binary;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework.Data;

namespace Cymevio.Database.Logic.Import
{
    /// <summary>
    /// Each input's def must hold the whole script, one clause per line, with the CREATE ... TABLE
    /// line before its REFERENCES lines; a reference seen earlier is filed under an empty table
    /// name.
    /// </summary>
    public class TableSorter
    {
        /// <summary>
        /// Returns new entries, not the inputs. A table yields one entry per REFERENCES line, all
        /// carrying the same script, or a single entry with an empty ParentName when it has none,
        /// so a table with two foreign keys appears twice.
        /// </summary>
        public List<TableToCreate> Parse(List<TableToCreate> items)
        {
            var sortedTables = new List<TableToCreate>();
            foreach (var item in items)
                ParseRel(item, sortedTables);
            return Sort(sortedTables);
        }

        /// <summary>
        /// Gives each entry the length of its reference chain and orders by it. Example: orders
        /// references customers and order_items references orders; customers gets 1, orders 2,
        /// order_items 3. OrderBy is stable, so entries with equal values keep their parse order.
        /// </summary>
        public List<TableToCreate> Sort(List<TableToCreate> items)
        {
            foreach (var item in items)
            {
                item.SortOrder = 1;
                item.SortOrder = GetSortOrder(items, item, item.SortOrder);
            }
            return items.OrderBy(item => item.SortOrder).ToList();
        }

        /// <summary>
        /// Adds one for each parent step found by name. Each recursive call is passed the caller's
        /// starting value, which is 1 from Sort, so the result equals the chain length. The parent
        /// lookup takes the first entry with that name, and a parent missing from the list ends the
        /// chain. The chain also stops when the parent names sec as its own parent, so two tables
        /// referencing each other both get 1.
        /// </summary>
        private int GetSortOrder(List<TableToCreate> items, TableToCreate sec, int sortOrder)
        {
            if (sec.ParentName != "")
            {
                var level1 = GetItemByName(items, sec.ParentName);
                if (level1 != null)
                {
                    if (sec.Name != level1.ParentName)
                        sortOrder += GetSortOrder(items, level1, sortOrder);
                }
            }
            return sortOrder;
        }

        private TableToCreate GetItemByName(List<TableToCreate> items, string name)
        {
            foreach (var item in items)
            {
                if (item.Name == name)
                    return item;
            }
            return null;
        }

        private void ParseRel(TableToCreate dbTable, List<TableToCreate> items)
        {
            // The split uses Environment.NewLine, so a script with other line endings is treated
            // as one line.
            var arrlines = dbTable.def.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            var hasRel = false;
            var tableName = "";
            foreach (var arrline in arrlines)
            {
                // The split yields at most three parts: for CREATE TABLE orders ( they are CREATE,
                // TABLE and "orders (". The trims below reduce the last part to orders, and
                // TrimEnd with an empty array removes white space.
                var data0 = arrline.Split(new string[] { " " }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (data0.Length > 1 && (data0[1]).Equals("TABLE", StringComparison.OrdinalIgnoreCase))
                {
                    tableName = data0[2].TrimEnd(new char[] { '(' });
                    tableName = tableName.TrimEnd(Array.Empty<char>());
                    continue;
                }
                var findString = "REFERENCES";
                var pos = arrline.IndexOf(findString, StringComparison.OrdinalIgnoreCase);
                if (pos != -1)
                {
                    hasRel = true;
                    // The parent name is the text between REFERENCES and the next '(' with white
                    // space trimmed: customers for customer_id INT REFERENCES customers(id). A
                    // REFERENCES line without '(' still sets hasRel but adds no entry.
                    var pos3 = arrline.IndexOf("(", pos);
                    var start = pos + findString.Length;
                    if (pos3 != -1)
                    {
                        var l = pos3 - start;
                        var parentTableName = arrline.Substring(start, l);
                        parentTableName = parentTableName.TrimEnd(Array.Empty<char>());
                        parentTableName = parentTableName.TrimStart(Array.Empty<char>());
                        var tableDef = new TableToCreate();
                        tableDef.def = dbTable.def;
                        tableDef.ID = items.Count + 1;
                        tableDef.Name = tableName;
                        tableDef.ParentName = parentTableName;
                        items.Add(tableDef);
                    }
                }
            }
            if (!hasRel)
            {
                var tableDef = new TableToCreate();
                tableDef.ID = items.Count + 1;
                tableDef.def = dbTable.def;
                tableDef.Name = tableName;
                tableDef.ParentName = "";
                items.Add(tableDef);
            }
        }
    }

    /// <summary>
    /// Reads JSON into batches of item texts. Each object directly under a root array, or each
    /// element of an array under a root property, is re-serialized by JToken.ToString and grouped
    /// under a table name taken from the property name.
    /// </summary>
    public class JsonToDataSetReader : ITextDataReader
    {
        private bool _cancel = false;
        public void Cancel()
        {
            _cancel = true;
        }

        /// <summary>
        /// Infers an XSD from the XML file and reads it into a new DataSet, which takes its tables
        /// and column types from that schema. Unlike the XML reader's version, unsigned column
        /// types stay as inferred.
        /// </summary>
        public DataSet GetSchema(string xmlFile)
        {
            var xmlReader = XmlReader.Create(xmlFile);
            var schemaSet = new XmlSchemaSet();
            var schema = new XmlSchemaInference();
            var sset = schema.InferSchema(xmlReader);
            var dset = new DataSet();
            foreach (XmlSchema schemaXml in sset.Schemas())
            {
                using (var writer = new StringWriter())
                {
                    schemaXml.Write(writer);
                    using (TextReader sreader = new StringReader(writer.ToString()))
                    {
                        var reader = XmlReader.Create(sreader);
                        dset.ReadXml(reader);
                    }
                }
            }
            return dset;
        }


        private enum SplitState
        {
            InPrefix,
            InSplitProperty,
            InSplitArray,
            InPostfix
        }
        public async Task ReadJsonUrl(IReaderSubResultCallback rescallback, string jsonUrl, int Limit)
        {
            // The table name starts as the URL's last path segment without its extension. A root
            // property with another name then sends an empty batch under that name: for users.json
            // holding a data array, an empty users batch goes out before the data items.
            var tableName = Path.GetFileNameWithoutExtension(jsonUrl);

            using (var client = new WebClient())
            {
                using (var json = client.OpenRead(jsonUrl))
                {
                    await SplitJson(rescallback, json, tableName, Limit);
                }
            }
        }
        public async Task ReadFile(IReaderSubResultCallback rescallback, DataSet ds, string jsonFile, int Limit, CultureInfo cultureInfo)
        {
            // Starts with no table name, so the first root property sets one without sending a
            // batch; items of a root array are sent under an empty name.
            var tableName = String.Empty;        
            using (var fs=new FileStream(jsonFile, FileMode.Open, FileAccess.Read))
            {
                await SplitJson(rescallback, fs, tableName, Limit);
            }
        }
        private bool DoSomething(JsonTextReader reader)
        {
            var ser = new JsonSerializer();
            var ds=ser.Deserialize<DataSet>(reader);
            return true;
        }

        /// <summary>
        /// Walks the tokens once, and a root that is neither an object nor an array throws
        /// JsonException. A property one level deep starts a new table and sends the previous
        /// table's batch when the name changes. Elements of its array at depth 2, and any object
        /// one level deep, are consumed whole by JToken.ReadFrom; primitive values one level deep
        /// are skipped.
        /// </summary>
        private async Task SplitJson(IReaderSubResultCallback rescallback, Stream jsonStream, string tableName, int Limit)
        {			
            var currentState = SplitState.InPrefix;
            var results = new List<string>();
            var splitValue = "";
            using (var sr = new StreamReader(jsonStream))
            {
                using (var reader = new JsonTextReader(sr))
                {
                    bool doRead = true;
                    // doRead is false only after JProperty.Load, and then the next pass works on
                    // the token the reader is already on instead of reading another.
                    while (doRead ? reader.Read() : true)
                    {
                        if (_cancel)
                        {
                            break;
                        }
                        doRead = true;
                        if (reader.TokenType != JsonToken.Comment && reader.TokenType != JsonToken.None)
                        {
                            if (reader.Depth == 0)
                            {
                                if (reader.TokenType != JsonToken.StartObject && reader.TokenType != JsonToken.StartArray && reader.TokenType != JsonToken.EndObject && reader.TokenType != JsonToken.EndArray)
                                {
                                    if (reader.TokenType != JsonToken.StartObject && reader.TokenType != JsonToken.EndObject)
                                    {
                                        throw new JsonException("JSON root container is not an Object");
                                    }
                                    else if (reader.TokenType != JsonToken.StartArray && reader.TokenType != JsonToken.EndArray)
                                    {
                                        throw new JsonException("JSON root container is not an Object");
                                    }
                                }
                            }
                            else if (reader.Depth == 1 && reader.TokenType == JsonToken.PropertyName)
                            {
                                if (reader.Value != null)
                                {
                                    currentState = SplitState.InSplitProperty;
                                    splitValue = (string)reader.Value;
                                    if (tableName != splitValue && tableName!=String.Empty)
                                    {
                                        // results is the very list the callback receives and is
                                        // cleared as soon as it returns, so the callback must use
                                        // or copy the items first.
                                        rescallback.JsonSubResult(tableName, results);                                        
                                        results.Clear();
                                    }
                                    tableName = splitValue;                                    
                                }
                                else
                                {
                                    if (currentState == SplitState.InSplitProperty)
                                    {
                                        currentState = SplitState.InPostfix;
                                    }

                                    JProperty.Load(reader);
                                    doRead = false;
                                }
                            }
                            else if (reader.Depth == 1 && reader.TokenType == JsonToken.StartArray && currentState == SplitState.InSplitProperty)
                            {
                                currentState = SplitState.InSplitArray;
                            }
                            else if (reader.Depth == 1 && reader.TokenType == JsonToken.EndArray && currentState == SplitState.InSplitArray)
                            {
                                currentState = SplitState.InSplitProperty;
                            }
                            else if ((currentState == SplitState.InSplitArray && reader.Depth == 2) || (reader.TokenType == JsonToken.StartObject && reader.Depth == 1))
                            {
                                var item = JToken.ReadFrom(reader);
                                var jsonString = item.ToString();
                                results.Add(jsonString);
                                // A batch is sent on reaching exactly Limit items, so Limit 2 and
                                // five items give batches of 2, 2 and 1. With Limit 0 or below the
                                // count never matches, so items go out only on a table change or
                                // at the end.
                                if (results.Count == Limit)                                
                                {
                                    rescallback.JsonSubResult(tableName, results);
                                    results.Clear();
                                }
                            }
                        }
                    }
                }
            }

            // Sent even when empty, for example after a batch that ended exactly on Limit.
            rescallback.JsonSubResult(tableName, results);
            results.Clear();
        }

    }

    /// <summary>
    /// Reads XML into the rows of a DataSet shaped by a given or inferred schema and sends that
    /// DataSet as each batch. All its tables are emptied after each call, so the callback must take
    /// the rows before returning.
    /// </summary>
    public class XmlToDataSetReader : ITextDataReader
    {
        private bool _cancel = false;
        public void Cancel()
        {
            _cancel = true;
        }

        /// <summary>
        /// Generates a DataSet XSD schema from XML file
        /// </summary>
        /// <param name="xmlFile">Xml File to read schema from.</param>
        public DataSet GetSchema(string xmlFile)
        {
            var xmlReader = XmlReader.Create(xmlFile);
            var schemaSet = new XmlSchemaSet();
            var schema = new XmlSchemaInference();
            var sset = schema.InferSchema(xmlReader);
            var dset = new DataSet();
            foreach (XmlSchema schemaXml in sset.Schemas())
            {
                using (var writer = new StringWriter())
                {
                    schemaXml.Write(writer);
                    using (TextReader sreader = new StringReader(writer.ToString()))
                    {
                        var reader = XmlReader.Create(sreader);
                        dset.ReadXml(reader);
                    }
                }
            }

            // Replaces each unsigned column type with the signed type of the same width: UInt16
            // with Int16, UInt32 with Int32, UInt64 with Int64 and UIntPtr with IntPtr. DataType
            // can still change here because the tables hold no rows yet.
            foreach (DataTable t in dset.Tables)
            {
                int iColumnCount=t.Columns.Count;
                for (int i = 0; i < iColumnCount; i++)
                {
                    var dt=t.Columns[i].DataType;
                    if (dt == typeof(UInt16))
                        t.Columns[i].DataType = typeof(Int16);
                    else if (dt==typeof(UInt32))
                        t.Columns[i].DataType = typeof(Int32);
                    else if (dt == typeof(UInt64))
                        t.Columns[i].DataType = typeof(Int64);
                    else if (dt == typeof(UIntPtr))
                        t.Columns[i].DataType = typeof(IntPtr);
                }
            }
            return dset;
        }

        public async Task ReadFile(
            IReaderSubResultCallback rescallback,
            DataSet dset,
            string xmlFile,
            int Limit,
            CultureInfo cultureInfo)
        {
            // Without a DataSet the schema is inferred from the same file, which is therefore read
            // twice.
            if (dset == null)
                dset = GetSchema(xmlFile);

            // Unique and foreign-key constraints are not checked while rows are added empty and
            // filled in afterwards.
            dset.EnforceConstraints = false;
            var settings = new XmlReaderSettings();
            settings.Async = false;
            // Maps each depth to the raw name of the last element opened there. Slots 0 to 999
            // start empty, so a depth not yet visited gives an empty name.
            var dictElementStart = new Dictionary<int, string>();
            for (int i=0;i<1000;i++)
                dictElementStart.Add(i,"");
            using (var stream = new XmlTextReader(xmlFile))
            {
                stream.XmlResolver = null;

                using (var reader = XmlReader.Create(stream, settings))
                {
                    DataTable currentTable = null;
                    DataRow currentRow = null;
                    var currentColumn = "";
                    while (reader.Read())
                    {
                        if (_cancel)
                            break;
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                // Read never stops on attribute nodes, so only child elements and
                                // text fill columns.
                                var tableName = reader.Name;
                                if (tableName != string.Empty)
                                {
                                        dictElementStart[reader.Depth] = tableName;
                                        // XML names encode a space as _x0020_, so
                                        // Order_x0020_Details matches the table Order Details. The
                                        // depth map keeps the encoded name, and each lookup
                                        // decodes it again.
                                        tableName = tableName.Replace("_x0020_", " ");
                                    var checkDs = dset.Tables[tableName];
                                    if (checkDs != null)
                                    {
                                        // The batch is flushed before a new row is added, so a
                                        // table is delivered with exactly Limit rows and every
                                        // table is emptied together, except the rows of elements
                                        // still open, which are kept for the next batch.
                                        if (checkDs.Rows.Count == Limit)
                                        {
                                            var keptRows = new List<KeyValuePair<DataTable, object[]>>();
                                            // Walks the open ancestors from the nearest up to the
                                            // root, saving and removing the newest row of each one
                                            // that is a table. After the send the rows are added
                                            // back root first, so a customer whose orders fill a
                                            // batch keeps its row for the orders that follow.
                                            for (int depth = reader.Depth - 1; depth >= 0; depth--)
                                            {
                                                var openTable = dset.Tables[dictElementStart[depth].Replace("_x0020_", " ")];
                                                if (openTable != null && openTable.Rows.Count > 0)
                                                {
                                                    keptRows.Add(new KeyValuePair<DataTable, object[]>(openTable, openTable.Rows[openTable.Rows.Count - 1].ItemArray));
                                                    openTable.Rows.RemoveAt(openTable.Rows.Count - 1);
                                                }
                                            }
                                            rescallback.DataSetSubResult(dset);
                                            foreach (DataTable t in dset.Tables)
                                            {
                                                t.Rows.Clear();
                                            }
                                            for (int k = keptRows.Count - 1; k >= 0; k--)
                                                keptRows[k].Key.Rows.Add(keptRows[k].Value);
                                        }

                                        currentTable = checkDs;

                                        currentRow = currentTable.NewRow();
                                        currentTable.Rows.Add(currentRow);
                                        // Text directly inside a table's element goes to its first
                                        // column until a child element or end tag changes
                                        // currentColumn.
                                        currentColumn = currentTable.Columns[0].ColumnName;

                                    }
                                    else
                                    {
                                        if (currentTable != null)
                                        {
                                                // An element that is not a table is a column of the
                                                // element one level up. Its value goes into that
                                                // table's newest row, under the decoded element
                                                // name.
                                                var parentTable = dictElementStart[reader.Depth - 1];
                                                parentTable = parentTable.Replace("_x0020_", " ");
                                            currentTable = dset.Tables[parentTable];
                                            currentRow = currentTable.Rows[currentTable.Rows.Count - 1];
                                            currentColumn = tableName;
                                        }
                                    }
                                }
                                break;
                            case XmlNodeType.Text:
                                if (currentRow != null && currentColumn!="")
                                {
                                    var val = reader.Value;
                                    // Converts by column type. int and long use Parse with the
                                    // current culture and throw on bad or out-of-range text.
                                    // double, decimal, float and byte use TryParse with
                                    // NumberStyles.Any and the given culture, and leave the cell
                                    // unset on failure. Byte arrays hold the UTF-8 bytes of the
                                    // text, and any other type gets the string for the DataRow to
                                    // convert.
                                    var dt = currentTable.Columns[currentColumn].DataType;
                                    if (val != string.Empty)
                                    {
                                        if (dt == typeof(string))
                                        {
                                            currentRow[currentColumn] = val;
                                        }
                                        else if (dt == typeof(int))
                                        {
                                            var v = int.Parse(val);
                                            currentRow[currentColumn] = v;
                                        }
                                        else if (dt == typeof(long))
                                        {
                                            var v = long.Parse(val);
                                            currentRow[currentColumn] = v;
                                        }
                                        else if (dt == typeof(double))
                                        {
                                            var v = 0D;
                                            if (double.TryParse(val,NumberStyles.Any, cultureInfo, out v))
                                            {
                                                currentRow[currentColumn] = v;

                                            }

                                        }
                                        else if (dt == typeof(decimal))
                                        {
                                            var v = 0M;
                                            if (decimal.TryParse(val, NumberStyles.Any, cultureInfo, out v))
                                            {
                                                currentRow[currentColumn] = v;
                                            }
                                        }
                                        else if (dt == typeof(float))
                                        {
                                            var v = 0F;
                                            if (Single.TryParse(val, NumberStyles.Any, cultureInfo, out v))
                                            {
                                                currentRow[currentColumn] = v;

                                            }

                                        }
                                        else if (dt == typeof(Byte[]))
                                        {
                                            var v = Encoding.UTF8.GetBytes(val);
                                            currentRow[currentColumn] = v;
                                        }
                                        else if (dt == typeof(byte))
                                        {
                                            Byte v = 0;
                                            if (Byte.TryParse(val, NumberStyles.Any, cultureInfo, out v))
                                            {
                                                currentRow[currentColumn] = v;
                                            }
                                        }                                                                            
                                        else
                                        {
                                            currentRow[currentColumn] = val;
                                        }
                                    }
                                    else
                                    {
                                        currentRow[currentColumn]=string.Empty;
                                    }
                                    
                                }
                                break;
                            case XmlNodeType.EndElement:
                                // Clearing the column after any end tag keeps later text, such as
                                // mixed content after a child, out of that child's column until a
                                // new element sets one.
                                currentColumn = String.Empty;
                                break;
                        }
                    }
                }
                // The last batch is sent after the loop, even when it is empty or the read was
                // cancelled.
                rescallback.DataSetSubResult(dset);
            }
        }
    }
}
