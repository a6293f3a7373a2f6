/*
 * Lays one data table out as a grid report: a header row of column captions above a data band that
 * repeats one bordered text cell per column for every record. DoReport registers the data set and
 * passes its first table to CreateMasterTable. CreateMasterTable sizes the columns against the
 * first page, adds an optional title, then adds a header band and the data band to that page. The
 * report must already hold a page before the call.
 */
using System.Drawing;
using System.Data;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Cymevio.Database.Reporting
{
    public class FlatTableReport : BaseReport
    {

        /// <summary>
        /// Create the master table
        /// </summary>
        /// <param name="report">The report object whose first page receives the table</param>
        /// <param name="data">The data table to display</param>
        /// <param name="title">The report title, left out when empty</param>
        /// <returns>The data band generated</returns>
        public StiDataBand CreateMasterTable(StiReport report, DataTable data, string title)
        {
            // All bands go on the first page, so the report must already contain one, for example
            // from AddReportPage.
            StiPage page = report.Pages[0];
            int coltWidth = 4;
            int totalWidth = data.Columns.Count * coltWidth;

            //check if total width is bigger than the page width and alter page width if necessary
            if ((totalWidth + 2) > page.PageWidth)
            {
                // Example: 6 columns need 6 × 4 + 2 = 26, more than a 21-wide page, so the page
                // grows to 26 and the columns stay 4 wide.
                page.PageWidth = totalWidth + 2;
            }
            else
            {
                // Example with a 21-wide page and 3 columns: totalWidth 19, coltWidth 19 / 3 = 6
                // by integer division, totalWidth 18. On a page wider than 2, a table with no
                // columns reaches this division and throws.
                totalWidth = (int)page.PageWidth - 2;
                coltWidth = totalWidth / data.Columns.Count;
                totalWidth = coltWidth * data.Columns.Count;
            }

            // A null title throws here. An empty title leaves the title band out. Otherwise the
            // title spans the columns' total width, not the page.
            if (title.Length > 0)
            {
                AddReportTitle(page, report, title, totalWidth);
            }

            double pos = 0;
            // Cells step along by coltWidth snapped to a 0.1 grid, while each cell's own width
            // stays coltWidth.
            double tempWidth = StiAlignValue.AlignToMinGrid(((double)coltWidth), 0.1, true);

            int rowNumber = 1;
            StiHeaderBand dataHeader = new StiHeaderBand();
            dataHeader.Name = "HeaderBand";
            page.Components.Add(dataHeader);

            foreach (DataColumn col in data.Columns)
            {
                StiText headerText = new StiText(new RectangleD(pos, 0.1, coltWidth, 1));
                headerText.Text.Value = col.Caption;
                headerText.Name = "HeaderText" + col.ColumnName;
                headerText.Brush = new StiSolidBrush(System.Drawing.Color.Wheat);
                headerText.Border.Side = StiBorderSides.Left | StiBorderSides.Bottom | StiBorderSides.Right | StiBorderSides.Top;
                headerText.VertAlignment = StiVertAlignment.Center;
                headerText.HorAlignment = StiTextHorAlignment.Center;
                headerText.Font = headerFont;
                dataHeader.Components.Add(headerText);

                pos += tempWidth;
            }

            pos = 0;

            StiDataBand dataBand = new StiDataBand();
            dataBand.Border.Side = StiBorderSides.None;
            dataBand.Brush = new StiSolidBrush(System.Drawing.Color.White);

            dataBand.CanBreak = true;
            dataBand.CanGrow = true;
            dataBand.CanShrink = true;

            // The band binds by table name to the data that DoReport registered with RegData.
            dataBand.DataSourceName = data.TableName;
            dataBand.Name = data.TableName + "DataBand";
            page.Components.Add(dataBand);
            foreach (DataColumn col in data.Columns)
            {
                StiText dataText = new StiText(new RectangleD(pos, 0, coltWidth, 0.8));
                StiExpression exp = dataText.Text;
                // Each cell holds an expression such as " {Orders.Total}" for table Orders and
                // column Total, evaluated per record. ReplaceSymbols rewrites column names that
                // hold spaces or symbols into the form the engine expects.
                exp.Value = " {";
                exp.Value += data.TableName;
                exp.Value += ".";
                exp.Value += StiCodeDomSerializator.ReplaceSymbols(col.ColumnName);
                exp.Value += "}";
                dataText.Name = "DataText" + data.TableName + rowNumber.ToString();
                dataText.Border.Side = StiBorderSides.Left | StiBorderSides.Bottom | StiBorderSides.Right | StiBorderSides.Top;
                dataText.VertAlignment = StiVertAlignment.Top;
                dataText.HorAlignment = StiTextHorAlignment.Left;
                dataText.CanShrink = false;
                dataText.CanBreak = true;
                dataText.CanGrow = false;
                dataText.WordWrap = true;
                dataBand.Components.Add(dataText);
                rowNumber++;
                pos += tempWidth;
            }

            return dataBand;
        }

     

        /// <summary>
        /// Do the report
        /// </summary>
        /// <param name="report">The report object</param>
        /// <param name="dataSet">The data to display in the report</param>
        /// <param name="title">The report title</param>
        public override void DoReport(StiReport report, System.Data.DataSet dataSet, string title)
        {
            // The data set is registered under its own name so the bands' data source names
            // resolve. Only Tables[0] is reported, so an empty data set throws there, and the
            // third parameter is used as the title.
            report.RegData(dataSet.DataSetName, dataSet);

            StiDataBand dataBand = CreateMasterTable(report, dataSet.Tables[0], title);
        }
    }
}
