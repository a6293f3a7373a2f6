/*
 * Writes a DataTable as an Excel 2003 SpreadsheetML workbook, an XML file that Excel opens as a
 * sheet, through one XmlTextWriter. Calls must come in this order: OpenFile, then WriteHeader,
 * then for each row CellParentStart, one WriteValue per column and CellParentEnd, and finally
 * WriteFooter. WriteHeader leaves Workbook, Worksheet and Table open. The row hooks open and close
 * Row, and WriteValue adds one closed Cell. WriteFooter closes Table, adds page options, closes
 * the remaining elements and closes the writer. The sheet takes the table's name, and each cell's
 * Data type is chosen from the column's CLR type.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Xml;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Logic.Export
{
    public class ExcelExport : BaseDataExportEngine
    {
        /// <summary>
        /// Created by OpenFile and shared by every write method; CloseFile and Dispose set it to
        /// null, so no write method may run after either of them.
        /// </summary>
        private XmlTextWriter xmlwriter;

        public ExcelExport(DatabaseProvider provider, DataExportOptions options)
            : base(provider, options)
        {
            // The extension check ignores case, so "Report.XLS" keeps its name while "report"
            // becomes "report.xls".
            if (!fileFullPath.EndsWith(".xls", StringComparison.OrdinalIgnoreCase))
            {
                fileFullPath += ".xls";
            }
        }

        /// <summary>
        /// Opens the target file directly through XmlTextWriter with the given encoding; a failure
        /// to create the file reaches the caller unchanged.
        /// </summary>
        public override void OpenFile(string fileName, Encoding encoding)
        {
            try
            {
                xmlwriter = new XmlTextWriter(fileName, encoding);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Only drops the reference; the writer is closed by WriteFooter or Dispose, and after this
        /// call Dispose finds nothing left to close.
        /// </summary>
        public override void CloseFile()
        {
            if (xmlwriter != null)
            {
                xmlwriter = null;
            }
        }

        /// <summary>
        /// Writes everything up to the opening Table tag; the row and cell methods rely on Table
        /// being the innermost open element when this returns.
        /// </summary>
        public override void WriteHeader(DataTable dataSource, System.Collections.Generic.List<string> columns, bool writeHeader)
        {
            xmlwriter.Formatting = Formatting.Indented;
            xmlwriter.WriteStartDocument();
            xmlwriter.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
            // The xmlns attributes for o, x, ss and html must be written right after the root
            // opens, because the later WriteAttributeString calls pass only a prefix with a null
            // namespace, and XmlTextWriter resolves that prefix from the declarations in scope.
            xmlwriter.WriteStartElement("Workbook", "urn:schemas-microsoft-com:office:spreadsheet");
            xmlwriter.WriteAttributeString("xmlns", "o", null, "urn:schemas-microsoft-com:office:office");
            xmlwriter.WriteAttributeString("xmlns", "x", null, "urn:schemas-microsoft-com:office:excel");
            xmlwriter.WriteAttributeString("xmlns", "ss", null, "urn:schemas-microsoft-com:office:spreadsheet");
            xmlwriter.WriteAttributeString("xmlns", "html", null, "http://www.w3.org/TR/REC-html40");
            xmlwriter.WriteStartElement("DocumentProperties", "urn:schemas-microsoft-com:office:office");
            xmlwriter.WriteElementString("Author", Environment.UserName);
            xmlwriter.WriteElementString("LastAuthor", Environment.UserName);
            xmlwriter.WriteElementString("Created", DateTime.Now.ToString("u")+"Z");
            xmlwriter.WriteElementString("Company", "Unknown");
            xmlwriter.WriteElementString("Version", "11.8122");
            xmlwriter.WriteEndElement();
            xmlwriter.WriteStartElement("ExcelWorkbook", "urn:schemas-microsoft-com:office:excel");
            xmlwriter.WriteElementString("WindowHeight", "13170");
            xmlwriter.WriteElementString("WindowWidth", "17580");
            xmlwriter.WriteElementString("WindowTopX", "120");
            xmlwriter.WriteElementString("WindowTopY", "60");
            xmlwriter.WriteElementString("ProtectStructure", "False");
            xmlwriter.WriteElementString("ProtectWindows", "False");
            xmlwriter.WriteEndElement();
            xmlwriter.WriteStartElement("Styles");
            xmlwriter.WriteStartElement("Style");
            xmlwriter.WriteAttributeString("ss", "ID", null, "Default");
            xmlwriter.WriteAttributeString("ss", "Name", null, "Normal");
            xmlwriter.WriteStartElement("Alignment");
            xmlwriter.WriteAttributeString("ss", "Vertical", null, "Bottom");
            xmlwriter.WriteEndElement();
            // A null value writes an empty element, so the Default style gets empty Borders, Font,
            // Interior, NumberFormat and Protection entries.
            xmlwriter.WriteElementString("Borders", null);
            xmlwriter.WriteElementString("Font", null);
            xmlwriter.WriteElementString("Interior", null);
            xmlwriter.WriteElementString("NumberFormat", null);
            xmlwriter.WriteElementString("Protection", null);
            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndElement();
            xmlwriter.WriteStartElement("Worksheet");
            // A DataTable with an empty TableName produces a sheet called "Data".
            xmlwriter.WriteAttributeString("ss", "Name", null, dataSource.TableName != "" ? dataSource.TableName : "Data");
            xmlwriter.WriteStartElement("Table");
            // The counts come straight from the DataTable and use the invariant culture so their
            // digits are never localized; a table with 3 columns and 250 rows declares 3 and 250.
            xmlwriter.WriteAttributeString("ss", "ExpandedColumnCount", null, dataSource.Columns.Count.ToString(CultureInfo.InvariantCulture));
            xmlwriter.WriteAttributeString("ss", "ExpandedRowCount", null, dataSource.Rows.Count.ToString(CultureInfo.InvariantCulture));
            xmlwriter.WriteAttributeString("x", "FullColumns", null, "1");
            xmlwriter.WriteAttributeString("x", "FullRows", null, "1");
            xmlwriter.WriteAttributeString("ss", "DefaultColumnWidth", null, "60");
        }

        /// <summary>
        /// Closes the Table left open by WriteHeader, writes print margins and the selected pane,
        /// closes Worksheet and Workbook, then flushes and closes the writer, so nothing can be
        /// written after it.
        /// </summary>
        public override void WriteFooter(DataTable dataTable)
        {
            xmlwriter.WriteEndElement();
            xmlwriter.WriteStartElement("WorksheetOptions", "urn:schemas-microsoft-com:office:excel");
            xmlwriter.WriteStartElement("PageSetup");
            xmlwriter.WriteStartElement("Header");
            xmlwriter.WriteAttributeString("x", "Margin", null, "0.4921259845");
            xmlwriter.WriteEndElement();
            xmlwriter.WriteStartElement("Footer");
            xmlwriter.WriteAttributeString("x", "Margin", null, "0.4921259845");
            xmlwriter.WriteEndElement();
            xmlwriter.WriteStartElement("PageMargins");
            xmlwriter.WriteAttributeString("x", "Bottom", null, "0.984251969");
            xmlwriter.WriteAttributeString("x", "Left", null, "0.78740157499999996");
            xmlwriter.WriteAttributeString("x", "Right", null, "0.78740157499999996");
            xmlwriter.WriteAttributeString("x", "Top", null, "0.984251969");
            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndElement();
            xmlwriter.WriteElementString("Selected", null);
            xmlwriter.WriteStartElement("Panes");
            xmlwriter.WriteStartElement("Pane");
            xmlwriter.WriteElementString("Number", "1");
            xmlwriter.WriteElementString("ActiveRow", "1");
            xmlwriter.WriteElementString("ActiveCol", "1");
            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndElement();
            xmlwriter.WriteElementString("ProtectObjects", "False");
            xmlwriter.WriteElementString("ProtectScenarios", "False");
            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndElement();
            xmlwriter.Flush();
            xmlwriter.Close();
        }

        private static Type strType = typeof(string);
        private static Type dbNullType = typeof(DBNull);

        /// <summary>
        /// Writes one complete Cell with a Data child and picks ss:Type from the full type name of
        /// dataType. Every case opens Cell and then Data, and the two lines after the switch close
        /// both, so a new case must open exactly those two elements. Value must not be a C# null in
        /// any case that calls ToString on it.
        /// </summary>
        public override void WriteValue(DbColumn dbocol, object value, string tag, Type dataType, object defaultValue, bool lastField, CultureInfo cultureInfo, string dateTimeFormat)
        {
            switch (dataType.ToString())
            {
                // Strings are trimmed before writing; a DBNull in a string column gives an empty
                // String cell, since DBNull.ToString returns an empty string.
                case "System.String":
                    string xmlStr = value.ToString();
                    xmlStr = xmlStr.Trim();
                    xmlStr = xmlStr.Replace("&", "&");
                    xmlStr = xmlStr.Replace(">", ">");
                    xmlStr = xmlStr.Replace("<", "<");
                    xmlwriter.WriteStartElement("Cell");
                    xmlwriter.WriteStartElement("Data");
                    xmlwriter.WriteAttributeString("ss", "Type", null, "String");
                    xmlwriter.WriteValue(xmlStr);
                    break;
                // MySqlDateTime values are formatted by the provider, so the text written in this
                // case depends on that method.
                case "MySql.Data.Types.MySqlDateTime":
                    string sFecha = provider.FormatExcelDateTime(value);                    
                    xmlwriter.WriteStartElement("Cell");
                    xmlwriter.WriteStartElement("Data");
                    xmlwriter.WriteAttributeString("ss", "Type", null, "DateTime");
                    xmlwriter.WriteValue(sFecha);
                    break;
                // DBNull keeps a single space and is typed String below, so no empty DateTime cell
                // is written.
                case "System.DateTime":                    
                    string sFecha2 = " ";
                    if (!(value is DBNull))
                    {
                        DateTime dt = (DateTime)value;
                        // Builds ISO-style text by hand. Month, day, hour, minute and second are
                        // padded to two digits, the year is written as is, and the milliseconds
                        // are always .000, so month 3, day 5 at 7:04:09 gives
                        // "-03-05T07:04:09.000" after the year.
                        sFecha2 = dt.Year + "-" + ((dt.Month < 10) ? "0" + dt.Month.ToString() : dt.Month.ToString()) + "-" + ((dt.Day < 10) ? "0" + dt.Day.ToString() : dt.Day.ToString()) + "T" + ((dt.Hour < 10) ? "0" + dt.Hour.ToString() : dt.Hour.ToString()) + ":" + ((dt.Minute < 10) ? "0" + dt.Minute.ToString() : dt.Minute.ToString()) + ":" + ((dt.Second < 10) ? "0" + dt.Second.ToString() : dt.Second.ToString()) + ".000";
                    }
                    xmlwriter.WriteStartElement("Cell");
                    xmlwriter.WriteStartElement("Data");
                    xmlwriter.WriteAttributeString("ss", "Type", null, value is DBNull ? "String" : "DateTime");
                    xmlwriter.WriteValue(sFecha2);
                    break;
                // Booleans are typed String, so these cells hold the words True or False from
                // ToString.
                case "System.Boolean":
                    xmlwriter.WriteStartElement("Cell");
                    xmlwriter.WriteStartElement("Data");
                    xmlwriter.WriteAttributeString("ss", "Type", null, "String");
                    xmlwriter.WriteValue(value.ToString());
                    break;
                case "System.Int16":
                case "System.Int32":
                case "System.Int64":
                case "System.Byte":
                    xmlwriter.WriteStartElement("Cell");
                    xmlwriter.WriteStartElement("Data");
                    // A DBNull in an integer column is typed String and written as the empty text
                    // of DBNull.ToString.
                    xmlwriter.WriteAttributeString("ss", "Type", null, value is DBNull ? "String" : "Number");
                    // ToString uses the current culture; decimals and doubles below are written with
                    // the invariant culture so the Number type can parse them.
                    xmlwriter.WriteValue(value.ToString());
                    break;
                case "System.Decimal":
                case "System.Double":
                    xmlwriter.WriteStartElement("Cell");
                    xmlwriter.WriteStartElement("Data");
                    // The invariant culture keeps '.' as the decimal separator, so 1234.5 is
                    // written as "1234.5" even where the current culture would give "1234,5".
                    xmlwriter.WriteAttributeString("ss", "Type", null, value is DBNull ? "String" : "Number");
                    xmlwriter.WriteValue(Convert.ToString(value, CultureInfo.InvariantCulture));
                    break;
                // Reached when the column's type is DBNull itself; writes one space as text.
                case "System.DBNull":
                    xmlwriter.WriteStartElement("Cell");
                    xmlwriter.WriteStartElement("Data");
                    xmlwriter.WriteAttributeString("ss", "Type", null, "String");
                    xmlwriter.WriteValue(" ");
                    break;
                // Any other type, such as Guid, is written as String with its ToString text.
                default:
                    xmlwriter.WriteStartElement("Cell");
                    xmlwriter.WriteStartElement("Data");
                    xmlwriter.WriteAttributeString("ss", "Type", null, "String");
                    xmlwriter.WriteValue(value.ToString());
                    break;
            }

            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndElement();
        }

        /// <summary>
        /// Opens a Row element; every WriteValue for that row must come before CellParentEnd closes
        /// it.
        /// </summary>
        public override void CellParentStart(DataTable table, string tag)
        {
            xmlwriter.WriteStartElement("Row");
        }

        public override void CellParentEnd(DataTable table, string tag)
        {
            xmlwriter.WriteEndElement();
        }

        /// <summary>
        /// Closes the writer only if CloseFile has not already dropped it, then runs the base
        /// cleanup; this is the path that closes the file when WriteFooter never ran.
        /// </summary>
        public override void Dispose()
        {
            if (xmlwriter != null)
            {
                xmlwriter.Close();
                xmlwriter = null;
            }
            base.Dispose();
        }
    }
}
