/*
 * Holds the settings of a cross table, reads them back from XML, and turns an already pivoted
 * DataTable into HTML. ToHtml assumes the table's first rows carry the column header levels, one
 * per ColumnFields entry, and its first columns carry the row header values, one per RowFields
 * entry. It merges equal neighbouring header cells into colspan and rowspan cells and colours data
 * cells by the first condition they meet. ToDesktopHtml wraps that markup in a page whose style
 * sheet defines the classes ToHtml writes. FormatValueAsHtml renders one styled cell on its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Cymevio.Common.BaseObjectCollection;
using Cymevio.Common.Data;
using Cymevio.Common.Object;
using Cymevio.Common.Serialization;
using Cymevio.Common.Style;
using Cymevio.Database.Data.Query;
using Cymevio.Table.Core.Pivot;
using System.Xml.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Cymevio.Table.Core.Cross
{
    /// <summary>
    /// Stores the information about a CrossTable.
    /// </summary>
    public class PivotTableDefinition : CrossTableData, IFileInfo
    {
        #region CTOR
        /// <summary>
        /// Both total flags start off; UseTableAsSource starts true and the string settings start
        /// empty.
        /// </summary>
        public PivotTableDefinition()
        {
            this.Total = false;
            this.SubTotal = false;
        }
        #endregion
        
        #region Properties
        
        string _FilePath = string.Empty;

        private string _sourceTable = string.Empty;

        /// <summary>
        /// Name of the table taken from the data set as input; setting it raises a change
        /// notification, which the list and flag setters below do not.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string SourceTable {
            get { return _sourceTable; }
            set { _sourceTable = value;
                NotifyPropertyChanged("SourceTable");
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        public bool UseTableAsSource { get; set; } = true;

        string sourceQuery = string.Empty;
        
        [Obsolete("Do not Use")]
        [System.ComponentModel.Browsable(false)]
        public string SourceQuery {
            get {return sourceQuery; }
            set { sourceQuery = value;  }
        }
        		
		/// <summary>
		/// Starts with an empty name, so its caption also stays empty until a name is set.
		/// </summary>
		DataField dataField = new DataField("");

		/// <summary>
        /// Gets or sets the fields used data in the rows.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public DataField DataField {
            get { return dataField; }
            set { dataField = value; }
        }

		Aggregate aggregate = Aggregate.Sum;

		/// <summary>
        /// Sets or gets the aggregation function to be
        /// used.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Aggregate Aggregate {
            get { return aggregate; }
            set { aggregate = value; }
        }

		/// <summary>
		/// Order and count matter: ToHtml uses only the lengths of the row and column field lists
		/// to decide how many leading columns and rows of the pivoted table are headers.
		/// </summary>
		List<RowHeaderField> rowFields = new List<RowHeaderField>();

		/// <summary>
        /// Gets or sets the fields in the rows.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<RowHeaderField> RowFields {
            get { return rowFields; }
            set { rowFields = value; }
        }

		
		List<ColumnHeaderField> columnFields = new List<ColumnHeaderField>();

		/// <summary>
        /// Gets or sets the fields in the columns.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<ColumnHeaderField> ColumnFields {
            get { return columnFields; }
            set { columnFields = value; }
        }

		
		/// <summary>
		/// Serialized as DataFieldCondition elements. ToHtml tries all of them on every data cell;
		/// FormatValueAsHtml tries only those whose FieldName matches.
		/// </summary>
		BaseObjectCollection<DataFieldCondition> _Conditions = new BaseObjectCollection<DataFieldCondition>();
		/// <summary>
		/// Gets or sets the Conditions that are applied to the Data
		/// Fields. Used when displaying Data in Cells/Chart.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[XmlArrayItem(typeof(DataFieldCondition))]
		public BaseObjectCollection<DataFieldCondition> Conditions {
			get { return _Conditions; }
			set { _Conditions = value; }
		}
		
		bool setExcelHeader = true;
		
		/// <summary>
		/// Gets or sets a value indicating whether
		/// a Header is renderd when exting to excel.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool ExcelHeader {
			get { return setExcelHeader; }
			set { setExcelHeader = value; }
		}
		
		
		/// <summary>
		/// Gets or sets a value indicating whether
		/// Subtotals are displayed.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
        public bool SubTotal { get; set; }

		
		/// <summary>
		/// Gets or sets a value indicating whether
		/// Totals are displayed.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
        public bool Total { get; set; }
        
        #endregion
        
        #region Methods
		/// <summary>
        /// Converts the column headers to a string array.
        /// </summary>
        /// <param name="items">Items.</param>
        /// <returns>System.String[].</returns>
        public string[] GetColumnsAsStringArray(List<ColumnHeaderField> items)
        {
            // Field names in list order; ToHtml reads only the length of the result.
            string[] array = new string[items.Count];
            for (int i = 0; i < array.Length; i++) {
                array[i] = items[i].FieldName;
            }
            return array;
        }
        /// <summary>
        /// Converts the given row field list to a string arry.
        /// </summary>
        /// <param name="items">Items.</param>
        /// <returns>System.String[].</returns>
        public string[] GetAsStringArray(List<RowHeaderField> items)
        {
            // An empty list gives an empty array, and ToHtml then treats no column as a row
            // header.
            string[] array = new string[items.Count];
            for (int i = 0; i < array.Length; i++) {
                array[i] = items[i].FieldName;
            }
            return array;
        }
        
        public static PivotTableDefinition Deserialize(Stream data)
        {
            // Reads a definition from XML, shaped by the serialization attributes on this class
            // and the field classes.
            return SerializationUtility.DeserializeXml<PivotTableDefinition>(data);
        }

        string IFileInfo.Name
        {
            // Explicit IFileInfo member that forwards to the inherited Name.
            get { return this.Name;}
            set { this.Name = value; }
            
        }

        [System.ComponentModel.Browsable(false)]
        public string FilePath {
            get { return  _FilePath; }
            set { _FilePath = value; }
        }

        #endregion

        #region ToHtml

        /// <summary>
        /// Wraps ToHtml's table in a UTF-8 page; the same DataTable layout rules apply.
        /// </summary>
        public virtual string ToDesktopHtml(DataTable pivotTable)
        {
            StringBuilder sb = new StringBuilder();
            
            sb.AppendLine("<html>");
            sb.AppendLine("<head>");
            sb.AppendLine("<meta http-equiv=\"Content-Type\" content=\"text/html;charset=UTF-8\"/>");
            // On hover, the ::before and ::after blocks reach 5000px past the cell behind its
            // content, painting its whole row and column; overflow hidden on the table clips them
            // at its edges.
            sb.AppendLine(@"
<style type=""text/css"">
  .crosstab {
    border: solid 1px #DDEEEE;
    border-collapse: collapse;
    border-spacing: 0;
    font: normal 12px Arial;
}
.crosstab thead th {
    background-color: #DDEFEF;
    border: solid 5px #DDEEEE;
    color: #336B6B;
    padding: 50px;
    text-align: center;
}
.crosstab tbody td {
    border: solid 1px #dedede;
    color: #333;
   padding: 5px;
}
.crosstab-zebra tbody tr:nth-child(odd) {
    background-color: #fff;
}
.crosstab-zebra tbody tr:nth-child(even) {
    background-color: #EEF7EE;
}
.crosstab-horizontal tbody td {
    border-left: none;
    border-right: none;
}
.crosstab-highlight-all {
    overflow: hidden;
    z-index: 1;
}
.crosstab-highlight-all tbody td, .crosstab-highlight-all thead th {
    position: relative;
}
.crosstab-highlight-all tbody td:hover::before {
    background-color: #3399ff;
    content:'\00a0';
    height: 100%;
    left: -5000px;
    position: absolute;
    top: 0;
    width: 10000px;
    z-index: -1;
}
.crosstab-highlight-all tbody td:hover::after {
    background-color: #3399ff;
    content:'\00a0';
    height: 10000px;
    left: 0;
    position: absolute;
    top: -5000px;
    width: 100%;
    z-index: -1;
}
.crosstab-row-header {
  border: solid 2px white;
  background-color: #dedede;
  font: bold 14px Arial;
  padding:10px;
}
.crosstab-column-header {
  border: solid 2px white;
  background-color: #dedede;
  font: bold 14px Arial;
  padding:10px;
}
</style>
");


            sb.AppendLine("</head>");
            sb.AppendLine("<body>");
            string table = this.ToHtml(pivotTable);

            sb.Append(table);
            sb.AppendLine("</body>");
            sb.AppendLine("</html>");
            return sb.ToString();
        }
        /// <summary>
        /// Returns a HTML representation of the given
        /// DataTable.
        /// </summary>
        /// <param name="pivotTable">Pivot table.</param>
        /// <returns>System.String.</returns>
        public virtual string ToHtml(DataTable pivotTable)
        {
            // Only the counts are used: colHeaderCount leading rows are header rows and
            // rowHeaderCount leading columns are row headers.
            string[] rowHeader = GetAsStringArray(this.RowFields);
            string[] colHeader = GetColumnsAsStringArray(this.ColumnFields);

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<table class='crosstab crosstab-highlight-all'>");

            int colHeaderCount = colHeader.Length;
            int rowHeaderCount = rowHeader.Length;
            // Goes up once per row in both branches, so it equals i; while below colHeaderCount,
            // the row is a column header row.
            int writtenHeaderColumns = 0;

            for (int i = 0; i < pivotTable.Rows.Count; i++) {
                DataRow dr = pivotTable.Rows[i];

                bool isColumn = writtenHeaderColumns < colHeaderCount;
                sb.AppendLine("<tr>");
                if (isColumn) {
                    // Colspan of the run being built; it lives across the whole row so equal
                    // neighbours can add to it before the run's single cell is written.
                    int spans = 1;
                    for (int c = 0; c < pivotTable.Columns.Count; c++) {
                        bool spannig = false;
                        string curVal = dr[c].ToString();
                        string nextVal = string.Empty;
                        // Column 0 of the first header row gets one empty corner cell spanning all
                        // header rows; in later header rows that rowspan already covers the spot,
                        // so nothing is written.
                        if (isColumn && c == 0) { //first needs no span
                            if (i == 0) { //if its on the first line
                                sb.AppendFormat("<th rowspan='{0}'></th>", colHeaderCount);
                            }
                        } else if (isColumn && curVal == string.Empty) {
                            sb.Append("<th></th>");
                        } else {
                            if (isColumn && c + 1 < pivotTable.Columns.Count) {
                                nextVal = dr[c + 1].ToString();
                                if (string.IsNullOrEmpty(curVal)) {
                                    continue;
                                }
                                // Equal text, ignoring case, extends the run only when every
                                // higher level above also matches across the same two columns.
                                // Example: with 2020, 2020, 2021 in columns 1 to 3 and Q1, Q1, Q1
                                // below, the year row gives colspans 2 and 1, and the quarter row
                                // also gives 2 and 1 because 2020 and 2021 differ above.
                                if (curVal.Equals(nextVal, StringComparison.OrdinalIgnoreCase) && SameParentHeaders(pivotTable, i, c)) {
                                    spannig = true;
                                    spans++;
                                }
                            }
                            // A run ends at the first column that differs from its right
                            // neighbour, and its cell is written there with the collected colspan;
                            // the last column always ends its run.
                            if (!spannig) {
                                if (isColumn ) {
                                    sb.AppendFormat("<th class='crosstab-column-header' colspan='{0}'>", spans);
                                    sb.Append(System.Net.WebUtility.HtmlEncode(curVal));
                                    sb.Append("</th>");
                                    spans = 1;
                                }
                            }
                        }
                    }
                    writtenHeaderColumns++;
                    sb.AppendLine("</tr>");
                } else {
                    for (int c = 0; c < pivotTable.Columns.Count; c++) {

                        string curVal = dr[c].ToString();

                        // The first rowHeaderCount columns become th row headers, the rest td data
                        // cells.
                        bool isRowHeader = c < rowHeaderCount;
                        int spans = 1;
                        if (isRowHeader && i < pivotTable.Rows.Count) {
                            bool isLastRowSameAsCur = false;
                            if (i > 0) {
                                DataRow lastRow = pivotTable.Rows[i - 1];
                                // A row header is skipped when the row above has the same value
                                // here, ignoring case, and the same values in every column to its
                                // left, because a cell written higher up already spans this row.
                                isLastRowSameAsCur = curVal.Equals(lastRow[c].ToString(), StringComparison.OrdinalIgnoreCase) && SameOuterRowHeaders(lastRow, dr, c);
                            }
                            //if the previous row is the same, and this cell is a rowHeader do not write
                            if (isLastRowSameAsCur) {
                                continue;
                            }
                            // Counts the following rows that repeat this value under the same
                            // outer headers, for the rowspan. Example: A, A, B in column 0 of
                            // three data rows gives A rowspan 2, skips the second A, and gives B
                            // rowspan 1.
                            for (int r = i + 1; r < pivotTable.Rows.Count; r++) {
                                string nextRowCurColumn = pivotTable.Rows[r][c].ToString();
                                if (!curVal.Equals(nextRowCurColumn) || !SameOuterRowHeaders(pivotTable.Rows[r], dr, c)) {
                                    break;
                                }
                                spans++;
                            }
                            sb.AppendFormat("<th class='crosstab-row-header' rowspan='{0}'>", spans);
                        }

                        string style = "";
                        if (!isRowHeader) {
                            if (!string.IsNullOrEmpty(curVal)) {
                                // Conditions are tried in collection order regardless of their
                                // FieldName, and the first that holds sets the style. Its
                                // background is used only when it isn't #FFFFFF; otherwise only
                                // the text colour is set.
                                foreach (DataFieldCondition c1 in this.Conditions) {
                                    // Parsed with the current culture's number format.
                                    decimal val = decimal.Parse(curVal);
                                    if (c1.IsTrue(val)) {
                                        if (c1.BackColorHtmlCode != "#FFFFFF") {
                                            style = string.Format("style='background-color:{0};color:{1}'", c1.BackColorHtmlCode, c1.ForeColorHtmlCode);
                                        } else {
                                            style = string.Format("style='color:{0}'", c1.ForeColorHtmlCode);
                                        }
                                        if (c1.Format != String.Empty) {
                                            curVal = string.Format(c1.Format, curVal);
                                        }
                                        break;
                                    }
                                }
                                // Data values are encoded here and row headers when written, so
                                // each text is encoded once; an empty data value becomes a
                                // non-breaking space.
                                curVal = System.Net.WebUtility.HtmlEncode(curVal);
                            } else {
                                curVal = "&nbsp;";
                            }
                        }
                        if (!isRowHeader) {
                            sb.AppendFormat("<td {0}>", style);
                        }
                        sb.Append(isRowHeader ? System.Net.WebUtility.HtmlEncode(curVal) : curVal);
                        if (!isRowHeader )  {
                            sb.Append("</td>");
                        } else {
                            sb.Append("</th>");
                        }
                    }
                    sb.AppendLine("</tr>");
                    writtenHeaderColumns++;
                }
            }

            sb.AppendLine("</table>");
            return sb.ToString();
        }

        /// <summary>
        /// True when, in every header row above this one, columns c and c + 1 hold the same text,
        /// ignoring case; row 0 has none above, so the top level merges on its own values.
        /// </summary>
        private static bool SameParentHeaders(DataTable pivotTable, int row, int c)
        {
            for (int p = 0; p < row; p++) {
                if (!pivotTable.Rows[p][c].ToString().Equals(pivotTable.Rows[p][c + 1].ToString(), StringComparison.OrdinalIgnoreCase)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when both rows agree, ignoring case, on every column left of c; for c = 0 it is
        /// always true, so the outermost row header merges on its own value alone.
        /// </summary>
        private static bool SameOuterRowHeaders(DataRow a, DataRow b, int c)
        {
            for (int k = 0; k < c; k++) {
                if (!a[k].ToString().Equals(b[k].ToString(), StringComparison.OrdinalIgnoreCase)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Points the web image at a new GUID-based path under ~/Image/Index/, so each call gives a
        /// different URL.
        /// </summary>
        public void SetUrlForBytes(System.Web.UI.WebControls.Image img, object byteArray)
        {
            string id = Guid.NewGuid().ToString();
            img.ImageUrl = "~/Image/Index/" + id;
        }

        #region ToHtml
        /// <summary>
        /// Generates .NET Html from a Web User Control
        /// </summary>
        /// <param name="ControlToRender"></param>
        /// <param name="canExport"></param>
        /// <param name="renderTitle"></param>
        /// <returns></returns>
        protected string RenderControlToHtml(Control ControlToRender, bool canExport = false, bool renderTitle = true)
        {

            StringBuilder htmlText = new StringBuilder();
            // The writer appends straight into htmlText, so after RenderControl it holds the
            // control's markup.
            HtmlTextWriter htmlWrite = new HtmlTextWriter(new System.IO.StringWriter(htmlText));
            ControlToRender.RenderControl(htmlWrite);
            System.Text.StringBuilder css = new System.Text.StringBuilder();

            css.Append(htmlText);
            return css.ToString();
        }
        #endregion
        #region HTML Helpers
        /// <summary>
        /// Builds one td for a value: DBNull gives an empty cell; otherwise the base style sets the
        /// font, colours and format, and conditions on the same field can replace the colours.
        /// </summary>
        public string FormatValueAsHtml(string fieldName, object value, BaseStyle style, BaseObjectCollection<DataFieldCondition> conditions)
        {
            if (value == DBNull.Value) {
                return "<td>&nbsp;</td>";
            }
            string htmlstyle = string.Empty;
            // The size uses the invariant culture so the CSS always has a dot, e.g.
            // font-size:9.5px rather than 9,5px.
            string font = string.Format("font-family:{0};font-size:{1}px",
                                        style.Font.FontFamily,
                                        style.Font.Size.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (style.BackColorHtmlCode != "#FFFFFF") {
                htmlstyle = string.Format("style='background-color:{0};color:{1};{2}'", style.BackColorHtmlCode, style.ForeColorHtmlCode, font);
            } else {
                htmlstyle = string.Format("style='color:{0};{1}'", style.ForeColorHtmlCode, font);
            }

            // Unlike ToHtml, only conditions for this fieldName count and the loop doesn't stop,
            // so the last match wins; its style always sets a background.
            foreach (DataFieldCondition c1 in conditions) {
                if (c1.FieldName == fieldName && c1.IsTrue(value)) {
                    htmlstyle = string.Format("style='background-color:{0};color:{1};{2}'",
                                                   c1.BackColorHtmlCode, c1.ForeColorHtmlCode, font);
                }
            }

            string formatted = string.Empty;

            // The format is applied to the raw value, so numeric patterns such as {0:N2} take
            // effect before HTML encoding.
            if (style.Format != string.Empty) {
                formatted = string.Format(style.Format, value);
            } else {
                formatted = value.ToString();
            }
            return string.Format("<td {0}>{1}</td>", htmlstyle, System.Net.WebUtility.HtmlEncode(formatted));
        }
        #endregion 
        #endregion
    }
}
