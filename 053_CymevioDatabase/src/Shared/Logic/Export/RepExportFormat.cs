/*
 * Report formats numbered 0 to 23 in declaration order; the blank line and the trailing comma
 * change no values.
 */
namespace Cymevio.Database.Shared.Logic.Export
{
    /// <summary>
    /// Enumeration of all Import/Export Report - File Formats
    /// </summary>
    public enum RepExportFormat
    {
        Pdf,
        Excel,
        Excel2007,
        ExcelXml,
        Word2007,
        Ppt2007,
        Html,
        HtmlTable,
        HtmlDiv,
        Xml,
        Csv,

        /// <summary>
        /// dBase is 11, following Csv at 10.
        /// </summary>
        dBase,
        PNG,
        GIF,
        JPEG,
        Emf,
        Pcx,
        Svg,
        TIFF,
        Xps,
        Odt,
        Ods,
        RtfWinWord,
        Rtf,
    }
}
