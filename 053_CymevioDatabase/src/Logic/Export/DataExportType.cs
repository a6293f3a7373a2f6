/*
 * Export targets numbered from 0 in declaration order, followed by the names that callers use,
 * most of which are aliases sharing an earlier member's value.
 */
namespace Cymevio.Database.Logic.Export
{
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
        /// <summary>
        /// None is 30, so XMLDB and Custom, the only new names after it, take 31 and 32.
        /// </summary>
        None,
        // Names the callers use (DataExportHelper.cs, 054 dialogs, MongoDataExportManager).
        XMLDB, Custom, Excel = MSExcel2003, Excel2007 = MSExcel, ExcelXml = MSExcelXml, Word2007 = MSWord, PowerPoint2007 = MSPowerPoint,
        /// <summary>
        /// Each alias equals its target, so a switch cannot list both names as separate cases.
        /// </summary>
        OpenOfficeCalc = OOCalc, OpenOfficeWriter = OOWriter, Html = HTML, Xml = XML, Json = JSON, Sql = SQL, Jql = JQL,
        AccessDatabase = MSAccess, SQLiteDatabase = SQLite, Csv = CSV, Document = PDF
    }
}
