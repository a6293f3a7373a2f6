namespace Cymevio.Database.Logic.Export
{
    /// <summary>
    /// Values are implicit, so inserting a member shifts every later one (MSAccess is 27, None 30).
    /// </summary>
    public enum DataExportType
    {
        XML,
        XML2,
        XSD,
        MSExcel2003,
        MSExcel,
        MSExcelXml,
        MSWord,
        MSPowerPoint,
        HTML,
        HTML5,
        HTMLDIV,
        PDF,
        CSV,
        CSV2,
        TAB,
        PNG,
        GIF,
        SVG,
        TIFF,
        JPEG,
        JSON,
        OOWriter,
        OOCalc,
        RTF,
        XPS,
        dBase,
        SQLite,
        MSAccess,
        SQL,
        JQL,
        None
    }
}
