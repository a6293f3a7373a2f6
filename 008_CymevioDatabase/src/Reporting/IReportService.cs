/*
 * Declares a class that has only a public parameterless constructor.
 */
using System.Drawing.Printing;

namespace Reporting
{
    public class IReportService
    {
        public IReportService()
        {
        }
    }
}
