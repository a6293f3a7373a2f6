/*
 * Builds an RDLC report definition in the 2005 report definition schema that draws one chart from
 * the first table of a DataSet. The constructor stores the chart type and subtype, the title and
 * the series and data column names, uppercasing both names. GetRdlcString scans the rows to size
 * the chart, writes the whole definition with an XmlTextWriter and returns it as text.
 * GetRdlcStream wraps that text as UTF-8 bytes. Series come from grouping rows on the series
 * column, and each point's value is the sum of the data column within its group.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Cymevio.Database.Engine.Reporting
{
    public class Chart : IDisposable
    {
        /// <summary>
        /// Chart inputs, assigned only by the constructor and exposed through read-only properties.
        /// </summary>
        DataSet reportData;
        /// <summary>
        /// Both column names are stored uppercase so that the =Fields!NAME.Value expressions match
        /// the uppercased Field names written for every table column.
        /// </summary>
        string dataColumn;
        string seriesColumn;
        string title;

        private ChartType chartType;

        public ChartType ChartType
        {
            get { return chartType; }
        }

        private ChartSubType chartSubType;

        public ChartSubType ChartSubType
        {
            get { return chartSubType; }
        }

        public DataSet ReportData
        {
            get { return reportData; }
        }

        public string SeriesColumn
        {
            get { return seriesColumn; }
        }

        public string DataColumn
        {
            get { return dataColumn; }
        }

        public string Title
        {
            get { return title; }
        }

        /// <summary>
        /// Convenience overload that delegates with ChartSubType.Plain.
        /// </summary>
        public Chart(ChartType type, DataSet reportData, string title, string seriesColumn, string dataColumn)
            : this(type, ChartSubType.Plain, reportData, title, seriesColumn, dataColumn)
        { }

        /// <summary>
        /// seriesColumn and dataColumn must not be null, because ToUpper is called on them.
        /// reportData is not checked here; it is first used by GetRdlcString, which reads its first
        /// table.
        /// </summary>
        public Chart(ChartType type, ChartSubType subType, DataSet reportData, string title, string seriesColumn, string dataColumn)
        {
            this.chartType = type;
            this.chartSubType = subType;
            this.reportData = reportData;
            this.seriesColumn = seriesColumn.ToUpper();
            this.dataColumn = dataColumn.ToUpper();
            this.title = title;
        }

        /// <summary>
        /// Encodes the full definition as UTF-8, which matches the encoding named in the XML
        /// declaration, and returns a new stream positioned at the start. The caller owns and
        /// disposes the stream.
        /// </summary>
        public MemoryStream GetRdlcStream()
        {
            byte[] byteArray = Encoding.UTF8.GetBytes(GetRdlcString());
            return new MemoryStream(byteArray);
        }

        /// <summary>
        /// Needs reportData to hold at least one table, and only Tables[0] is used. The DataSetName
        /// of that table's DataSet names the data source, the dataset and the chart.
        /// </summary>
        public string GetRdlcString()
        {
            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);
            XmlTextWriter tx = new XmlTextWriter(sw);

            DataTable table = reportData.Tables[0];
            // An empty filter selects every row, and the sort expression orders the rows by the
            // series column. This puts equal series values next to each other, so the loop can
            // count distinct values by comparing each row with the previous one.
            DataRow[] sorted = table.Select("", SeriesColumn);
            string lastSeries = "";
            double height = 0;
            foreach (DataRow r in sorted)
            {
                // The compare is case-insensitive, so values that differ only in case count as one
                // series. Each new value adds 0.08 inches; for example, 40 distinct series give
                // 3.2 and 100 give 8.0. lastSeries starts empty, so a first row whose series text
                // is empty adds nothing; this includes DBNull, whose ToString is empty.
                if (string.Compare(lastSeries, r[SeriesColumn].ToString(), true) != 0)
                {
                    height += 0.08;
                    lastSeries = r[SeriesColumn].ToString();
                }
            }

            // Sets a minimum height of 5 inches. An empty table, or up to 62 series, gives 5; 63
            // series give about 5.04.
            if (height < 5)
            {
                height = 5;
            }

            tx.Formatting = Formatting.Indented;
            tx.Indentation = 3;
            tx.Namespaces = true;

            // One Field element is written per column in the Fields section.
            int cols = table.Columns.Count;

            try
            {
                // The XML declaration is written by hand as a processing instruction. The encoding
                // it names is the one GetRdlcStream uses.
                tx.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\"");
                // The root element declares the report definition namespace as its default. The
                // child elements below pass no namespace of their own and inherit it.
                tx.WriteStartElement("", "Report", "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition");
                    tx.WriteStartElement("", "BottomMargin", null);
                    tx.WriteString("0.5in");
                    tx.WriteEndElement();
                    tx.WriteStartElement("", "RightMargin", null);
                    tx.WriteString("0.5in");
                    tx.WriteEndElement();
                    tx.WriteStartElement("", "InteractiveWidth", null);
                    tx.WriteString("8.5in");
                    tx.WriteEndElement();
                    // The DataSource and the DataSet both take the DataSetName, and the Query's
                    // DataSourceName repeats that name to tie the dataset to the source.
                    tx.WriteStartElement("DataSources");
                        tx.WriteStartElement("DataSource");
                        tx.WriteAttributeString("Name", null, table.DataSet.DataSetName);
                            tx.WriteStartElement("ConnectionProperties");
                            tx.WriteElementString("DataProvider", "Oracle");
                            tx.WriteElementString("ConnectString", "ItsaSecret");
                            tx.WriteElementString("IntegratedSecurity", "true");
                            tx.WriteEndElement();
                        tx.WriteEndElement();
                    tx.WriteEndElement();
                    tx.WriteStartElement("DataSets");
                        tx.WriteStartElement("DataSet");
                        tx.WriteAttributeString("Name", null, table.DataSet.DataSetName);
                            tx.WriteStartElement("Query");
                            tx.WriteElementString("DataSourceName", table.DataSet.DataSetName);
                            tx.WriteElementString("CommandType", "Text");
                            tx.WriteElementString("CommandText", "wouldntyouliketoknow");
                            tx.WriteElementString("Timeout", "30");
                            tx.WriteEndElement();
                            tx.WriteStartElement("Fields");
                                // Column names are uppercased here to match SeriesColumn and
                                // DataColumn, which the constructor uppercased; a column named
                                // orderDate, for example, becomes the field ORDERDATE.
                                for (int i = 0; i < cols; i++)
                                {
                                    tx.WriteStartElement("Field");
                                    tx.WriteAttributeString("Name", null, table.Columns[i].ColumnName.ToUpper());
                                    tx.WriteElementString("DataField", null, table.Columns[i].ColumnName.ToUpper());
                                    tx.WriteEndElement();
                                }
                            tx.WriteEndElement();
                        tx.WriteEndElement();
                    tx.WriteEndElement();
                    tx.WriteStartElement("", "Body", null);
                        tx.WriteStartElement("", "ReportItems", null);
                            tx.WriteStartElement("", "Chart", null);
                            // The chart item name is the DataSetName plus _Chart; for example,
                            // Sales becomes Sales_Chart.
                            tx.WriteAttributeString("Name", null, table.DataSet.DataSetName + "_Chart");
                                tx.WriteStartElement("", "Legend", null);
                                    tx.WriteStartElement("", "Visible", null);
                                    tx.WriteString("true");
                                    tx.WriteEndElement();
                                    tx.WriteStartElement("", "Style", null);
                                        tx.WriteStartElement("", "BorderStyle", null);
                                            tx.WriteStartElement("", "Default", null);
                                            tx.WriteString("Solid");
                                            tx.WriteEndElement();
                                        tx.WriteEndElement();
                                    tx.WriteEndElement();
                                    tx.WriteStartElement("", "Position", null);
                                    tx.WriteString("LeftCenter");
                                    tx.WriteEndElement();
                                tx.WriteEndElement();

                                tx.WriteStartElement("", "Subtype", null);
                                // The text comes from StringEnumerator.GetStringValue, and the
                                // enum members carry StringValue attributes. For ChartType some of
                                // these differ from the member names; VerticalBar, for example,
                                // carries Column.
                                tx.WriteString(StringEnumerator.GetStringValue(this.ChartSubType));
                                tx.WriteEndElement();

                                tx.WriteStartElement("", "Title", null);
                                    tx.WriteStartElement("", "Caption", null);
                                    tx.WriteString(this.Title);
                                    tx.WriteEndElement();
                                tx.WriteEndElement();

                                tx.WriteStartElement("", "Height", null);
                                // Writes the computed height. InvariantCulture keeps a dot as the
                                // decimal separator under any locale, so 8.5 is never written as
                                // 8,5.
                                tx.WriteString(height.ToString(CultureInfo.InvariantCulture) + " in");
                                tx.WriteEndElement();

                                tx.WriteStartElement("", "PointWidth", null);
                                tx.WriteString("0");
                                tx.WriteEndElement();

                                tx.WriteStartElement("", "Left", null);
                                tx.WriteString("0.1 in");
                                tx.WriteEndElement();

                                tx.WriteStartElement("", "ThreeDProperties", null);
                                    tx.WriteStartElement("", "Enabled", null);
                                    tx.WriteString("true");
                                    tx.WriteEndElement();
                                    tx.WriteStartElement("", "Rotation", null);
                                    tx.WriteString("30");
                                    tx.WriteEndElement();
                                    tx.WriteStartElement("", "Inclination", null);
                                    tx.WriteString("30");
                                    tx.WriteEndElement();
                                    tx.WriteStartElement("", "Shading", null);
                                    tx.WriteString("Real");
                                    tx.WriteEndElement();
                                    tx.WriteStartElement("", "WallThickness", null);
                                    tx.WriteString("50");
                                    tx.WriteEndElement();
                                tx.WriteEndElement();

                                // Series are formed dynamically. Rows are grouped by the series
                                // column and each group is labelled with its value, so one series
                                // appears per distinct value.
                                tx.WriteStartElement("", "SeriesGroupings", null);
                                    tx.WriteStartElement("", "SeriesGrouping", null);
                                        tx.WriteStartElement("", "DynamicSeries", null);
                                            tx.WriteStartElement("", "Grouping", null);
                                            tx.WriteAttributeString("Name", null, "SeriesGrouping");
                                                tx.WriteStartElement("", "GroupExpressions", null);
                                                    tx.WriteStartElement("", "GroupExpression", null);
                                                    tx.WriteString("=Fields!" + SeriesColumn + ".Value");
                                                    tx.WriteEndElement();
                                                tx.WriteEndElement();
                                            tx.WriteEndElement();

                                            tx.WriteStartElement("", "Label", null);
                                            tx.WriteString("=Fields!" + SeriesColumn + ".Value");
                                            tx.WriteEndElement();
                                        tx.WriteEndElement();
                                    tx.WriteEndElement();
                                tx.WriteEndElement();

                                tx.WriteStartElement("", "Top", null);
                                tx.WriteString("0.1 in");
                                tx.WriteEndElement();

                                tx.WriteStartElement("", "PlotArea", null);
                                    tx.WriteStartElement("", "Style", null);
                                        tx.WriteStartElement("", "BorderStyle", null);
                                            tx.WriteStartElement("", "Default", null);
                                            tx.WriteString("Solid");
                                            tx.WriteEndElement();
                                        tx.WriteEndElement();

                                        tx.WriteStartElement("", "BackgroundColor", null);
                                        tx.WriteString("White");
                                        tx.WriteEndElement();
                                    tx.WriteEndElement();
                                tx.WriteEndElement();

                                tx.WriteStartElement("", "ZIndex", null);
                                tx.WriteString("1");
                                tx.WriteEndElement();

                                tx.WriteStartElement("", "Type", null);
                                // Writes the StringValue text of ChartType, not the member name.
                                tx.WriteString(StringEnumerator.GetStringValue(this.ChartType));
                                tx.WriteEndElement();

                                tx.WriteStartElement("", "Width", null);
                                tx.WriteString("8.5 in");
                                tx.WriteEndElement();

                                tx.WriteStartElement("", "Palette", null);
                                tx.WriteString("Excel");
                                tx.WriteEndElement();

                                // One data point definition applies to every series group. Its
                                // value and its visible label are both the sum of the data column
                                // over the rows in that group; for example, rows A:3 and A:4 give
                                // one point of 7 for series A.
                                tx.WriteStartElement("", "ChartData", null);
                                    tx.WriteStartElement("", "ChartSeries", null);
                                        tx.WriteStartElement("", "DataPoints", null);
                                            tx.WriteStartElement("", "DataPoint", null);
                                                tx.WriteStartElement("", "DataValues", null);
                                                    tx.WriteStartElement("", "DataValue", null);
                                                        tx.WriteStartElement("", "Value", null);
                                                        tx.WriteString("=Sum(Fields!" + DataColumn + ".Value)");
                                                        tx.WriteEndElement();
                                                    tx.WriteEndElement();
                                                tx.WriteEndElement();

                                                tx.WriteStartElement("", "DataLabel", null);
                                                    tx.WriteStartElement("", "Value", null);
                                                    tx.WriteString("=Sum(Fields!" + DataColumn + ".Value)");
                                                    tx.WriteEndElement();

                                                    tx.WriteStartElement("", "Visible", null);
                                                    tx.WriteString("true");
                                                    tx.WriteEndElement();
                                                tx.WriteEndElement();

                                                tx.WriteStartElement("", "Marker", null);
                                                    tx.WriteStartElement("", "Size", null);
                                                    tx.WriteString("6pt");
                                                    tx.WriteEndElement();
                                                tx.WriteEndElement();
                                            tx.WriteEndElement();
                                        tx.WriteEndElement();

                                        tx.WriteStartElement("", "Style", null);
                                            tx.WriteStartElement("", "BackgroundColor", null);
                                            tx.WriteString("White");
                                            tx.WriteEndElement();
                                        tx.WriteEndElement();
                                    tx.WriteEndElement();
                                tx.WriteEndElement();
                            tx.WriteEndElement();
                        tx.WriteEndElement();

                        tx.WriteStartElement("", "Height", null);
                        // The body height repeats the chart height.
                        tx.WriteString(height.ToString(CultureInfo.InvariantCulture) + " in");
                        tx.WriteEndElement();
                    tx.WriteEndElement();
                    // Page-level layout follows: margins, width, interactive size and report
                    // language.
                    tx.WriteStartElement("", "LeftMargin", null);
                    tx.WriteString("0.5in");
                    tx.WriteEndElement();
                    tx.WriteStartElement("", "Width", null);
                    tx.WriteString("8.66667in");
                    tx.WriteEndElement();
                    tx.WriteStartElement("", "InteractiveHeight", null);
                    tx.WriteString("11in");
                    tx.WriteEndElement();
                    tx.WriteStartElement("", "Language", null);
                    tx.WriteString("en-US");
                    tx.WriteEndElement();
                    tx.WriteStartElement("", "TopMargin", null);
                    tx.WriteString("0.5in");
                    tx.WriteEndElement();
                tx.WriteEndElement();

                // Flush pushes any buffered output into sb before the writer is closed.
                tx.Flush();
            }
            catch
            {
                throw;
            }
            finally
            {
                // Closing the XmlTextWriter also closes the StringWriter under it. The
                // StringBuilder keeps its contents, so sb.ToString still returns the finished
                // text.
                tx.Close();
            }

            return sb.ToString();
        }

        #region IDisposable Members

        /// <summary>
        /// Forwards to the virtual overload. The base overload holds no resources and does nothing,
        /// so derived classes override it to release their own.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
        /// <summary>
        /// Derived classes override this hook; disposing is true when it is reached through
        /// Dispose().
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
