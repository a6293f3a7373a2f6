// Stand-in for Stimulsoft.Report.Engine: a plain band renderer (bands x data rows -> rendered pages) and page painter.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Lays the bands of each template page out top to bottom: a title once, a data band once per row of its
    /// data source (its header band before the rows), detail bands (MasterComponent) after each master row with
    /// the rows of the relation, other components once. Texts get their {Source.Column} and {Line} expressions filled.
    /// </summary>
    internal class StiRenderer
    {
        private readonly StiReport report;
        private readonly Dictionary<string, DataRow> current = new Dictionary<string, DataRow>(StringComparer.OrdinalIgnoreCase);
        private readonly List<StiHeaderBand> repeated = new List<StiHeaderBand>();
        private StiPage template, page;
        private double y;
        private int line;

        public StiRenderer(StiReport report) { this.report = report; }

        public void Run()
        {
            report.RenderedPages.Clear();
            foreach (var p in report.Pages)
            {
                template = p;
                NewPage();
                RenderContainer(p, 0);
            }
        }

        void NewPage()
        {
            page = new StiPage { Name = template.Name, PageWidth = template.PageWidth, PageHeight = template.PageHeight, Margins = template.Margins };
            report.RenderedPages.Add(page);
            y = 0;
            foreach (var h in repeated.ToList()) Output(h, 0);
        }

        void RenderContainer(StiContainer container, double x0)
        {
            var list = container.Components;
            for (int i = 0; i < list.Count; i++)
            {
                switch (list[i])
                {
                    case StiHeaderBand _: break;
                    case StiDataBand db when db.MasterComponent == null: RenderData(db, x0, null); break;
                    case StiDataBand _: break;
                    case StiBand b: Output(b, x0); break;
                    case StiContainer c: RenderContainer(c, x0 + c.ClientRectangle.X); break;
                    default:
                        var r = list[i].ClientRectangle;
                        page.Components.Add(Fill(list[i].CloneAt(new RectangleD(x0 + r.X, r.Y, r.Width, r.Height))));
                        y = Math.Max(y, r.Bottom);
                        break;
                }
            }
        }

        void RenderData(StiDataBand band, double x0, DataRow masterRow)
        {
            var table = report.Dictionary.GetTable(band.DataSourceName);
            IEnumerable<DataRow> rows;
            if (table == null) rows = string.IsNullOrEmpty(band.DataSourceName) ? new DataRow[] { null } : new DataRow[0];
            else if (masterRow == null) rows = table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted);
            else rows = DetailRows(band, table, masterRow);

            var list = rows.ToList();
            var header = HeaderOf(band);
            if (header != null && list.Count > 0)
            {
                Output(header, x0);
                if (header.PrintOnAllPages) repeated.Add(header);
            }
            int savedLine = line;
            line = 0;
            foreach (var row in list)
            {
                if (row != null) current[band.DataSourceName] = row;
                line++;
                if (band.NewPageBefore && y > 0) NewPage();
                Output(band, x0);
                foreach (var detail in template.GetComponents().OfType<StiDataBand>().Where(d => d.MasterComponent == band))
                    if (row != null) RenderData(detail, x0, row);
            }
            line = savedLine;
            repeated.Remove(header);
        }

        /// <summary>Rows of the detail table that the band's relation (or a DataSet relation) ties to the master row.</summary>
        IEnumerable<DataRow> DetailRows(StiDataBand band, DataTable table, DataRow master)
        {
            var rel = report.Dictionary.Relations[band.DataRelationName ?? ""];
            if (rel != null)
                return table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted &&
                    rel.ParentColumns.Select((c, i) => Equals(master[c], r[rel.ChildColumns[i]])).All(eq => eq));
            var dsRel = table.ParentRelations.Cast<DataRelation>().FirstOrDefault(r => r.ParentTable == master.Table);
            return dsRel != null ? master.GetChildRows(dsRel) : table.Rows.Cast<DataRow>();
        }

        static StiHeaderBand HeaderOf(StiDataBand band)
        {
            var list = band.Parent?.Components;
            int i = list?.IndexOf(band) ?? -1;
            return i > 0 ? list[i - 1] as StiHeaderBand : null;
        }

        /// <summary>Places one instance of the band at the current position, breaking the page when it doesn't fit.</summary>
        void Output(StiContainer band, double x0)
        {
            double height = band.ClientRectangle.Height;
            if (height <= 0) height = band.Components.Select(c => c.ClientRectangle.Bottom).DefaultIfEmpty(0).Max();
            // A band that does not fit is moved whole to a new page and is never split, even when
            // CanBreak is set; in Stimulsoft, a breakable band can continue on the next page.
            if (y > 0 && y + height > template.Height) NewPage();
            foreach (var c in band.GetComponents().Where(c => !(c is StiContainer)))
            {
                var r = c.ClientRectangle;
                page.Components.Add(Fill(c.CloneAt(new RectangleD(x0 + band.ClientRectangle.X + r.X, y + r.Y, r.Width, r.Height))));
            }
            y += height;
        }

        StiComponent Fill(StiComponent c)
        {
            // Only {Line}, {PageNumber} and {Source.Column} are filled in, and any other text in
            // braces stays as written; Stimulsoft compiles the report and evaluates the text in
            // braces as full C# expressions.
            if (c is StiText t && t.Text.Value != null) t.Text.Value = Regex.Replace(t.Text.Value, @"\{([^{}]*)\}", m => Evaluate(m.Groups[1].Value.Trim()) ?? m.Value);
            return c;
        }

        string Evaluate(string expr)
        {
            if (expr == "Line") return line.ToString();
            if (expr == "PageNumber") return report.RenderedPages.Count.ToString();
            int dot = expr.IndexOf('.');
            if (dot < 0 || !current.TryGetValue(expr.Substring(0, dot), out var row)) return null;
            string name = expr.Substring(dot + 1);
            var col = row.Table.Columns.Cast<DataColumn>().FirstOrDefault(c => c.ColumnName == name || StiCodeDomSerializator.ReplaceSymbols(c.ColumnName) == name);
            return col == null ? null : Convert.ToString(row[col], CultureInfo.CurrentCulture);
        }
    }

    /// <summary>Draws a page's components with System.Drawing (thumbnails, image export, viewer).</summary>
    internal static class StiPainter
    {
        public static void DrawPage(Graphics g, StiPage p, float ox, float oy, float scale)
        {
            g.FillRectangle(Brushes.White, ox, oy, (float)p.PageWidth * scale, (float)p.PageHeight * scale);
            Draw(g, p, ox + (float)p.Margins.Left * scale, oy + (float)p.Margins.Top * scale, scale);
        }

        static void Draw(Graphics g, StiContainer container, float ox, float oy, float s)
        {
            foreach (var c in container.Components)
            {
                var r = c.ClientRectangle;
                var rect = new RectangleF(ox + (float)r.X * s, oy + (float)r.Y * s, (float)r.Width * s, (float)r.Height * s);
                if (c.Brush is StiSolidBrush b && b.Color.A > 0) using (var br = new SolidBrush(b.Color)) g.FillRectangle(br, rect);
                if (c is StiText t)
                {
                    var fmt = new StringFormat
                    {
                        Alignment = (StringAlignment)t.HorAlignment,
                        LineAlignment = (StringAlignment)t.VertAlignment,
                        FormatFlags = t.WordWrap ? 0 : StringFormatFlags.NoWrap
                    };
                    using (var font = new Font(t.Font.FontFamily, t.Font.SizeInPoints * 2.54f / 72 * s, t.Font.Style, GraphicsUnit.Pixel))
                    using (var tb = new SolidBrush((t.TextBrush as StiSolidBrush)?.Color ?? Color.Black))
                        g.DrawString(t.Text.Value, font, tb, rect, fmt);
                }
                if (c is StiImage i && i.Image != null) g.DrawImage(i.Image, i.Stretch ? rect : new RectangleF(rect.Location, i.Image.Size));
                var side = c.Border.Side;
                if (side != StiBorderSides.None)
                    using (var pen = new Pen(c.Border.Color, (float)c.Border.Size))
                    {
                        if ((side & StiBorderSides.Left) != 0) g.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom);
                        if ((side & StiBorderSides.Right) != 0) g.DrawLine(pen, rect.Right, rect.Top, rect.Right, rect.Bottom);
                        if ((side & StiBorderSides.Top) != 0) g.DrawLine(pen, rect.Left, rect.Top, rect.Right, rect.Top);
                        if ((side & StiBorderSides.Bottom) != 0) g.DrawLine(pen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
                    }
                if (c is StiContainer sub) Draw(g, sub, rect.X, rect.Y, s);
            }
        }
    }
}
