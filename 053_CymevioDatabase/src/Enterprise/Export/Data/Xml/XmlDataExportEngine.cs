using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Security;
using System.Xml;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Enterprise.Export.Data.Xml
{
    /// <summary>
    /// Writes a table as XML: a &lt;TableData&gt; root, one element per row named after the table and
    /// one child element per non-null column. DataSet.ReadXml reads the file back.
    /// </summary>
    public class XmlDataExportEngine : BaseDataExportEngine
    {
        private string root = "Data";

        public XmlDataExportEngine(DatabaseProvider provider, DataExportOptions options)
            : base(provider, options)
        {
            fileExtension = ".xml";
        }

        public override void WriteHeader(DataTable dataSource, List<string> columns, bool writeHeader)
        {
            root = XmlConvert.EncodeLocalName(dataSource.TableName) + "Data";
            textWriter.Write("<?xml version=\"1.0\" encoding=\"" + textWriter.Encoding.WebName + "\"?>\n");
            textWriter.Write("<" + root + ">\n");
            base.WriteHeader(dataSource, columns, writeHeader);
        }

        public override void WriteFooter(DataTable dataTable)
        {
            textWriter.Write("</" + root + ">\n");
            base.WriteFooter(dataTable);
        }

        public override void CellParentStart(DataTable table, string tag)
        {
            textWriter.Write("<" + XmlConvert.EncodeLocalName(tag) + ">\n");
        }

        public override void WriteValue(DbColumn dbocol, object value, string tag, Type type, object defaultValue, bool lastField, CultureInfo cultureInfo, string dateTimeFormat)
        {
            if (value == null || value is DBNull)
                return;
            string name = XmlConvert.EncodeLocalName(tag);
            textWriter.Write(" <" + name + ">" + SecurityElement.Escape(ToXmlText(value, cultureInfo)) + "</" + name + ">\n");
        }

        public override void CellParentEnd(DataTable table, string tag)
        {
            textWriter.Write("</" + XmlConvert.EncodeLocalName(tag) + ">\n");
        }

        internal static string ToXmlText(object value, CultureInfo cultureInfo)
        {
            if (value is byte[] bytes)
                return Convert.ToBase64String(bytes);
            if (value is DateTime dt)
                return XmlConvert.ToString(dt, XmlDateTimeSerializationMode.RoundtripKind);
            if (value is bool b)
                return XmlConvert.ToString(b);
            return Convert.ToString(value, cultureInfo ?? CultureInfo.InvariantCulture);
        }
    }
}
