/*
 * Translates the application's ReportExportFormat values into Stimulsoft StiExportFormat values
 * for report export. Each value maps to the member of the same name, except that Tsv shares the
 * Csv target and any value without a case falls back to Pdf.
 */
using Stimulsoft.Report;

namespace Cymevio.Database.Reporting
{
    public class ReportUtility
    {
        /// <summary>
        /// For Stimulsoft
        /// </summary>
        /// <param name="expFormat"></param>
        /// <returns></returns>
        public static StiExportFormat GetExportFormat(ReportExportFormat expFormat)
        {
            switch (expFormat) {
                case ReportExportFormat.Pdf:
                    return StiExportFormat.Pdf;
                case ReportExportFormat.Excel:
                    return StiExportFormat.Excel;
                case ReportExportFormat.Excel2007:
                    return StiExportFormat.Excel2007;
                case ReportExportFormat.ExcelXml:
                    return StiExportFormat.ExcelXml;
                case ReportExportFormat.Word2007:
                    return StiExportFormat.Word2007;
                case ReportExportFormat.Html:
                    return StiExportFormat.Html;
                case ReportExportFormat.Html5:
                    return StiExportFormat.Html5;
                case ReportExportFormat.HtmlDiv:
                    return StiExportFormat.HtmlDiv;
                case ReportExportFormat.HtmlTable:
                    return StiExportFormat.HtmlTable;
                case ReportExportFormat.Xml:
                    return StiExportFormat.Xml;
                // Tsv has no target of its own here and returns the same StiExportFormat.Csv as
                // Csv, so the two cannot be told apart from the result.
                case ReportExportFormat.Csv:
                case ReportExportFormat.Tsv:
                    return StiExportFormat.Csv;
                case ReportExportFormat.Dbf:
                    return StiExportFormat.Dbf;
                case ReportExportFormat.ImagePng:
                    return StiExportFormat.ImagePng;
                case ReportExportFormat.ImageGif:
                    return StiExportFormat.ImageGif;
                case ReportExportFormat.ImageJpeg:
                    return StiExportFormat.ImageJpeg;
                case ReportExportFormat.ImageTiff:
                    return StiExportFormat.ImageTiff;
                case ReportExportFormat.Xps:
                    return StiExportFormat.Xps;
                case ReportExportFormat.Ppt2007:
                    return StiExportFormat.Ppt2007;
                case ReportExportFormat.Odt:
                    return StiExportFormat.Odt;
                case ReportExportFormat.Ods:
                    return StiExportFormat.Ods;
                case ReportExportFormat.ImageEmf:
                    return StiExportFormat.ImageEmf;
                case ReportExportFormat.ImagePcx:
                    return StiExportFormat.ImagePcx;
                case ReportExportFormat.RtfWinWord:
                    return StiExportFormat.RtfWinWord;
                case ReportExportFormat.Rtf:
                    return StiExportFormat.Rtf;
                case ReportExportFormat.ImageSvg:
                    return StiExportFormat.ImageSvg;
                // Values not listed, including numbers cast to the enum, yield Pdf instead of an
                // exception.
                default:
                    return StiExportFormat.Pdf;
            }
        }
    }
}
