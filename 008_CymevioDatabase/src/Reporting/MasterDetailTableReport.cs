/*
 * Builds a master-detail report from a data set: each record of a chosen master table is printed
 * as caption/value pairs, followed by a grid of the related rows from every table that has a
 * parent relation to the master. DoReport hands off to CreateReport, which registers the data and
 * copies the data set's relations into the report dictionary. It then adds the master band, plus
 * one header band and child data band per related table, all on the first page. The child bands
 * reach their rows through the dictionary relations, so these must exist before the child bands
 * are built.
 */
using System;
using System.Drawing;
using System.Data;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Dictionary;

namespace Cymevio.Database.Reporting
{
    public class MasterDetailTableReport : BaseReport
    {
        public MasterDetailTableReport()
        {
        }

        public override void DoReport(StiReport report, System.Data.DataSet dataSet, string masterTable)
        {
            CreateReport(report, dataSet, masterTable);
        }

        protected override void CreateReport(StiReport report, System.Data.DataSet dataSet, string masterTable)
        {
            // RegData followed by Synchronize fills the dictionary with data sources named after
            // the tables. AddRelations looks those up by name, so this order must hold.
            report.RegData(dataSet.DataSetName, dataSet);
            report.Dictionary.Synchronize();

            AddRelations(report, dataSet);
            // The master table is looked up by name. A name missing from the data set yields null,
            // and CreateMasterTable then fails when it reads the table name.
            StiDataBand dataBand = CreateMasterTable(report.Pages[0], dataSet.Tables[masterTable]);

            // Every table with a parent relation to the master table becomes a child band of the
            // master.
            foreach (DataTable dataTable in dataSet.Tables)
            {
                // The master table itself gets no child band unless it has a relation to itself,
                // and tables that link only through another child table are skipped.
                DataRelation masterRelation = null;
                foreach (DataRelation parentRelation in dataTable.ParentRelations)
                    if (parentRelation.ParentTable == dataSet.Tables[masterTable]) { masterRelation = parentRelation; break; }
                if (masterRelation == null)
                    continue;

                // Only the first parent relation to the master table is used; the dictionary
                // relation is found by the data set relation's name.
                StiDataRelation relation = report.Dictionary.Relations[masterRelation.RelationName];
                CreateChildReport(report.Pages[0], dataSet, dataTable, dataBand, relation);
            }
        }

        /// <summary>
        /// Copies each data set relation into the report dictionary under the same name, with
        /// parent and child key columns in the data set's order, so CreateReport can fetch it by
        /// that name.
        /// </summary>
        protected virtual void AddRelations(StiReport report, System.Data.DataSet dataSet)
        {
            foreach (DataRelation relation in dataSet.Relations)
            {
                StiDataSource sourceParent = report.Dictionary.DataSources[relation.ParentTable.TableName];
                StiDataSource sourceChild = report.Dictionary.DataSources[relation.ChildTable.TableName];

                var keyParents = new System.Collections.Generic.List<string>();
                foreach (var key in relation.ParentColumns)
                    keyParents.Add(key.ColumnName);

                var keyChilds = new System.Collections.Generic.List<string>();
                foreach (var key in relation.ChildColumns)
                    keyChilds.Add(key.ColumnName);

                // Keys stay paired by position; for example, parent (OrderId, Line) matches child
                // (OrderId, Line) column by column.
                StiDataRelation NewRel = new StiDataRelation(relation.RelationName, sourceParent, sourceChild, keyParents.ToArray(), keyChilds.ToArray());
                report.Dictionary.Relations.Add(NewRel);
            }
        }

        /// <summary>
        /// Adds a header band titled with the table name and a row of column captions, then a data
        /// band over the child table tied to masterComp through the relation. Every value cell gets
        /// an alternate-row shading condition.
        /// </summary>
        protected void CreateChildReport(StiPage page, System.Data.DataSet dataSet, DataTable data, StiDataBand masterComp, StiDataRelation relation)
        {
            StiHeaderBand header = new StiHeaderBand(new Stimulsoft.Base.Drawing.RectangleD(0, 1, page.PageWidth, 1.5));
            header.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.White);
            header.Name = data.TableName + "HeaderBand";
            page.Components.Add(header);

            Stimulsoft.Report.Components.StiText headerText = new Stimulsoft.Report.Components.StiText(new Stimulsoft.Base.Drawing.RectangleD(0, 0.5, page.PageWidth, 1));
            headerText.Text.Value = data.TableName;
            headerText.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Left;
            headerText.Name = "HeaderText" + data.TableName;
            headerText.Font = headerFont;
            headerText.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.White);
            header.Components.Add(headerText);

            Stimulsoft.Report.Components.StiDataBand dataBand = new Stimulsoft.Report.Components.StiDataBand();
            // DataRelationName and MasterComponent together tie this band to the master band, so
            // it prints only the rows linked to the current master record.
            dataBand.DataRelationName = relation.NameInSource;
            dataBand.MasterComponent = masterComp;
            dataBand.DataSourceName = data.TableName;
            dataBand.Name = data.TableName + "DataBand";
            page.Components.Add(dataBand);

            double pos = 0;
            // The page width is split evenly across the columns and snapped to a 0.1 grid.
            // Captions and values share the same x positions, so each caption sits over its
            // column.
            double tempWidth = StiAlignValue.AlignToMinGrid((page.Width / data.Columns.Count), 0.1, true);
            int rowNumber = 1;

