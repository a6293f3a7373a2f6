/*
 * Holds the display settings for a statistics view built on a pivot table definition: grid lines,
 * header and footer text, header and title visibility, row height and row headers. It also holds
 * two lists of named fields: plain data fields, and expression fields that each carry an
 * expression and a filter string. ToHtml renders any DataTable as an HTML table. It encodes column
 * names and cell values, and turns byte-array cells into image markup through the inherited
 * SetUrlForBytes and RenderControlToHtml.
 */
#region Using

using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

using N = Cymevio.Table.Core.Data;

#endregion

namespace Cymevio.Statistics.Data
{

    public class StatisticsData : Cymevio.Table.Core.Data.PivotTableDefinition
    {

        #region fields

        /// <summary>
        /// new bool () yields false, so the footer starts hidden, while the header and row headers
        /// start visible.
        /// </summary>
        bool _FooterVisible = new bool ();
        List<StaExpression> _expressions = new List<StaExpression> ();
        string  _footerText = string.Empty;
        GridLines _GridLines = GridLines.Both;
        string  _headerText = string.Empty;
        bool _HeaderVisible = true;
        int _RowHeight = 30;
        bool _ShowRowHeaders = true;
        List<StaDataField> _staFields = new List<StaDataField>();

        #endregion

        #region constructors

        public StatisticsData()
        {

            // A new instance starts with its title hidden.
            TitleVisible = false;

        }


        #endregion

        #region properties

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

        /// <summary>
        /// Hidden from property grids, unlike Expressions, so the data field list is edited through
        /// code rather than the designer.
        /// </summary>
        [Browsable(false)]
        public List<StaDataField> StaItems
        {
            get { return _staFields; }
            set { _staFields = value; }
        }

        public List<StaExpression> Expressions
        {
            get { return _expressions; }
            set { _expressions = value; }
        }

        #endregion

        #region methods

        /// <summary>
        /// The header cells are appended directly after the opening table tag, without their own
        /// tr, and each data row then gets one tr. For example, columns Name and Photo with one row
        /// ("A&amp;B", bytes) give th Name, th Photo, then a tr with A&amp;amp;B and the image
        /// markup.
        /// </summary>
        public override string ToHtml(DataTable table)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<table class='tableView'>");
            foreach (DataColumn dc in table.Columns)
            {
                sb.Append("<th>");
                sb.Append(System.Web.HttpUtility.HtmlEncode(dc.ColumnName));
                sb.Append("</th>");
            }

            foreach (DataRow dr in table.Rows)
            {
                sb.Append("<tr>");
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    // Database nulls arrive as DBNull, not null, so they take the encode branch
                    // and render as empty text.
                    object o = dr[c];
                    sb.Append("<td>");
                    // The null check guards GetType. The name comparison matches only byte arrays,
                    // so other array types fall through to text encoding.
                    if ((dr[c] != null) && (dr[c].GetType().Name == "Byte[]"))
                    {
                        System.Web.UI.WebControls.Image img = new System.Web.UI.WebControls.Image();
                        // The image URL is set from the raw bytes, and the rendered control's
                        // markup is appended in place of encoded text.
                        SetUrlForBytes(img, dr[c]);
                        sb.Append(RenderControlToHtml(img, true, false));
                    }
                    else
                    {
                        sb.Append(System.Web.HttpUtility.HtmlEncode(o));
                    }
                    sb.Append("</td>");
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }

        #endregion

    }

    /// <summary>
    /// A base field that only adds a Name, which starts empty.
    /// </summary>
    public class StaDataField:N.BaseField
    {
        #region fields
      
        string _Name = string.Empty;

        #endregion

        #region constructors
        public StaDataField()
        {
        }

        #endregion

        #region properties
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// A base field with a Name, an Expression and a Filter, all starting as empty strings.
    /// </summary>
    public class StaExpression:N.BaseField
    {
        #region fields
        string _expression = string.Empty;
        string _filter = string.Empty;
        string _Name = string.Empty;

        #endregion

        #region constructors
        public StaExpression()
        {
        }

        #endregion

        #region properties
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        [Description("DataTable Expression:")]
        public string Expression
        {
            get
            {
                return _expression;
            }
            set
            {
                _expression = value;
            }
        }

        /// <summary>
        /// Filter has the same Description text as Expression, so a property grid shows both with
        /// identical help text.
        /// </summary>
        [Description("DataTable Expression:")]
        public string Filter
        {
            get { return _filter; }
            set
            {
                _filter = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Distinct from the GridLines enum in Cymevio.Table.Core; declaration order gives it the same
    /// values 0 to 3.
    /// </summary>
    public enum GridLines
    {
        None,
        Horizontal,
        Vertical,
        Both
    }

}
