/*
 * Describes a flat grid view (the columns to show, footer fields, value conditions and display
 * options) and renders a DataTable as an HTML table. ToHtml writes an optional header row of
 * column names, then body rows containing only the table columns listed in Columns. It treats the
 * last Footers.Count rows of the table as footer rows, which show only the first two table
 * columns. Cell text and styling for body rows come from the inherited cell renderer, fed with
 * each column's style and the inherited Conditions.
 */
using System;
using System.Data;
using System.Xml.Serialization;
namespace Cymevio.Table.Core.Data
{
    public class PowerView : BaseTableDefinition
    {
        private string _footerText = string.Empty;
        private string _headerText = string.Empty;
        private bool _HeaderVisible = true;
        private bool _ShowRowHeaders = true;
        private GridLines _GridLines = GridLines.Both;
        private bool _ShowRowGridIndex = true;
        private int _RowHeight = 30;
        public bool ShowColumnHeaders { get; set; } = true;

        Cymevio.Common.BaseObjectCollection.BaseObjectCollection<ColumnInfo> columnFields = new Cymevio.Common.BaseObjectCollection.BaseObjectCollection<ColumnInfo>();
        Cymevio.Common.BaseObjectCollection.BaseObjectCollection<FooterDataField> _footers = new Cymevio.Common.BaseObjectCollection.BaseObjectCollection<FooterDataField>();

        Cymevio.Common.BaseObjectCollection.BaseObjectCollection<ColumnCondition> _Conditions = new Cymevio.Common.BaseObjectCollection.BaseObjectCollection<ColumnCondition>();

        /// <summary>
        /// Title and footer start hidden; header, row headers, grid index and both grid lines start
        /// shown.
        /// </summary>
        public PowerView()
        {
            FooterVisible = false;
            TitleVisible = false;
        }

        public GridLines GridLines
        {
            get { return _GridLines; }
            set { _GridLines = value; }
        }

        public bool TitleVisible { get; set; }

        public bool HeaderVisible
        {
            get { return _HeaderVisible; }
            set { _HeaderVisible = value; }
        }

        public bool FooterVisible { get; set; } 


        public string FooterText
        {
            get { return _footerText; }
            set { _footerText = value; }
        }


        public string HeaderText
        {
            get { return _headerText; }
            set { _headerText = value; }
        }

        public bool ShowRowGridIndex
        {
            get { return _ShowRowGridIndex; }
            set { _ShowRowGridIndex = value; }
        }

        public bool ShowRowHeaders
        {
            get { return _ShowRowHeaders; }
            set { _ShowRowHeaders = value; }
        }

        public int RowHeight
        {
            get { return _RowHeight; }
            set { _RowHeight = value; }
        }


        [System.ComponentModel.Browsable(false)]
        [XmlArrayItem(typeof(ColumnInfo))]
        public Cymevio.Common.BaseObjectCollection.BaseObjectCollection<ColumnInfo> Columns
        {
            get { return columnFields; }
            set { columnFields = value; }
        }

        [System.ComponentModel.Browsable(false)]
        [XmlArrayItem(typeof(FooterDataField))]
        public Cymevio.Common.BaseObjectCollection.BaseObjectCollection<FooterDataField> Footers
        {
            get { return _footers; }
            set { _footers = value; }
        }

        [System.ComponentModel.Browsable(false)]
        [XmlArrayItem(typeof(ColumnCondition))]
        public Cymevio.Common.BaseObjectCollection.BaseObjectCollection<ColumnCondition> ValueConditions
        {
            get { return _Conditions; }
            set { _Conditions = value; }
        }


        public override string ToHtml(DataTable table)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The class name is HTML-encoded because it sits inside a quoted attribute.
            sb.Append("<table class='" + System.Net.WebUtility.HtmlEncode(this.TableStyleClassName) + "'>");

            // The header row comes before the tbody element and lists names from Columns, whether
            // or not the table has those columns.
            if (ShowColumnHeaders)
            {
                sb.Append("<tr>");
                foreach (ColumnInfo columnName in this.Columns)
                {
                    sb.Append("<th>");
                    sb.Append(System.Net.WebUtility.HtmlEncode(columnName.ColumnName));
                    sb.Append("</th>");
                }
                sb.Append("</tr>");
            }

            sb.Append("<tbody>");
            int colCount;
            {
                int count = 0;
                // The last Footers.Count rows are held back for the footer, so 10 rows and 2
                // footers give 8 body rows. With more footers than rows the count is negative, the
                // break never fires and every row goes to the body.
                colCount = table.Rows.Count-Footers.Count;
                foreach (DataRow row in table.Rows)
                {
                    if (count == colCount)
                    {
                        break;
                    }
                    sb.Append("<tr>");

                    // Cells follow the order of Columns, not the table; a listed column missing
                    // from the table is skipped, which shortens that row.
                    for (int j = 0; j < this.Columns.Count; j++)
                    {
                        ColumnInfo columnHeader = this.Columns[j];

                        DataColumn column = table.Columns[columnHeader.ColumnName];
                        if (column != null)
                        {
                            // The column's style is looked up in Columns by name and passed, with
                            // the inherited Conditions, to the base cell renderer.
                            Cymevio.Common.Style.BaseStyle style = Columns[column.ColumnName];


                            object obj = row[column];

                            string cellString = GetValueAsTableCell(column, column.ColumnName, obj, style, Conditions);
                            sb.Append(cellString);
                        }
                    }
                    

                    sb.Append("</tr>");
                    count++;
                }
            }
            sb.Append("</tbody>");
            {
                int count = 0;
              

                // No tfoot is written when there are no footers, and the body then holds every
                // row.
                if (Footers.Count > 0)
                {
                    sb.Append(" <tfoot>");
                    foreach (DataRow row in table.Rows)
                    {
                        // Skips the rows already written to the body. With a negative body count
                        // nothing is skipped, so every row also appears in the footer.
                        if (count < colCount)
                        {
                            count++;
                            continue;
                        }
                        sb.Append("<tr>");
                        sb.Append("<th>");
                        // A footer row shows the first table column as a header cell and the
                        // second as its value, so it needs at least two table columns. DBNull
                        // becomes a non-breaking space.
                        object obj = row[table.Columns[0]];
                        if (obj == DBNull.Value)
                        {
                            sb.Append("&nbsp;");
                        }
                        else
                        {
                            sb.Append(System.Net.WebUtility.HtmlEncode(string.Format(obj.ToString())));
                        }
                        sb.Append("</th>");
                        sb.Append("<td>");
                         obj = row[table.Columns[1]];
                        if (obj == DBNull.Value)
                        {
                            sb.Append("&nbsp;");
                        }
                        else
                        {
                            sb.Append(System.Net.WebUtility.HtmlEncode(string.Format(obj.ToString())));
                        }
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        count++;
                    }
                    sb.Append("</tfoot>");
                }
                   
                
            }
            sb.Append("</table>");
            return sb.ToString();
        }

       
        /// <summary>
        /// Reads a view from an XML stream through the shared serialization helper.
        /// </summary>
        public static PowerView Deserialize(System.IO.Stream data)
        {
            return Cymevio.Common.Serialization.SerializationUtility.DeserializeXml<PowerView>(data);
        }
    }
}
