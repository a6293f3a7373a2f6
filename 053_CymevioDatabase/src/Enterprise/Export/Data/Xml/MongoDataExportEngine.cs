/*
 * Writes a table as simple XML. WriteHeader opens a root element named after the table plus "Data"
 * and can list the column names. CellParentStart and CellParentEnd wrap each record, WriteValue
 * emits one child element per field using the formatter's text, and WriteFooter closes the root.
 * The root name is kept in ParentName, so WriteHeader must run before WriteFooter for the opening
 * and closing tags to match.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Compress;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Common.Utility;
using Cymevio.Database.Logic.Export;

namespace Cymevio.Database.Enterprise.Export.Data.Xml
{
    public class MongoDataExportEngine : BaseDataExportEngine
    {
        public MongoDataExportEngine(DatabaseProvider provider, DataExportOptions options)
            : base(provider, options)
        {
            fileExtension = ".xml";
        }
        /// <summary>
        /// Stays "Data" until WriteHeader replaces it; for example, table "orders" gives the root
        /// element "ordersData".
        /// </summary>
        string ParentName = "Data";
        public override void DoExport(BaseDataExportEngine export, DataExportType expType, string TableName, object data, int start, int count, bool writeHeader, string defaultValue)
        {
        }
        public override void WriteHeader(DataTable dataSource, List<string> columns, bool writeHeader)
        {
            ParentName = dataSource.TableName + "Data";
            // The declared encoding is taken from the writer, e.g. "utf-8" for a UTF-8 writer, so
            // the declaration matches the bytes that are written.
            textWriter.Write(@"<?xml version=""1.0"" encoding=""" + textWriter.Encoding.WebName + @"""?>" + "\n");
            textWriter.Write("<" + ParentName + ">\n");
            if (writeHeader)
            {
                textWriter.Write("<Columns>\n");
                foreach (string col in columns)
                {
                    textWriter.Write("<Column>" + col + "</Column>\n");
                }
                textWriter.Write("</Columns>\n");
            }
            base.WriteHeader(dataSource, columns, writeHeader);
        }
        public override void WriteFooter(DataTable dataTable)
        {
            textWriter.Write("\n</" + ParentName + ">\n");
            base.WriteFooter(dataTable);
        }

        public override void WriteValue(DbColumn dbocol, object value, string tag, Type type, object defaultValue, bool lastField, System.Globalization.CultureInfo cultureInfo, string dateTimeFormat)
        {
            string newValue = formater.FormatValue(dbocol, value, tag, type, defaultValue, lastField, cultureInfo, dateTimeFormat);

            // Each field is indented by one space, and newValue is inserted exactly as the
            // formatter returned it.
            textWriter.Write(" <" + tag + ">" + newValue + "</" + tag + ">\n");
        }

        public override void CellParentStart(DataTable table, string tag)
        {
            textWriter.Write("<" + tag + ">\n");
        }

        public override void CellParentEnd(DataTable table, string tag)
        {
            textWriter.Write("</" + tag + ">\n");
        }
    }
}
