/*
 * Turns a data set into a rendered report. It converts the data, and if no report is loaded yet it
 * loads one into the inherited report field. It then registers the data, compiles the report and
 * renders it, raising progress events on the way. The second overload skips loading and progress
 * events, so it works only on a report that is already loaded.
 */
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Events;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
using Cymevio.Framework.Services;
using System.IO.Compression;
using Cymevio.Framework.Data;


namespace Cymevio.Business.Reporting.Logic
{
    public class ReportViewerManager : BaseReportManager
    {
        private Cymevio.Common.Framework.Services.IMessageService ims;
        public ReportViewerManager(Cymevio.Common.Framework.Services.IMessageService ims)
            : base()
        {
            this.ims = ims;
        }
        /// <summary>
        /// Progress rises 10, 30, 80, 100, and the last event carries an empty message. The method
        /// returns the field's report instance.
        /// </summary>
        public StiReport ViewReport(DatabaseProvider provider, DataSet dataSetList, ProjectItem item, bool synchDS, bool showDialog)
        {
            FireReportViewerEvent(10, "Converting Data...");
            ConvertDataSet(provider, dataSetList);
            FireReportViewerEvent(30, "Generating Report...");
            // A loaded report is reused, so item is read only when the field is empty. A stream
            // takes precedence over the file path.
            if (report == null)
            {
                if (item.DataAsStream != null)
                    LoadReport(item.Name, item.DataAsStream);
                else
                    LoadReport(item.FullPath);
            }
            RegisterDataSetList(report, dataSetList, synchDS);
            report.Compile();
            FireReportViewerEvent(80, "Rendering Report...");
            // Rendering happens after compiling. The argument false turns off the engine's own
            // progress display.
            report.Render(false);
            FireReportViewerEvent(100, "");
            if (showDialog)
                report.Show(true);

            return report;
        }

        /// <summary>
        /// A report must already be in the report field, since this overload never loads one.
        /// </summary>
        public void ViewReport(DatabaseProvider provider, DataSet dataSetList, bool synchDS)
        {
            ConvertDataSet(provider, dataSetList);

            RegisterDataSetList(report, dataSetList, synchDS);
            report.Compile();

            report.Render(false);
        }
    }
}
