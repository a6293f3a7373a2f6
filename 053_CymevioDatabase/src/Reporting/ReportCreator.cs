/*
 * Builds a two-page Stimulsoft master-detail report from a DataSet. CreateReport registers the
 * tables, appends a landscape second page, copies the DataSet relations into the report
 * dictionary, and places a title band and the master record's caption/value form in a left
 * container on page one. The table named FeatureMapTable gets a band in a right container beside
 * that form. Every other table, except the master and ActiveMapTable, becomes a striped grid on
 * page two. Each detail band is tied to the master band through a dictionary relation, so it shows
 * the rows of the current master record.
 */
namespace Cymevio.Database.Reporting {
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report.CodeDom;
    using System.Drawing;
    using System.Data;

    public class ReportCreator {
        private static System.Drawing.Font defaultFont = new System.Drawing.Font("Arial", 8.25f);
        private static readonly System.Drawing.Font headerFont = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold);
        /// <summary>
        /// Left-hand container that holds the master band; each CreateMasterTable call replaces it.
        /// </summary>
        private StiContainer masterContainer;
        /// <summary>
        /// The page created by AddReportPage, which CreateChildReport reaches as report.Pages[1].
        /// </summary>
        private StiPage page2;

        public void CreateReport(StiReport report, DataSet dataSet, string masterTable) {
            report.RegData(dataSet.DataSetName, dataSet);
            report.Dictionary.Synchronize();

            // The second page is appended only when the DataSet has tables, and CreateChildReport
            // writes its grids to report.Pages[1], which relies on this page having been added.
            if (dataSet.Tables.Count > 0) {
                this.AddReportPage(report);
            }
            // Relations are added after the data sources are synchronized, because AddRelations
            // finds the sources by table name and the loop below finds the relations by name.
            this.AddRelations(report, dataSet);
            this.AddReportTitle(report.Pages[0],report, dataSet.Tables[masterTable]);

            //master table
            StiDataBand master = CreateMasterTable(report, dataSet.Tables[masterTable]);
            foreach(DataTable table in dataSet.Tables) {
                // ActiveMapTable gets no band at all.
                if(table.TableName == masterTable || table.TableName == "ActiveMapTable") {
                    continue;

                }
                // The first parent relation is taken whatever its parent table is, so each
                // remaining table needs at least one; with none, ParentRelations[0] throws.
                StiDataRelation relation = report.Dictionary.Relations[table.ParentRelations[0].RelationName];
                // FeatureMapTable is placed beside the master form on page one; every other table
                // becomes a grid on page two.
                if(table.TableName == "FeatureMapTable") {
                    this.CreateImageTable(report, dataSet, table, master, relation);
                } else {
                    this.CreateChildReport(report, dataSet, table, master, relation);
                }

            }
        }

        /// <summary>
        /// Copies each DataSet relation into the dictionary under the same name, pairing parent and
        /// child key columns by position in the order the DataSet lists them.
        /// </summary>
        private void AddRelations(StiReport report, DataSet dataSet) {
            foreach(DataRelation relation in dataSet.Relations) {
                StiDataSource parentSource = report.Dictionary.DataSources[relation.ParentTable.TableName];
                StiDataSource childSource = report.Dictionary.DataSources[relation.ChildTable.TableName];
                var parentColumns = new System.Collections.Generic.List<string>();
                foreach (DataColumn column in relation.ParentColumns) {
                    parentColumns.Add(column.ColumnName);
                }
                var childColumns = new System.Collections.Generic.List<string>();
                foreach (DataColumn column in relation.ChildColumns) {
                    childColumns.Add(column.ColumnName);
                }
                StiDataRelation dataRelation = new StiDataRelation(relation.RelationName, parentSource, childSource, parentColumns.ToArray(), childColumns.ToArray());
                report.Dictionary.Relations.Add(dataRelation);
            }
        }

        /// <summary>
        /// Adds a full-width band 0.8 high at the top of the given page, holding one centred bold
        /// 14-point Arial text on an orange background; that text is the fixed string Title1.
        /// </summary>
        private void AddReportTitle(StiPage page, StiReport report, DataTable dataTable) {
            //title band
            var titleBand = new StiReportTitleBand();
            titleBand.ClientRectangle = new RectangleD(0, 0, page.Width, 0.8);
            titleBand.Name = "ReportTitle1";
            titleBand.Border = new StiBorder(StiBorderSides.None,
            System.Drawing.Color.Black,
            1d,
            StiPenStyle.Solid,
            false,
            4d,
            new StiSolidBrush(System.Drawing.Color.Black));
            titleBand.Brush = new StiSolidBrush(System.Drawing.Color.Transparent);
            titleBand.Guid = null;
            titleBand.Interaction = null;
            // Page and Parent are assigned before the band joins the page's component list.
            titleBand.Page = page;
            titleBand.Parent = page;
            page.Components.Add(titleBand);

            var title = new StiText(new RectangleD(0, 0, page.Width, 0.8));
            title.Text.Value = "Title1";
            title.HorAlignment = StiTextHorAlignment.Center; 
            title.Name = "Title1";
            title.Brush = new StiSolidBrush(System.Drawing.Color.Orange);
            title.Border.Side = StiBorderSides.None;
            title.VertAlignment = StiVertAlignment.Center;
            title.HorAlignment = StiTextHorAlignment.Center;
            title.Font = new Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            titleBand.Components.Add(title);
        }

