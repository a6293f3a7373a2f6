/*
 * Builds a report layout in code from a DataSet. CreateReport registers the data and adds a second
 * landscape page when tables exist. It copies the DataSet relations into the report dictionary and
 * puts a title band on page one. It then lays out the master table as label/value pairs in a left
 * container. Every other table except ActiveMapTable gets either an image container on page one
 * (FeatureMapTable) or a grid on page two. That grid is bound through the table's first parent
 * relation and uses the master band as its MasterComponent, so each child lists only the rows
 * related to the current master row. CreateMasterTable and AddReportPage set the fields
 * masterContainer and page2 as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report;
using System.Data;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.CodeDom;

namespace Cymevio.Database.Reporting
{
    public class ReportCreator
    {
        #region Feilds
        /// <summary>
        /// Static fonts are shared by every instance and by every report built here.
        /// </summary>
        static Font headerFont = new Font("Arial", 8.25f, FontStyle.Bold);
        static Font defaultFont = new Font("Arial", 8.25f, FontStyle.Regular);


        /// <summary>
        /// Set by CreateMasterTable, and replaced each time it runs.
        /// </summary>
        StiContainer masterContainer;

        /// <summary>
        /// Set by AddReportPage, and points at the last page it added.
        /// </summary>
        StiPage page2;

        #endregion

        public ReportCreator()
        {
        }

        #region Report generation

        /// <summary>
        /// Preconditions: the report has a first page, masterTable names a table in dataSet, and
        /// every other table except ActiveMapTable has at least one parent relation.
        /// </summary>
        public void CreateReport(StiReport report, DataSet dataSet, string masterTable)
        {
            // RegData followed by Synchronize creates the dictionary data sources. AddRelations
            // looks those sources up by table name, so this order is required.
            report.RegData(dataSet.DataSetName, dataSet);
            report.Dictionary.Synchronize();

            // Page two is added only when there are tables. CreateChildReport always writes to
            // Pages[1].
            if (dataSet.Tables.Count > 0)
                AddReportPage(report);

            // Has to run before the loop, because the loop reads report.Dictionary.Relations by
            // relation name.
            AddRelations(report, dataSet);

            // title
            AddReportTitle(report.Pages[0], report, dataSet.Tables[masterTable]);

            //Master Table
            StiDataBand masterBand = CreateMasterTable(report, dataSet.Tables[masterTable]);

            //child table
            foreach (DataTable dataTable in dataSet.Tables)
            {
                // The master table is already laid out, and ActiveMapTable gets no layout at all.
                if (dataTable.TableName == masterTable || dataTable.TableName == "ActiveMapTable")
                    continue;

                // Only the table's first parent relation is used. It is found under the same name
                // that AddRelations gave it.
                StiDataRelation dataRelation = report.Dictionary.Relations[dataTable.ParentRelations[0].RelationName];

                // FeatureMapTable goes into the right-hand container on page one, and every other
                // table gets a grid on page two.
                if(dataTable.TableName == "FeatureMapTable") 
                    CreateImageTable(report, dataSet, dataTable, masterBand, dataRelation);
                else
                    CreateChildReport(report, dataSet, dataTable, masterBand, dataRelation);
            }
        }

        /// <summary>
        /// Mirrors each DataRelation as a StiDataRelation with the same name. The parent and child
        /// data sources are found by table name, and the column names are kept in their original
        /// order. For example, parent Orders(Id) and child Items(OrderId) give master columns
        /// ["Id"] and child columns ["OrderId"].
        /// </summary>
        private void AddRelations(StiReport report, DataSet dataSet)
        {
            foreach (DataRelation rel in dataSet.Relations)
            {
                StiDataSource masterDataSource = report.Dictionary.DataSources[rel.ParentTable.TableName];
                StiDataSource childDataSource = report.Dictionary.DataSources[rel.ChildTable.TableName];
                List<string> masterColumns = new List<string>();
                foreach (DataColumn datacol in rel.ParentColumns)
                {
                    masterColumns.Add(datacol.ColumnName);
                }
                List<string> childColumns = new List<string>();
                foreach (DataColumn datacol in rel.ChildColumns)
                {
                    childColumns.Add(datacol.ColumnName);
                }

                StiDataRelation relation = new StiDataRelation(rel.RelationName, masterDataSource, childDataSource, masterColumns.ToArray(), childColumns.ToArray());
                report.Dictionary.Relations.Add(relation);
            }
        }

        /// <summary>
        /// Adds a 0.8-high title band across the full page width, holding the fixed text "Title1"
        /// in bold 14-point type on an orange background.
        /// </summary>
        private void AddReportTitle(StiPage page, StiReport report, DataTable dataTable)
        {
            // header band
            StiReportTitleBand reportTitle = new StiReportTitleBand();
            reportTitle.ClientRectangle = new RectangleD(0, 0, page.Width, 0.8);
            reportTitle.Name = "ReportTitle1";
            reportTitle.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black));
            reportTitle.Brush = new StiSolidBrush(Color.Transparent);
            reportTitle.Guid = null;
            reportTitle.Interaction = null;
            // Page and Parent are linked to the page before the band is added to its components.
            reportTitle.Page = page;
            reportTitle.Parent = page;
            page.Components.Add(reportTitle);

            StiText title = new StiText(new RectangleD(0, 0, page.Width, 0.8));
            title.Text.Value = "Title1";
            title.HorAlignment = StiTextHorAlignment.Center;
            title.Name = "Title1";
            title.Brush = new StiSolidBrush(Color.Orange);
            title.Border.Side = StiBorderSides.None;
            title.VertAlignment = StiVertAlignment.Center;
            title.HorAlignment = StiTextHorAlignment.Center;
            title.Font = new Font("Arial", 14, FontStyle.Bold);
            reportTitle.Components.Add(title);
        }

        /// <summary>
        /// Adds a 10-wide container docked left on page one, with a data band bound to the table.
        /// For each column, the band gets a 4-wide caption label and a 5-wide value field side by
        /// side. Rows are 0.5 high and start 0.6 apart from y 1. For example, the third column has
        /// i = 3 and top 2.2, with its label at x 0–4, its value at x 4–9, and the names
        /// HeaderText&lt;table&gt;3 and DataText&lt;table&gt;3.
        /// </summary>
        public StiDataBand CreateMasterTable(StiReport report, DataTable data)
        {
            StiPage page = report.Pages[0];

            // Assigned to the field, so a second call replaces the earlier container reference.
            masterContainer = new StiContainer();
            masterContainer.ClientRectangle = new RectangleD(0, 1, 10, 20);
            masterContainer.DockStyle = StiDockStyle.Left;
            masterContainer.Name = "ContainerLeft";

            masterContainer.Border.Side = StiBorderSides.None;
            masterContainer.Brush = new StiSolidBrush(Color.Transparent);

            page.Components.Add(masterContainer);

            StiDataBand dataBand = new StiDataBand();
            dataBand.CanBreak = true;
            dataBand.CanGrow = true;
            dataBand.CanShrink = true;
            // The band is 9 wide, which fits inside the 10-wide container and equals label plus
            // value (4 + 5).
            dataBand.ClientRectangle = new RectangleD(0, 1, 9, 20);
            dataBand.DataSourceName = data.TableName;
            dataBand.Name = data.TableName + "DataBand";
            masterContainer.Components.Add(dataBand);

            double left = 0;
            double top = 1;
            int i = 1;
            double width = 4;

            double secondColWidth = 5;
            double height = 0.5;

            foreach(DataColumn dataCol in data.Columns)
            {
                StiText headerText = new StiText(new RectangleD(left, top, width, height));
                headerText.Text.Value = dataCol.Caption + ":";
                // The table name and running index keep component names unique within the report.
                headerText.Name = "HeaderText" + data.TableName + i;
                headerText.Brush = new StiSolidBrush(Color.Wheat);
                headerText.Border.Side = StiBorderSides.None;
                headerText.VertAlignment = StiVertAlignment.Center;
                headerText.HorAlignment = StiTextHorAlignment.Left;
                headerText.Font = headerFont;
                dataBand.Components.Add(headerText);

                StiText dataText = new StiText(new RectangleD(left + width, top, secondColWidth, height));
                // The text is the expression {Table.Column}, which the engine evaluates for each
                // row. The column name passes through ReplaceSymbols before it is put into the
                // expression.
                dataText.Text.Value = "{" + data.TableName + "." + StiCodeDomSerializator.ReplaceSymbols(dataCol.ColumnName) + "}";
                dataText.Name = "DataText" + data.TableName + i;
                dataText.Border.Side = StiBorderSides.None;
                dataText.VertAlignment = StiVertAlignment.Center;
                dataText.HorAlignment = StiTextHorAlignment.Left;
                dataBand.Components.Add(dataText);


                // The 0.6 step against a 0.5 height leaves a 0.1 gap between rows.
                top += 0.6;
                i++;
            }

            return dataBand;
        }

        /// <summary>
        /// Adds a grid to page two. A header band holds the table name and the column captions. A
        /// data band is tied to the master band through the relation, so it repeats only the child
        /// rows of the current master row.
        /// </summary>
        public void CreateChildReport(StiReport report, DataSet dataSet, DataTable data, StiDataBand masterComp, StiDataRelation relation)
        {
            StiPage page = report.Pages[1];

            StiHeaderBand masterHeader = new StiHeaderBand(new RectangleD(0, 1, page.Width, 1.5));
            masterHeader.Brush = new StiSolidBrush(Color.White);
            masterHeader.Name = data.TableName + "HeaderBand";
            page.Components.Add(masterHeader);

            StiText headerText = new StiText(new RectangleD(0, 0.5, page.Width, 1));
            headerText.Text.Value = data.TableName;
            headerText.HorAlignment = StiTextHorAlignment.Left;
            headerText.Name = "HeaderText" + data.TableName;
            headerText.Font = headerFont;
            headerText.Brush = new StiSolidBrush(Color.White);
            masterHeader.Components.Add(headerText);

            StiDataBand headerDataBand = new StiDataBand();
            headerDataBand.DataRelationName = relation.NameInSource;
            headerDataBand.MasterComponent = masterComp;
            headerDataBand.DataSourceName = data.TableName;
            headerDataBand.Name = data.TableName + "DataBand";
            page.Components.Add(headerDataBand);

            // top holds the horizontal offset. Each column's caption and cell start where the
            // previous column ended.
            double top = 0;
            // Each column gets an equal share of the page width, snapped to a 0.1 grid. For
            // example, a width of 27.7 over 4 columns gives a raw 6.925 before snapping.
            double width = StiAlignValue.AlignToMinGrid(page.Width / data.Columns.Count, 0.1, true);
            int i = 1;

            foreach (DataColumn dataCol in data.Columns)
            {
                // Column captions sit at y 1 in the header band, and the data cells sit at y 0 in
                // the data band, both 0.6 high.
                StiText headerTextCol = new StiText(new RectangleD(top, 1, width, 0.6));
                headerTextCol.Text.Value = dataCol.Caption;
                headerTextCol.HorAlignment = StiTextHorAlignment.Center;
                headerTextCol.Name = "HeaderText" + data.TableName + i;
                headerTextCol.Brush = new StiSolidBrush(Color.Wheat);
                headerTextCol.Border.Side = StiBorderSides.All;
                masterHeader.Components.Add(headerTextCol);

                StiText dataCell = new StiText(new RectangleD(top, 0, width, 0.6));
                // The cell uses the same {Table.Column} expression form as the master fields.
                dataCell.Text.Value = "{" + data.TableName + "." + StiCodeDomSerializator.ReplaceSymbols(dataCol.ColumnName) + "}";
                dataCell.Name = "DataText" + data.TableName + i;
                dataCell.Border.Side = StiBorderSides.All;

                // Line is the band's row number. When its lowest bit is set (odd rows), the cell
                // gets a SteelBlue background and black text, which gives alternating row shading.
                StiCondition condition = new StiCondition();
                condition.BackColor = Color.SteelBlue;
                condition.TextColor = Color.Black;
                condition.Expression = "(Line & 1) == 1";
                condition.Item = StiFilterItem.Expression;
                dataCell.Conditions.Add(condition);

                headerDataBand.Components.Add(dataCell);

                top += width;
                i++;
            }
        }

        /// <summary>
        /// Adds a 10-wide container at x 10 on page one, to the right of the master container.
        /// Inside it goes a data band bound to FeatureMapTable through the relation and the master
        /// band.
        /// </summary>
        public void CreateImageTable(StiReport report, DataSet dataSet, DataTable data, StiDataBand masterComp, StiDataRelation relation)
        {
            StiPage page = report.Pages[0];

            StiContainer imageContainer = new StiContainer();

            imageContainer = new StiContainer();
            imageContainer.ClientRectangle = new RectangleD(10, 1, 10, 20);
            imageContainer.DockStyle = StiDockStyle.Left;
            imageContainer.Name = "ContainerRight";

            imageContainer.Border.Side = StiBorderSides.None;
            imageContainer.Brush = new StiSolidBrush(Color.Transparent);

            page.Components.Add(imageContainer);

            StiHeaderBand masterHeader = new StiHeaderBand(new RectangleD(0, 1, page.Width, 1.5));
            masterHeader.Brush = new StiSolidBrush(Color.White);
            masterHeader.Name = data.TableName + "HeaderBand";

            StiDataBand headerDataBand = new StiDataBand();
            headerDataBand.ClientRectangle = new RectangleD(0, 1, 9, 10);
            headerDataBand.DataRelationName = relation.NameInSource;
            headerDataBand.MasterComponent = masterComp;
            // The data source name is fixed, matching the only table that CreateReport sends here.
            headerDataBand.DataSourceName = "FeatureMapTable";
            headerDataBand.Name = "DataFeatureMapTable";
            imageContainer.Components.Add(headerDataBand);
        }
        #endregion


        /// <summary>
        /// Adds a second page and keeps it in page2. A width of 29.7 and a height of 21 match an A4
        /// sheet turned to landscape when the report unit is centimetres, and each margin is 1.
        /// </summary>
        private void AddReportPage(StiReport report)
        {
            page2 = new StiPage();
            page2.Guid = "0f84924651744f1f97c4653d1352c8e9";
            page2.Name = "Page2";
            page2.PageHeight = 21;
            page2.PageWidth = 29.7;
            page2.Border = new StiBorder(StiBorderSides.None, Color.Black, 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black));
            page2.Brush = new StiSolidBrush(Color.Transparent);
            page2.ExcelSheetValue = null;
            page2.Interaction = null;
            page2.Margins = new StiMargins(1, 1, 1, 1);
            // The page is linked to itself and to the report before it is added to report.Pages.
            page2.Page = page2;
            page2.Report = report;
            report.Pages.Add(page2);
        }
    }
}
