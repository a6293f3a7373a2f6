using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms.Integration;

using Stimulsoft.Report;
using Stimulsoft.Report.Viewer;

using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Framework;
using Cymevio.Business.Reporting.Logic;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Business.Reporting.Controls
{
    /// <summary>
    /// Workbench viewer of a rendered report; it can also load a template and render it with data sets
    /// itself (dashboard report widgets).
    /// </summary>
    public class ReportViewerControlWpf : BaseWorkControlWpf
    {
        private readonly StiViewerControl repViewer = new StiViewerControl();
        private ReportManager manager = new ReportManager();
        private StiReport report;

        public ReportViewerControlWpf()
        {
            repViewer.ShowCloseButton = false;
            repViewer.ShowBookmarksPanel = false;
            Content = new WindowsFormsHost { Child = repViewer };
        }

        public void Init(IProjectService ips, IMessageService ims)
        {
            manager = new ReportManager(ips, ims);
        }

        public void Load(string reportName, Stream reportStream)
        {
            report = manager.LoadReport(reportName, reportStream);
        }

        /// <summary>
        /// Renders the loaded template with the data sets and shows it.
        /// </summary>
        public void View(DatabaseProvider provider, List<DataSet> dsList)
        {
            manager.ViewReport(provider, dsList, report, true);
            repViewer.Report = report;
        }

        public void View(StiReport report)
        {
            repViewer.Report = report;
        }
    }
}
