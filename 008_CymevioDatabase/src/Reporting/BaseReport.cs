using System;
using System.Drawing;
using System.Data;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Print;
using Stimulsoft.Base.Drawing;

namespace Cymevio.Database.Reporting
{
    /// <summary>
    /// Base for generated reports; subclasses build pages, bands and text components into a report
    /// object handed in by the caller.
    /// </summary>
    public abstract class BaseReport
    {
        /// <summary>
        /// If we are doing a report for displaying key value relations
        /// </summary>
        private bool isKeyValueReport = false;

        /// <summary>
        /// Gets or sets the flag for doing a key values report
        /// </summary>
        public bool IsKeyValueReport
        {
            get { return isKeyValueReport; }
            set { isKeyValueReport = value; }
        }

        /// <summary>
        /// Do the reporting
        /// </summary>
        /// <param name="report">The Stimulsoft report object</param>
        /// <param name="dataSet">The data set to generate reports from</param>
        /// <param name="masterTable">The master table to use</param>
        public abstract void DoReport(StiReport report, System.Data.DataSet dataSet, string masterTable);

        /// <summary>
        /// Add a page to the report
        /// </summary>
        /// <param name="report">The parant report object that will contain the page</param>
        /// <returns>The page object we added</returns>
        protected StiPage AddReportPage(StiReport report)
        {
            // A new A4 portrait page in centimetres, 21 wide and 29.7 high, with 1 cm margins on
            // every side.
            StiPage page = new StiPage();
            page.Guid = "0f84924651744f1f97c4653d1352c8e9";
            page.Name = "Page2";
            page.PageHeight = 29.7;
            page.PageWidth = 21;
            page.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
            page.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            page.ExcelSheetValue = null;
            page.Interaction = null;
            page.Margins = new Stimulsoft.Report.Components.StiMargins(1.0, 1.0, 1.0, 1.0);
            // The page points to itself and to its report, and is then appended, so it lands after
            // any pages already present.
            page.Page = page;
            page.Report = report;
            report.Pages.Add(page);
            return page;
        }

        /// <summary>
        /// Add the title to the report object
        /// </summary>
        /// <param name="page">The page object that will contain the title</param>
        /// <param name="report">The report object that will contain the page object</param>
        /// <param name="title">The title we want to add (usually the table name)</param>
        protected virtual void AddReportTitle(StiPage page, StiReport report, string title)
        {
            // Uses the page width, so the title spans the full page.
            AddReportTitle(page, report, title, page.Width);
        }

        /// <summary>
        /// Add the title to the report object
        /// </summary>
        /// <param name="page">The page object that will contain the title</param>
        /// <param name="report">The report object that will contain the page object</param>
        /// <param name="title">The title we want to add (usually the table name)</param>
        /// <param name="titleLength">The length of the title</param>
        protected virtual void AddReportTitle(StiPage page, StiReport report, string title, double titleLength)
        {
            // The title band is 0.8 high and as wide as titleLength, starting at the page's top
            // left.
            StiReportTitleBand reportTitle = new StiReportTitleBand();
            reportTitle.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0d, 0d, titleLength, 0.8);
            reportTitle.Name = "ReportTitle1";
            reportTitle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
            reportTitle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // Band and text names are fixed, so adding a title twice to the same report gives two
            // components with the same name.
            reportTitle.Guid = null;
            reportTitle.Interaction = null;
            reportTitle.Page = page;
            reportTitle.Parent = page;
            page.Components.Add(reportTitle);

            // The text fills the whole band so its centring applies across the full title width.
            Stimulsoft.Report.Components.StiText titleText = new Stimulsoft.Report.Components.StiText(new Stimulsoft.Base.Drawing.RectangleD(0d, 0d, titleLength, 0.8));
            titleText.Text.Value = title;
            titleText.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            titleText.Name = "Title1";
            titleText.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Orange);
            titleText.Border.Side = Stimulsoft.Base.Drawing.StiBorderSides.None;
            titleText.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            titleText.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            titleText.Font = new Font("Arial", 14, FontStyle.Bold);
            reportTitle.Components.Add(titleText);
        }



        /// <summary>
        /// Create the report
        /// </summary>
        /// <param name="report">The report object</param>
        /// <param name="dataSet">The data set for report</param>
        /// <param name="masterTable">The master table name</param>
        protected virtual void CreateReport(StiReport report, System.Data.DataSet dataSet, string masterTable)
        {
        }
        /// <summary>
        /// Shared static fonts used by every report instance for header and data text.
        /// </summary>
        protected static System.Drawing.Font defaultFont = new System.Drawing.Font("Arial", 8.25f, FontStyle.Regular);
        protected static System.Drawing.Font headerFont = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold);
    }
}
