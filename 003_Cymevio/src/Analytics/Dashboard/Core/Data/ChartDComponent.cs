/*
 * Dashboard item naming a chart; ChartName is kept in a field called reportName, empty by default.
 */
using System;
namespace Cymevio.Analytics.Dashboard.Core.Data
{
    [Serializable]
    public class ChartDComponent : BaseDComponent
    {
        string reportName = string.Empty;

        public ChartDComponent()
        { }

        public string ChartName
        {
            get { return reportName; }
            set { reportName = value; }
        }
    }
}
