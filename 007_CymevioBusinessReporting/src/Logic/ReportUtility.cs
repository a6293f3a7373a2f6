/*
 * Helpers for report templates and export. LoadReport picks a Stimulsoft load method from the
 * template's extension and then names the report after the file. GetExportSettings builds
 * per-format settings objects. The two GetExportFormat overloads map the program's format enum, or
 * a file name or extension, to Stimulsoft export formats. The instance methods at the end walk
 * every page and collect components whose runtime type equals the requested type exactly.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dialogs;
using System.Windows.Forms;
using Cymevio.Common.Utility;
using Cymevio.Common.Framework.Services;
using Stimulsoft.Base;
using DevComponents.DotNetBar;

namespace Cymevio.Business.Reporting.Logic
{
    public class ReportUtility
    {
        public static void LoadReport(StiReport report, string reportTemplate, string tempatePassword)
        {
            // Extension checks ignore case: ".mrt" is a plain template, ".mrx" encrypted, ".mrz"
            // packed, ".dll" a compiled report. Any other extension loads nothing, but the name
            // and cache settings below still apply. A null path throws at the first EndsWith.
            if (reportTemplate.EndsWith(".mrt", StringComparison.OrdinalIgnoreCase))
            {
                report.Load(reportTemplate);
            }
            else if (reportTemplate.EndsWith(".mrx", StringComparison.OrdinalIgnoreCase))
            {
                report.LoadEncryptedReport(reportTemplate, tempatePassword);
            }
            else if (reportTemplate.EndsWith(".mrz", StringComparison.OrdinalIgnoreCase))
            {
                report.LoadPackedReport(reportTemplate);
            }
            else if (reportTemplate.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
            {
                // The compiled report is saved to memory and reloaded into the caller's instance,
                // so the object passed in ends up holding the report.
                MemoryStream stream = new MemoryStream();
                StiReport.GetReportFromAssembly(reportTemplate).Save(stream);
                report.Load(stream.ToArray());
            }

            // For "C:\rep\Sales.mrx" the name and alias both become "Sales", while ReportFile
            // keeps the full path.
            string reportName = Path.GetFileNameWithoutExtension(reportTemplate);
            report.ReportFile = reportTemplate;
            report.ReportName = reportName;
            report.ReportAlias = reportName;

            report.CacheAllData = true;
        }

        /// <summary>
        /// Always returns an empty password with cancel set to false, whatever the parent or path.
        /// </summary>
        public static string GetTemplatePassword(Control parent, string templatePath, out bool cancel)
        {
            string password = string.Empty;
            cancel = false;

            return password;
        }

        /// <summary>
        /// Get the export options for the specified format.
        /// </summary>
        public static StiExportSettings GetExportSettings(RepExportFormat expFormat)
        {
            // Uses a resolution of 200 and a quality of 0.75.
            return GetExportSettings(expFormat, 200f, 0.75f);
        }

        /// <summary>
        /// PDF, XPS and PowerPoint take both quality and resolution, and PDF also compresses images
        /// as JPEG. Excel, Excel 2007, ODT, RTF and Word 2007 take resolution only. HTML, PNG and
        /// JPEG use library defaults and ignore both values. Every other enum value, such as
        /// ExcelXml, Xml or Ods, reaches the default case and throws.
        /// </summary>
        public static StiExportSettings GetExportSettings(RepExportFormat expFormat, float imageResolution, float imageQuality)
        {
            switch (expFormat)
            {
                case RepExportFormat.Pdf:
                    var pdf = new StiPdfExportSettings()
                    {
                        ImageQuality = imageQuality,
                        ImageResolution = imageResolution,
                        ImageCompressionMethod = StiPdfImageCompressionMethod.Jpeg
                    };
                    
                    return pdf;
                case RepExportFormat.Excel:
                    var excel = new StiExcelExportSettings()
                    {
                        ImageResolution = imageResolution,
                    };
                    return excel;
                case RepExportFormat.Excel2007:
                    var excel2007 = new StiExcel2007ExportSettings()
                    {
                        ImageResolution = imageResolution,
                    };
                    return excel2007;

                case RepExportFormat.Odt:
                    var odt = new StiOdtExportSettings()
                    {
                        ImageResolution = imageResolution,
                    };
                    return odt;

                case RepExportFormat.Rtf:
                    var rtf = new StiRtfExportSettings()
                    {
                        ImageResolution = imageResolution,
                    };
                    return rtf;

                case RepExportFormat.Word2007:
                    var word2007 = new StiWord2007ExportSettings()
                    {
                        ImageResolution = imageResolution,
                    };
                    return word2007;
                case RepExportFormat.Xps:
                    var xps = new StiXpsExportSettings()
                    {
                        ImageQuality = imageQuality,
                        ImageResolution = imageResolution,
                    };
                    return xps;
                case RepExportFormat.Html:
                    var html = new StiHtmlExportSettings()
                    {
                    };
                    return html;

                case RepExportFormat.Ppt2007:
                    var ppt = new StiPpt2007ExportSettings()
                    {
                        ImageQuality = imageQuality,
                        ImageResolution = imageResolution,
                    };
                    return ppt;

                case RepExportFormat.PNG:
                    var png = new StiPngExportSettings()
                    {
                    };
                    return png;
                case RepExportFormat.JPEG:
                    var jpg = new StiJpegExportSettings()
                    {
                    };
                    return jpg;

                default:
                    throw new Exception("The export format is not supported");
            }
        }

        /// <summary>
        /// Unlike GetExportSettings, this overload never throws. Any value without a case,
        /// including Html, falls back to Pdf.
        /// </summary>
        public static StiExportFormat GetExportFormat(RepExportFormat expFormat)
        {
            switch (expFormat)
            {
                case RepExportFormat.Pdf:
                    return StiExportFormat.Pdf;
                case RepExportFormat.Excel:
                    // Excel and Excel2007 both map to Excel2007, so enum callers never get the
                    // older Excel format. The string token "xls" does give it, in the overload
                    // below.
                    return StiExportFormat.Excel2007;
                case RepExportFormat.Excel2007:
                    return StiExportFormat.Excel2007;
                case RepExportFormat.ExcelXml:
                    return StiExportFormat.ExcelXml;
                case RepExportFormat.Word2007:
                    return StiExportFormat.Word2007;
                case RepExportFormat.Xml:
                    return StiExportFormat.Xml;
                case RepExportFormat.PNG:
                    return StiExportFormat.ImagePng;
                case RepExportFormat.JPEG:
                    return StiExportFormat.ImageJpeg;
                case RepExportFormat.Xps:
                    return StiExportFormat.Xps;
                case RepExportFormat.Ppt2007:
                    return StiExportFormat.Ppt2007;
                case RepExportFormat.Odt:
                    return StiExportFormat.Odt;
                case RepExportFormat.Ods:
                    return StiExportFormat.Ods;
                case RepExportFormat.Rtf:
                    return StiExportFormat.Rtf;
                default:
                    return StiExportFormat.Pdf;
            }
        }

        /// <summary>
        /// Accepts a bare token or a path and uses the text after the last dot, compared
        /// case-insensitively. "out\report.PDF" and ".pdf" both give "pdf". With no dot,
        /// LastIndexOf returns -1 and the whole string is used. Only the tokens listed here are
        /// recognised; any other throws.
        /// </summary>
        public static StiExportFormat GetExportFormat(string expFormat)
        {
            // "a.b.tiff" gives "tiff" and maps to ImageTiff. A trailing dot, as in "report.",
            // leaves an empty token, which matches nothing and throws. A null argument throws
            // before any comparison.
            string expFile = expFormat.Substring(expFormat.LastIndexOf('.') + 1);
            if (expFile.Equals("pdf", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Pdf;
            }
            else if (expFile.Equals("docx", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Word2007;
            }
            else if (expFile.Equals("xlsx", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Excel2007;
            }
            else if (expFile.Equals("xls", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Excel;
            }
            else if (expFile.Equals("Xml", StringComparison.OrdinalIgnoreCase))
            {
                // The mixed-case literal matters little, because OrdinalIgnoreCase also accepts
                // "xml" and "XML".
                return StiExportFormat.Xml;
            }
            else if (expFile.Equals("png", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.ImagePng;
            }
            else if (expFile.Equals("gif", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.ImageGif;
            }
            else if (expFile.Equals("jpeg", StringComparison.OrdinalIgnoreCase) || expFile.Equals("jpg", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.ImageJpeg;
            }
            else if (expFile.Equals("rtf", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Rtf;
            }
            else if (expFile.Equals("html", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Html;
            }
            else if (expFile.Equals("html5", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Html5;
            }
            else if (expFile.Equals("htmldiv", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.HtmlDiv;
            }
            else if (expFile.Equals("ods", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Ods;
            }
            else if (expFile.Equals("odt", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Odt;
            }
            else if (expFile.Equals("xps", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Xps;
            }
            else if (expFile.Equals("csv", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Csv;
            }
            else if (expFile.Equals("tif", StringComparison.OrdinalIgnoreCase) || expFile.Equals("tiff", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.ImageTiff;
            }
            else if (expFile.Equals("pptx", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.Ppt2007;
            }
            else if (expFile.Equals("svg", StringComparison.OrdinalIgnoreCase))
            {
                return StiExportFormat.ImageSvg;
            }

            // The message includes the extracted token, not the full input.
            throw new Exception("Could not detect the export format from:" + expFile);
        }

        /// <summary>
        /// Pages are visited in order, and within each page the components in GetComponents order;
        /// the first exact match wins. GetType() equality means a subclass of searchedType does not
        /// match. If nothing matches, or the report has no pages, the result is null.
        /// </summary>
        public StiComponent FindComponent(StiReport report, Type searchedType)
        {
            foreach (StiPage page in report.Pages)
            {
                foreach (StiComponent component in page.GetComponents())
                {
                    if (component.GetType() == searchedType)
                    {
                        return component;
                    }
                }
            }

            return null;
        }

        public List<StiComponent> FindComponents(StiReport report, Type searchedType)
        {
            // Same exact-type rule and visiting order as FindComponent. No match yields an empty
            // list, never null.
            List<StiComponent> componentList = new List<StiComponent>();
            foreach (StiPage page in report.Pages)
            {
                foreach (StiComponent component in page.GetComponents())
                {
                    if (component.GetType() == searchedType)
                    {
                        componentList.Add(component);
                    }
                }
            }

            return componentList;
        }

        /// <summary>
        /// The runtime type must equal T exactly, so the "as" cast never produces null here. A T
        /// that is not a component type simply yields an empty list.
        /// </summary>
        public List<T> FindComponents<T>(StiReport report) where T : class
        {
            List<T> componentList = new List<T>();
            Type searchedType = typeof(T);
            foreach (StiPage page in report.Pages)
            {
                foreach (StiComponent component in page.GetComponents())
                {
                    if (component.GetType() == searchedType)
                    {
                        componentList.Add(component as T);
                    }
                }
            }

            return componentList;
        }

    }
}
