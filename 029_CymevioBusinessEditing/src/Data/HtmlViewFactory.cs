/*
 * Builds HTML page templates from a DataTable's schema: an editing form with one text input per
 * column, a read-only view with one DataPrint element per column, and a JSON settings string. Both
 * pages share the same inline table style and emit bindings of the form {Table.Column}, which
 * other code parses back into a table and column name. The methods are static and read only column
 * names, types and default values, never row data.
 */
using System.Data;
using System.Text;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Cymevio.Business.Editing.Data
{

    public class HtmlViewFactory
    {
        /// <summary>
        /// Each column gets a label cell and a text input named after the column, prefilled with
        /// its DefaultValue; for table Orders and column Total the binding attribute is
        /// '{Orders.Total}', the shape EntityEditorManager.SetData reads to fill the input from a
        /// row.
        /// </summary>
        public static string BuildEditorForm(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<html><head>");
            sb.AppendLine("<meta http-equiv=\"Content-Type\" content=\"text/html;charset=UTF-8\"/>");
            sb.AppendLine(@"<meta name=""viewport"" content=""width=device-width,initial-scale=1,maximum-scale=1,user-scalable=0""/>");
            sb.AppendLine(@"<style>");
            sb.AppendLine(@"table{");
            sb.AppendLine(@"border-collapse:collapse;");
            sb.AppendLine(@"width:100%;");
            sb.AppendLine(@"}");
            sb.AppendLine(@"th,td{");

            sb.AppendLine(@"text-align:left;");
            sb.AppendLine(@"padding:2px;");
            sb.AppendLine(@"}");
            sb.AppendLine(@"tr:nth-child(even){background-color:#f2f2f2;}");
            sb.AppendLine(@"</style>");


            sb.AppendLine(@"</head><body>");
            sb.AppendFormat(@"<form>" + System.Environment.NewLine);
            sb.AppendFormat(@"<table id='maintable'>" + System.Environment.NewLine);

                foreach ( DataColumn col in dt.Columns)
                {
                sb.AppendLine(@"<tr>");
                sb.Append(@"<td width='120'>");

                sb.Append(@col.ColumnName + ":");
                sb.Append(@"</td><td>");

                string binding = "{"+dt.TableName+"."+ col.ColumnName+"}";
                sb.AppendFormat(@"<input type='text' name='{0}' value='{1}' binding='{2}' size='50'>", col.ColumnName, col.DefaultValue, binding);
                sb.AppendLine(@"</td></tr>");
            }

            sb.AppendFormat(@"</table>" + System.Environment.NewLine);
            sb.AppendFormat(@"</form>" + System.Environment.NewLine);

            sb.AppendLine(@"</body></html>");

            return sb.ToString();
        }

        /// <summary>
        /// Unlike the editor form there is no form element and no inputs; byte[] columns get a
        /// DataPrint with PFormat application/png and every other type PFormat text, both carrying
        /// the same {Table.Column} binding.
        /// </summary>
        public static string BuildItemViewForm(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<html><head>");
            sb.AppendLine("<meta http-equiv=\"Content-Type\" content=\"text/html;charset=UTF-8\"/>");
            sb.AppendLine(@"<meta name=""viewport"" content=""width=device-width,initial-scale=1,maximum-scale=1,user-scalable=0""/>");
            sb.AppendLine(@"<style>");
            sb.AppendLine(@"table{");
            sb.AppendLine(@"border-collapse:collapse;");
            sb.AppendLine(@"width:100%;");
            sb.AppendLine(@"}");
            sb.AppendLine(@"th,td{");

            sb.AppendLine(@"text-align:left;");
            sb.AppendLine(@"padding:2px;");
            sb.AppendLine(@"}");
            sb.AppendLine(@"tr:nth-child(even){background-color:#f2f2f2;}");
            sb.AppendLine(@"</style>");


            sb.AppendLine(@"</head><body>");

            sb.AppendFormat(@"<table id='maintable'>" + System.Environment.NewLine);


            foreach (DataColumn col in dt.Columns)
            {
                sb.AppendLine(@"<tr>");
                sb.Append(@"<td>");
                sb.Append(@col.ColumnName + ":");
                sb.Append(@"</td><td>");

               
                if (col.DataType == typeof(byte[]))
                {
                    string binding = "<DataPrint Binding='{" + dt.TableName + "." + col.ColumnName + "}' PFormat='application/png'/>";
                    sb.Append(binding);
                }
                else
                {
                    string binding = "<DataPrint Binding='{" + dt.TableName + "." + col.ColumnName + "}' PFormat='text'/>";
                    sb.Append(binding);
                }
                sb.Append(@"</td>");

                sb.AppendLine(@"</tr>");
            }

            sb.AppendLine(@"</table>");
          
            sb.AppendLine(@"</body></html>");

            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON text of an object whose ListView property is an empty string, as
        /// formatted by JObject.ToString.
        /// </summary>
        public static string BuildSettings(DataTable dt)
        {
            JObject ds = new JObject();
            ds.Add("ListView", string.Empty);

            List<JObject> ljo= new List<JObject>();
            foreach (DataColumn col in dt.Columns)
            {
                JObject dsview = new JObject();
                dsview.Add("Name", col.ColumnName);

            
            }


            return ds.ToString();
        }
    }
}