            foreach (DataColumn col in data.Columns)
            {
                Stimulsoft.Report.Components.StiText columnText1 = new Stimulsoft.Report.Components.StiText(new Stimulsoft.Base.Drawing.RectangleD(pos, 1, tempWidth, .6));
                columnText1.Text.Value = col.Caption;
                columnText1.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                columnText1.Name = "HeaderText" + data.TableName + rowNumber.ToString();
                columnText1.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Wheat);
                columnText1.Border.Side = Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom | Stimulsoft.Base.Drawing.StiBorderSides.Right | Stimulsoft.Base.Drawing.StiBorderSides.Top;
                header.Components.Add(columnText1);

                Stimulsoft.Report.Components.StiText columnText2 = new Stimulsoft.Report.Components.StiText(new Stimulsoft.Base.Drawing.RectangleD(pos, 0, tempWidth, .6));    
                StiExpression exp = columnText2.Text;
                exp.Value = "{";
                exp.Value += data.TableName;
                exp.Value += ".";
                exp.Value += StiCodeDomSerializator.ReplaceSymbols(col.ColumnName);
                exp.Value += "}";
                columnText2.Name = "DataText" + data.TableName + rowNumber.ToString();
                columnText2.Border.Side = Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom | Stimulsoft.Base.Drawing.StiBorderSides.Right | Stimulsoft.Base.Drawing.StiBorderSides.Top;

                Stimulsoft.Report.Components.StiCondition condition = new Stimulsoft.Report.Components.StiCondition();
                condition.BackColor = System.Drawing.Color.SteelBlue;
                condition.TextColor = System.Drawing.Color.Black;
                // Line is the engine's running line number within the band, so odd lines get a
                // steel blue background and even lines keep the default, giving alternating rows.
                condition.Expression = "(Line & 1) == 1";
                condition.Item = Stimulsoft.Report.Components.StiFilterItem.Expression;

                columnText2.Conditions.Add((Stimulsoft.Report.Components.StiBaseCondition)condition);
                dataBand.Components.Add(columnText2);

                pos += tempWidth;
                rowNumber++;
            }
        }

        /// <summary>
        /// Lays out one master record as a vertical list: each column becomes a 4-wide caption cell
        /// at x 0 and a 5-wide value cell beside it at x 4. Both cells are 0.5 high, and rows step
        /// down 0.6 from y 1.
        /// </summary>
        public StiDataBand CreateMasterTable(StiPage page, DataTable data)
        {
            Stimulsoft.Report.Components.StiDataBand dataBand = new Stimulsoft.Report.Components.StiDataBand();
            // NewPageBefore starts each master record on a new page. The 20-high band holds 31
            // rows (the 31st ends at 19.5), and CanGrow lets it stretch for more.
            dataBand.NewPageBefore = true;
            dataBand.CanBreak = true;
            dataBand.CanGrow = true;
            dataBand.CanShrink = true;

            dataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 1, page.Width, 20);

            dataBand.DataSourceName = data.TableName;
            dataBand.Name = data.TableName + "DataBand";
            page.Components.Add(dataBand);

            double left = 0;
            double top = 0;
            double heigth = 1.0;
            double colWidth = StiAlignValue.AlignToMinGrid((page.Width / data.Columns.Count),  0.1, true);
            int index = 1;

            double col1Width = 4;
            double col2Width = 5;
            double lineHeigth = 0.5;

            foreach (DataColumn dataColumn in data.Columns)
            {
                Stimulsoft.Report.Components.StiText columnText1 = new Stimulsoft.Report.Components.StiText(new Stimulsoft.Base.Drawing.RectangleD(top, heigth, col1Width, lineHeigth));
                columnText1.Text.Value = dataColumn.Caption + ":";                
                columnText1.Name = "HeaderText" + data.TableName + index.ToString();
                columnText1.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Wheat);
                columnText1.Border.Side = Stimulsoft.Base.Drawing.StiBorderSides.None;
                columnText1.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                columnText1.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Left;
                columnText1.Font = headerFont;
                dataBand.Components.Add(columnText1);

                // The value cell starts at 0 + 4, right after its caption, and shows the field
                // through an expression such as {Orders.Total}.
                Stimulsoft.Report.Components.StiText columnText2 = new Stimulsoft.Report.Components.StiText(new Stimulsoft.Base.Drawing.RectangleD(top + col1Width, heigth, col2Width, lineHeigth));
                Stimulsoft.Report.Components.StiExpression exp = columnText2.Text;
                exp.Value = "{";
                exp.Value += data.TableName;
                exp.Value += ".";
                exp.Value += StiCodeDomSerializator.ReplaceSymbols(dataColumn.ColumnName);
                exp.Value += "}";
                columnText2.Name = "DataText" + data.TableName + index.ToString();
                columnText2.Border.Side = Stimulsoft.Base.Drawing.StiBorderSides.None;
                columnText2.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                columnText2.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Left;
                dataBand.Components.Add(columnText2);

                // Rows step down 0.6 while cells are 0.5 high, leaving a 0.1 gap; for example, the
                // third column lands at y 2.2.
                heigth += 0.6;
                index++;

                left += colWidth;
            }
            return dataBand;
        }
    }
}
