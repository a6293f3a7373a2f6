/*
 * Wraps the Stimulsoft report lifecycle. ExportReport and the first ViewReport create a fresh
 * StiReport and let a BaseReport fill in the layout. They then register the DataSet under its
 * DataSetName, synchronize the dictionary and render, before writing to a file or showing a
 * preview owned by a form. The second ViewReport loads a saved definition from bytes instead of
 * calling a BaseReport. LoadReport picks a loader by file extension and names the report after the
 * file.
 */
using System.Collections.Generic;

namespace Cymevio.Database.Reporting
{
    using System.Data;
    using System.IO;
    using System.Windows.Forms;

    using Stimulsoft.Base.Design;
    using Stimulsoft.Report;
    using System;
    using System.Resources;

    using Stimulsoft.Report.Engine;
    using Stimulsoft.Report.Events;

    /// <summary>
    /// Class that wraps Stimulsoft Report
    /// </summary>
    public class ReportManager
    {
        /// <summary>
        /// Hands the settings path to ReportHelper.SaveConfig when the object is created.
        /// </summary>
        public ReportManager(string settingsPath)
        {
            ReportHelper.SaveConfig(settingsPath);
        }

        public void ExportReport(BaseReport br, DataSet dataSet, ReportExportFormat exportFormat, string outputFullPath, string masterTable)
        {
            StiReport report = new StiReport();
            report.StoreImagesInResources = false;
            br.DoReport(report, dataSet, masterTable);
            // Data is registered and synchronized after DoReport has built the layout. Render
            // builds the pages that ExportDocument then writes.
            report.RegData(dataSet.DataSetName, dataSet);
            report.Dictionary.Synchronize();
            report.Render(false);
            report.ExportDocument(ReportUtility.GetExportFormat(exportFormat), outputFullPath);
            report.Exporting += report_Exporting;
        }

        /// <summary>
        /// Chooses a loader by extension, ignoring case: .mrt is plain, .mrx is encrypted with the
        /// password, .mrz is packed, and .dll holds a compiled report. Any other extension loads
        /// nothing, but the file and name are still set. For example, Sales.MRX goes to the
        /// encrypted loader and gets the name "Sales".
        /// </summary>
        public void LoadReport(StiReport report, string reportTemplate, string tempatePassword)
        {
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
                // The report from the assembly is copied into the caller's report object.
                report.Load(StiReport.GetReportFromAssembly(reportTemplate).SaveToByteArray());
            }
            // The file name without its extension becomes both ReportName and ReportAlias.
            var name = Path.GetFileNameWithoutExtension(reportTemplate);
            report.ReportFile = reportTemplate;
            report.ReportName = name;
            report.ReportAlias = name;
        }

        void report_Exporting(object sender, StiExportEventArgs e)
        {
        }

        /// <summary>
        /// Builds the layout through the BaseReport, binds and renders it, and shows it in a
        /// preview window with the given parent form.
        /// </summary>
        public void ViewReport(BaseReport br, DataSet dataSet, Form parent, string masterTable)
        {
            StiReport report = new StiReport();
            report.StoreImagesInResources = false;
            br.DoReport(report, dataSet, masterTable);

            report.RegData(dataSet.DataSetName, dataSet);
            report.Dictionary.Synchronize();
            report.Render(false);
            report.Show(parent, true);
        }

        /// <summary>
        /// Loads the layout from serialized report bytes, then binds the DataSet, renders and shows
        /// it the same way as the other overload.
        /// </summary>
        public void ViewReport(byte[] reportDef, DataSet dataSet, Form parent, string masterTable)
        {
            StiReport report = new StiReport();
            report.StoreImagesInResources = false;
            report.Load(reportDef);
            report.RegData(dataSet.DataSetName, dataSet);
            report.Dictionary.Synchronize();
            report.Render(false);
            report.Show(parent, true);
        }
    }
}
