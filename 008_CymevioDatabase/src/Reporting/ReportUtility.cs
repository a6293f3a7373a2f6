/*
 * Translates the application's ReportExportFormat choice into the Stimulsoft engine's
 * StiExportFormat for exporting a report. GetExportFormat is a static mapping with no state. Each
 * listed value returns the engine member of the same name, and any other value is matched by its
 * name at run time.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Design;

namespace Cymevio.Database.Reporting
{
    /// <summary>
    /// Helper class to display/print reports
    /// </summary>
    public class ReportUtility
    {
        // We determine an export format to which we will export the report
        public static Stimulsoft.Report.StiExportFormat GetExportFormat(ReportExportFormat expFormat)
        {
            // The explicit cases need no string work and bind the member names on both sides at
            // compile time. On the default path, name matching is case-sensitive. A value outside
            // the enumeration, such as (ReportExportFormat)99, becomes the text 99, which
            // Enum.Parse reads as a number and returns as an undefined StiExportFormat instead of
            // failing.
            switch (expFormat)
            {
                case ReportExportFormat.Pdf: return Stimulsoft.Report.StiExportFormat.Pdf;
                case ReportExportFormat.Excel: return Stimulsoft.Report.StiExportFormat.Excel;
                case ReportExportFormat.Excel2007: return Stimulsoft.Report.StiExportFormat.Excel2007;
                case ReportExportFormat.ExcelXml: return Stimulsoft.Report.StiExportFormat.ExcelXml;
                case ReportExportFormat.Word2007: return Stimulsoft.Report.StiExportFormat.Word2007;
                case ReportExportFormat.Html: return Stimulsoft.Report.StiExportFormat.Html;
                case ReportExportFormat.HtmlDiv: return Stimulsoft.Report.StiExportFormat.HtmlDiv;
                case ReportExportFormat.HtmlTable: return Stimulsoft.Report.StiExportFormat.HtmlTable;
                case ReportExportFormat.Xml: return Stimulsoft.Report.StiExportFormat.Xml;
                case ReportExportFormat.Csv: return Stimulsoft.Report.StiExportFormat.Csv;
                case ReportExportFormat.Dbf: return Stimulsoft.Report.StiExportFormat.Dbf;
                case ReportExportFormat.ImagePng: return Stimulsoft.Report.StiExportFormat.ImagePng;
                case ReportExportFormat.ImageGif: return Stimulsoft.Report.StiExportFormat.ImageGif;
                case ReportExportFormat.ImageJpeg: return Stimulsoft.Report.StiExportFormat.ImageJpeg;
                case ReportExportFormat.ImageTiff: return Stimulsoft.Report.StiExportFormat.ImageTiff;
                case ReportExportFormat.Xps: return Stimulsoft.Report.StiExportFormat.Xps;
                case ReportExportFormat.Ppt2007: return Stimulsoft.Report.StiExportFormat.Ppt2007;
                case ReportExportFormat.Odt: return Stimulsoft.Report.StiExportFormat.Odt;
                case ReportExportFormat.Ods: return Stimulsoft.Report.StiExportFormat.Ods;
                case ReportExportFormat.ImageEmf: return Stimulsoft.Report.StiExportFormat.ImageEmf;
                case ReportExportFormat.ImagePcx: return Stimulsoft.Report.StiExportFormat.ImagePcx;
                case ReportExportFormat.RtfWinWord: return Stimulsoft.Report.StiExportFormat.RtfWinWord;
                case ReportExportFormat.Rtf: return Stimulsoft.Report.StiExportFormat.Rtf;
                case ReportExportFormat.ImageSvg: return Stimulsoft.Report.StiExportFormat.ImageSvg;
                // Any value not listed, including one added to the enumeration later, is matched
                // by name and fails if the engine has no format of that name.
                default: return (Stimulsoft.Report.StiExportFormat)System.Enum.Parse(typeof(Stimulsoft.Report.StiExportFormat), expFormat.ToString());
            }
        }
    }
}
