namespace Cymevio.Business.Reporting.Logic
{
    /// <summary>
    /// Export formats offered for reports; ReportUtility maps them to the engine's formats and settings.
    /// </summary>
    public enum RepExportFormat
    {
        Pdf,
        Excel,
        Excel2007,
        ExcelXml,
        Word2007,
        Xml,
        PNG,
        JPEG,
        Xps,
        Ppt2007,
        Odt,
        Ods,
        Rtf,
        Html
    }
}
