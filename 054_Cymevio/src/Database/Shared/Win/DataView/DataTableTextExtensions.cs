using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// Text forms of a result table for the HTML, JSON, CSV and XML views of the data viewers.
    /// </summary>
    public static class DataTableTextExtensions
    {
        public static string ToHtml(this DataTable table)
        {
            var sb = new StringBuilder("<html><body><table border=\"1\" cellspacing=\"0\" cellpadding=\"2\">\n<tr>");
            foreach (DataColumn col in table.Columns)
                sb.Append("<th>").Append(WebUtility.HtmlEncode(col.ColumnName)).Append("</th>");
            sb.Append("</tr>\n");
            foreach (DataRow row in table.Rows)
            {
                sb.Append("<tr>");
                foreach (object value in row.ItemArray)
                    sb.Append("<td>").Append(WebUtility.HtmlEncode(System.Convert.ToString(value))).Append("</td>");
                sb.Append("</tr>\n");
            }
            return sb.Append("</table></body></html>").ToString();
        }

        // An array with one object per row.
        public static string ToJson(this DataTable table)
        {
            return JsonConvert.SerializeObject(table, Formatting.Indented);
        }

        // A header line, then one line per row; fields holding the separator, quotes or line
        // breaks are quoted.
        public static string ToCsv(this DataTable table, string separator)
        {
            var sb = new StringBuilder();
            sb.AppendLine(string.Join(separator, table.Columns.Cast<DataColumn>().Select(c => CsvField(c.ColumnName, separator))));
            foreach (DataRow row in table.Rows)
                sb.AppendLine(string.Join(separator, row.ItemArray.Select(v => CsvField(System.Convert.ToString(v), separator))));
            return sb.ToString();
        }

        static string CsvField(string text, string separator)
        {
            if (text.Contains(separator) || text.Contains("\"") || text.Contains("\n") || text.Contains("\r"))
                return "\"" + text.Replace("\"", "\"\"") + "\"";
            return text;
        }

        public static string ToXml(this DataTable table)
        {
            using (var writer = new StringWriter())
            {
                // WriteXml needs a table name.
                string name = table.TableName;
                if (string.IsNullOrEmpty(name))
                    table.TableName = "Table";
                table.WriteXml(writer, XmlWriteMode.IgnoreSchema);
                table.TableName = name;
                return writer.ToString();
            }
        }
    }
}
