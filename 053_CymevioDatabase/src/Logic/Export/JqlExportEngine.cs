/*
 * Writes MongoDB documents as shell-mode JSON text, one document per line, either bare or wrapped
 * in db.<collection>.insert(...) statements that a mongo shell can replay. Documents are written
 * whole, by DoExport or, for a DataTable, by ExportTableData, so the header, value and row hooks
 * do nothing. AddDocumentRecursive and AddKeyValueNode render a document as nested tag-style text
 * on the same textWriter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using MongoDB.Bson.IO;
using Newtonsoft.Json;
using JsonConvert = Newtonsoft.Json.JsonConvert;
using MongoDB.Bson;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Logic.Export
{
    public class JqlExportEngine : BaseDataExportEngine
    {
        private BsonWriter bsonWriter;

        public JqlExportEngine(DatabaseProvider provider, DataExportOptions options)
            : base(provider, options)
        {
            fileExtension = ".jql";
        }

        /// <summary>
        /// The base class opens the file and its textWriter, and every write here goes through that
        /// writer.
        /// </summary>
        public override void OpenFile(string filePath, Encoding encoding)
        {
            base.OpenFile(filePath, encoding);
            JsonWriterSettings settings = new JsonWriterSettings();
            settings.Encoding = encoding;
            settings.OutputMode = JsonOutputMode.Shell;
            settings.Indent = true;
        }

        public override void WriteHeader()
        {
        }

        public override void WriteFooter()
        {
            base.WriteFooter();
        }

        /// <summary>
        /// Serializes the whole DataTable with Json.NET, which gives an array of row objects, and
        /// wraps it in one insert statement; for an object named orders the line is
        /// db.orders.insert([...]); with dbo.Name used unquoted as the collection name.
        /// </summary>
        internal override void ExportTableData(DatabaseProvider provider, DataTable dataTable, DbObject dbo, DataExportOptions options)
        {
            var jsonString = JsonConvert.SerializeObject(dataTable, options.JsonSerSettings);
            string s = "db." + dbo.Name + ".insert(" + jsonString + ");";
            WriteLine(s);
        }

        public override void WriteValue(DbColumn dbocol, object value, string tag, Type dataType, object defaultValue, bool lastField, CultureInfo cultureInfo, string dateTimeFormat)
        {
        }

        public override void CellParentStart(DataTable table, string tag)
        {
        }

        public override void CellParentEnd(DataTable table, string tag)
        {
        }

        /// <summary>
        /// Data must be a List&lt;BsonDocument&gt;; any other object becomes null through the as
        /// cast and the foreach throws. Shell mode writes BSON-specific values in shell syntax such
        /// as ObjectId(...). ExportMongoCompatible chooses between an insert statement on tableName
        /// and the bare document, and each is followed by a newline.
        /// </summary>
        public override void DoExport(BaseDataExportEngine export, DataExportType expType, string tableName, object data, int start, int count, bool writeHeader, string defautValue)
        {
            foreach (BsonDocument doc in data as List<BsonDocument>)
            {
                string bson = doc.ToJson(new JsonWriterSettings { OutputMode = JsonOutputMode.Shell });
                if(options.ExportMongoCompatible)
                    textWriter.Write("db.{0}.insert({1});\n", tableName, bson);
                else
                    textWriter.Write(bson + "\n");
            }
        }
        /// <summary>
        /// Walks one document's elements in order and writes each as &lt;name&gt;...&lt;/name&gt;
        /// text. Nested documents recurse inside their tag, lists of documents and BSON arrays wrap
        /// each document in a Document tag, other lists number their items, and anything else
        /// becomes its ToString text. Null values are skipped, and keys and text are written as is,
        /// without escaping.
        /// </summary>
        private void AddDocumentRecursive(BsonDocument parentDoc)
        {
            foreach (BsonElement element in parentDoc.Elements)
            {
                string key = element.Name;
                object value = element.Value;
                if (value == null)
                    continue;
                BsonDocument doc = value as BsonDocument;
                if (doc != null)
                {
                    textWriter.Write("<" + key + ">\n");
                    AddDocumentRecursive(doc);
                    textWriter.Write("</" + key + ">\n");
                    continue;
                }
                if (value is List<BsonDocument>)
                {
                    textWriter.Write("<" + key + ">\n");
                    foreach (BsonDocument bsonDocument in value as List<BsonDocument>)
                    {
                        textWriter.Write("<Document>\n");
                        AddDocumentRecursive(bsonDocument);
                        textWriter.Write("</Document>\n");
                    }
                    textWriter.Write("</" + key + ">\n");
                    continue;
                }
                if (value is IList<BsonValue>)
                {
                    textWriter.Write("<" + key + ">\n");
                    foreach (var bsonValue in (value as IList<BsonValue>))
                    {
                        BsonDocument bsonDoc = bsonValue as BsonDocument;
                        if (bsonDoc != null)
                        {
                            textWriter.Write("<Document>\n");
                            AddDocumentRecursive(bsonDoc);
                            textWriter.Write("</Document>\n");
                        }
                        else
                        {
                            string valueStr = value.ToString();
                            AddKeyValueNode(key, value, valueStr);
                        }

                    }
                    textWriter.Write("</" + key + ">\n");
                    continue;
                }
                if (value is IList) //As the ToString() impl of normal lists in .NET is to show the type of the list item, we have to iterate the list items oursleves.
                {
                    IList lit = value as IList;
                    StringBuilder listBuilder = new StringBuilder();
                    int i = 1;
                    foreach (object item in lit)
                    {
                        // Items are numbered from 1, so a list holding a and b gives "  <1>a</1>"
                        // and "  <2>b</2>" inside the key's tag.
                        listBuilder.Append("  <" + i + ">" + item + "</" + i + ">\n");
                        i++;
                    }
                    AddKeyValueNode(key, value, listBuilder.ToString());
                    continue;
                }
                string valueStr2 = value.ToString();
                AddKeyValueNode(key, value, valueStr2);
            }
        }

        /// <summary>
        /// Writes one &lt;key&gt;text&lt;/key&gt; line from text that is already formatted.
        /// </summary>
        private void AddKeyValueNode(string key, object value, string valuestr)
        {
            textWriter.Write("<" + key + ">" + valuestr + "</" + key + ">\n");
        }
    }
}
