/*
 * Fills an HTML pivot template from a DataTable. The table is serialized to JSON with
 * HTML-sensitive characters escaped and goes into {PivotData}, while the names of the first two
 * columns fill {PivotRow} and {PivotColumn}. ToDesktopHtml uses the page's own Content as the
 * template. GetPivotHtml uses the bundled resource template and copes with a missing table or
 * missing columns.
 */
using System.Data;
using Cymevio.Web.Reporting;
using Newtonsoft.Json;
using Cymevio.Table.Core.Properties;

namespace Cymevio.Table.Core.CrossTable.Data
{
    public class WebPivotTableDefinition : WebPage
    {
        public string ToDesktopHtml(DataTable dt)
        {
            string jsonString = JsonConvert.SerializeObject(dt, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml });

            // Needs at least two columns, because dt.Columns[1] is read; each Replace changes
            // every occurrence of its placeholder.
            return this.Content.Replace("{PivotRow}", EncodeName(dt.Columns[0].ColumnName))
                    .Replace("{PivotColumn}", EncodeName(dt.Columns[1].ColumnName))
                    .Replace("{PivotData}", jsonString);
        }

        private static string EncodeName(string name)
        {
            string quoted = JsonConvert.ToString(name, '"', StringEscapeHandling.EscapeHtml);
            return quoted.Substring(1, quoted.Length - 2);
        }

        public static string GetPivotHtmlTemplate(DataSet ds)
        {
            return Resources.PivotTableTemplate;
        }

        public static string GetPivotHtml(DataSet ds)
        {
            // With no tables the data becomes an empty JSON array and the name placeholders are
            // left in the HTML as they are.
            string jsonStr = "[]";
            DataTable tbl = null;
            if (ds.Tables.Count > 0)
            {
                tbl = ds.Tables[0];
                jsonStr = JsonConvert.SerializeObject(tbl, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml });
            }

            string html = Resources.PivotTableTemplate;
            if (tbl != null && tbl.Columns.Count > 0)
            {
                html = html.Replace("{PivotRow}", EncodeName(tbl.Columns[0].ColumnName));
            }
            if (tbl != null && tbl.Columns.Count > 1)
            {
                html = html.Replace("{PivotColumn}", EncodeName(tbl.Columns[1].ColumnName));
            }

            html = html.Replace("{PivotData}", jsonStr);
            return html;
        }
    }
}
