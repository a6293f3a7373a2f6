/*
 * Writes a list of MongoDB BsonDocuments to a .json file, one JSON document per line or, in
 * Mongo-compatible mode, as db.<table>.insert(...) statements. File handling comes from the base
 * engine, and the header and cell overrides write nothing. DoExport writes straight to textWriter
 * without flushing, so the text reaches the file through WriteFooter or CloseFile. A private
 * recursive routine can also write a document as nested XML-like tags.
 */
using System.Collections;
using Cymevio.Database.Provider;
using System.Collections.Generic;
using System.Data;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using System.Text;
using System;

namespace Cymevio.Database.Logic.Export
{
    public class DocumentToBsonExportEngine : DataExportEngine
    {
        private MongoDB.Bson.IO.BsonWriter bsonWriter;

        public DocumentToBsonExportEngine(DatabaseProvider provider, DataExportOptions options)
            : base(provider, options)
        {
            this.fileExtension = ".json";
        }

        public override void OpenFile(string filePath, System.Text.Encoding encoding)
        {
            // The base call creates the file and the textWriter that DoExport writes to.
            base.OpenFile(filePath, encoding);

            var jsonsettings = new JsonWriterSettings();
            jsonsettings.Encoding = encoding;
            jsonsettings.OutputMode = JsonOutputMode.Shell;
            jsonsettings.Indent = true;
        }

        /// <summary>
        /// Writes nothing, not even a flush.
        /// </summary>
        public override void WriteHeader()
        {
        }

        public override void WriteFooter()
        {
            // The base footer flushes what DoExport wrote.
            base.WriteFooter();
        }

        public override void WriteValue(object value, string tag, System.Type dataType, object defaultValue, bool lastField)
        {
        }

        public override void CellParentStart(DataTable table, string tag)
        {
        }

        public override void CellParentEnd(DataTable table, string tag)
        {
        }

        /// <summary>
        /// Writes the documents to the file.
        /// </summary>
        /// <param name="export"></param>
        /// <param name="expType"></param>
        /// <param name="tableName"></param>
        /// <param name="data"></param>
        /// <param name="start"></param>
        /// <param name="count"></param>
        /// <param name="writeHeader"></param>
        /// <param name="defautValue"></param>
        public override void DoExport(DataExportEngine export, DataExportType expType, string tableName, object data, int start, int count, bool writeHeader, string defautValue)
        {
            // data must be a List<BsonDocument>; with any other object the as cast gives null and
            // the loop throws NullReferenceException.
            var bsons = data as List<BsonDocument>;
            foreach (BsonDocument bson in bsons)
            {
                // ToJson uses the driver's default JSON writer settings.
                var json = bson.ToJson();
                // The JSON is passed as a format argument, so its braces aren't read as
                // placeholders; table users gives a line db.users.insert(<json>);
                if (options.ExportMongoCompatible)
                    textWriter.Write("db.{0}.insert({1});\n",tableName, json);
                else
                    textWriter.Write($"{json}\n");
            }
        }


        /// <summary>
        /// Converts a document to XML. This method is recursive so that child documents
        /// are translated as well.
        /// </summary>
        /// <param name="parentDoc"></param>
        private void AddDocumentRecursive(BsonDocument parentDoc)
        {
            // Null values are skipped. A nested document becomes a <key> element wrapping its own
            // elements, so the recursion depth follows the document nesting.
            foreach (BsonElement element in parentDoc.Elements)
            {
                string key = element.Name;
                object value = element.Value;
                if (value == null)
                {
                    continue;
                }
                if (value is BsonDocument)
                {
                    textWriter.Write("<" + key + ">\n");
                    BsonDocument children = value as BsonDocument;
                    AddDocumentRecursive(children);
                    textWriter.Write("</" + key + ">\n");
                }
                else if (value is List<BsonDocument>)
                {
                    // Each document in the list is wrapped in its own <Document> element inside
                    // <key>.
                    textWriter.Write("<" + key + ">\n");
                    foreach (BsonDocument doc in value as List<BsonDocument>)
                    {
                        textWriter.Write("<Document>\n");
                        AddDocumentRecursive(doc);
                        textWriter.Write("</Document>\n");
                    }
                    textWriter.Write("</" + key + ">\n");
                }
                else if (value is IList<BsonValue>)
                {
                    textWriter.Write("<" + key + ">\n");

                    foreach (BsonValue bsonValue in value as IList<BsonValue>)
                    {
                        // Document items recurse inside a <Document> element; any other item is
                        // written through AddKeyValueNode.
                        BsonDocument doc = bsonValue as BsonDocument;
                        if (doc != null)
                        {
                            textWriter.Write("<Document>\n");
                            AddDocumentRecursive(doc);
                            textWriter.Write("</Document>\n");
                        }
                        else
                        {
                            string valueString = value.ToString();
                            AddKeyValueNode(key, value, valueString);
                        }
                    }
                    textWriter.Write("</" + key + ">\n");
                }
                else if (value is IList)
                {
                    IList list = value as IList;
                    StringBuilder sb = new StringBuilder();
                    // Items are numbered from 1 as their own tags: a list [x, y] gives <1>x</1>
                    // and <2>y</2> on separate lines inside <key>.
                    int i = 1;
                    foreach (object item in list)
                    {
                        sb.Append($"  <{i}>{item}</{i}>\n");
                        i++;
                    }
                    AddKeyValueNode(key, value, sb.ToString());
                }
                else
                {
                    string valueString = value.ToString();
                    AddKeyValueNode(key, value, valueString);
                }
            }
        }

        private void AddKeyValueNode(string key, object value, string valuestr)
        {
            // Key and text are written as given, with no escaping.
            textWriter.Write("<" + key + ">" + valuestr + "</" + key + ">\n");
        }

    }
}
