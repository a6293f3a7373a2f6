/*
 * Dashboard item that refers to a report by name, held in ReportName and empty by default.
 */
using System;

namespace Cymevio.Analytics.Dashboard.Core.Data
{
    [Serializable]
    public class ReportDComponent : BaseDComponent
    {
        string reportName = string.Empty;

        public ReportDComponent()
        {
        }

        public string    ReportName
        {
            get { return reportName; }
            set { reportName = value; }
        }
    }
}
