/*
 * Maps a DataExportType to the matching ReportExportFormat, with one case per supported type; any
 * other type throws.
 */
using System;
using Cymevio.Database.Reporting;

namespace Cymevio.Database.Logic.Export
{
    public static class ReportExportFormatConverter
    {
        public static ReportExportFormat GetExportFormat(DataExportType exportType)
        {
            switch (exportType)
            {
                // The 2003 type maps to Excel while the plain MSExcel type maps to Excel2007, so
                // the two are easy to mix up.
                case DataExportType.MSExcel2003: 
                    return ReportExportFormat.Excel;                    
                case DataExportType.MSExcel:
                    return ReportExportFormat.Excel2007;
                case DataExportType.MSExcelXml:
                    return ReportExportFormat.ExcelXml;
                case DataExportType.PDF:
                    return ReportExportFormat.Pdf;
               case DataExportType.OOWriter:
                    return ReportExportFormat.Odt;
               case DataExportType.OOCalc:
                    return ReportExportFormat.Ods;
               case DataExportType.XPS:
                    return ReportExportFormat.Xps;
               case DataExportType.MSWord:
                    return ReportExportFormat.Word2007;
               case DataExportType.MSPowerPoint:
                    return ReportExportFormat.Ppt2007;
               case DataExportType.dBase:
                    return ReportExportFormat.Dbf; 
               case DataExportType.RTF:
                    return ReportExportFormat.Rtf;
               case DataExportType.PNG:
                    return ReportExportFormat.ImagePng;
                case DataExportType.HTML5:
                    return ReportExportFormat.Html5;
                // Types without a case, such as Html or JSON, throw a plain Exception with a
                // generic message, so callers must pass only the types listed above.
                default:
                    throw new Exception("Could not find the export format");
            }
        }
    }
}
