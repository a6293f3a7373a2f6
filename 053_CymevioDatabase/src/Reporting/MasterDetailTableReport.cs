/*
 * Builds a Stimulsoft master-detail layout from a DataSet. The tables are registered as report
 * data and each DataSet relation is copied into the report dictionary. The master table becomes a
 * form-style band that starts a new page per record. Every table related directly to the master
 * gets a grid band bound to that master band through its relation. All components go onto the
 * report's first page. Order matters: data sources must exist before relations are copied, and
 * relations must exist before the bands look them up by name.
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

    public class MasterDetailTableReport : BaseReport {
        /// <summary>
        /// Public entry point; it forwards every argument unchanged to CreateReport.
        /// </summary>
        public override void DoReport(StiReport report, DataSet dataSet, string title, string masterTable, bool printTitleOnAllPages = true) {
            this.CreateReport(report, dataSet, title, masterTable, printTitleOnAllPages);
        }

        protected override void CreateReport(StiReport report, DataSet dataSet, string title, string masterTable, bool printTitleOnAllPages = true) {
            // Registering the DataSet under its own name and then synchronizing lets the
            // dictionary create data sources named after the tables, which AddRelations reads back
            // by TableName.
            report.RegData(dataSet.DataSetName, dataSet);
            report.Dictionary.Synchronize();
            // Relations are copied before any band is built because the loop below fetches them
            // from report.Dictionary.Relations by RelationName.
            this.AddRelations(report, dataSet);
            // The master band is built first so that each child band can reference it as its
            // MasterComponent; a masterTable name absent from the DataSet yields a null table
            // here.
            StiDataBand master = this.CreateMasterTable(report.Pages[0], dataSet.Tables[masterTable]);
            // Every non-master table needs at least one parent relation, or ParentRelations[0]
            // throws; the first relation to the master table is used when a table has several.
            foreach (DataTable table in dataSet.Tables) {
                if (table.TableName == masterTable) {
                    continue;
                }
                // Only a relation to the master table links a band to the master band; a table
                // whose parents are other detail tables gets no band.
                DataRelation parentRelation = table.ParentRelations[0];
                foreach (DataRelation r in table.ParentRelations) {
                    if (r.ParentTable.TableName == masterTable) {
                        parentRelation = r;
                        break;
                    }
                }
                // When the loop found no master relation, parentRelation is still
                // ParentRelations[0], whose parent is some other table, so this check is what
                // excludes such tables.
                if (parentRelation.ParentTable.TableName != masterTable) {
                    continue;
                }
                // The DataSet relation name works as the key because AddRelations created each
                // StiDataRelation under that same name.
                StiDataRelation relation = report.Dictionary.Relations[parentRelation.RelationName];
                this.CreateChildReport(report.Pages[0], dataSet, table, master, relation, true);
            }
        }

        /// <summary>
        /// Mirrors each DataSet relation as a StiDataRelation between the matching dictionary data
        /// sources. Key columns keep the order the DataSet lists them in, so parent and child
        /// columns pair up by position. It is virtual, so a subclass can supply a different set of
        /// relations.
        /// </summary>
        protected virtual void AddRelations(StiReport report, DataSet dataSet) {
            foreach (DataRelation relation in dataSet.Relations) {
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
        /// Lays out one detail table as a grid: a header band holding the table name and a row of
        /// column captions, and a data band with one bordered cell per column placed under the
        /// matching caption.
        /// </summary>
        protected void CreateChildReport(StiPage page, DataSet dataSet, DataTable data, StiDataBand masterComp, StiDataRelation relation, bool printTitleOnAllPages = true) {
            //headerband
            var header = new StiHeaderBand(new RectangleD(0, 1, page.PageWidth, 1.5));
            header.Brush = new StiSolidBrush(System.Drawing.Color.White);
            header.Name = data.TableName + "HeaderBand";
            page.Components.Add(header);
            //headertext
            var tname = new StiText(new RectangleD(0, 0.5, page.PageWidth, 1));
            tname.Text.Value = data.TableName;
            tname.HorAlignment = StiTextHorAlignment.Left;
            tname.Name = "HeaderText" + data.TableName;
            tname.Font = BaseReport.headerFont;
            tname.Brush = new StiSolidBrush(System.Drawing.Color.White);
            header.Components.Add(tname);
            //databand
            var band = new StiDataBand();
            // Setting both the relation and the master component makes the band print only the
            // child rows related to the master record currently being printed.
            band.DataRelationName = relation.NameInSource;
            band.MasterComponent = masterComp;
            band.DataSourceName = data.TableName;
            band.Name = data.TableName + "DataBand";
            page.Components.Add(band);
            //set new component coordinates
            double x = 0;
            // Columns share the page width equally, snapped to a 0.1 grid; for example, a width of
            // 20 with 8 columns gives 2.5 per column, so the caption and cell for column i both
            // start at x = (i-1) × 2.5.
            double width = StiAlignValue.AlignToMinGrid(page.Width / data.Columns.Count, 0.1, true);
            int i = 1;
            foreach (DataColumn column in data.Columns) {
                //dataheaders
                var columnname = new StiText(new RectangleD(x, 1, width, 0.6));
                columnname.Text.Value = column.Caption;
                columnname.HorAlignment = StiTextHorAlignment.Center;
                // The 1-based counter i keeps component names distinct per column, and the
                // HeaderText and DataText prefixes keep captions and cells apart.
                columnname.Name = "HeaderText" + data.TableName + i.ToString();
                columnname.Brush = new StiSolidBrush(System.Drawing.Color.Wheat);
                columnname.Border.Side = StiBorderSides.All;
                header.Components.Add(columnname);
                //datatexts
                var text = new StiText(new RectangleD(x, 0, width, 0.6));
                // ReplaceSymbols turns the column name into an identifier usable inside the
                // {Table.Column} expression, so names with spaces or symbols still bind.
                text.Text.Value = "{" + data.TableName + "." + StiCodeDomSerializator.ReplaceSymbols(column.ColumnName) + "}";
                text.Name = "DataText" + data.TableName + i.ToString();
                text.Border.Side = StiBorderSides.All;
                StiCondition condition = new StiCondition();
                condition.BackColor = System.Drawing.Color.SteelBlue;
                condition.TextColor = System.Drawing.Color.Black;
                // Line is the band's running row number; the bitwise test is true for odd rows, so
                // rows 1, 3, 5 and so on get a SteelBlue background, giving alternating stripes.
                condition.Expression = "(Line & 1) == 1";
                condition.Item = StiFilterItem.Expression;
                text.Conditions.Add(condition);
                band.Components.Add(text);
                x += width;
                i++;
            }
        }

        /// <summary>
        /// Lays out the master table as a vertical form rather than a grid: each column becomes a
        /// caption/value pair on its own row inside one band 20 high, which may grow, shrink or
        /// break across pages.
        /// </summary>
        public StiDataBand CreateMasterTable(StiPage page, DataTable data) {            
            //databand
            var band = new StiDataBand();
            // Each master record starts on a new page.
            band.NewPageBefore = true;
            band.CanBreak = true;
            band.CanGrow = true;
            band.CanShrink = true;
            band.ClientRectangle = new RectangleD(0, 1, page.Width, 20);
            band.DataSourceName = data.TableName;
            band.Name = data.TableName + "DataBand";
            page.Components.Add(band);
            //set new component coordinates
            double x = 0;
            double y = 0;
            double deltaY = 1;
            double width = StiAlignValue.AlignToMinGrid(page.Width / data.Columns.Count, 0.1, true);
            int i = 1;
            double dataHeaderWidth = 4;
            double dataWidth = 5;
            double rowHeight = 0.5;            
            // Each caption sits at x 0 with width 4 and its value at x 4 with width 5; each row is
            // 0.5 high and the next starts 0.6 lower, so the third column's pair is at y = 1 + 2 ×
            // 0.6 = 2.2.
            foreach (DataColumn column in data.Columns) {
                //dataheaders
                var columnname = new StiText(new RectangleD(x, deltaY, dataHeaderWidth, rowHeight));
                columnname.Text.Value = column.Caption +":";
                columnname.Name = "HeaderText" + data.TableName + i.ToString();
                columnname.Brush = new StiSolidBrush(System.Drawing.Color.Wheat);
                columnname.Border.Side = StiBorderSides.None;
                columnname.VertAlignment = StiVertAlignment.Center;
                columnname.HorAlignment = StiTextHorAlignment.Left;
                columnname.Font = BaseReport.headerFont;
                band.Components.Add(columnname);
                //datatexts
                var text = new StiText(new RectangleD(x + dataHeaderWidth, deltaY, dataWidth, rowHeight));
                text.Text.Value = "{" + data.TableName + "." + StiCodeDomSerializator.ReplaceSymbols(column.ColumnName) + "}";
                text.Name = "DataText" + data.TableName + i.ToString();
                text.Border.Side = StiBorderSides.None;

                text.VertAlignment = StiVertAlignment.Center;
                text.HorAlignment = StiTextHorAlignment.Left;
                band.Components.Add(text);
                deltaY += 0.6;
                i++;
                y += width;
            }
            return band;
        }
    }
}
