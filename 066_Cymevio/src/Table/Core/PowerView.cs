/*
 * Describes a flat grid view and renders a DataTable as an HTML table. ToHtml matches each data
 * column by name against the ColumnInfo entries in Columns. Matched cells go through
 * FormatValueAsHtml together with Conditions, and unmatched ones are only HTML-encoded. ToHtml
 * also looks in the same DataSet for a companion table whose name is the data table's name plus
 * "Footer". When that table exists, it adds a blank leading column to the header and to every row,
 * and appends the companion's rows after the data rows.
 */
using Cymevio.Common.BaseObjectCollection;
using Cymevio.Common.Style;
using Cymevio.Database.Data.Query;
using Cymevio.Table.Core.Cross;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.Linq;

namespace Cymevio.Table.Core
{
    /// <summary>
    /// Per-column definition keyed by ColumnName, which writes the same string to both FieldName
    /// and Name.
    /// </summary>
    public class ColumnInfo : BaseField
    {
        #region Properties

        [Browsable(false)]
        public string ColumnName
        {
            get { return FieldName; }
            set { FieldName = value; Name = value; FieldName = value; }
        }

        private string _Caption = string.Empty;

        /// <summary>
        /// Defaults to string, so a column created without a type reports System.String.
        /// </summary>
        private Type _type = typeof(string);

        private string _Expression = string.Empty;

        #endregion Properties

        #region Constructors

        public ColumnInfo() : base()
        {
        }

        public ColumnInfo(string columnName) : this()
        {
            ColumnName = columnName;
        }

