/*
 * Maps each DataExportType to a file extension, a default file name and a readable description.
 * The extension lookup throws for types it has no case for, while the description lookup falls
 * back to an empty string, so the two behave differently on unlisted input.
 */
using System;
using System.IO;

namespace Cymevio.Database.Enterprise.Export
{
    using Cymevio.Database.Logic.Export;
    using Cymevio.Database.Provider;

    /// <summary>
    /// Helper class for Data Export.
    /// </summary>
    public static class DataExportHelper
    {
        /// <summary>
        /// To get the file extension by the data export type.
        /// </summary>
        public static string GetExportFileExtension(DataExportType det)
        {
            // Extensions are returned without a leading dot; for example, MSExcel gives "xlsx",
            // not ".xlsx".
            switch (det)
            {
                // CSV and CSV2 get separate extensions, "csv" and "csv2".
                case DataExportType.CSV:
                    return "csv";

                case DataExportType.CSV2:
                    return "csv2";

                case DataExportType.MSExcel:
                    return "xlsx";

                // Both legacy Excel types share "xls". Likewise, HTML and HTML5 both give "html",
                // and XML and XML2 both give "xml", so the extension alone can't tell these types
                // apart.
                case DataExportType.MSExcel2003:
                case DataExportType.MSExcelXml:
                    return "xls";

                case DataExportType.HTML:
                    return "html";

                case DataExportType.HTML5:
                    return "html";

                case DataExportType.PDF:
                    return "pdf";

                case DataExportType.PNG:
                    return "png";

                case DataExportType.RTF:
                    return "rtf";

                case DataExportType.MSWord:
                    return "docx";

                case DataExportType.MSPowerPoint:
                    return "pptx";

                // XSD exports get their own "xsd" extension, separate from the XML types.
                case DataExportType.XSD:
                    return "xsd";
                case DataExportType.XML:
                case DataExportType.XML2:
                    return "xml";

                case DataExportType.XPS:
                    return "xps";

                case DataExportType.OOCalc:
                    return "ods";

                case DataExportType.OOWriter:
                    return "odt";

                case DataExportType.dBase:
                    return "dbf";
                case DataExportType.JSON:
                    return "json";
                case DataExportType.SQLite:
                    return "sqlite";
                case DataExportType.MSAccess:
                    return "accdb";
            }

            // Any type without a case above ends here with a plain Exception rather than a default
            // extension.
            throw new Exception("Could not find the file extension");
        }
        /// <summary>
        /// To get the file name using DataExportType.
        /// </summary>
        public static string GetFileName(DataExportType det)
        {
            // Both branches return the enum member's name; for example, DataExportType.MSAccess
            // gives "MSAccess", and no extension is appended.
            switch (det)
            {
                case DataExportType.MSAccess:
                    return det.ToString();
                default:
                    return det.ToString();
            }
        }

        /// <summary>
        /// To get the filetype description using DataExportType.
        /// </summary>
        public static string GetExportFileDescription(DataExportType det)
        {
            // Covers the same types as GetExportFileExtension except CSV2, which falls through to
            // the empty string. MSExcel and MSExcel2003 share one description.
            switch (det)
            {
                case DataExportType.CSV:
                    return "Comma Separated Values File";
                case DataExportType.MSExcel:
                    return "Microsoft Excel File";
                case DataExportType.MSExcelXml:
                    return "Microsoft Excel XML File";
                case DataExportType.MSExcel2003:
                    return "Microsoft Excel File";
                case DataExportType.HTML:
                    return "Simple HTML File";
                case DataExportType.HTML5:
                    return "HTML5 File";
                case DataExportType.PDF:
                    return "Portable Document File";
                case DataExportType.PNG:
                    return "PNG Image File";
                case DataExportType.RTF:
                    return "RTF File";
                case DataExportType.MSWord:
                    return "Microsoft Word 2007 File";
                case DataExportType.XSD:
                    return "XSD Schema Export";
                case DataExportType.XML:
                    return "XML File";
                case DataExportType.XML2:
                    return "XML Export";
                case DataExportType.XPS:
                    return "Microsoft XPS File Format";
                case DataExportType.OOCalc:
                    return "Open Office Spreadsheet File";
                case DataExportType.OOWriter:
                    return "Open Office Text File";
                case DataExportType.dBase:
                    return "Standard DBase File";
                case DataExportType.JSON:
                    return "JavaScript Object Notation File";
                case DataExportType.SQLite:
                    return "SQLite Database Export";
                case DataExportType.MSAccess:
                    return "MS Access Database Export";
            }

            // Types without a case get an empty description instead of an exception.
            return string.Empty;
        }
    }
}
