/*
 * Lays out values as cells of an HTML grid. Init sizes the grid from the item count and opens the
 * table. Visualize appends one cell per value and closes a row once xCount cells have been
 * written. GetContent closes the table. Byte arrays become inline base64 images, DataTables become
 * nested HTML tables, strings are written as raw HTML, and any other value gives an empty cell.
 */
using System;
using System.Data;
using System.Text;

using Cymevio.Database.Objects;

namespace Cymevio.Database.Shared.Win.DataView
{
    public class ItemsHtmlView
    {
        int RowCounter = 0;
        int ColumnCounter = 0;
        int xCount = 1;
        int yCount = 1;
        public StringBuilder sb = new StringBuilder();

        public ItemsHtmlView()
        {
        }

        public void Init(int itemCount, string tableWidth)
        {
            sb.Clear();
            ColumnCounter = 0;
            RowCounter = 0;
            xCount = 2;
            // Starts at two columns and adds columns until the grid holds every item. For example,
            // 5 items give yCount 2, then xCount 3, which makes 6 cells.
            yCount = Math.Max(1, itemCount / 2);
            while (xCount*yCount < itemCount) xCount++;
            // An odd cell count trades one column for a row: 3 items first give 3x1, which becomes
            // 2x2.
            if ((xCount * yCount) % 2 == 1)
            {
                xCount--;
                yCount++;
            }
            sb.AppendFormat("<table border='1' width='{0}'>", tableWidth);
        }

        public void Visualize(object value)
        {
            // A row is opened only at column zero, so each new row starts on the first cell after
            // the previous one closed.
            if (ColumnCounter == 0) sb.Append("<tr>");
            sb.Append("<td valign='top' halign='left'>");

            var imageBytes = value as byte[];
            DataTable table = null;
            // Byte arrays are checked first; a DataTable is tried only when the value is not a
            // byte array.
            if (imageBytes == null)
            {
                table = value as DataTable;
            }

            if (imageBytes != null)
            {
                string tableContent = "<img src='" + GetImage(imageBytes) + "' />";
                sb.Append(tableContent);
            }
            else if (table != null)
            {
                var tableHtml = DataTableEx.GetAsHtmlTable(table, "", "");
                sb.Append(tableHtml);
            }
            else if (value is string)
            {
                var tableContent = (string)value;
                sb.Append(tableContent);
            }
            sb.Append("</td>");
            ColumnCounter++;
            // Only xCount drives row breaks, so a partly filled last row stays open until
            // GetContent.
            if (ColumnCounter == xCount)
            {
                ColumnCounter = 0;
                RowCounter++;
                sb.Append("</tr>");

            }
        }

        public string GetContent()
        {
            // The buffer is not cleared here, so Init must be called before the view is reused.
            sb.Append("</tr>");
            sb.Append("</table>");
            return sb.ToString();
           
        }

        public string GetImage(byte[] bytes)
        {
            // The bytes are labelled as PNG whatever their actual format.
            return "data:image/png;base64," + Convert.ToBase64String(bytes, 0, bytes.Length);
        }
    }
}