        public ColumnInfo(string columnName, Type dataType) : this(columnName)
        {
            DataType = dataType;
        }

        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; }
        }

        /// <summary>
        /// The Type object is excluded from XML serialization, and the type is persisted through
        /// DataTypeName as its assembly-qualified name instead.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [Browsable(false)]
        public Type DataType
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
                // This assignment sends the type back through Type.GetType on its own
                // assembly-qualified name. A null value throws here, after _type has already been
                // set to null.
                DataTypeName = value.AssemblyQualifiedName;
            }
        }

        [Browsable(false)]
        public string DataTypeName
        {
            get { return _type.AssemblyQualifiedName; }
            // Type.GetType returns null for a name it cannot resolve, which leaves _type null and
            // makes the getter throw.
            set { _type = Type.GetType(value); }
        }

        [Browsable(false)]
        public string Expression
        {
            get { return _Expression; }
            set { _Expression = value; }
        }

        #endregion Constructors
    }

    public class PowerView : PivotTableDefinition
    {
        private string _footerText = string.Empty;
        private GridLines _GridLines = GridLines.Both;
        private string _headerText = string.Empty;

        private bool _HeaderVisible = true;
        private bool _ShowRowGridIndex = true;
        private bool _ShowRowHeaders = true;
        private int _RowHeight = 30;

        private BaseObjectCollection<ColumnInfo> columnFields = new BaseObjectCollection<ColumnInfo>();
        private BaseObjectCollection<FooterDataField> _footers = new BaseObjectCollection<FooterDataField>();
        private BaseObjectCollection<ColumnCondition> _Conditions = new BaseObjectCollection<ColumnCondition>();

        /// <summary>
        /// A new view starts with footer and title hidden. Header, row index and row headers
        /// default to visible, and the row height defaults to 30.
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

        [Browsable(false)]
        [System.Xml.Serialization.XmlArrayItem(typeof(ColumnInfo))]
        public BaseObjectCollection<ColumnInfo> Columns
        {
            get { return this.columnFields; }
            set { this.columnFields = value; }
        }

        [Browsable(false)]
        [System.Xml.Serialization.XmlArrayItem(typeof(FooterDataField))]
        public BaseObjectCollection<FooterDataField> Footers
        {
            get { return _footers; }
            set
            {
                _footers = value;
            }
        }

        [Browsable(false)]
        [System.Xml.Serialization.XmlArrayItem(typeof(ColumnCondition))]
        public BaseObjectCollection<ColumnCondition> ValueConditions
        {
            get { return _Conditions; }
            set
            {
                _Conditions = value;
            }
        }

        /// <summary>
        /// Expects table to belong to a DataSet, because the footer lookup goes through
        /// table.DataSet.
        /// </summary>
        public override string ToHtml(DataTable table)
        {
            // The name indexer returns null when no table matches. For a table named Sales this
            // looks for SalesFooter, and whether that table exists decides both the leading blank
            // column and the footer rows.
            DataTable footers = table.DataSet.Tables[table.TableName + "Footer"];
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.Append("<table border='0' class='crosstab crosstab-highlight-all'>");

            // 1. 行头。指1,2,3等
            if (footers != null)
            {
                builder.Append("<th>");
                builder.Append("&nbsp;");
                builder.Append("</th>");
            }

            foreach (DataColumn column in table.Columns)
            {
                builder.Append("<th>");
                // Header cells show the raw data column names, encoded so characters such as < or
                // & appear as text.
                builder.Append(System.Net.WebUtility.HtmlEncode(column.ColumnName));
                builder.Append("</th>");
            }

            foreach (DataRow row in table.Rows)
            {
                builder.Append("<tr>");

                if (footers != null)
                {
                    // Keeps each data row's cells aligned under the header, which gained one extra
                    // leading cell.
                    builder.Append("<td>&nbsp;</td>");
                }

                for (int column = 0; column < table.Columns.Count; column++)
                {
                    DataColumn currentColumn = table.Columns[column];
                    // Columns that have a matching entry in Columns are formatted through it. Data
                    // columns without a definition get a plain encoded cell.
                    BaseStyle definition = this.Columns[currentColumn.ColumnName];

                    if (definition != null)
                    {
                        object cellValue = row[column];

                        string htmlCell = FormatValueAsHtml(currentColumn.ColumnName, cellValue, definition, Conditions);
                        builder.Append(htmlCell);
                    }
                    else
                    {
                        builder.Append("<td>");
                        // Convert.ToString turns DBNull into an empty string, so a null value
                        // gives an empty cell here rather than the &nbsp; used in footer cells.
                        builder.Append(System.Net.WebUtility.HtmlEncode(Convert.ToString(row[column])));
                        builder.Append("</td>");
                    }
                }

                builder.Append("</tr>");
            }

            if (footers != null)
            {
                foreach (DataRow row in footers.Rows)
                {
                    builder.Append("<tr>");
                    builder.Append("<td>&nbsp;</td>");

                    // Footer rows are read using the main table's column count, so the footer
                    // table needs at least as many columns as the data table. Any extra footer
                    // columns are not rendered.
                    for (int column = 0; column < table.Columns.Count; column++)
                    {
                        object cellValue = row[column];

                        string htmlCell = System.Net.WebUtility.HtmlEncode(cellValue.ToString());
                        // An empty value, including DBNull whose ToString is empty, is replaced by
                        // a non-breaking space so the cell keeps content.
                        htmlCell = string.IsNullOrEmpty(htmlCell) ? "&nbsp;" : htmlCell;

                        builder.Append("<td>");
                        builder.Append(htmlCell);
                        builder.Append("</td>");
                    }

                    builder.Append("</tr>");
                }
            }

            builder.Append("</table>");
            return builder.ToString();
        }
    }

    public class ColumnCondition : DataFieldCondition
    {
        #region Properties

        [Browsable(false)]
        public string ColumnName
        {
            get { return FieldName; }
            // Stores the name in both FieldName and Name, as ColumnInfo does, so a condition is
            // tied to its column by name.
            set { FieldName = value; Name = value; FieldName = value; }
        }

        #endregion Properties

        public ColumnCondition()
        {
        }
    }

    public class FooterDataField : BaseField
    {
        public Aggregate Aggregate
        {
            get { return _Aggregate; }
            set { _Aggregate = value; }
        }
        /// <summary>
        /// Footers aggregate by Count unless another Aggregate is assigned.
        /// </summary>
        private Aggregate _Aggregate = Aggregate.Count;

        public FooterDataField()
        {
        }
    }
}
