using System;
using System.IO;
using System.Collections.Generic;
using System.Data;

using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Util;
using Cymevio.Database.Enterprise.Export.Data.Xml;

using Stimulsoft.Report;

namespace Cymevio.Database.Logic.Export
{
    public class ThreadInfo
    {
        public DatabaseProvider provider;
        public DataExportOptions options;
    }

#if false // older-API engine nothing creates: it overrides CellParentStart/CellParentEnd(string) and calls a one-argument
          // XmlDBValueFormatter constructor and a 5-argument FormatValue, which DataExportEngine and BaseValueFormatter
          // no longer have; XmlDataExportEngine (Enterprise.Export.Data.Xml) writes XML
    /// <summary>
    /// Writes table data as XML, with the rows wrapped in a NewDataSet element after the schema.
    /// </summary>
    public class XmlDBDataExportEngine : DataExportEngine
    {
        string ParentName = "NewDataSet";
        public XmlDBDataExportEngine(DatabaseProvider provider, DataExportOptions options)
            :
        base(provider, options)
        {
            base.fileExtension = ".xml";
            base.formater = new XmlDBValueFormatter(provider);
        }

        public override void WriteHeader(DataTable dataSource, List<string> columns, bool writeHeader)
        {
            // WriteXmlSchema needs a file path, so the schema goes through a temp file that is
            // read back and then deleted.
            string tempFileName = new Common.IO.TempFile().Path;
            dataSource.WriteXmlSchema(tempFileName);
            string schemaAsString = File.ReadAllText(tempFileName);

            // Opens the root element right after the XML declaration. If no "?>" is found, idx is
            // -1 and the insert lands at index 1.
            int idx = schemaAsString.IndexOf("?>");
            schemaAsString = schemaAsString.Insert(idx + 2, "\n<" + ParentName + ">");

            textWriter.Write(schemaAsString);
            File.Delete(tempFileName);
            base.WriteHeader(dataSource, columns, writeHeader);
        }

        public override void WriteFooter(DataTable dataTable)
        {
            // Closes the root element opened in WriteHeader.
            textWriter.Write("</" + ParentName + ">\n");
            base.WriteFooter(dataTable);
        }

        public override void WriteValue(object value, string tag, Type dataType, object defaultValue, bool lastField)
        {
            string str = this.formater.FormatValue(value, tag, dataType, defaultValue, lastField);
            // Values that format to an empty string are left out entirely, so no empty element is
            // written.
            if (str.Length > 0)
            {
                textWriter.Write(" <" + tag + ">" + str + "</" + tag + ">\n");
            }
        }

        public override void CellParentStart(string tag)
        {
            textWriter.Write("<" + tag + ">\n");
        }

        public override void CellParentEnd(string tag)
        {
            textWriter.Write("</" + tag + ">\n");
        }
    }

#endif

    public static class DataExportHelper
    {
        /// <summary>
        /// Extensions are returned without a leading dot, unlike fileExtension in the XML engine.
        /// Excel and ExcelXml both map to "xls", and XML and XMLDB both map to "xml".
        /// </summary>
        public static string GetExportFileExtension(DataExportType det)
        {
            switch (det)
            {
                case DataExportType.CSV:
                    return "csv";
                case DataExportType.Excel2007:
                    return "xlsx";
                case DataExportType.Excel:
                case DataExportType.ExcelXml:
                    return "xls";
                case DataExportType.HTML:
                    return "html";
                case DataExportType.PDF:
                    return "pdf";
                case DataExportType.PNG:
                    return "png";
                case DataExportType.RTF:
                    return "rtf";
                case DataExportType.Word2007:
                    return "docx";
                case DataExportType.PowerPoint2007:
                    return "pptx";
                case DataExportType.XML:
                case DataExportType.XMLDB:
                    return "xml";
                case DataExportType.XPS:
                    return "xps";
                case DataExportType.OpenOfficeCalc:
                    return "ods";
                case DataExportType.OpenOfficeWriter:
                    return "odt";
                case DataExportType.dBase:
                    return "dbf";
                case DataExportType.JSON:
                    return "json";
                default:
                    // Any type not listed throws, including new enum members that are added
                    // without a case here.
                    throw (new Exception("Could not find the file extension"));
            }
        }

        public static string GetExportFileDescription(DataExportType det)
        {
            switch (det)
            {
                case DataExportType.CSV:
                    return "Comma Separated Values File";
                case DataExportType.Excel2007:
                    return "Microsoft Excel XML Spreadsheet File";
                case DataExportType.Excel:
                case DataExportType.ExcelXml:
                    return "Microsoft Excel Spreadsheet File";
                case DataExportType.HTML:
                    return "Simple HTML File";
                case DataExportType.PDF:
                    return "Portable Document File";
                case DataExportType.PNG:
                    return "PNG Image File";
                case DataExportType.RTF:
                    return "RTF File";
                case DataExportType.Word2007:
                    return "Microsoft Word 2007 File";
                case DataExportType.PowerPoint2007:
                    return "Microsoft PowerPoint 2007 File";
                case DataExportType.XML:
                case DataExportType.XMLDB:
                    return "XML File";
                case DataExportType.XPS:
                    return "Microsoft XPS File";
                case DataExportType.OpenOfficeCalc:
                    return "Open Office Spreadsheet File";
                case DataExportType.OpenOfficeWriter:
                    return "Open Office Text File";
                case DataExportType.dBase:
                    return "Standard Database File";
                case DataExportType.JSON:
                    return "JavaScript Object Notation File";
                default:
                    // The message repeats the extension text even though this method looks up
                    // descriptions.
                    throw (new Exception("Could not find the file extension"));
            }
        }
    }
}
