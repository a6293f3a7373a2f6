using System;
using System.Data;
using System.Drawing;
using Cymevio.Database.Provider;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Cymevio.Database.Reporting
{
    /// <summary>
    ///     Base class for reports that are built in code from a data set or an image.
    /// </summary>
    public abstract class BaseReport
    {
        public DatabaseProvider Provider { get; set; }

        #region Group: Constructor/Destructor declaration

        /// <summary>
        /// Reports are not key-value reports unless a caller sets the flag.
        /// </summary>
        public BaseReport()
        {
            IsKeyValueReport = false;
        }

        public bool IsKeyValueReport { get; set; }

        /// <summary>
        ///     Adds the report page.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <returns>StiPage value of the created report page.</returns>
        protected StiPage AddReportPage(StiReport report)
        {
            var newPage1 = new StiPage();
            newPage1.Guid = "0f84924651744f1f97c4653d1352c8e9";
            newPage1.Name = "Page2";
            // Sizes are in the report's units: 21 by 29.7 with margins of 1 on each side.
            newPage1.PageHeight = 29.7;
            newPage1.PageWidth = 21;
            newPage1.Border = new StiBorder(StiBorderSides.None, Color.Black, 2, StiPenStyle.Solid, false, 4,
                new StiSolidBrush(Color.Black));
            newPage1.Brush = new StiSolidBrush(Color.Transparent);
            newPage1.ExcelSheetValue = null;
            newPage1.Interaction = null;
            newPage1.Margins = new StiMargins(1, 1, 1, 1);
            // The page refers to itself as its own page, and the title band and text below attach
            // to this page as their parent.
            newPage1.Page = newPage1;
            newPage1.Report = report;
            report.Pages.Add(newPage1);

            return newPage1;
        }

        /// <summary>
        ///     Adds the report title.
        /// </summary>
        /// <param name="page">The report page.</param>
        /// <param name="report">The report.</param>
        /// <param name="title">The report title.</param>
        protected virtual void AddReportTitle(StiPage page, StiReport report, string title)
        {
            // The title spans the full page width.
            AddReportTitle(page, report, title, page.Width);
        }

        /// <summary>
        ///     Adds the report title.
        /// </summary>
        /// <param name="page">The report page.</param>
        /// <param name="report">The report.</param>
        /// <param name="title">The report title.</param>
        /// <param name="titleLength">Length of the title.</param>
        protected virtual void AddReportTitle(StiPage page, StiReport report, string title, double titleLength)
        {
            var newTitle = new StiReportTitleBand();
            // Both the band and its text are 0.8 units high and start at the left edge, so the
            // text fills the band.
            newTitle.ClientRectangle = new RectangleD(0, 0, titleLength, 0.8);
            newTitle.Name = "ReportTitle1";
            newTitle.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4,
                new StiSolidBrush(Color.Black));
            newTitle.Brush = new StiSolidBrush(Color.Transparent);
            newTitle.Guid = null;
            newTitle.Interaction = null;
            newTitle.Page = page;
            newTitle.Parent = page;
            page.Components.Add(newTitle);


            var reportTitle1 = new StiText(new RectangleD(0, 0, titleLength, 0.8));
            reportTitle1.Text.Value = title;
            reportTitle1.HorAlignment = StiTextHorAlignment.Center;
            reportTitle1.Name = "Title1";
            reportTitle1.Brush = new StiSolidBrush(Color.Orange);
            reportTitle1.Border.Side = StiBorderSides.None;
            reportTitle1.VertAlignment = StiVertAlignment.Center;
            reportTitle1.HorAlignment = StiTextHorAlignment.Center;

            reportTitle1.Font = new Font("Arial", 14, FontStyle.Bold);
            newTitle.Components.Add(reportTitle1);
        }

        /// <summary>
        ///     Creates a simple report (you can use it as a base report if no special modification is needed).
        /// </summary>
        /// <param name="report">The report reference.</param>
        /// <param name="dataSet">The data set.</param>
        /// <param name="title">The title of the report.</param>
        /// <param name="masterTable">The master table if the data set has multiple table with parent-child relationship.</param>
        protected virtual void CreateReport(StiReport report, DataSet dataSet, string title, string masterTable,
            bool printTitleOnAllPages = true)
        {
        }

        /// <summary>
        ///     Builds the report for the data set; derived reports provide the layout.
        /// </summary>
        /// <param name="report">The report instance.</param>
        /// <param name="dataSet">The data set to report.</param>
        /// <param name="title">The report title/caption.</param>
        /// <param name="masterTable">The master table name.</param>
        public virtual void DoReport(StiReport report, DataSet dataSet, string title, string masterTable,
            bool printTitleOnAllPages = true)
        {
        }

        /// <summary>
        ///     Does the report.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="img">The image you want to export.</param>
        /// <param name="title">The title of report.</param>
        public virtual void DoReport(StiReport report, Image img, string title, bool PrintTitleOnAllPages = true)
        {
        }

        #endregion Group: Constructor/Destructor declaration

        #region Group: Fields declaration

        /// <summary>
        /// These fonts are static and shared by all report instances, so changing them affects
        /// every report.
        /// </summary>
        protected static Font defaultFont = new Font("Arial", 8.25f, FontStyle.Regular);
        protected static Font headerFont = new Font("Arial", 8.25f, FontStyle.Bold);

        #endregion Group: Fields declaration
    }
}
