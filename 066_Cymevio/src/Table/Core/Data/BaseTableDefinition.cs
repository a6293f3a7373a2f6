/*
 * Holds the settings shared by cross-table definitions and turns them into HTML. The settings are
 * the source table, aggregate, totals, conditional formatting rules and a TableStyle.
 * ToDesktopHtml builds the page by loading the gray CSS resource, filling its placeholders from
 * Style in InitStyle, then appending whatever ToHtml returns, which derived definitions can
 * override. GetValueAsTableCell formats one value as a td, using default, column-style or
 * condition colours. TableStyle keeps colours and fonts in string or integer forms for XML
 * serialization. ColumnInfo and FooterDataField describe column and footer fields and have
 * readable ToString output.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Common;
using Cymevio.Common.Data;
using Cymevio.Common.Object;
using Cymevio.Common.Style;
using Cymevio.Database.Data.Query;
using Cymevio.Table.Core.Properties;
using System.Xml.Serialization;
using Cymevio.Common.BaseObjectCollection;
using WebColor = System.Drawing.Color;
namespace Cymevio.Table.Core.Data
{
    [Serializable()]
    public class BaseTableDefinition : CrossTableData, IFileInfo
    {
        private string _sourceTable = string.Empty;
        private Aggregate aggregate = Aggregate.Sum;
        public TableStyle Style { get; set; } = new TableStyle();
        /// <summary>
        /// ToDesktopHtml resets this to "Gray" on every call, matching the only stylesheet it
        /// loads.
        /// </summary>
        public string TableStyleClassName = "Gray";

        /// <summary>
        /// Both total options start off; ExcelHeader starts true and Aggregate starts as Sum.
        /// </summary>
        public BaseTableDefinition()
        {
            Total = false;
            SubTotal = false;
        }
        /// <summary>
        /// Name looked up in the bound DataSet's Tables, with empty meaning none; of these
        /// properties, only this setter raises a change notification.
        /// </summary>
        [Browsable(false)]
        public string SourceTable
        {
            get
            {
                return _sourceTable;
            }
            set
            {
                _sourceTable = value;
                OnPropertyChanged("SourceTable");
            }
        }
        [Browsable(false)]
        public Aggregate Aggregate
        {
            get
            {
                return aggregate;
            }
            set
            {
                aggregate = value;
            }
        }
        /// <summary>
        /// Rules checked in order by GetValueAsTableCell; for a given field, the first rule that
        /// matches decides the colours.
        /// </summary>
        [Browsable(false)]
        [XmlArrayItem(typeof(DataFieldCondition))]
        public BaseObjectCollection<DataFieldCondition> Conditions { get; set; } = new BaseObjectCollection<DataFieldCondition>();

        private bool setExcelHeader = true;
        [Browsable(false)]
        public bool ExcelHeader
        {
            get { return setExcelHeader; }
            set { setExcelHeader = value; }
        }
        [Browsable(false)]
        public bool SubTotal { get; set; }
        [Browsable(false)]
        public bool Total { get; set; }
        private string _Title = string.Empty;
        private string _FilePath = string.Empty;
        #region IFileInfo
        [Browsable(false)]
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }
        #endregion IFileInfo

        #region Get Columns and Rows
        /// <summary>
        /// Both helpers return the FieldName of each item in list order and differ only in name; an
        /// empty list gives an empty array.
        /// </summary>
        public string[] GetColumnsAsStringArray(System.Collections.Generic.List<HeaderField> items)
        {
            string[] strItems = new string[items.Count];
            for (int i = 0; i < strItems.Length; i++)
            {
                strItems[i] = items[i].FieldName;
            }
            return strItems;
        }
        public string[] GetAsStringArray(System.Collections.Generic.List<HeaderField> items)
        {
            string[] strItems = new string[items.Count];
            for (int i = 0; i < strItems.Length; i++)
            {
                strItems[i] = items[i].FieldName;
            }
            return strItems;
        }
        #endregion GetRowsAsStringArray

        public virtual string ToDesktopHtml(DataTable pivotTable)
        {
            StringBuilder html = new StringBuilder();
            html.AppendLine("<html>");

            html.AppendLine("<head>");
            html.AppendLine("<meta http-equiv=\"Content-Type\" content=\"text/html;charset=UTF-8\"/>");

            // The CSS is built in its own builder so that the Replace calls in InitStyle touch
            // only the stylesheet.
            StringBuilder sbcss = new StringBuilder();
            sbcss.AppendLine(Resources.TableStyleGray);
            TableStyleClassName = "Gray";

            InitStyle(sbcss);
            html.Append(sbcss);

            html.AppendLine("</head>");
            html.AppendLine("<body>");

            // Derived definitions supply the table markup through ToHtml; the base version yields
            // "<html></html>" inside the body.
            string tableContent = ToHtml(pivotTable);
            html.Append(tableContent);

            html.AppendLine("</body>");
            html.AppendLine("</html>");
            return html.ToString();
        }

        /// <summary>
        /// Replaces each {...} placeholder in the CSS with a TableStyle value. Border thicknesses
        /// are inserted as the enum cast to int, string colours as stored, and TableColor through
        /// ColorTranslator.ToHtml. {TD_Font_Size} is filled before TableFontAsString is read, so it
        /// gets TableFontSize as it stood before that getter refreshed it. {Table_Font_Size} is
        /// filled afterwards and gets the refreshed value.
        /// </summary>
        void InitStyle(StringBuilder sbcss)
        {
            sbcss.Replace("{TH_Border}", ((int)Style.HeaderBorderTickness).ToString());
            sbcss.Replace("{TH_Border_Color}", Style.HeaderBorderColor);
            sbcss.Replace("{TH_Color}", Style.HeaderFontColor);
            sbcss.Replace("{TH_Padding}", Style.HeaderPadding);
            sbcss.Replace("{TH_Font_Size}", Style.HeaderFontSize);

            sbcss.Replace("{TD_Border}", ((int)Style.CellBorderTickness).ToString());
            sbcss.Replace("{TD_Border_Color}", Style.CellBorderColor);
            sbcss.Replace("{TD_Color}", Style.CellFontColor);
            sbcss.Replace("{TD_Padding}", Style.CellPadding);
            sbcss.Replace("{TD_Font_Size}", Style.TableFontSize);

            sbcss.Replace("{Table_Border}", ((int)Style.TableBorderTickness).ToString());
            sbcss.Replace("{Table_Color}", System.Drawing.ColorTranslator.ToHtml(Style.TableColor));
            sbcss.Replace("{Table_Width}", Style.TableWidth);

            sbcss.Replace("{Table_Font_Family}", Style.TableFontAsString);
            sbcss.Replace("{Table_Font_Size}", Style.TableFontSize);

        }

        /// <summary>
        /// The base version yields an empty document; derived definitions return the real table
        /// markup.
        /// </summary>
        public virtual string ToHtml(DataTable dataTable)
        {
            return "<html></html>";
        }

        /// <summary>
        /// Points the web Image control at a URL ending in a newly generated GUID, so each call
        /// gives a different address.
        /// </summary>
        public void SetUrlForBytes(Image img, object byteArray)
        {
            string key = Guid.NewGuid().ToString();
            img.ImageUrl = "~/Image/Index/" + key;
        }

        /// <summary>
        /// Renders a web forms control into a string through an HtmlTextWriter over a StringWriter.
        /// </summary>
        protected string RenderControlToHtml(Control ControlToRender, bool canExport = false, bool renderTitle = true)
        {
            StringBuilder sbfilter = new StringBuilder();
            HtmlTextWriter hw = new HtmlTextWriter(new System.IO.StringWriter(sbfilter));
            ControlToRender.RenderControl(hw);

            StringBuilder html = new StringBuilder();
            html.Append(sbfilter);

            return html.ToString();
        }


        /// <summary>
        /// Builds one td for a value. DBNull gives an empty cell with a non-breaking space. Without
        /// a column style the text is black Arial 12px; a style supplies its font and fore colour.
        /// A matching condition then replaces both colours. Byte arrays become inline images, and
        /// other values are HTML-encoded, through style.Format when one is set.
        /// </summary>
        public string GetValueAsTableCell(DataColumn dcol,
            string fieldName,
            object value,
            BaseStyle style,
            BaseObjectCollection<DataFieldCondition> conditions)
        {
            if (value == DBNull.Value)
            {
                return "<td>&nbsp;</td>";
            }

            string styleString = string.Empty;
            string fontStyle = "font-family:Arial;font-size:12px";
            string foreColor = "#000000";
            if (style != null)
            {
                foreColor = style.ForeColorHtmlCode;
                // The size uses the invariant culture so the CSS keeps a dot decimal, e.g. 10.5
                // stays "10.5px" even where the current culture would write "10,5".
                fontStyle = string.Format("font-family:{0};font-size:{1}px",
                        style.Font.FontFamily,
                        style.Font.Size.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            // The back colour is written only when the fore colour string differs from "#000000",
            // so a style with black text renders without its back colour.
            if (style != null && foreColor != "#000000")
            {
                styleString = string.Format("style='background-color:{0};color:{1};{2}'",
                        style.BackColorHtmlCode, foreColor, fontStyle);
            }
            else
            {
                styleString = string.Format("style='color:{0};{1}'", foreColor, fontStyle);
            }

            #region apply conditions
            foreach (DataFieldCondition dfc in conditions)
            {
                // Names compare ignoring case; IsTrue runs only for rules on this field, and break
                // stops at the first match.
                if (dfc.FieldName.Equals(fieldName, StringComparison.OrdinalIgnoreCase) && dfc.IsTrue(value))
                {
                    styleString = string.Format("style='background-color:{0};color:{1};{2}'",
                            dfc.BackColorHtmlCode, dfc.ForeColorHtmlCode, fontStyle);
                    break;
                }
            }
            #endregion apply conditions

            string valueStr = string.Empty;

            if (dcol.DataType == typeof(byte[]))
            {
                // Byte-array values are embedded as a base64 data URI labelled image/png.
                string imgBase64String = Convert.ToBase64String((byte[])value);
                valueStr = "<img src='data:image/png;base64," + imgBase64String + "'/>";
            }
            else if (style != null && style.Format != string.Empty)
            {
                // Format is a composite format string applied under the current culture, e.g.
                // "{0:N2}" turns 1234.5 into "1,234.50" in an English culture.
                valueStr = System.Net.WebUtility.HtmlEncode(string.Format(style.Format, value));
            }
            else
            {
                valueStr = System.Net.WebUtility.HtmlEncode(value.ToString());
            }

            return string.Format("<td {0}>{1}</td>", styleString, valueStr);
        }

        /// <summary>
        /// The explicit IFileInfo.Name forwards reads and writes to the inherited Name.
        /// </summary>
        string IFileInfo.Name
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }
    }

    public class CrossTableData : PersistentObject
    {

    }

    /// <summary>
    /// TableColor and TableFont are XmlIgnore'd and persisted through TableColorARGB and
    /// TableFontAsString, which is written as the element "Font"; other colours are plain hex text.
    /// </summary>
    public class TableStyle
    {
        [Category("Table")]
        [XmlIgnore]
        public System.Drawing.Color TableColor { get; set; } = WebColor.Black;

        /// <summary>
        /// Round-trips TableColor as an ARGB integer, e.g. opaque black is 0xFF000000, which is
        /// -16777216.
        /// </summary>
        [Browsable(false)]
        public Int32 TableColorARGB
        {
            get
            {
                return TableColor.ToArgb();
            }
            set
            {
                TableColor = WebColor.FromArgb(value);
            }
        }

        [Category("Table")]
        public BorderTickness TableBorderTickness { get; set; } = BorderTickness.A1;

        [Category("Table")]
        [XmlIgnore]
        public System.Drawing.Font TableFont
        {
            get { return _Font; }
            set { _Font = value; }
        }

        /// <summary>
        /// Arial 12 pt unless replaced through TableFont or TableFontAsString.
        /// </summary>
        private System.Drawing.Font _Font = new System.Drawing.Font("Arial", 12);

        /// <summary>
        /// Size text for the CSS; the TableFontAsString getter overwrites it from TableFont, so the
        /// "13" default lasts only until that getter is first read.
        /// </summary>
        [Category("Table")]
        [Browsable(false)]
        public string TableFontSize
        {
            get; set;
        } = "13";

        [Category("Table")]
        [XmlElement("Font")]
        [Browsable(false)]
        public string TableFontAsString
        {
            // Converts the font with the Font type converter and returns the part before the first
            // ';'. The part after it, with "pt" removed and cut at the first ',', becomes
            // TableFontSize. For example, converter text "Arial; 12pt" returns "Arial" and leaves
            // " 12" in TableFontSize. A size written as "10,5" keeps only "10".
            get
            {
                if (TableFont != null)
                {
                    string[] fas = System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Drawing.Font)).ConvertToString(TableFont).Split(new char[] { ';' });
                    string fasValue = fas[0];
                    if (fas.Length > 1)
                    {
                        TableFontSize = fas[1].Replace("pt", "");
                    }

                    if (TableFontSize != "")
                        TableFontSize = TableFontSize.Split(new char[] { ',' })[0];

                    return fasValue;
                }
                return null;
            }
            // Rebuilds the font from the family part of value plus whatever TableFontSize holds at
            // that moment, in points. Conversion errors are swallowed, leaving TableFont
            // unchanged.
            set
            {
                try
                {
                    string fas = value.Split(new char[] { ';' })[0] + ";" + (TableFontSize) + "pt";
                    System.ComponentModel.TypeConverter conv = System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Drawing.Font));
                    object font = conv.ConvertFromString(fas);
                    TableFont = (System.Drawing.Font)font;
                }
                catch (Exception) { }
            }
        }

        [Category("Table")]
        public string TableWidth
        {
            get; set;
        } = "100%";


        /// <summary>
        /// Hex colour text without a leading '#', inserted into the CSS exactly as stored.
        /// </summary>
        [Category("Table Header")]
        public string HeaderBorderColor { get; set; } = "DEDEDE";

        [Category("Table Header")]
        public BorderTickness HeaderBorderTickness { get; set; } = BorderTickness.A1;



        [Category("Table Header")]
        public string HeaderFontSize
        {
            get; set;
        } = "14";

        [Category("Table Header")]
        public string HeaderFontColor { get; set; } = "000000";

        [Category("Table Header")]
        public string HeaderPadding { get; set; } = "4";

        [Browsable(false)]
        public string THeadBackground { get; set; } = "DEDEDE";


        [Category("Table Cell")]
        public string CellBorderColor
        {
            get; set;
        } = "DCDCDC";

        [Category("Table Cell")]
        public BorderTickness CellBorderTickness { get; set; } = BorderTickness.A1;




        [Category("Table Cell")]
        public string CellFontColor
        {
            get; set;
        } = "000000";

        [Category("Table Cell")]
        public string CellPadding
        {
            get; set;
        } = "4";
    }


    /// <summary>
    /// DataType and DataTypeName stay in step through the assembly-qualified type name, so the
    /// XmlIgnore'd Type can still be persisted as text.
    /// </summary>
    public class ColumnInfo : BaseField
    {
        private string _Caption = string.Empty;
        private Type _type = typeof(string);
        private string _Expression = string.Empty;

        public ColumnInfo()
        {

        }

        public ColumnInfo(string columnName)
        {
            this.ColumnName = columnName;
        }

        public ColumnInfo(string columnName, Type dataType)
        {
            this.ColumnName = columnName;
            this.DataType = dataType;
        }

        public string Caption
        {
            get
            {
                return _Caption;
            }
            set
            {
                _Caption = value;
            }
        }

        [XmlIgnore]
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
                this.DataTypeName = value.AssemblyQualifiedName;
            }
        }

        [Browsable(false)]
        public string DataTypeName
        {
            get
            {
                return _type.AssemblyQualifiedName;
            }
            set
            {
                // Resolved with Type.GetType, which returns null for a name it cannot find.
                _type = System.Type.GetType(value);
            }
        }

        [Browsable(false)]
        public string Expression
        {
            get
            {
                return _Expression;
            }
            set
            {
                _Expression = value;
            }
        }

        /// <summary>
        /// Example: ColumnName "Price", Expression "Qty*Unit" and DisplayText "Total" give "Total
        /// (Price:Qty*Unit)"; with both Expression and DisplayText empty it is just "Price".
        /// </summary>
        public override string ToString()
        {
            string exString = "";
            if (this.Expression != "")
            {
                exString = this.ColumnName + ":" + this.Expression;
            }
            else
            {
                exString = this.ColumnName;
            }
            if (this.DisplayText != "")
            {
                exString = this.DisplayText + " (" + exString + ")";
            }
            return exString;
        }
    }
    /// <summary>
    /// ToString shows the column followed by its expression or, when that is empty, its aggregate,
    /// e.g. column "Amount" with Sum gives "Amount(Sum)".
    /// </summary>
    public class FooterDataField : BaseField
    {
        private Aggregate _Aggregate = Aggregate.Sum;
        public FooterDataField()
        {
        }

        [Description("Example: Sum((Total+EmployeeID))")]
        public string Expression { get; set; } = "";

        public Aggregate Aggregate
        {
            get
            {
                return _Aggregate;
            }
            set
            {
                _Aggregate = value;
            }
        }

        /// <summary>
        /// Null by default, unlike Expression, which starts as an empty string.
        /// </summary>
        [Description("Example: EmployeeID = 5")]
        public string Filter { get; set; } = null;

        public override string ToString()
        {
            string exString = "";
            if (this.Expression != "")
            {
                exString = this.Expression;
            }
            else
            {
                exString = this.Aggregate.ToString();
            }
            return this.ColumnName + "(" + exString + ")";
        }


    }
}
