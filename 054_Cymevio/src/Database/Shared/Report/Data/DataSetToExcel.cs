/*
 * Builds a minimal .xlsx package by hand. CreateWorkbook creates a zip at the target path and
 * passes five parts to Add: content types, package relationships, workbook, workbook relationships
 * and the worksheet. Add writes each part as UTF-8 with an XML declaration. Sheet writes every
 * cell inline, with no shared string table and no styles, so DateTime values end up as text.
 * SheetName makes the table name a legal sheet name, and TextCell filters and escapes text before
 * it is embedded.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Text;

namespace Cymevio.Database.Shared.Report.Data
{
    /// <summary>
    /// Writes a table as an Excel 2007 workbook (.xlsx) with one sheet: a header row of column
    /// names, then the rows; numbers stay numbers, everything else is written as text.
    /// </summary>
    public static class DataSetToExcel
    {
        public static void CreateWorkbook(DataTable table, string filePath)
        {
            string sheetName = SheetName(table.TableName);
            // File.Create overwrites an existing file. The archive writes its central directory
            // when disposed, so the file is complete only after this block ends.
            using (var zip = new ZipArchive(File.Create(filePath), ZipArchiveMode.Create))
            {
                // Every part written below must be covered here, either by the xml default or by
                // an explicit override.
                Add(zip, "[Content_Types].xml",
                    "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                    "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
                    "<Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
                    "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>" +
                    "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>" +
                    "</Types>");
                Add(zip, "_rels/.rels",
                    "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/>" +
                    "</Relationships>");
                // The sheet's r:id of rId1 must match the Id in xl/_rels/workbook.xml.rels, which
                // points it at worksheets/sheet1.xml.
                Add(zip, "xl/workbook.xml",
                    "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">" +
                    "<sheets><sheet name=\"" + SecurityElement.Escape(sheetName) + "\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                Add(zip, "xl/_rels/workbook.xml.rels",
                    "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/>" +
                    "</Relationships>");
                Add(zip, "xl/worksheets/sheet1.xml", Sheet(table));
            }
        }

        static string Sheet(DataTable table)
        {
            // Rows and cells carry no references, so they are placed in order: the header goes in
            // row 1 and the first data row in row 2.
            var sb = new StringBuilder("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            sb.Append("<row>");
            foreach (DataColumn col in table.Columns)
                TextCell(sb, col.ColumnName);
            sb.Append("</row>");
            foreach (DataRow row in table.Rows)
            {
                sb.Append("<row>");
                foreach (object value in row.ItemArray)
                {
                    // Only the built-in numeric types become numeric cells; bool, Guid and the
                    // rest fall through to text. InvariantCulture writes 1.5 as "1.5" in every
                    // locale.
                    if (value is byte || value is short || value is int || value is long || value is float
                        || value is double || value is decimal || value is sbyte || value is ushort || value is uint || value is ulong)
                        sb.Append("<c><v>").Append(Convert.ToString(value, CultureInfo.InvariantCulture)).Append("</v></c>");
                    else if (value == null || value == DBNull.Value)
                        sb.Append("<c/>");
                    else
                        TextCell(sb, value is DateTime date ? date.ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(value));
                }
                sb.Append("</row>");
            }
            return sb.Append("</sheetData></worksheet>").ToString();
        }

        static void TextCell(StringBuilder sb, string text)
        {
            // Characters XML 1.0 does not allow are dropped.
            var clean = new StringBuilder(text.Length);
            foreach (char c in text)
                if (c >= 0x20 || c == '\t' || c == '\n' || c == '\r')
                    clean.Append(c);
            // xml:space="preserve" keeps leading and trailing spaces, and Escape turns & < > " '
            // into entities.
            sb.Append("<c t=\"inlineStr\"><is><t xml:space=\"preserve\">")
              .Append(SecurityElement.Escape(clean.ToString())).Append("</t></is></c>");
        }

        // Excel sheet names: at most 31 characters, none of : \ / ? * [ ].
        static string SheetName(string name)
        {
            // A null or empty table name gets the name Sheet1.
            if (string.IsNullOrEmpty(name))
                return "Sheet1";
            // Forbidden characters are replaced one for one, so "Q1/Q2" becomes "Q1_Q2" and the
            // length stays the same.
            foreach (char c in ":\\/?*[]")
                name = name.Replace(c, '_');
            // A 40-character name keeps its first 31 characters.
            return name.Length > 31 ? name.Substring(0, 31) : name;
        }

        static void Add(ZipArchive zip, string name, string xml)
        {
            // UTF8Encoding(false) writes no byte order mark. Disposing the writer closes the entry
            // stream, which a Create-mode archive requires before the next CreateEntry.
            using (var writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
            {
                writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");
                writer.Write(xml);
            }
        }
    }
}
