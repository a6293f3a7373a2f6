/*
 * Extends DataTable so that every row it makes is a DataRowEx with its own Tag, and adds table
 * data: schema, info text, qualified name, tag and foreign-key columns. DataTable itself calls
 * GetRowType and NewRowFromBuilder to choose and build the row type. It calls CreateInstance when
 * it clones or copies a table. NewRow only casts the base result, which holds because
 * NewRowFromBuilder builds DataRowEx. GetAsHtmlTable renders any DataTable as HTML, and
 * DataColumnEx records a foreign key's parent table and column.
 */
using System;
using System.Data;
using System.Text;
using System.Web;

namespace Cymevio.Database.Objects
{
    /// <summary>
    /// A DataTable whose rows are DataRowEx and which carries the schema, an info text, a tag and
    /// the foreign-key columns of the table it was read from.
    /// </summary>
    [Serializable]
    public class DataTableEx : DataTable
    {
        public DataTableEx()
        {
        }

        public DataTableEx(string tableName) : base(tableName)
        {
        }

        public DataTableEx(string tableName, string tableNamespace) : base(tableName, tableNamespace)
        {
        }

        public string Schema { get; set; } = string.Empty;

        public string Info { get; set; } = string.Empty;

        public string QualifiedTableName { get; set; } = string.Empty;

        public object Tag { get; set; }

        public DataColumnEx[] ForeignKey { get; set; } = new DataColumnEx[0];

        /// <summary>
        /// Hides the base NewRow. The cast cannot fail because NewRowFromBuilder returns a
        /// DataRowEx. The row stays detached until it is added, as NewRowAndAdd does.
        /// </summary>
        public new DataRowEx NewRow()
        {
            return (DataRowEx)base.NewRow();
        }

        public DataRowEx NewRowAndAdd()
        {
            var row = NewRow();
            Rows.Add(row);
            return row;
        }

        protected override Type GetRowType()
        {
            return typeof(DataRowEx);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new DataRowEx(builder);
        }

        /// <summary>
        /// DataTable.Clone and Copy create the new table here, so their copies also build DataRowEx
        /// rows. Schema, Info, Tag and ForeignKey are not carried over by this method.
        /// </summary>
        protected override DataTable CreateInstance()
        {
            return new DataTableEx();
        }

        /// <summary>
        /// Works on any DataTable: a header row of column names, then one tr per row. The class,
        /// caption, names and cells are HTML-encoded. cssClass and caption must not be null; an
        /// empty one leaves out the class attribute or the caption element.
        /// </summary>
        public static string GetAsHtmlTable(DataTable table, string cssClass, string caption)
        {
            var sb = new StringBuilder();
            sb.Append(cssClass.Length > 0 ? "<table class=\"" + HttpUtility.HtmlAttributeEncode(cssClass) + "\">" : "<table>");
            if (caption.Length > 0)
                sb.Append("<caption>" + HttpUtility.HtmlEncode(caption) + "</caption>");
            sb.Append("<tr>");
            foreach (DataColumn col in table.Columns)
                sb.Append("<th>" + HttpUtility.HtmlEncode(col.ColumnName) + "</th>");
            sb.Append("</tr>");
            foreach (DataRow row in table.Rows)
            {
                // Deleted rows are skipped because reading their current values throws
                // DeletedRowInaccessibleException.
                if (row.RowState == DataRowState.Deleted)
                    continue;
                sb.Append("<tr>");
                foreach (DataColumn col in table.Columns)
                    sb.Append("<td>" + HttpUtility.HtmlEncode(Convert.ToString(row[col])) + "</td>");
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }
    }

    public class DataRowEx : DataRow
    {
        /// <summary>
        /// Rows come only from DataTable's row builder, through NewRowFromBuilder.
        /// </summary>
        protected internal DataRowEx(DataRowBuilder builder) : base(builder)
        {
        }

        public object Tag { get; set; }
    }

    /// <summary>
    /// A column that refers to a column of a parent table (a foreign key).
    /// </summary>
    [Serializable]
    public class DataColumnEx : DataColumn
    {
        public DataColumnEx()
        {
        }

        public DataColumnEx(string columnName, Type dataType) : base(columnName, dataType)
        {
        }

        /// <summary>
        /// An empty name means no parent is recorded.
        /// </summary>
        public string ParentTableName { get; set; } = string.Empty;

        public string ParentColumnName { get; set; } = string.Empty;
    }
}
