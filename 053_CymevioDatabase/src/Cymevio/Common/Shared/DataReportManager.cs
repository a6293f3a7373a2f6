/*
 * Makes ReportManager available in this namespace and passes the settings path unchanged to its
 * base constructor.
 */
using Cymevio.Database.Reporting;


namespace Cymevio.Common.Shared
{
    public class DataReportManager : ReportManager
    {
        public DataReportManager(string settingsPath)
            : base(settingsPath)
        {
        }
    }

}