        /// <summary>
        /// Puts a container named ContainerLeft, 10 wide, at the left of page one, and places the
        /// master band inside it (9 wide and 20 high, able to grow, shrink and break). Each master
        /// column becomes a caption/value row; unlike the single-page layout, nothing here forces a
        /// new page per record.
        /// </summary>
        public StiDataBand CreateMasterTable(StiReport report, DataTable data) {
            StiPage page = report.Pages[0];
            //default container for all tables
            this.masterContainer = new StiContainer();
            masterContainer.ClientRectangle = new RectangleD(0, 1, 10, 20);
            masterContainer.DockStyle = StiDockStyle.None;
            masterContainer.Name = "ContainerLeft";
            masterContainer.Border.Side = StiBorderSides.None;
            masterContainer.Brush = new StiSolidBrush(Color.Transparent);
            page.Components.Add(masterContainer);
                        
            //databand
            var band = new StiDataBand();
            band.CanBreak = true;
            band.CanGrow = true;
            band.CanShrink = true;
            band.ClientRectangle = new RectangleD(0, 1, 9, 20);
            band.DataSourceName = data.TableName;
            band.Name = data.TableName + "DataBand";
            masterContainer.Components.Add(band);
            //set new component coordinates
            double x = 0;
            // Rows start at y 1 and step 0.6, each 0.5 high; the caption spans x 0 to 4 and the
            // value x 4 to 9, so the fourth column's pair sits at y = 1 + 3 × 0.6 = 2.8.
            double y = 1;
            int i = 1;
            double dataHeaderWidth = 4;
            double dataWidth = 5;
            double rowHeight = 0.5;            
            foreach (DataColumn column in data.Columns) {
                //dataheaders
                var columnname = new StiText(new RectangleD(x, y, dataHeaderWidth, rowHeight));
                columnname.Text.Value = column. Caption +":";
                columnname.Name = "HeaderText" + data.TableName + i.ToString();
                columnname.Brush = new StiSolidBrush(System.Drawing.Color.Wheat);
                columnname.Border.Side = StiBorderSides.None;
                columnname.VertAlignment = StiVertAlignment.Center;
                columnname.HorAlignment = StiTextHorAlignment.Left;
                columnname.Font = ReportCreator.headerFont;
                band.Components.Add(columnname);
                //datatexts
                var text = new StiText(new RectangleD(x + dataHeaderWidth, y, dataWidth, rowHeight));
                // ReplaceSymbols makes the column name usable inside the {Table.Column} expression
                // even when it contains spaces or symbols.
                text.Text.Value = "{" + data.TableName + "." + StiCodeDomSerializator.ReplaceSymbols(column.ColumnName) + "}";
                text.Name = "DataText" + data.TableName + i.ToString();
                text.Border.Side = StiBorderSides.None;
                text.VertAlignment = StiVertAlignment.Center;
                text.HorAlignment = StiTextHorAlignment.Left;
                band.Components.Add(text);
                y += 0.6;
                i++;
            }
            return band;
        }

