/*
 * Opens a project item's report in the Stimulsoft WPF designer with converted datasets registered,
 * and writes the edited report back through the file-system service. DesignReport stores the item
 * and the loaded report in fields. The save handlers read those fields later, so they act on the
 * item opened last. The designer events are static, so each subscription is global and outlives a
 * single call. On save, the handlers serialise the report to ".rpt", store the stream on the item,
 * and then write a PNG thumbnail of the first page.
 */
using System;
using System.Drawing;
using System.Activities;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Dictionary;

using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dialogs;

using Cymevio.Framework.Services;
using Cymevio.Business.Framework;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework.Services;
using Cymevio.Business.Data.Base;
using System.Reflection.Emit;
using Cymevio.Business.Logic;
using Cymevio.Framework.Data;

namespace Cymevio.Business.Reporting.Logic
{
    public class ReportDesignerManager : BaseReportManager
    {
        /// <summary>
        /// Stays null when the constructor gets no service provider, and the save handlers then
        /// fail inside their catch blocks.
        /// </summary>
        private readonly IFileSystem ifs;
        private readonly IMessageService ims;

        private IFrameworkServiceProvider ifsp;
        /// <summary>
        /// Set by DesignReport and read by the static save handlers, so a second DesignReport call
        /// redirects saves to the newer item and report.
        /// </summary>
        private ProjectItem pitem;
        private StiReport report;

        public ReportDesignerManager(IFrameworkServiceProvider ifsp, IProjectService ips, IMessageService ims)
            : base(ips, ims)
        {
            this.ims = ims;
            this.ifsp = ifsp;
            if (ifsp != null)
            {
                ifs = ifsp.GetService<IFileSystem>();
            }
        }

        private void SaveConfig()
        {
        }

        public void DesignReport(ProjectItem item, DatabaseProvider provider, List<DataSet> dsList, bool editReport, Form parent)
        {
            pitem = item;

            // Check if the file exists and load the report
            if (editReport && item.DataAsStream == null)
            {
                MessageBox.Show(string.Format("Report file '{0}' could not be found.", item.FullPath));
                return;
            }

            FireReportViewerEvent(30, "Opening Report Designer...");

            // Removing before adding leaves exactly one subscription per handler even when
            // DesignReport runs repeatedly, because equal delegates share the same target and
            // method.
            StiWpfDesigner.SavingReport -= new StiSavingObjectEventHandler(StiDesigner_SavingReport);
            StiWpfDesigner.SavingReport += new StiSavingObjectEventHandler(StiDesigner_SavingReport);
            StiWpfDesigner.SavedReport -= new System.EventHandler(StiDesigner_SavedReport);
            StiWpfDesigner.SavedReport += new System.EventHandler(StiDesigner_SavedReport);
            // Added without a prior removal; StiDesigner_ClosingDesigner removes it again when the
            // designer closes.
            StiWpfDesigner.ClosingDesigner += new CancelEventHandler(StiDesigner_ClosingDesigner);
            // These static flags also apply to any other designer opened afterwards in the
            // process.
            StiWpfDesigner.DontSaveDesignerConfig = true;
            StiWpfDesigner.DontAskSaveReport = true;

            try
            {
                report = LoadReport(item);

                report.ReportFile = item.FullPath;

                FireReportViewerEvent(10, "Converting Data...");

                // Register datasets
                if (dsList != null)
                {
                    foreach (DataSet ds in dsList)
                    {
                        // Each dataset is converted against the provider, and a null result is
                        // skipped rather than registered. The 50 progress event fires once per
                        // dataset.
                        DataSet retDS = ConvertDataSet(provider, ds);
                        FireReportViewerEvent(50, "Register data dources...");
                        if (retDS != null)
                            report.RegData(retDS.DataSetName, retDS, false);
                    }
                }

                // Sync all items in the dictionary with the same name as the dataset
                // so that new fields will be added.
                report.Dictionary.Synchronize(StiDataSourceSynchronizationMode.Synchronize);
                FireReportViewerEvent(100, "Opening report designer...");
                // Open the designer!!
                report.Design(true, parent);
            }
            catch (Exception ex)
            {
                // Any failure while loading, converting or opening is reported through the message
                // service, and the designer is then not shown.
                ims.ShowErrorDialog(ex);
            }
        }


        void StiDesigner_SavedReport(object sender, EventArgs e)
        {
        }

        void StiDesigner_ClosingDesigner(object sender, CancelEventArgs e)
        {
            // Unhooks the save and close handlers; SavedReport stays subscribed until the next
            // DesignReport replaces it.
            StiWpfDesigner.SavingReport -= new StiSavingObjectEventHandler(StiDesigner_SavingReport);
            StiWpfDesigner.ClosingDesigner -= new CancelEventHandler(StiDesigner_ClosingDesigner);
        }

        private void StiDesigner_SavingReport(object sender, StiSavingObjectEventArgs e)
        {
            try
            {
                // The stream is rewound so ifs.Save reads from the start. The same stream object
                // also becomes the item's data.
                MemoryStream ms = new MemoryStream();
                report.Save(ms);
                ms.Position = 0;

                pitem.DataAsStream = ms;
                // Save As writes under the item's Name, a normal save under its FilePath, both
                // with the ".rpt" extension.
                if (e.SaveAs)
                {
                    ifs.Save(pitem.ModuleName, pitem.Name, "", ".rpt", ms);
                }
                else
                {
                    ifs.Save(pitem.ModuleName, pitem.FilePath, "", ".rpt", ms);
                }

                // Runs only after the report save succeeded. Errors from either step go to a
                // message box and are not rethrown, so the designer stays open.
                SaveThumbnail(report);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void SaveThumbnail(StiReport report)
        {
            try
            {
                // Uses only the first page at 250x280. A report without pages throws here, and the
                // catch below handles it.
                Bitmap bmp = report.Pages[0].GetThumbnail(250, 280);

                pitem.PreviewImage = bmp;

                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                ms.Position = 0;

                pitem.PreviewImage = bmp;

                // The PNG bytes go to the item's PreviewPath with the ".png" extension, while the
                // item keeps the Bitmap itself.
                ifs.Save(pitem.ModuleName, pitem.PreviewPath, "", ".png", ms);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void AddReferences(StiReport report)
        {
        }
    }

}
