/*
 * Describes a pivot table layout (row header fields, column header fields, one data field, and the
 * inherited conditions and style) and renders a filled DataTable as an HTML table. ToHtml turns
 * the row and column header lists into string arrays, then writes the table start, one header row,
 * the body and a closing row of row-header titles. The lengths of those arrays decide which grid
 * positions become header cells. Rows and Columns are backed by read-only lists, which can be
 * filled directly or through RowFields and ColumnFields; those staged items move over when set, or
 * on the next read of Rows or Columns.
 */
using Cymevio.Common.BaseObjectCollection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Cymevio.Table.Core.Data
{
    [Serializable]
    public class PivotTableDefinition : BaseTableDefinition
    {
        public PivotTableDefinition()
        {
            // Total and SubTotal, both inherited, start switched off.
            Total = false;
            SubTotal = false;
 
        }
        #region Properties

        /// <summary>
        /// Reads a definition from an XML stream through the shared serialization helper.
        /// </summary>
        public static PivotTableDefinition Deserialize(System.IO.Stream data)
        {
            return Cymevio.Common.Serialization.SerializationUtility.DeserializeXml<PivotTableDefinition>(data);
        }

        /// <summary>
        /// These lists are never replaced, only cleared and refilled, so references obtained from
        /// Rows or Columns stay valid across their setters.
        /// </summary>
        readonly List<HeaderField> rows = new List<HeaderField>();
        readonly List<HeaderField> columns = new List<HeaderField>();


        [Browsable(false)]
        public List<HeaderField> Rows
        {
            get
            {
                EnsureRowsHydrated();
                return rows;
            }
            set
            {
                // Assigning copies the items into the existing list; null just empties it.
                rows.Clear();
                if (value != null)
                    rows.AddRange(value);
            }
        }

        /// <summary>
        /// Staging list of typed row fields; it is empty once its items have moved into rows.
        /// </summary>
        private List<RowHeaderField> rowFields = new List<RowHeaderField>();

        [Browsable(false)]
        public List<RowHeaderField> RowFields
        {
            get { return rowFields; }
            set
            {
                // The caller's list becomes the backing list and is cleared after its items are
                // copied into rows. The list passed in therefore ends up empty, and RowFields then
                // reads as empty; null is replaced by a new list.
                rowFields = value ?? new List<RowHeaderField>();

                rows.Clear();
                foreach (var rf in rowFields)
                    rows.Add(rf);

                rowFields.Clear();
            }
        }



        [Browsable(false)]
        public List<HeaderField> Columns
        {
            get
            {
                EnsureColumnsHydrated();
                return columns;
            }
            set
            {
                columns.Clear();
                if (value != null)
                    columns.AddRange(value);
            }
        }


        private List<ColumnHeaderField> columnFields = new List<ColumnHeaderField>();

        [Browsable(false)]
        public List<ColumnHeaderField> ColumnFields
        {
            get { return columnFields; }
            set
            {
                // Works like RowFields: the caller's list is copied into columns and then cleared.
                columnFields = value ?? new List<ColumnHeaderField>();

                columns.Clear();
                foreach (var cf in columnFields)
                    columns.Add(cf);

                columnFields.Clear();
            }
        }
        /// <summary>
        /// Never null, because the setter replaces null with a field whose name is empty.
        /// </summary>
        private DataField dataField = new DataField("");
         [Browsable(false)]
        public DataField DataField
        {
            get { return dataField; }
            set { dataField = value ?? new DataField(""); }
        }


         #region tohtml
         public override string ToHtml(DataTable dataTable)
         {
             // A null or row-less table renders as an empty string with no table markup at all.
             if (dataTable == null || dataTable.Rows.Count == 0)
                 return string.Empty;

             var rowHeaders = GetAsStringArray(this.Rows);
             var columnHeaders = GetColumnsAsStringArray(this.Columns);

             // The column header names are joined once and the result is reused in every header
             // cell.
             string colHeaderHtml = BuildColumnHeaderHtml(columnHeaders);

             var sb = new StringBuilder(32768);

             AppendTableStart(sb);
             AppendHeaderSection(sb, dataTable, rowHeaders, colHeaderHtml);
             AppendBodySection(sb, dataTable, rowHeaders, columnHeaders);
             AppendTableEnd(sb);

             return sb.ToString();
         }

         private void AppendTableStart(StringBuilder sb)
         {
             sb.Append("<table class='").Append(HtmlEncode(TableStyleClassName)).Append("'>");
         }

         private static void AppendTableEnd(StringBuilder sb)
         {
             sb.Append("</table>");
         }

         private void AppendHeaderSection(StringBuilder sb, DataTable dataTable, string[] rowHeaders, string colHeaderHtml)
         {
             sb.Append("<thead>");
             sb.Append("<tr>");

             int colCounter = 0;
             foreach (DataColumn _ in dataTable.Columns)
             {
                 colCounter++;

                 // A header cell is emitted for the first data column and for each column past the
                 // row-header columns. For example, with 2 row headers and 5 columns, columns 1,
                 // 3, 4 and 5 each get a cell holding the same stacked column-header names.
                 if (colCounter <= 1 || colCounter > rowHeaders.Length)
                 {
                     sb.Append("<th>").Append(colHeaderHtml).Append("</th>");
                 }
             }

             sb.Append("</tr>");
             sb.Append("</thead>");
         }

         private void AppendBodySection(StringBuilder sb, DataTable dataTable, string[] rowHeaders, string[] columnHeaders)
         {
             sb.Append("<tbody>");

             int rowCounter = 0;
             foreach (DataRow row in dataTable.Rows)
             {
                 rowCounter++;
                 sb.Append("<tr>");

                 int colCounter = 0;
                 foreach (DataColumn col in dataTable.Columns)
                 {
                     colCounter++;

                     // A cell is written once the row reaches the column-header count or the
                     // column passes the row-header count, so earlier rows drop their leading
                     // columns. With 2 row headers, 2 column headers and 4 columns: row 1 writes
                     // columns 3 and 4 as column headers; row 2 writes columns 1 and 2 as row
                     // headers and columns 3 and 4 as column headers; row 3 writes columns 1 and 2
                     // as row headers and columns 3 and 4 as data cells.
                     if (rowCounter >= columnHeaders.Length || colCounter > rowHeaders.Length)
                     {
                         bool isColumnHeader = rowCounter <= columnHeaders.Length && colCounter > rowHeaders.Length;
                         bool isRowHeader = colCounter <= rowHeaders.Length && rowCounter >= columnHeaders.Length;

                         AppendCell(sb, rowCounter, colCounter, isRowHeader, isColumnHeader, row, col, rowHeaders, columnHeaders);
                     }
                 }

                 sb.Append("</tr>");
             }

             // After all data rows, a closing row lists the row-header titles.
             AppendRowHeaderTitlesRow(sb, rowHeaders, columnHeaders);

             sb.Append("</tbody>");
         }

         private void AppendCell(
             StringBuilder sb,
             int rowCounter,
             int colCounter,
             bool isRowHeader,
             bool isColumnHeader,
             DataRow row,
             DataColumn col,
             string[] rowHeaders,
             string[] columnHeaders)
         {
             object rawObj = row[col];
             // Null and DBNull become empty text, which later decides whether a data cell shows
             // anything.
             string rawText = rawObj == null || rawObj == DBNull.Value ? string.Empty : rawObj.ToString();

             // Compute style + content
             string style;
             string cellContent = GetCellHtmlValueAndStyle(
                 rowCounter, colCounter, isRowHeader, isColumnHeader, rawObj, rawText, out style);

             // Choose tag
             string tag = (isRowHeader || isColumnHeader) ? "th" : "td";

             // Build tag
             sb.Append('<').Append(tag);
             if (!string.IsNullOrEmpty(style))
             {
                 // The style is encoded because it sits inside a single-quoted attribute.
                 sb.Append(" style='").Append(HtmlEncode(style)).Append('\'');
             }
             sb.Append('>')
               .Append(cellContent)
               .Append("</").Append(tag).Append('>');
         }

         private string GetCellHtmlValueAndStyle(
             int rowCounter,
             int colCounter,
             bool isRowHeader,
             bool isColumnHeader,
             object cellObj,
             string rawText,
             out string style)
         {
             style = string.Empty;

             if (isColumnHeader)
             {
                 // Column-header cells take their field from the row number: row n uses Columns[n
                 // - 1].
                 HeaderField headerField = this.Columns[rowCounter - 1];
                 style = BuildHeaderStyle(headerField.BackColorHtmlCode, headerField.ForeColorHtmlCode);

                 string formatted = FormatValue(headerField, headerField.Format, cellObj);
                 return HtmlEncode(formatted);
             }

             if (isRowHeader)
             {
                 // Row-header cells take their field from the column number: column n uses Rows[n
                 // - 1].
                 HeaderField headerField = this.Rows[colCounter - 1];
                 style = BuildHeaderStyle(headerField.BackColorHtmlCode, headerField.ForeColorHtmlCode);

                 string formatted = FormatValue(headerField, headerField.Format, cellObj);
                 return HtmlEncode(formatted);
             }

             // data cell
             string pre = FormatValue(this.DataField, this.DataField.Format, cellObj);

             // If the data field's format produces output starting with the Base64String: prefix,
             // the cell is treated as an image and its unformatted text is used as base64 PNG
             // data. An empty cell yields no image and falls through to the conditions.
             if (pre.StartsWith("Base64String:", StringComparison.Ordinal))
             {
                 string base64 = rawText;
                 string imgHtml = BuildImageHtml(base64);
                 if (!string.IsNullOrEmpty(imgHtml))
                     return imgHtml;
             }

             // Conditions are tried only when the image branch produced nothing; a matching
             // condition's text replaces the data-field formatting.
             string conditionedText = ApplyConditions(rawText, ref style);
             if (conditionedText != null)
                 return HtmlEncode(conditionedText);

             // With no matching condition, an empty cell stays empty and any other cell shows the
             // data-field formatting.
             return string.IsNullOrEmpty(rawText) ? string.Empty : HtmlEncode(pre);
         }

         private static string BuildHeaderStyle(string backColor, string foreColor)
         {
             // A white or missing background leaves the header unstyled, and the foreground color
             // is emitted only together with a non-white background. For example, back #336699 and
             // fore #FFFFFF give "background-color:#336699;color:#FFFFFF".
             if (!string.IsNullOrEmpty(backColor) &&
                 !backColor.Equals("#FFFFFF", StringComparison.OrdinalIgnoreCase))
             {
                 return "background-color:" + backColor + ";color:" + foreColor;
             }
             return string.Empty;
         }

         private static string BuildColumnHeaderHtml(string[] columns)
         {
             if (columns == null || columns.Length == 0)
                 return string.Empty;

             var sb = new StringBuilder();
             // Each encoded name is followed by a line break so the names stack inside one header
             // cell; Year and Month give "Year<br/>Month<br/>".
             foreach (string h in columns)
             {
                 sb.Append(HtmlEncode(h)).Append("<br/>");
             }
             return sb.ToString().TrimEnd('_');
         }

         private static string BuildImageHtml(string base64)
         {
             // Null tells the caller that no image was built, so it goes on to the conditions.
             if (string.IsNullOrEmpty(base64))
                 return null;

             // The image is always declared as PNG and drawn at a fixed 128 by 128 size.
             return "<img width='128' height='128' src='data:image/png;base64," + HtmlEncode(base64) + "'/>";
         }

         // Returns formatted conditioned value string, or null if no match
         private string ApplyConditions(string rawText, ref string style)
         {
             // Only numeric cell text is tested; empty or unparsable text returns null, which the
             // caller reads as no match.
             if (string.IsNullOrEmpty(rawText))
                 return null;

             decimal price;
             if (!decimal.TryParse(rawText, out price))
                 return null;

             // Conditions are tried in order and the first one that holds wins; later ones are
             // ignored even if they also hold.
             foreach (DataFieldCondition condition in this.Conditions)
             {
                 if (condition.IsTrue(price))
                 {
                     // A white background leaves the style unchanged, so a condition can change
                     // the text without recoloring the cell.
                     if (!condition.BackColorHtmlCode.Equals("#FFFFFF", StringComparison.OrdinalIgnoreCase))
                     {
                         style = "background-color:" + condition.BackColorHtmlCode + ";color:" + condition.ForeColorHtmlCode;
                     }

                     if (!string.IsNullOrEmpty(condition.Format))
                     {
                         // The format receives the raw text, not the parsed decimal. For example,
                         // "{0} units" with 12 gives "12 units", while a numeric specifier has no
                         // number to act on.
                         return string.Format(condition.Format, rawText);
                     }

                     return rawText;
                 }
             }

             return null;
         }

         private string FormatValue(BaseField baseField, string format, object value)
         {
             // Null, DBNull and empty values give empty text, and a value with no format gives its
             // plain text.
             if (value == null || value == DBNull.Value)
                 return string.Empty;

             string asStr = value.ToString();
             if (string.IsNullOrEmpty(asStr))
                 return string.Empty;

             if (string.IsNullOrEmpty(format))
                 return asStr;

             // Fields typed as DateTime reparse their text and use the format as a date pattern,
             // such as "yyyy-MM-dd". If the text is not a date, the composite formatting below is
             // tried instead.
             if (baseField != null && baseField.FieldTypeName == "DateTime")
             {
                 DateTime dt;
                 if (DateTime.TryParse(asStr, out dt))
                 {
                     return dt.ToString(format);
                 }
             }

             try
             {
                 // Otherwise the format is a composite string such as "{0:N2}", which turns
                 // 3.14159 into 3.14 in the current culture's notation. A malformed format falls
                 // back to the plain text.
                 return string.Format(format, value);
             }
             catch
             {
                 return asStr;
             }
         }

         private void AppendRowHeaderTitlesRow(StringBuilder sb, string[] rowHeaders, string[] columnHeaders)
         {
             if (rowHeaders == null || rowHeaders.Length == 0)
                 return;

             sb.Append("<tr>");

             // One title cell is written per row header, then one empty cell per column header
             // pads out the row.
             for (int i = 0; i < rowHeaders.Length; i++)
             {
                 sb.Append("<th>").Append(HtmlEncode(rowHeaders[i])).Append("</th>");
             }

             for (int i = 0; i < Math.Max(0, columnHeaders.Length); i++)
             {
                 sb.Append("<th>&nbsp;</th>");
             }

             sb.Append("</tr>");
         }

         /// <summary>
         /// Moves items staged in rowFields into rows, but only while rows is still empty, then
         /// empties the staging list; it runs on every read of Rows.
         /// </summary>
         private void EnsureRowsHydrated()
         {
             if (rows.Count > 0 || rowFields.Count == 0)
                 return;

             foreach (var rf in rowFields)
                 rows.Add(rf);

             rowFields.Clear();
         }

         private void EnsureColumnsHydrated()
         {
             // Same rule as for rows: staged column fields move over only while columns is empty.
             if (columns.Count > 0 || columnFields.Count == 0)
                 return;

             foreach (var cf in columnFields)
                 columns.Add(cf);

             columnFields.Clear();
         }

         private static string HtmlEncode(string s)
         {
             if (string.IsNullOrEmpty(s))
                 return string.Empty;

             // Ampersands are replaced first so the entities added by the later replacements are
             // not encoded again. Single quotes are encoded because attribute values here are
             // single-quoted.
             return s
                 .Replace("&", "&amp;")
                 .Replace("<", "&lt;")
                 .Replace(">", "&gt;")
                 .Replace("\"", "&quot;")
                 .Replace("'", "&#39;");
         }
        #endregion
        #endregion Properties



    }
}
