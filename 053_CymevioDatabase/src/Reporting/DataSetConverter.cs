/*
 * Builds report layouts in code from either an image or the first table of a data set. The image
 * variant places the picture on the report's existing first page. The flat-table variant sizes a
 * grid to that page, then adds a title, a header band of column captions and a data band of cells
 * bound to the table's columns.
 */
using System.Data;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Components;

namespace Cymevio.Database.Reporting
{
    public class ImageReport : BaseReport
    {
        public override void DoReport(StiReport report, Image img, string title, bool PrintTitleOnAllPages = true)
        {
            // Converts pixels to centimetres at 96 pixels per inch: a 960-pixel-wide image gives
            // 960 × 2.54 / 96 = 25.4.
            var width = img.Width * 2.54 / 96;
            var height = img.Height * 2.54 / 96;
            var image = new StiImage(new RectangleD(0.5, 0.5, width, height));
            image.Image = img;
            image.Stretch = true;
            image.Border = new StiBorder(StiBorderSides.All, Color.DarkGray, 1, StiPenStyle.Solid);
            // The image goes onto the report's first page, whose width becomes the image width
            // plus the 0.5 left offset.
            var page = report.Pages[0];
            page.Width = width + 0.5;
            page.Components.Add(image);
        }
    }

    public class FlatTableReport : BaseReport
    {
        public StiDataBand CreateMasterTable(StiReport report, DataTable data, string title,
            bool printTitleOnAllPages = true)
        {
            var page = report.Pages[0];

            //Initially Size of a normal cell
            var cellWidth = 4;

            //Calculate Table Length
            var reportTableLength = data.Columns.Count * cellWidth;

            // Each column starts 4 units wide. If the grid plus 2 does not fit, the page widens;
            // otherwise the cells stretch to fill PageWidth − 2 using integer division. With
            // PageWidth 21 and 3 columns, 12 + 2 fits, so the length becomes 19, cellWidth 19 / 3
            // = 6 and the final length 18. With 6 columns, 24 + 2 > 21, so PageWidth becomes 26.
            if ( reportTableLength + 2 > page.PageWidth )
            {
                //Increase Page Width
                page.PageWidth = reportTableLength + 2;
            }
            else
            {
                //Find the new Table length, being always less than the page width
                reportTableLength = (int) page.PageWidth - 2;

                //Calculate the new cell width
                cellWidth = reportTableLength / data.Columns.Count;

                //Find the new report table length
                reportTableLength = cellWidth * data.Columns.Count;
            }

            //Add Report Title
            if ( title.Length > 0 )
                AddReportTitle(page, report, title, reportTableLength);

            double pos = 0;
            // Columns advance by the cell width aligned to a 0.1 grid, so header and data cells
            // share the same x positions.
            double cellLength = StiAlignValue.AlignToMinGrid(cellWidth, 0.1, true);

            var number = 1;

            //Create Header Band
            var headerBand = new StiHeaderBand();
            // The header repeats on every page only when printTitleOnAllPages is true.
            headerBand.PrintOnAllPages = printTitleOnAllPages;
            headerBand.Name = "HeaderBand";
            page.Components.Add(headerBand);

            //Create HeaderText
            foreach ( DataColumn colInfo in data.Columns )
            {
                var headerText = new StiText(new RectangleD(pos, 0.1, cellWidth, 1));
                headerText.Text.Value = colInfo.Caption;
                headerText.Name = "HeaderText" + colInfo.ColumnName;
                headerText.Brush = new StiSolidBrush(Color.LightGray);
                headerText.Border.Side = StiBorderSides.All;
                headerText.VertAlignment = StiVertAlignment.Center;
                headerText.HorAlignment = StiTextHorAlignment.Center;
                headerText.Font = headerFont;
                headerBand.Components.Add(headerText);

                pos = pos + cellLength;
            }

            pos = 0;


            //Create data band and the text items
            var dataBand = new StiDataBand();
            dataBand.Border.Side = StiBorderSides.None;
            dataBand.Brush = new StiSolidBrush(Color.White);
            dataBand.CanBreak = true;
            dataBand.CanGrow = true;
            dataBand.CanShrink = true;
            dataBand.PrintIfDetailEmpty = true;
            // Binds the band to the data source named after the table, so it repeats once per row
            // of the data registered by DoReport.
            dataBand.DataSourceName = data.TableName;
            dataBand.Name = data.TableName + "DataBand";
            page.Components.Add(dataBand);

            //Add Each datacolumn into the collection
            foreach ( DataColumn colInfo in data.Columns )
            {
                var dataText = new StiText(new RectangleD(pos, 0, cellWidth, 0.8));

                // Each cell holds an expression of the form {Table.Column}; ReplaceSymbols adapts
                // the column name for use inside that expression.
                dataText.Text.Value = " {" + data.TableName + "." +
                                      StiCodeDomSerializator.ReplaceSymbols(colInfo.ColumnName) + "}";
                dataText.Name = "DataText" + data.TableName + number;
                dataText.Border.Side = StiBorderSides.All;
                dataText.VertAlignment = StiVertAlignment.Top;
                dataText.HorAlignment = StiTextHorAlignment.Left;
                dataText.CanShrink = false;
                dataText.CanBreak = true;
                dataText.CanGrow = false;
                dataText.WordWrap = true;
                dataBand.Components.Add(dataText);
                number++;
                pos = pos + cellLength;
            }

            return dataBand;
        }

        public override void DoReport(StiReport report, DataSet dataSet, string title, string masterTable,
            bool printTitleOnAllPages = true)
        {
            // Registers the data set before the layout is built; only Tables[0] is laid out.
            report.RegData(dataSet.DataSetName, dataSet);
            CreateMasterTable(report, dataSet.Tables[0], title, printTitleOnAllPages);
        }
    }
} // NAMESPACE