        //one level relations is handled at the moment
        public void CreateChildReport(StiReport report, DataSet dataSet, DataTable data, StiDataBand masterComp, StiDataRelation relation) {           
            //headerband
            StiPage page = report.Pages[1];
            // The header band shows the table name on a white strip, followed by a row of bordered
            // column captions that line up with the data cells below them.
            var header = new StiHeaderBand(new RectangleD(0, 1, page.Width, 1.5));
            header.Brush = new StiSolidBrush(System.Drawing.Color.White);
            header.Name = data.TableName + "HeaderBand";
            page.Components.Add(header);
            //headertext
            var tname = new StiText(new RectangleD(0, 0.5, page.Width, 1));
            tname.Text.Value = data.TableName;
            tname.HorAlignment = StiTextHorAlignment.Left;
            tname.Name = "HeaderText" + data.TableName;
            tname.Font = ReportCreator.headerFont;
            tname.Brush = new StiSolidBrush(System.Drawing.Color.White);
            header.Components.Add(tname);
            //databand
            var band = new StiDataBand();
            // Like the page-one grids, this band is linked to the master component through the
            // relation, so it shows the rows of the current master record.
            band.DataRelationName = relation.NameInSource;
            band.MasterComponent = masterComp;
            band.DataSourceName = data.TableName;
            band.Name = data.TableName + "DataBand";
            page.Components.Add(band);
            //set new component coordinates
            double x = 0;
            // The page width is split evenly among the columns and snapped to a 0.1 grid; for
            // example, a width of 27 with 3 columns gives 9 per column, starting at x 0, 9 and 18.
            double width = StiAlignValue.AlignToMinGrid(page.Width / data.Columns.Count, 0.1, true);
            int i = 1;
            foreach (DataColumn column in data.Columns) {
                //dataheaders
                var columnname = new StiText(new RectangleD(x, 1, width, 0.6));
                columnname.Text.Value = column.Caption;
                columnname.HorAlignment = StiTextHorAlignment.Center;
                columnname.Name = "HeaderText" + data.TableName + i.ToString();
                columnname.Brush = new StiSolidBrush(System.Drawing.Color.Wheat);
                columnname.Border.Side = StiBorderSides.All;
                header.Components.Add(columnname);
                //datatexts
                var text = new StiText(new RectangleD(x, 0, width, 0.6));
                text.Text.Value = "{" + data.TableName + "." + StiCodeDomSerializator.ReplaceSymbols(column.ColumnName) + "}";
                text.Name ="DataText" + data.TableName + i.ToString();
                text.Border.Side = StiBorderSides.All;
                StiCondition condition = new StiCondition();
                condition.BackColor = System.Drawing.Color.SteelBlue;
                condition.TextColor = System.Drawing.Color.Black;
                // Line is the band's row counter; odd rows get a SteelBlue background, so the grid
                // alternates stripes.
                condition.Expression = "(Line & 1) == 1";
                condition.Item = StiFilterItem.Expression;
                text.Conditions.Add(condition);
                band.Components.Add(text);
                x += width;
                i++;
            }
        }

        /// <summary>
        /// Creates a container named ContainerRight at x 10, next to ContainerLeft on page one, and
        /// places a band in it that is bound to the master band through the relation, so it follows
        /// the current master record. The band's source and name are fixed to FeatureMapTable,
        /// whatever table is passed in.
        /// </summary>
        public void CreateImageTable(StiReport report, DataSet dataSet, DataTable data, StiDataBand masterComp, StiDataRelation relation) {
            //headerband
            StiPage page = report.Pages[0];
            StiContainer container = new StiContainer();

            //default container
            container = new StiContainer();
            // At x 10 and width 10, this container sits directly to the right of ContainerLeft,
            // which spans x 0 to 10.
            container.ClientRectangle = new RectangleD(10, 1, 10, 20);
            container.DockStyle = StiDockStyle.None;
            container.Name = "ContainerRight";
            container.Border.Side = StiBorderSides.None;
            container.Brush = new StiSolidBrush(Color.Transparent);
            page.Components.Add(container);

            var header = new StiHeaderBand(new RectangleD(0, 1, page.Width, 1.5));
            header.Brush = new StiSolidBrush(System.Drawing.Color.White);
            header.Name = data.TableName + "HeaderBand";
            //databand
            var band = new StiDataBand();
            band.ClientRectangle = new RectangleD(0, 1, 9, 10); 
            
            band.DataRelationName = relation.NameInSource;
            band.MasterComponent = masterComp;
            band.DataSourceName = "FeatureMapTable";
            band.Name = "DataFeatureMapTable";
            container.Components.Add(band);
        }

        /// <summary>
        /// Appends a second page 29.7 wide and 21 high, which is A4 landscape in centimetres, with
        /// a margin of 1 on every side and a transparent background; setting Report and Page before
        /// adding ties it to this report.
        /// </summary>
        private void AddReportPage(StiReport report) {
            this.page2 = new StiPage();
            page2.Guid = "0f84924651744f1f97c4653d1352c8e9";
            page2.Name = "Page2";
            page2.PageHeight = 21;
            page2.PageWidth = 29.7;
            page2.Border = new StiBorder(StiBorderSides.None,
            System.Drawing.Color.Black,
            2d,
            StiPenStyle.Solid,
            false,
            4d,
            new StiSolidBrush(System.Drawing.Color.Black));
            page2.Brush = new StiSolidBrush(System.Drawing.Color.Transparent);
            page2.ExcelSheetValue = null;
            page2.Interaction = null;
            page2.Margins = new StiMargins(1, 1, 1, 1);
            page2.Page = page2;
            page2.Report = report;
            report.Pages.Add(page2);
        }
    }
}
