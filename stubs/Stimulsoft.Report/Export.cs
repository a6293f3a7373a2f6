// Stand-in for Stimulsoft.Report.Export: export formats, their settings, and a plain exporter of the rendered pages.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report
{
    public enum StiExportFormat
    {
        None, Pdf, Xps, Rtf, RtfWinWord, Word2007, Odt, Excel, ExcelXml, Excel2007, Ods, Csv, Dbf, Xml, Html, Html5, HtmlDiv, HtmlTable,
        Ppt2007, ImagePng, ImageGif, ImageJpeg, ImageTiff, ImageSvg, ImageEmf, ImagePcx
    }
}

namespace Stimulsoft.Report.Export
{
    public enum StiPdfImageCompressionMethod { Jpeg }

    public abstract class StiExportSettings
    {
        public abstract StiExportFormat GetExportFormat();
    }

    public abstract class StiPageRangeExportSettings : StiExportSettings
    {
        /// <summary>Dots per inch of images (the page images of the image formats).</summary>
        public float ImageResolution { get; set; } = 100;
        public float ImageQuality { get; set; } = 0.75f;
        public string CompanyString { get; set; }
    }

    public class StiPdfExportSettings : StiPageRangeExportSettings
    {
        public StiPdfImageCompressionMethod ImageCompressionMethod { get; set; }
        public override StiExportFormat GetExportFormat() => StiExportFormat.Pdf;
    }
    public class StiXpsExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.Xps; }
    public class StiRtfExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.Rtf; }
    public class StiWord2007ExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.Word2007; }
    public class StiOdtExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.Odt; }
    public class StiExcelExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.Excel; }
    public class StiExcelXmlExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.ExcelXml; }
    public class StiExcel2007ExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.Excel2007; }
    public class StiOdsExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.Ods; }
    public class StiCsvExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.Csv; }
    public class StiDbfExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.Dbf; }
    public class StiHtmlExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.Html; }
    public class StiHtml5ExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.Html5; }
    public class StiPpt2007ExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.Ppt2007; }
    public class StiPngExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.ImagePng; }
    public class StiJpegExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.ImageJpeg; }
    public class StiGifExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.ImageGif; }
    public class StiTiffExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.ImageTiff; }
    public class StiSvgExportSettings : StiPageRangeExportSettings { public override StiExportFormat GetExportFormat() => StiExportFormat.ImageSvg; }

    /// <summary>
    /// Writes the rendered pages: the spreadsheet and CSV formats as CSV, the HTML formats as HTML tables, Xml as
    /// XML rows, PNG/JPEG/GIF/TIFF as page images; the other formats as plain text (tab-separated cells).
    /// A row is the texts that share a top edge, left to right.
    /// </summary>
    internal static class StiExporter
    {
        /// <summary>
        /// Every format except the four image ones is written as UTF-8 text: CSV, HTML, XML or
        /// tab-separated cells. So Pdf, Word2007, Excel2007 and the rest do not produce a real file
        /// of that type, unlike Stimulsoft, which writes each format's own document.
        /// </summary>
        public static void Export(StiReport report, StiExportFormat format, Stream stream, StiExportSettings settings)
        {
            var pages = report.RenderedPages.Select(Rows).ToList();
            var text = new StringBuilder();
            switch (format)
            {
                case StiExportFormat.Csv: case StiExportFormat.Dbf: case StiExportFormat.Excel: case StiExportFormat.ExcelXml:
                case StiExportFormat.Excel2007: case StiExportFormat.Ods:
                    foreach (var row in pages.SelectMany(p => p))
                        text.AppendLine(string.Join(",", row.Select(c => c.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0 ? c : "\"" + c.Replace("\"", "\"\"") + "\"")));
                    break;
                case StiExportFormat.Html: case StiExportFormat.Html5: case StiExportFormat.HtmlDiv: case StiExportFormat.HtmlTable:
                    text.Append("<html><head><meta charset=\"utf-8\"><title>").Append(WebUtility.HtmlEncode(report.ReportAlias)).AppendLine("</title></head><body>");
                    foreach (var p in pages)
                    {
                        text.AppendLine("<table border=\"1\" cellspacing=\"0\">");
                        foreach (var row in p) text.Append("<tr>").Append(string.Concat(row.Select(c => "<td>" + WebUtility.HtmlEncode(c) + "</td>"))).AppendLine("</tr>");
                        text.AppendLine("</table><hr/>");
                    }
                    text.AppendLine("</body></html>");
                    break;
                case StiExportFormat.Xml:
                    text.Append(new XElement("Report", new XAttribute("Name", report.ReportAlias ?? ""),
                        pages.Select(p => new XElement("Page", p.Select(r => new XElement("Row", r.Select(c => new XElement("Cell", c))))))));
                    break;
                case StiExportFormat.ImagePng: case StiExportFormat.ImageJpeg: case StiExportFormat.ImageGif: case StiExportFormat.ImageTiff:
                    float dpi = (settings as StiPageRangeExportSettings)?.ImageResolution ?? 100;
                    using (var bmp = Picture(report, dpi))
                        bmp.Save(stream, format == StiExportFormat.ImagePng ? ImageFormat.Png : format == StiExportFormat.ImageJpeg ? ImageFormat.Jpeg
                            : format == StiExportFormat.ImageGif ? ImageFormat.Gif : ImageFormat.Tiff);
                    return;
                default:
                    foreach (var p in pages)
                    {
                        foreach (var row in p) text.AppendLine(string.Join("\t", row));
                        text.AppendLine();
                    }
                    break;
            }
            var bytes = Encoding.UTF8.GetBytes(text.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        static List<List<string>> Rows(StiPage page) =>
            page.Components.OfType<StiText>().GroupBy(t => Math.Round(t.ClientRectangle.Y, 2)).OrderBy(g => g.Key)
                .Select(g => g.OrderBy(t => t.ClientRectangle.X).Select(t => t.Text.Value ?? "").ToList()).ToList();

        /// <summary>All rendered pages one below the other, at dpi dots per inch.</summary>
        internal static Bitmap Picture(StiReport report, float dpi)
        {
            float scale = dpi / 2.54f;
            var pages = report.RenderedPages;
            int w = (int)(pages.Select(p => p.PageWidth).DefaultIfEmpty(21).Max() * scale);
            int h = Math.Max(1, (int)(pages.Sum(p => p.PageHeight) * scale));
            var bmp = new Bitmap(w, h);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Gray);
                float y = 0;
                foreach (var p in pages)
                {
                    StiPainter.DrawPage(g, p, 0, y, scale);
                    y += (float)p.PageHeight * scale;
                }
            }
            return bmp;
        }
    }
}
