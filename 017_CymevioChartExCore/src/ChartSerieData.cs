/*
 * Serializable description of one chart series: its data source, chart type, colour and label
 * settings, plus an unserialized link to the live Series object. The data comes from
 * "table.column" value and argument columns, or from fixed value strings. The helpers split and
 * build those dotted names and parse delimited value strings into typed lists for binding.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace Cymevio.ChartEx.Core {
    [Serializable()]
    public class ChartSerieData : BaseChartData {


        #region Properties
        private bool dataLabel = false;

        /// <summary>
        /// Static and public, so changing it alters the names built by every instance; GetTableName
        /// and GetColumnName depend on the dot it places between table and column.
        /// </summary>
        public static string TableColumnFormat = "{0}.{1}";

        private string argColumn = string.Empty;

        /// <summary>
        /// Runtime series; its property is XmlIgnore, so it is not written and is null after XML
        /// deserialization.
        /// </summary>
        private Series msserie;

        private List<string> arguments = new List<string>();
        /// <summary>
        /// Defaults are area "Default", Spline chart type, colour "Blue" and series type "Bar", and
        /// values come from columns rather than fixed strings.
        /// </summary>
        private string chartArea = "Default";
        private SerieChartType chartType = SerieChartType.Spline;

        private string serieColor = "Blue";
        private string serieType = "Bar";
        private string tableName = string.Empty;
        private string valueAsString = string.Empty;
        private string valueColumn = string.Empty;
        private string yValueAsString = string.Empty;
        [XmlIgnore]
        public Series MSSerie {
            get { return msserie; }
            set { this.msserie = value; }
        }

        public SerieChartType ChartType {
            get { return chartType; }
            set { chartType = value; }
        }

        public string ChartArea {
            get { return chartArea; }
            set { chartArea = value; }
        }

        public bool DataLabelVisible {
            get { return dataLabel; }
            set { dataLabel = value; }
        }

        public string SerieType {
            get { return serieType; }
            set { serieType = value; }
        }

        public string SerieColor {
            get { return serieColor; }
            set { serieColor = value; }
        }


        public string ValueColumn {
            get { return valueColumn; }
            set {
                valueColumn = value;
            }
        }

        public string ArgumentColumn {
            get { return argColumn; }
            set {
                argColumn = value;
            }
        }

        public string XValueAsString {
            get { return valueAsString; }
            set { valueAsString = value; }
        }
        public string YValueAsString {
            get { return yValueAsString; }
            set { yValueAsString = value; }
        }

        private bool useArguments = false;
        public bool UseArguments {
            get { return useArguments; }
            set { useArguments = value; }
        }

        private bool dataFromColumn = true;
        public bool DataFromColumn {
            get { return dataFromColumn; }
            set { dataFromColumn = value; }
        }

        private bool useFixValues = false;
        public bool UseFixedValues {
            get { return useFixValues; }
            set { useFixValues = value; }
        }

        public List<string> Arguments {
            get { return arguments; }
            set { arguments = value; }
        }

        public string TableName {
            get { return tableName; }
            set { tableName = value; }
        }


        #region Methods to Convert Data 
        public string GetColumnName(string value) {
            // Splits on every dot and returns the second part: "Orders.Freight" gives "Freight"
            // and "A.B.C" gives "B". Any non-empty value must contain a dot.
            if (value.Length == 0) {
                return string.Empty;
            }

            string[] valueparts = value.Split('.');
            string tableName = valueparts[0];
            string columnName = valueparts[1];
            return columnName;
        }

        public string GetTableName(string value) {

            // Counterpart of GetColumnName that returns the first part, so "Orders.Freight" gives
            // "Orders"; a non-empty value also needs a dot here.
            if (value == string.Empty) {
                return string.Empty;
            }

            string[] valueparts = value.Split('.');
            string tableName = valueparts[0];
            string argumentColumn = valueparts[1];
            return tableName;
        }


        public string GetTableColumnName(string tableName, string columnName) {
            // Spaces and dots in both parts become underscores, so the result has exactly one dot.
            // With the default format, "Order Details" and "Unit.Price" give
            // "Order_Details.Unit_Price", which GetTableName and GetColumnName split back.
            string ct = tableName.Replace(' ', '_').Replace('.', '_');
            string ccolumn = columnName.Replace(' ', '_').Replace('.', '_');

            return string.Format(TableColumnFormat, ct, ccolumn);
        }

        public List<object> CovnertValuesToList(string text, int cvt) {

            // Semicolons are tried first, and the text is re-split on commas only when that gives
            // exactly one part. So "1;2;3" and "1,2,3" both give three parts, "1,5;2,5" gives two,
            // and empty text gives none and an empty list.
            string[] XValueParts = text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if ( XValueParts.Length == 1 ) {
                XValueParts = text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }

            List<object> list = new List<object>( XValueParts.Length );

            object result = null;
            foreach ( string val in XValueParts ) {
                string tv = val.TrimStart();
                tv = tv.TrimEnd();
                // cvt is compared with SerieValueTypes as integers, but callers pass a
                // ChartValueType cast to int, so the numbering of the two enums decides the
                // branch. Parsing uses the current culture and throws on text that does not parse.
                if (cvt == ( int )SerieValueTypes.Auto || cvt == ( int )SerieValueTypes.String) {
                    result = tv;
                }
                else if (cvt == ( int )SerieValueTypes.Double) {
                    result = Double.Parse(tv);
                }
                else if (cvt == ( int )SerieValueTypes.Int ) {
                    result = Int32.Parse(tv);
                }
                else if (cvt == ( int )SerieValueTypes.Int64) {
                    result = Int64.Parse(tv);
                }
                else if (((( int )SerieValueTypes.DateTime) == cvt) || (( int )SerieValueTypes.Time == cvt) || (( int )SerieValueTypes.DateAndTime == cvt ) || ( int )SerieValueTypes.YearMonth == cvt) {
                    result = DateTime.Parse(tv);
                }
                else if (cvt == ( int )SerieValueTypes.Single) {
                    result = float.Parse(tv);
                }
                else {
                    result = tv;
                }
                list.Add(result);
            }
            
            return list;
        }
        #endregion

        #endregion
    }
}
