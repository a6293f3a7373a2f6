/*
 * Writes table data as a bordered HTML table on the base class's textWriter, in call order.
 * WriteHeader opens the table, then an optional thead with HTML-encoded column names, then tbody.
 * CellParentStart and CellParentEnd wrap each row in tr, and WriteValue adds one td. WriteFooter
 * closes tbody and table before the base footer runs.
 */
namespace Cymevio.Database.Logic.Export
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Net;
    using MongoDB.Bson;
    using Cymevio.Database.Objects;
    using Cymevio.Database.Provider;
    using Cymevio.Database.Provider.Util;

    public class HtmlDataExportEngine : BaseDataExportEngine
    {
        public HtmlDataExportEngine(DatabaseProvider provider, DataExportOptions options)
            : base(provider, options)
        {
            fileExtension = ".html";
        }
        public override void WriteHeader(DataTable dataSource, List<string> columns, bool writeHeader)
        {
            textWriter.Write("<table border=\"1\">\n");
            if (writeHeader)
            {
                textWriter.Write("<thead>\n");
                textWriter.Write("<tr>\n");
                foreach (string columnName in columns)
                {
                    textWriter.Write("<th>" + WebUtility.HtmlEncode(columnName) + "</th>");
                }
                textWriter.Write("</tr>\n");
                textWriter.Write("</thead>\n");
            }

            // The base header runs after thead and before tbody opens, so anything it writes lands
            // between the two.
            base.WriteHeader(dataSource, columns, writeHeader);

            textWriter.Write("<tbody>\n");
        }

        public override void WriteFooter(DataTable dataTable)
        {
            textWriter.Write("</tbody>\n");
            textWriter.Write("</table>\n");
            base.WriteFooter(dataTable);
        }

        public override void WriteValue(DbColumn dbocol, object value, string tag, Type dataType, object defaultValue, bool lastField, CultureInfo cultureInfo, string dateTimeFormat)
        {
            // The cell text from FormatValueHtml is written into the td unchanged, so any escaping
            // is left to that method.
            string newvalue = formater.FormatValueHtml(value, tag, dataType, defaultValue);
            textWriter.Write("<td>" + newvalue + "</td>\n");
        }

        public override void CellParentStart(DataTable table, string tag)
        {
            textWriter.Write("<tr>\n");
        }


        public override void CellParentEnd(DataTable table, string tag)
        {
            textWriter.Write("</tr>\n");
        }
    }
}
