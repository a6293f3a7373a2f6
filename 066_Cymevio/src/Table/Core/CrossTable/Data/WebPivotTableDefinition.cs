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
            string jsonString = JsonConvert.SerializeObject(dt);

            return this.Content.Replace("{PivotRow}", dt.Columns[0].ColumnName)
                    .Replace("{PivotColumn}", dt.Columns[1].ColumnName)
                    .Replace("{PivotData}", jsonString);
        }

        public static string GetPivotHtmlTemplate(DataSet ds)
        {
            return Resources.PivotTableTemplate;
        }

        public static string GetPivotHtml(DataSet ds)
        {
            string jsonStr = "[]";
            DataTable tbl = null;
            if (ds.Tables.Count > 0)
            {
                tbl = ds.Tables[0];
                jsonStr = JsonConvert.SerializeObject(tbl);
            }

            string html = Resources.PivotTableTemplate;
            if (tbl != null && tbl.Columns.Count > 0)
            {
                html = html.Replace("{PivotRow}", tbl.Columns[0].ColumnName);
            }
            if (tbl != null && tbl.Columns.Count > 1)
            {
                html = html.Replace("{PivotColumn}", tbl.Columns[1].ColumnName);
            }

            html = html.Replace("{PivotData}", jsonStr);
            return html;
        }
    }
}
