/*
 * Hosts a Stimulsoft viewer control that fills this user control, and routes report loading and
 * data binding through a ReportViewerManager. Callers load a report definition and may ask for the
 * tables it uses. They then call ViewReport with a provider and data set, so the manager's
 * resulting report is handed to the viewer. The StiReport overload skips the manager and shows a
 * ready report directly.
 */
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.IO;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Controls;
using Cymevio.Business.Reporting.Logic;
using Stimulsoft.Report;
using Cymevio.Framework;

namespace Cymevio.Business.Reporting.Controls
{
    public class ReportViewerControl : BaseWorkControl
    {
        private readonly ReportViewerManager reportViewer = new ReportViewerManager(null);
        
        public ReportViewerControl()
        {
            // InitializeComponent creates repViewer, so the two viewer settings below must come
            // after it or they would hit a null reference.
            this.InitializeComponent();
            this.repViewer.ShowCloseButton = false;
            this.repViewer.ShowBookmarksPanel = false;
        }

        #region Methods

        public void LoadReport(string reportFile)
        {
            this.reportViewer.LoadReport(reportFile);
        }

        public void LoadReport(string reportFile, Stream reportStream)
        {
            this.reportViewer.LoadReport(reportFile,reportStream);
        }

        public List<DbObject> GetTableList()
        {
            return this.reportViewer.GetTableList();
        }

        public void ViewReport(DatabaseProvider provider, DataSet dsList)
        {
            this.reportViewer.ViewReport(provider, dsList,false);
            // The viewer is given whatever report the manager's report field holds after its
            // ViewReport call.
            this.repViewer.Report =this.reportViewer.report;
        }

        public void ViewReport(Stimulsoft.Report.StiReport report)
        {
            this.repViewer.Report = report;
        }
        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.repViewer = new Stimulsoft.Report.Viewer.StiViewerControl();
            this.SuspendLayout();
            // 
            // repViewer
            // 
            this.repViewer.AllowDrop = true;
            this.repViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.repViewer.Location = new System.Drawing.Point(0, 0);
            this.repViewer.Name = "repViewer";
            this.repViewer.Report = null;
            this.repViewer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.repViewer.ShowZoom = true;
            this.repViewer.Size = new System.Drawing.Size(787, 543);
            this.repViewer.TabIndex = 0;
            // 
            // ReportViewerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.repViewer);
            this.Name = "ReportViewerControl";
            this.Size = new System.Drawing.Size(787, 543);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private Stimulsoft.Report.Viewer.StiViewerControl repViewer;
    }
}
