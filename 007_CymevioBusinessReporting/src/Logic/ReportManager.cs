/*
 * Views and exports reports for project items. Viewing loads the template and fetches DataSets
 * from the main service when none are passed. Each set is converted with the provider carried by a
 * DataSetEx, then registered, compiled and rendered, with OnReportView raised at 50, 80 and 100
 * percent. Errors go to the message service's error dialog, and the method returns null. Export
 * calls are forwarded to a ReportExportManager that only the service constructor creates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;

using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base;

using Stimulsoft.Report.WpfDesign;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

using Cymevio.Business.Framework;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Services;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Utility;
using Cymevio.Business.Logic;
using Cymevio.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Data;
using Cymevio.Framework.Data;

namespace Cymevio.Business.Reporting.Logic
{
    public class ReportManager : BaseReportManager, IProgressService
    {
        private ReportExportManager reportExport;

        /// <summary>
        /// Leaves reportExport and the message service null; export calls and error reporting need
        /// the other constructor.
        /// </summary>
        public ReportManager()
        {
            ReportConfig.LoadLicense();
        }

        public ReportManager(IProjectService ips, IMessageService ims) :
            base(ips, ims)
        {
            reportExport = new ReportExportManager(ips, ims);
            this.ims = ims;
        }

        public void Cancel()
        {
        }

        /// <summary>
        /// dsList must not be null. Every set uses the same provider. CaseSensitive is set on the
        /// converted set, which is the caller's own set when provider is null. Rendering shows no
        /// progress window.
        /// </summary>
        public void ViewReport(DatabaseProvider provider, List<DataSet> dsList, StiReport report, bool synchDS)
        {
            foreach (DataSet ds in dsList)
            {
                var retDS = ConvertDataSet(provider, ds);
                retDS.CaseSensitive = true;
                report.RegData(retDS.DataSetName, retDS, false);
            }

            report.Compile();
            report.Render(false);
        }

        private void RegisterDataSets(StiReport report, List<DataSet> dsList)
        {
            if (dsList != null)
            {
                foreach (DataSet ds in dsList)
                {
                    // Each set brings its own provider when it is a DataSetEx; a plain DataSet
                    // gives null and is registered unconverted.
                    DatabaseProvider provider = (ds as DataSetEx)?.Provider;
                    DataSet retDS = ConvertDataSet(provider, ds);
                    // Raised once per set, so several sets repeat the 50 percent step.
                    FireReportViewerEvent(50, "Register data dources...");
                    report.RegData(retDS.DataSetName, retDS, false);
                }
            }
        }

        public StiReport ViewReport(IMainService mainService, IProjectService ips, DatabaseProvider provider, ProjectItem item, List<DataSet> dsList, bool showDialog)
        {
            try
            {
                StiReport report = LoadReport(item);

                // A null list means the data comes from the item's data source through the main
                // service; an empty list registers nothing.
                if (dsList == null)
                {
                    dsList = mainService.GetDataSetList(item, item.DataSource);
                }

                RegisterDataSets(report, dsList);
                FireReportViewerEvent(80, "Rendering Report...");

                report.Compile();
                // true shows the engine's progress window while rendering.
                report.Render(true);

                FireReportViewerEvent(100, "");

                if (showDialog)
                {
                    // Shows the rendered report in the engine's own dialog viewer; otherwise the
                    // caller displays the returned report.
                    report.Show(true);
                }

                return report;
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
                return null;
            }
        }

        public void ExportReport(IMainService mainService,IProjectService ips, DatabaseProvider provider, ProjectItem item, string exportFile, string expFormat)
        {
            try
            {
                DataSetManager dsm = new DataSetManager(mainService, ips);
                // Datasets always come from the item's data source here. Failures are shown in an
                // error dialog rather than thrown.
                List<DataSet> dsList = mainService.GetDataSetList(item, item.DataSource);

                reportExport.ExportReport(provider, dsList, item, exportFile, expFormat, true);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Overload for when the file format is not specified.
        /// </summary>
        public void ExportReport(IMainService mainService, IProjectService ips, DatabaseProvider provider, List<DataSet> dsList, ProjectItem item, string exportFile)
        {
            // The extension, dot included, becomes the format name, e.g. '.pdf' for 'out.pdf'.
            string expFormat = Path.GetExtension(exportFile);

            ExportReport(mainService, ips, provider, dsList, item, exportFile, expFormat);
        }

        /// <summary>
        /// Export to a file the specified format.
        /// </summary>
        public void ExportReport(IMainService mainService, IProjectService ips, DatabaseProvider provider, List<DataSet> dsList, ProjectItem item, string exportFile, string expFormat)
        {
            // Exceptions propagate to the caller here, unlike the overload that takes no DataSet
            // list.
            reportExport.ExportReport(provider, dsList, item, exportFile, expFormat, true);
        }


        public void ExportReport(IMainService mainService, IProjectService ips, DatabaseProvider provider, List<DataSet> dsList, ProjectItem item, Stream exportStream, string expFormat)
        {
            // The item's stream is preferred, else its file path; the export disposes the loaded
            // report.
            StiReport report = LoadReport(item);

            reportExport.ExportReport(provider, dsList, report, expFormat, item.Name, exportStream, true);
        }

        public void ExportReport(IMainService mainService, IProjectService ips, DatabaseProvider provider, List<DataSet> dsList, string itemName, Stream itemStream, Stream exportStream, string expFormat)
        {
            // The template comes from itemStream, and itemName must carry the extension that picks
            // the loader.
            StiReport report = LoadReport(itemName, itemStream);

            reportExport.ExportReport(provider, dsList, report, expFormat, itemName, exportStream, true);
        }
    }
}
