/*
 * Lists the export formats a caller can choose. ReportManager.ExportReport passes the chosen value
 * through ReportUtility.GetExportFormat before exporting.
 */
using System;
using Stimulsoft.Report;

namespace Cymevio.Database.Reporting
{
    /// <summary>
    /// File format used to export Stimulsoft Reports.
    /// </summary>
    public enum ReportExportFormat
    {
        /// <summary>
        /// First member, value 0, so it is the value of an unset field of this type.
        /// </summary>
        None,
        Pdf,
        Xps,
        HtmlTable,
        HtmlSpan,
        HtmlDiv,
        Rtf,
        RtfTable,
        RtfFrame,
        /// <summary>
        /// The obsolete aliases share the value of the member they name, so RtfMode1 equals
        /// RtfFrame. RtfWinWord still gets RtfFrame + 1, so the aliases do not shift later values.
        /// </summary>
        [Obsolete("Please use StiExportFormat.RtfFrame")]
        RtfMode1 = RtfFrame,
        RtfWinWord,
        [Obsolete("Please use StiExportFormat.RtfWinWord")]
        RtfMode2 = RtfWinWord,
        RtfTabbedText,
        [Obsolete("Please use StiExportFormat.RtfTabbedText")]
        RtfMode3 = RtfTabbedText,
        Text,
        Excel,
        ExcelXml,
        Excel2007,
        Word2007,
        Xml,
        Csv,
        Dif,
        Sylk,
        ImageGif,
        ImageBmp,
        ImagePng,
        ImageTiff,
        ImageJpeg,
        ImagePcx,
        ImageEmf,
        Mht,
        Dbf,
        Html,
        Ods,
        Odt,
        Ppt2007,
        ImageSvg,
        ImageSvgz,
        Html5,
        Tsv,

    }
}
