/*
 * Describes one chart series: where its values come from, how it is drawn and its arguments.
 * Values come either from "table.column" references when the data is bound to columns, or from
 * fixed delimited text for X and Y. Helpers split and build "table.column" names and parse the
 * delimited text into typed values. ChartEx.AddDataPoint reads ValueColumn and ArgumentColumn when
 * DataFromColumn is set, and uses CovnertValuesToList otherwise.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using Cymevio.Charting.Core;

namespace Cymevio.Charting.Core.Data
{
    [Serializable]
    public class ChartSerieData : BaseChartData
    {
        private string argColumn = string.Empty;
        /// <summary>
        /// Shared by all instances: "Orders" and "Total" become "Orders.Total", and changing this
        /// static value changes GetTableColumnName everywhere.
        /// </summary>
        public static string TableColumnFormat = "{0}.{1}";
        private List<string> arguments = new List<string>();
        private string chartArea = "Default";
        private SerieChartType chartType = SerieChartType.Spline;
        private bool dataLabel = new bool();
        /// <summary>
        /// The chart control's series object, left out of XML serialization.
        /// </summary>
        private Series msserie;
        private string serieColor = "Blue";
        private string serieType = "Bar";
        private string tableName = string.Empty;
        private bool useArguments = new bool();
        private bool useFixValues = new bool();
        private string valueAsString = string.Empty;
        private string valueColumn = string.Empty;
        private string yValueAsString = string.Empty;
        /// <summary>
        /// Defaults to true, so a new series reads from columns until it is switched to fixed
        /// values.
        /// </summary>
        private bool dataFromColumn = true;

        public ChartSerieData()
        {
        }

        [XmlIgnore]
        public Series MSSerie
        {
            get { return msserie; }
            set { msserie = value; }
        }

        public SerieChartType ChartType
        {
            get { return chartType; }
            set { chartType = value; }
        }

        public string ChartArea
        {
            get { return chartArea; }
            set { chartArea = value; }
        }

        public bool DataLabelVisible
        {
            get { return dataLabel; }
            set { dataLabel = value; }
        }

        public string SerieType
        {
            get { return serieType; }
            set { serieType = value; }
        }

        public string SerieColor
        {
            get { return serieColor; }
            set { serieColor = value; }
        }

        public string ValueColumn
        {
            get { return valueColumn; }
            set { valueColumn = value; }
        }

        public string ArgumentColumn
        {
            get { return argColumn; }
            set { argColumn = value; }
        }

        public string XValueAsString
        {
            get { return valueAsString; }
            set { valueAsString = value; }
        }

        public string YValueAsString
        {
            get { return yValueAsString; }
            set { yValueAsString = value; }
        }

        public bool UseArguments
        {
            get { return useArguments; }
            set { useArguments = value; }
        }

        public bool DataFromColumn
        {
            get { return dataFromColumn; }
            set { dataFromColumn = value; }
        }

        public bool UseFixedValues
        {
            get { return useFixValues; }
            set { useFixValues = value; }
        }

        public List<string> Arguments
        {
            get { return arguments; }
            set { arguments = value; }
        }

        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        /// <summary>
        /// Expects "table.column" and returns the part after the first dot, so "Sales.Amount" gives
        /// "Amount" and "a.b.c" gives "b". Empty input returns empty, while input without a dot
        /// throws IndexOutOfRangeException.
        /// </summary>
        public string GetColumnName(string value)
        {
            if (value.Length == 0)
                return string.Empty;

            string[] text = value.Split('.');
            string table = text[0];
            string column = text[1];
            return column;
        }

        /// <summary>
        /// Same split as GetColumnName but returns the part before the first dot, so "Sales.Amount"
        /// gives "Sales". Input without a dot throws.
        /// </summary>
        public string GetTableName(string value)
        {
            if (value == string.Empty)
                return string.Empty;

            string[] cols = value.Split('.');
            string table = cols[0];
            string column = cols[1];
            return table;
        }

        /// <summary>
        /// Spaces and dots become underscores so the result splits back at a single dot. For
        /// example, "Q1 Sales" and "Net.Total" give "Q1_Sales.Net_Total".
        /// </summary>
        public string GetTableColumnName(string tableName, string columnName)
        {
            string tname = tableName.Replace(' ', '_').Replace('.', '_');
            string cname = columnName.Replace(' ', '_').Replace('.', '_');
            return string.Format(TableColumnFormat, tname, cname);
        }

        /// <summary>
        /// cvt is a ChartValueType cast to int. Text is split on ';' first, and only when that
        /// yields exactly one part it is split again on ','. So "1,2,3" gives three parts, while
        /// "1,5;2,5" keeps "1,5" and "2,5" whole. Empty entries are dropped, so empty text gives an
        /// empty list.
        /// </summary>
        public List<object> CovnertValuesToList(string text, int cvt)
        {
            string[] parts = text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            if (parts.Length == 1)
                parts = text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            List<object> list = new List<object>(parts.Length);
            object v = null;
            foreach (string part in parts)
            {
                // An empty character array makes TrimStart and TrimEnd strip white space, so "1;
                // 2" yields "2" for the second part.
                string part2 = part.TrimStart(new char[0]);
                part2 = part2.TrimEnd(new char[0]);

                // Auto and String keep the text. Numbers parse with the current culture and the
                // date kinds parse to DateTime, and any other type keeps the text. A part that
                // fails to parse throws FormatException and abandons the whole list.
                if ((cvt == (int)ChartValueType.Auto) || (cvt == (int)ChartValueType.String))
                {
                    v = part2;
                }
                else if (cvt == (int)ChartValueType.Double)
                {
                    v = Double.Parse(part2);
                }
                else if (cvt == (int)ChartValueType.Int32)
                {
                    v = Int32.Parse(part2);
                }
                else if (cvt == (int)ChartValueType.Int64)
                {
                    v = Int64.Parse(part2);
                }
                else if ((cvt == (int)ChartValueType.DateTime) || (cvt == (int)ChartValueType.Date) || (cvt == (int)ChartValueType.Time) ||
                    (cvt == (int)ChartValueType.DateTimeOffset))
                {
                    v = DateTime.Parse(part2);
                }
                else if (cvt == (int)ChartValueType.Single)
                {
                    v = Single.Parse(part2);
                }
                else
                {
                    v = part2;
                }
                list.Add(v);

            }

            return list;
        }
    }

    /// <summary>
    /// Observable list of series definitions that raises change notifications on add and remove.
    /// </summary>
    [Serializable]
    public class ChartSerieDataCollection : ObservableCollection<ChartSerieData>
    {

    }

}
