/*
 * Renders reports into export files or streams. Every export follows one order: adapt each DataSet
 * to the provider, register it without dictionary synchronization, compile, render without a
 * progress window, then export in the chosen format. The report is disposed in a finally block
 * whether or not the export succeeds. Format names become engine formats through
 * ReportUtility.GetExportFormat.
 */
using System.IO;
using System.Collections.Generic;
using System.Data;

using Stimulsoft.Report;

using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;

namespace Cymevio.Business.Reporting.Logic
{
    public class ReportExportManager : BaseReportManager
    {
        public ReportExportManager() { }

        /// <summary>
        /// Does not load the license, so it must be set before exporting.
        /// </summary>
        public ReportExportManager(IProjectService ips, IMessageService ims)
            : base(ips, ims)
        {
            this.ims = ims; 
        }

        public void ExportReport(DatabaseProvider provider, List<DataSet> dsList, ProjectItem item, string exportFile, string expFormat, bool synchDS)
        {
            // Loads from the item's stream only; a null stream gives a blank report.
            StiReport report = LoadReport(item.Name, item.DataAsStream);
            StiExportFormat expreportFormat = ReportUtility.GetExportFormat(expFormat);
            ExportReport(provider, dsList, report, expreportFormat, item.Name, exportFile, synchDS); 
        }

        public void ExportReport(DatabaseProvider provider, List<DataSet> dsList, 
                    StiReport report, StiExportFormat expFormat, 
                    string repName, string exportFile, bool synchDS)
        {
            try
            {
                if (dsList != null)
                {
                    foreach (DataSet ds in dsList)
                    {
                        // Without a provider the DataSet is registered as given.
                        DataSet newds = this.ConvertDataSet(provider , ds);
                        RegisterDataSet(report, newds, false);
                    }
                }
                report.Compile(); 
                report.Render(false);
                report.ExportDocument(expFormat, exportFile); 
            }
            finally
            { 
                // This also disposes a report passed in by the caller, so it can't be used after
                // the call.
                report.Dispose();  
            }
        }

        /// <summary>
        /// Loads the template from raw bytes and registers the single DataSet without provider
        /// conversion; a null ds is skipped.
        /// </summary>
        public void ExportReport(DataSet ds, byte[] reportContent, Stream exportms, string expFormat)
        {
            StiReport report = new StiReport();
            try
            {
                StiExportFormat expreportFormat = ReportUtility.GetExportFormat(expFormat);
                report.Load(reportContent);   
                RegisterDataSet(report, ds, false);
                report.Compile(); 
                report.Render(false);
                report.ExportDocument(expreportFormat, exportms);
            }
            finally
            {  
                report.Dispose(); 
            }
        }

        public void ExportReport(DatabaseProvider provider, List<DataSet> dsList, StiReport report, string expFormat, string repName, Stream stream, bool synchDS)
        {
            StiExportFormat repFormat = ReportUtility.GetExportFormat(expFormat);
            try
            {
                if (dsList != null)
                {
                    foreach (DataSet ds in dsList)
                    {
                        DataSet newds = this.ConvertDataSet(provider , ds);
                        RegisterDataSet(report, newds, false);
                    }
                }
                report.Compile(); 
                report.Render(false);
                report.ExportDocument(repFormat, stream);
                // Rewinds the output so the caller can read the export from the start; the stream
                // must support seeking.
                stream.Position = 0;
            }
            finally
            {  
                report.Dispose();  
            }
        }
    }
}
