/*
 * Bridges the export code and the Stimulsoft report library. LoadReport fills a report object the
 * caller already holds from a template picked by extension, then names it after the file.
 * GetExportSettings builds a settings object for an export type, and the GetExportFormat overloads
 * map an export type or a file extension to a format value. An export needs a settings object and
 * a format that agree, and the two mappings cover different sets of types. The static members keep
 * no state; the three instance finders scan every page for components of one exact runtime type.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Cymevio.Database.Logic.Export;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace Cymevio.Database.Shared.Logic.Export
{
    /// <summary>
    /// Helper class for document utility for generating report
    /// </summary>
    public class DocumentUtility
    {
        /// <summary>
        /// Load report into the control
        /// </summary>
        /// <param name="reportTemplate"></param>
        /// <param name="tempatePassword"></param>
        public static void LoadReport(StiReport report, string reportTemplate, string tempatePassword)
        {
            // The extension picks the loader, compared without regard to case: .mrt is loaded
            // directly, .mrx goes through LoadEncryptedReport with the password, .mrz goes through
            // LoadPackedReport, and .dll takes the report from that assembly. Any other extension
            // loads nothing, yet the file and name fields below are still set. A null path throws
            // before anything loads.
            if (reportTemplate.EndsWith(".mrt", StringComparison.OrdinalIgnoreCase))
            {
                // it is normal report file
                report.Load(reportTemplate);
            }
            else if (reportTemplate.EndsWith(".mrx", StringComparison.OrdinalIgnoreCase))
            {
                // normal encrypted report 

                report.LoadEncryptedReport(reportTemplate, tempatePassword);
            }
            else if (reportTemplate.EndsWith(".mrz", StringComparison.OrdinalIgnoreCase))
            {

                report.LoadPackedReport(reportTemplate);
            }
            else if (reportTemplate.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
            {
                // The report from the assembly is copied into the caller's report object.
                MemoryStream stream = new MemoryStream();
                // The assembly's report is saved to a memory stream and reloaded from those bytes,
                // so the caller's object receives the content while staying the same instance the
                // caller holds.
                StiReport.GetReportFromAssembly(reportTemplate).Save(stream);
                report.Load(stream.ToArray());
            }

            // ------set up some basic report info

            string reportAlias = Path.GetFileNameWithoutExtension(reportTemplate);

            // ReportFile keeps the path as given, while name and alias get the bare file name,
            // e.g. "C:\Reports\Sales.mrt" gives "Sales".
            report.ReportFile = reportTemplate;
            report.ReportName = reportAlias;
            report.ReportAlias = reportAlias;

            report.CacheAllData = true;
        }

        /// <summary>
        /// Get the template password, cancel is always false
        /// </summary>
        /// <returns></returns>
        public static string GetTemplatePassword(Control parent, string templatePath, out bool cancel)
        {
            String templatePassword = String.Empty;
            cancel = false;

            if (templatePath.EndsWith(".mrx", StringComparison.OrdinalIgnoreCase) == false)
            {
                return templatePassword;
            }

            return templatePassword;
        }

        /// <summary>
        /// Get the export settings based on export format
        /// </summary>
        /// <param name="expFormat"></param>
        /// <returns></returns>
        public static StiExportSettings GetExportSettings(DataExportType expFormat)
        {
            // Delegates to the full overload, so both overloads return the same settings class for
            // a given export type; only the image values differ.
            return GetExportSettings(expFormat, 100f, 0.75f);
        }

        /// <summary>
        /// Get the export settings based on export format
        /// </summary>
        /// <param name="expFormat"></param>
        /// <param name="imageResolution"></param>
        /// <param name="imageQuality"></param>
        /// <returns></returns>
        public static StiExportSettings GetExportSettings(DataExportType expFormat, float imageResolution, float imageQuality)
        {
            StiExportSettings saveSettings;

            // Document formats receive both image quality and image resolution; the image formats
            // further down take resolution only, and CSV and dBase take neither.
            switch (expFormat)
            {
                case DataExportType.PDF:
                    // PDF alone also fixes an image compression method, JPEG, on top of quality
                    // and resolution.
                    saveSettings = new StiPdfExportSettings();
                    ((StiPdfExportSettings)saveSettings).ImageQuality = imageQuality;
                    ((StiPdfExportSettings)saveSettings).ImageResolution = imageResolution;
                    ((StiPdfExportSettings)saveSettings).ImageCompressionMethod = StiPdfImageCompressionMethod.Jpeg;
                    break;

                case DataExportType.MSExcel2003:
                    // Each Excel type has its own settings class: MSExcel2003 uses the Excel
                    // class, MSExcelXml the Excel XML class, and MSExcel the Excel 2007 class.
                    saveSettings = new StiExcelExportSettings();
                    ((StiExcelExportSettings)saveSettings).CompanyString = "";
                    ((StiExcelExportSettings)saveSettings).ImageQuality = imageQuality;
                    ((StiExcelExportSettings)saveSettings).ImageResolution = imageResolution;
                    break;

                case DataExportType.MSExcelXml:
                    saveSettings = new StiExcelXmlExportSettings();
                    ((StiExcelXmlExportSettings)saveSettings).CompanyString = "";
                    ((StiExcelXmlExportSettings)saveSettings).ImageQuality = imageQuality;
                    ((StiExcelXmlExportSettings)saveSettings).ImageResolution = imageResolution;
                    break;

                case DataExportType.MSExcel:
                    saveSettings = new StiExcel2007ExportSettings();
                    ((StiExcel2007ExportSettings)saveSettings).CompanyString = "";
                    ((StiExcel2007ExportSettings)saveSettings).ImageQuality = imageQuality;
                    ((StiExcel2007ExportSettings)saveSettings).ImageResolution = imageResolution;
                    break;

                // OOWriter and OOCalc use the ODT and ODS classes, matching Odt and Ods in
                // GetExportFormat.
                case DataExportType.OOWriter:
                    saveSettings = new StiOdtExportSettings();
                    ((StiOdtExportSettings)saveSettings).ImageQuality = imageQuality;
                    ((StiOdtExportSettings)saveSettings).ImageResolution = imageResolution;
                    break;

                case DataExportType.OOCalc:
                    saveSettings = new StiOdsExportSettings();
                    ((StiOdsExportSettings)saveSettings).ImageQuality = imageQuality;
                    ((StiOdsExportSettings)saveSettings).ImageResolution = imageResolution;
                    break;

                case DataExportType.RTF:
                    saveSettings = new StiRtfExportSettings();
                    ((StiRtfExportSettings)saveSettings).ImageQuality = imageQuality;
                    ((StiRtfExportSettings)saveSettings).ImageResolution = imageResolution;
                    break;

                // MSWord uses the Word 2007 class, matching Word2007 in GetExportFormat.
                case DataExportType.MSWord:
                    saveSettings = new StiWord2007ExportSettings();
                    ((StiWord2007ExportSettings)saveSettings).ImageQuality = imageQuality;
                    ((StiWord2007ExportSettings)saveSettings).ImageResolution = imageResolution;
                    break;

                case DataExportType.XPS:
                    saveSettings = new StiXpsExportSettings();
                    ((StiXpsExportSettings)saveSettings).ImageQuality = imageQuality;
                    ((StiXpsExportSettings)saveSettings).ImageResolution = imageResolution;
                    break;

                case DataExportType.HTML:
                // HTML and HTMLDIV share one settings class, and only GetExportFormat tells them
                // apart; HTML5 has a class of its own.
                case DataExportType.HTMLDIV:
                    saveSettings = new StiHtmlExportSettings();
                    ((StiHtmlExportSettings)saveSettings).ImageQuality = imageQuality;
                    ((StiHtmlExportSettings)saveSettings).ImageResolution = imageResolution;
                    break;

                case DataExportType.HTML5:
                    saveSettings = new StiHtml5ExportSettings();
                    ((StiHtml5ExportSettings)saveSettings).ImageQuality = imageQuality;
                    ((StiHtml5ExportSettings)saveSettings).ImageResolution = imageResolution;
                    break;

                // PowerPoint uses the 2007 settings class, matching Ppt2007 in GetExportFormat.
                case DataExportType.MSPowerPoint:
                    saveSettings = new StiPpt2007ExportSettings();
                    ((StiPpt2007ExportSettings)saveSettings).ImageQuality = imageQuality;
                    ((StiPpt2007ExportSettings)saveSettings).ImageResolution = imageResolution;
                    break;

                case DataExportType.PNG:
                    // Image settings take an int resolution, and the cast drops the fraction
                    // instead of rounding, so 150.9 becomes 150.
                    saveSettings = new StiPngExportSettings() { ImageResolution = (int)imageResolution };
                    break;

                case DataExportType.TIFF:
                    saveSettings = new StiTiffExportSettings() { ImageResolution = (int)imageResolution };
                    break;

                case DataExportType.JPEG:
                    saveSettings = new StiJpegExportSettings() { ImageResolution = (int)imageResolution };
                    break;

                case DataExportType.GIF:
                    saveSettings = new StiGifExportSettings() { ImageResolution = (int)imageResolution };
                    break;

                // SVG is grouped with the raster formats and also takes only an int resolution.
                case DataExportType.SVG:
                    saveSettings = new StiSvgExportSettings() { ImageResolution = (int)imageResolution };
                    break;

                // CSV and dBase settings are left at the library's defaults; the image arguments
                // are ignored for them.
                case DataExportType.CSV:
                    saveSettings = new StiCsvExportSettings();
                    break;

                case DataExportType.dBase:
                    saveSettings = new StiDbfExportSettings();
                    break;

                // Every export type without a case lands here, XML for example, and gets settings
                // that report format None.
                default:
                    saveSettings = new StiCommonExportSettings();
                    break;
            }

            // saveSettings is assigned on every path, so the result is never null.
            return saveSettings;
        }

        /// <summary>
        /// Get the corresponding export format for Stimulsoft based on sql script export format
        /// </summary>
        /// <param name="expFormat"></param>
        /// <returns></returns>
        public static StiExportFormat GetExportFormat(DataExportType expFormat)
        {
            // Maps an export type to the library's format value. MSExcel2003 becomes Excel,
            // MSExcel becomes Excel2007, and the three HTML types stay distinct. A type without a
            // case is treated as Pdf instead of raising an error, unlike the file-name overload
            // below, which throws.
            switch (expFormat)
            {

                case DataExportType.PDF:
                    return StiExportFormat.Pdf;

                case DataExportType.MSExcel2003:
                    return StiExportFormat.Excel;

                case DataExportType.MSExcel:
                    return StiExportFormat.Excel2007;

                case DataExportType.MSExcelXml:
                    return StiExportFormat.ExcelXml;

                case DataExportType.MSWord:
                    return StiExportFormat.Word2007;

                case DataExportType.HTML:
                    return StiExportFormat.Html;

                case DataExportType.HTML5:
                    return StiExportFormat.Html5;

                case DataExportType.HTMLDIV:
                    return StiExportFormat.HtmlDiv;

                // XML has a format here but no case in GetExportSettings, so it pairs with the
                // common settings.
                case DataExportType.XML:
                    return StiExportFormat.Xml;

                case DataExportType.CSV:
                    return StiExportFormat.Csv;

                case DataExportType.PNG:
                    return StiExportFormat.ImagePng;

                case DataExportType.GIF:
                    return StiExportFormat.ImageGif;

                case DataExportType.JPEG:
                    return StiExportFormat.ImageJpeg;

                case DataExportType.TIFF:
                    return StiExportFormat.ImageTiff;

                case DataExportType.XPS:
                    return StiExportFormat.Xps;

                case DataExportType.MSPowerPoint:
                    return StiExportFormat.Ppt2007;

                case DataExportType.OOWriter:
                    return StiExportFormat.Odt;

                case DataExportType.OOCalc:
                    return StiExportFormat.Ods;

                case DataExportType.RTF:
                    return StiExportFormat.Rtf;

                case DataExportType.SVG:
                    return StiExportFormat.ImageSvg;

                default:
                    return StiExportFormat.Pdf;
            }
        }

        /// <summary>
        /// Using the file name to determine the export format
        /// </summary>
        /// <param name="expFormat"></param>
        /// <returns></returns>
        public static StiExportFormat GetExportFormat(String expFormat)
        {
            // Everything after the last dot is taken as the extension. With no dot, LastIndexOf
            // returns -1 and the +1 makes the start 0, so the whole string is used; "pdf" and
            // "C:\out\report.PDF" both resolve to Pdf because every comparison ignores case. A
            // null argument throws NullReferenceException.
            string settingName = expFormat.Substring(expFormat.LastIndexOf('.') + 1);

            if (settingName.Equals("pdf", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Pdf;
            }

            if (settingName.Equals("docx", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Word2007;
            }

            // xlsx gives the 2007 format and xls the older Excel format, mirroring MSExcel and
            // MSExcel2003 in the enum overload.
            if (settingName.Equals("xlsx", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Excel2007;
            }

            if (settingName.Equals("xls", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Excel;
            }

            // Written in mixed case but matched like the others, so "report.XML" and "data.xml"
            // both give Xml.
            if (settingName.Equals("Xml", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Xml;
            }

            if (settingName.Equals("png", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.ImagePng;
            }

            if (settingName.Equals("gif", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.ImageGif;
            }

            // "jpg" is the common spelling of the same format.
            if (settingName.Equals("jpeg", StringComparison.OrdinalIgnoreCase) || settingName.Equals("jpg", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.ImageJpeg;
            }

            if (settingName.Equals("rtf", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Rtf;
            }

            // Each HTML variant needs its exact extension; "htm" matches none of these three.
            if (settingName.Equals("html", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Html;
            }

            if (settingName.Equals("html5", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Html5;
            }

            if (settingName.Equals("htmldiv", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.HtmlDiv;
            }

            if (settingName.Equals("ods", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Ods;
            }

            if (settingName.Equals("odt", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Odt;
            }

            if (settingName.Equals("xps", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Xps;
            }

            if (settingName.Equals("csv", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Csv;
            }

            // Both TIFF spellings are accepted, as with jpg and jpeg above.
            if (settingName.Equals("tif", StringComparison.OrdinalIgnoreCase) || settingName.Equals("tiff", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.ImageTiff;
            }

            // Only "pptx" matches PowerPoint; "ppt" falls through to the exception.
            if (settingName.Equals("pptx", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Ppt2007;
            }

            if (settingName.Equals("svg", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.ImageSvg;
            }

            // An unmatched extension, such as "dbf" or "txt", throws with that extension in the
            // message, and a name with no dot reports the whole name.
            var ex = new Exception("Could not detect the export format from:" + settingName);
            throw ex;
        }

        /// <summary>
        /// Find component by by type, this is typically used in data band and cell
        /// </summary>
        /// <param name="report"></param>
        /// <param name="searchedType"></param>
        /// <returns></returns>
        public Stimulsoft.Report.Components.StiComponent FindComponent(StiReport report, Type searchedType)
        {
            // Pages are searched in order, and on each page the components in the order
            // GetComponents returns them; the first exact type match is returned at once.
            // Subclasses of searchedType never match because runtime types are compared for
            // equality. Null means no page had a match.
            foreach (Stimulsoft.Report.Components.StiPage page in report.Pages)
            {
                foreach (Stimulsoft.Report.Components.StiComponent item in page.GetComponents())
                {
                    if (item.GetType() == searchedType)
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Find all components of the given type
        /// </summary>
        /// <param name="report"></param>
        /// <param name="searchedType"></param>
        /// <returns></returns>
        public List<Stimulsoft.Report.Components.StiComponent> FindComponents(StiReport report, Type searchedType)
        {
            // Same exact-type test as FindComponent, but every match on every page is collected in
            // search order; with no match the list is empty, never null.
            List<Stimulsoft.Report.Components.StiComponent> comList = new List<Stimulsoft.Report.Components.StiComponent>();

            foreach (Stimulsoft.Report.Components.StiPage page in report.Pages)
            {
                foreach (Stimulsoft.Report.Components.StiComponent item in page.GetComponents())
                {
                    if (item.GetType() == searchedType)
                    {
                        comList.Add(item);
                    }
                }
            }

            return comList;
        }


        // find component for common extended class  

        public List<T> FindComponents<T>(StiReport report)
            where T : class
        {
            List<T> comList = new List<T>();

            // Exact type equality makes the as-cast below always succeed, so the list holds no
            // nulls; components of types derived from T are left out.
            Type searchedType = typeof(T);

            foreach (Stimulsoft.Report.Components.StiPage page in report.Pages)
            {
                foreach (Stimulsoft.Report.Components.StiComponent item in page.GetComponents())
                {
                    if (item.GetType() == searchedType)
                    {
                        comList.Add(item as T);
                    }
                }
            }

            return comList;
        }
    }
}
