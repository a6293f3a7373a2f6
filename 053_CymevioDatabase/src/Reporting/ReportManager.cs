using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows;
using Cymevio.Database.Enterprise.Converter.NetDataSet;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;

namespace Cymevio.Database.Reporting
{
    /// <summary>
    ///     Summary description for Reportutil.
    ///     Contains all methods and enumerations needed for report related operations
    ///     uses Stimulsoft services
    /// </summary>
    public partial class ReportManager
    {
        /// <summary>
        /// One converter is shared by every export and view call on this instance.
        /// </summary>
        private readonly DataSetConverterManager dataSetConverter = new DataSetConverterManager();

        public ReportManager()
        {
        }

        public ReportManager(string settingsPath)
        {
            // This applies process-wide Stimulsoft options (config path, viewer buttons,
            // referenced assemblies), not settings for this instance alone. Any error is swallowed
            // inside SaveConfig.
            ReportHelper.SaveConfig(settingsPath);
        }

        #region Methods

        public void ExportReport(BaseReport br, DataSet ds, ReportExportFormat exportFormat, StiExportSettings settings,
            string outputFullPath, string title, string masterTable, bool printTitleAllPages = true)
        {
            // The data set is converted for br.Provider before the layout is built, so column
            // names in the layout match the converted set.
            var convertedDs = dataSetConverter.ConvertDataSet(br.Provider, ds);

            var report = new StiReport();
            report.StoreImagesInResources = false;
            br.DoReport(report, convertedDs, title, masterTable, printTitleAllPages);
            // Data is registered under the converted set's own name, so the data band expressions
            // "{Table.Column}" resolve against it.
            report.RegData(convertedDs.DataSetName, convertedDs);
            report.Dictionary.Synchronize();
            // Rendering must finish before ExportDocument, which writes the rendered pages.
            report.Render(false);
            report.ExportDocument(ReportUtility.GetExportFormat(exportFormat), outputFullPath, settings);

            report.Exporting += report_Exporting;
        }

        /// <summary>
        ///     Exports to the report.
        /// </summary>
        /// <param name="dataSet">The data set you want to export.</param>
        /// <param name="expFormat">The file format for export (MS Excel, MS Word, HTML, PDF, RTF).</param>
        /// <param name="outputStream">The output stream.</param>
        /// <param name="settings">The report export settings ( see StiExportSettings (Stimulsoft help) for more differnet types).</param>
        /// <param name="title">The caption to be shown on pdf.</param>
        public void ExportReport(DataSet dataSet, ReportExportFormat expFormat, Stream outputStream,
            StiExportSettings settings, string title)
        {
            //Create Simple Flat Table Report.
            var br = BaseReportFactory.CreateReport(typeof(FlatTableReport));
            var report = new StiReport();
            report.StoreImagesInResources = false;
            // Only the first table is laid out; dataSet must hold at least one table.
            br.DoReport(report, dataSet, title, dataSet.Tables[0].TableName);
            report.RegData(dataSet.DataSetName, dataSet);
            report.Dictionary.Synchronize();
            report.Render(false);
            report.ExportDocument(ReportUtility.GetExportFormat(expFormat), outputStream, settings);

            report.Exporting += report_Exporting;
            // Rewinds the stream so the caller can read the export from the start; the stream must
            // be seekable.
            outputStream.Position = 0; //Reset stream for export - back to 0 position
        }


        public void ExportReport(Image img, ReportExportFormat exportFormat, Stream outputStream,
            StiExportSettings settings, string title)
        {
            //Create Image Report.
            var br = BaseReportFactory.CreateReport(typeof(ImageReport));
            var report = new StiReport();
            report.StoreImagesInResources = false;
            // ImageReport reads report.Pages[0] and never adds a page itself.
            br.DoReport(report, img, title);
            report.Render(false);
            report.ExportDocument(ReportUtility.GetExportFormat(exportFormat), outputStream, settings);

            report.Exporting += report_Exporting;
            outputStream.Position = 0; //Reset stream for export - back to 0 position
        }

        /// <summary>
        ///     Load Report Designs from report template file passed.
        /// </summary>
        /// <param name="report">The report reference.</param>
        /// <param name="reportTemplate">Location or path of the report file.</param>
        /// <param name="tempatePassword">template password</param>
        public void LoadReport(StiReport report, string reportTemplate, string tempatePassword)
        {
            // The format is picked from the file extension, ignoring case. An unknown extension
            // loads nothing, but the name fields below are still set.
            if (reportTemplate.EndsWith(".mrt", StringComparison.OrdinalIgnoreCase))
                report.Load(reportTemplate);
            else if (reportTemplate.EndsWith(".mrx", StringComparison.OrdinalIgnoreCase))
                report.LoadEncryptedReport(reportTemplate, tempatePassword);
            else if (reportTemplate.EndsWith(".mrz", StringComparison.OrdinalIgnoreCase))
                report.LoadPackedReport(reportTemplate);
            else if (reportTemplate.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
            {
                // The report from the assembly is copied into the caller's report object.
                MemoryStream stream = new MemoryStream();
                StiReport.GetReportFromAssembly(reportTemplate).Save(stream);
                report.Load(stream.ToArray());
            }

            // The file name without extension becomes both the report name and the alias.
            var name = Path.GetFileNameWithoutExtension(reportTemplate);
            report.ReportFile = reportTemplate;
            report.ReportName = name;
            report.ReportAlias = name;
        }

        private void report_Exporting(object sender, Stimulsoft.Report.Events.StiExportEventArgs e)
        {
        }

        /// <summary>
        ///     Views the report.
        /// </summary>
        /// <param name="br">The BaseReport instance</param>
        /// <param name="ds">The data set you want to view on report.</param>
        /// <param name="parent">The parent window.</param>
        /// <param name="title">The title/caption of the report.</param>
        /// <param name="masterTable">The master table name apply if the dataset has multiple tables.</param>
        public void ViewReport(BaseReport br, DataSet ds, Window parent, string title, string masterTable)
        {
            var convertedDs = dataSetConverter.ConvertDataSet(br.Provider, ds);
            var report = new StiReport();
            br.DoReport(report, convertedDs, title, masterTable);
            report.RegData(convertedDs.DataSetName, convertedDs);
            report.Dictionary.Synchronize();
            // Rendering here also shows progress, unlike the silent export paths.
            report.Render(true);
            report.ShowWithWpf(parent, true);
        }

        /// <summary>
        ///     Views the report with the default report design.
        /// </summary>
        /// <param name="reportDef">The report definitions ( may be a .mrz/.mrt or .mrx ).</param>
        /// <param name="dataSet">The data set.</param>
        /// <param name="parent">The parent window.</param>
        /// <param name="masterTable">The master table name apply if the dataset has multiple tables.</param>
        public void ViewReport(byte[] reportDef, DataSet dataSet, Window parent, string masterTable)
        {
            var report = new StiReport();
            // Any template format is accepted as raw bytes and loaded from them, and the data is
            // registered under the data set's name.
            report.Load(reportDef);
            report.RegData(dataSet.DataSetName, dataSet);
            report.Dictionary.Synchronize();
            report.Render(true);
            report.ShowWithWpf(parent, true);
        }

        #endregion Methods
    }
}
