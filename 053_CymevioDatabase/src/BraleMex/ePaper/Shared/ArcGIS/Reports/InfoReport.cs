/*
 * Builds an error page inside an existing Stimulsoft report instead of normal content. A data band
 * on the first page holds a centred red heading with the failure message. When a detail string is
 * given, a left-aligned detail block is added below the heading. Both texts pass through
 * FormatMsg, which breaks them into lines of at most 90 characters.
 */
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace BraleMex.ePaper.Shared.ArcGIS.Reports
{
    public class InfoReport
    {
        /// <summary>
        /// The report must already have at least one page, since only Pages[0] is used. msg must
        /// not be null, because FormatMsg reads its Length. A null or empty detail adds no detail
        /// block.
        /// </summary>
        public void CreateReportItems(StiReport report, string msg, string detail)
        {
            StiDataBand pageLoadEvent = new StiDataBand();
            // The band starts on a new page, and it may split across pages, grow or shrink to fit
            // long wrapped text.
            pageLoadEvent.NewPageBefore = true;
            pageLoadEvent.CanBreak = true;
            pageLoadEvent.CanGrow = true;
            pageLoadEvent.CanShrink = true;
            pageLoadEvent.ClientRectangle = new RectangleD(0, 1, 1, 20);
            pageLoadEvent.Name = "DataBand1";
            report.Pages[0].Components.Add(pageLoadEvent);

            //Header
            StiText msgHeader = new StiText(new RectangleD(1, 0, 19, 2));
            msgHeader.Border = new StiBorder(StiBorderSides.All, System.Drawing.Color.Black, 1, StiPenStyle.Solid);   
            msgHeader.Text.Value = string.Format("Report Failed\n{0}", FormatMsg(msg));
            msgHeader.Name = "titleMsg";
            msgHeader.Brush = new StiSolidBrush(System.Drawing.Color.White);
            // Setting Side to None after the border is built with all sides leaves the heading
            // without a visible frame.
            msgHeader.Border.Side = StiBorderSides.None;
            msgHeader.VertAlignment = StiVertAlignment.Center;
            msgHeader.HorAlignment = StiTextHorAlignment.Center;
            msgHeader.Font = new Font("Arial", 12, FontStyle.Regular);
            msgHeader.TextBrush = new StiSolidBrush(System.Drawing.Color.Red);

            pageLoadEvent.Components.Add(msgHeader);

            if (!string.IsNullOrEmpty(detail))
            {
                //Detail
                StiText msgDetail = new StiText(new RectangleD(1, 3, 19, 23));
                msgDetail.Border = new StiBorder(StiBorderSides.All, System.Drawing.Color.Black, 1, StiPenStyle.Solid);
                msgDetail.Text.Value = "DetailedErrorMessage\n" + FormatMsg(detail);
                msgDetail.Name = "detailMsg";
                msgDetail.Brush = new StiSolidBrush(System.Drawing.Color.White);
                msgDetail.Border.Side = StiBorderSides.None;
                msgDetail.VertAlignment = StiVertAlignment.Top;
                msgDetail.HorAlignment = StiTextHorAlignment.Left;
                msgDetail.Font = new Font("Arial", 10);

                pageLoadEvent.Components.Add(msgDetail);
            }
        }

        private string FormatMsg(string msg)
        {
            int partition = 90;
            string formattedMsg = "";

            // The test is strictly greater, so a message of exactly 90 characters gets no break.
            while (msg.Length > partition)
            {
                // For example, a 200-character message becomes 90 characters, a break, 90
                // characters, a break, then the last 20.
                formattedMsg = formattedMsg + msg.Substring(0, partition) + "\n";
                msg = msg.Substring(partition);
            }

            formattedMsg += msg;

            return formattedMsg;
        }
    }
}
