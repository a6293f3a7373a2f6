/*
 * Dashboard item that stores a report name, empty by default, with no other fields of its own.
 */
using System;

namespace Cymevio.Analytics.Dashboard.Core.Data
{
    [Serializable]
    public class SearchDComponent : BaseDComponent
    {
        string reportName = string.Empty;

        public SearchDComponent()
        {

        }

        public string ReportName
        {
            get { return reportName; }
            set { reportName = value; }
        }
    }
}
