/*
 * Builds an error page inside an existing Stimulsoft report. CreateReportItems adds one data band
 * to the report's first page and puts a centered red "Report Failed" title with the message inside
 * it. When a detail string is given, it also adds a left-aligned body text under the title. Both
 * texts pass through FormatMsg, which breaks long strings into lines of 90 characters. The report
 * must already have at least one page.
 */
using System.Linq;
using Stimulsoft.Report;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace BraleMex.ePaper.Shared.ArcGIS.Reports
{
    public class InfoReport
    {

        public InfoReport()
        {
        }

        public void CreateReportItems(StiReport report, string msg, string detail)
        {
            // data band
            StiDataBand dataBand = new StiDataBand();
            // Starts the band on a fresh page, so the error output does not share a page with
            // earlier content.
            dataBand.NewPageBefore = true;
            dataBand.CanBreak = true;
            dataBand.CanGrow = true;
            dataBand.CanShrink = true;
            dataBand.ClientRectangle = new RectangleD(0, 1, 1, 20);
            dataBand.Name = "DataBand1";

            report.Pages[0].Components.Add(dataBand);

            #region Title

            StiText titleText = new StiText(new RectangleD(1, 0, 19, 2));
            titleText.Border = new StiBorder(StiBorderSides.All, Color.Black, 1, StiPenStyle.Solid);
            // The title shows "Report Failed" followed by msg on the next line. A null msg is
            // treated as empty.
            titleText.Text.Value = string.Format("Report Failed\n{0}", FormatMsg(msg ?? string.Empty));
            titleText.Name = "titleMsg";
            titleText.Brush = new StiSolidBrush(Color.White);
            // Side is reset to None here, so the all-sides border built above draws no lines.
            titleText.Border.Side = StiBorderSides.None;
            titleText.VertAlignment = StiVertAlignment.Center;
            titleText.HorAlignment = StiTextHorAlignment.Center;
            titleText.Font = new Font("Arial", 12, FontStyle.Regular);
            titleText.TextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            dataBand.Components.Add(titleText);

            #endregion

            // A null or empty detail adds no body text, and only the title is shown.
            if (!string.IsNullOrEmpty(detail))
            {
                #region Body

                // The body starts at y 3, one unit below the 2-high title.
                StiText detailText = new StiText(new RectangleD(1, 3, 19, 23));
                detailText.Border = new StiBorder(StiBorderSides.All, Color.Black, 1, StiPenStyle.Solid);
                detailText.Text.Value = "DetailedErrorMessage\n" + FormatMsg(detail);
                detailText.Name = "detailMsg";

                detailText.Brush = new StiSolidBrush(Color.White);
                detailText.Border.Side = StiBorderSides.None;
                detailText.VertAlignment = StiVertAlignment.Top;
                detailText.HorAlignment = StiTextHorAlignment.Left;
                detailText.Font = new Font("Arial", 10);
                dataBand.Components.Add(detailText);

                #endregion
            }
        }

        /// <summary>
        /// Cuts msg into chunks of 90 characters, each followed by a newline, and then appends the
        /// rest. For example, 200 characters become 90 + "\n" + 90 + "\n" + 20. Callers here never
        /// pass null, because the title uses msg ?? "" and the detail is checked first.
        /// </summary>
        private string FormatMsg(string msg)
        {
            int limit = 90;
            string formattedMsg = "";

            while (msg.Length > limit)
            {
                // take the first limit characters and append
                formattedMsg += msg.Substring(0, limit) + "\n";

                msg = msg.Substring(limit);
            }

            // add the remaining
            formattedMsg += msg;

            return formattedMsg;
        }
    }
}
