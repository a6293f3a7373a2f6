/*
 * Declares an empty public class in the reporting namespace.
 */
using Cymevio.Database.Provider;
using Cymevio.Business.Data.Base;

using Stimulsoft.Report;

namespace Cymevio.Business.Reporting
{
    public class IReportViewerService
    {
    }
}
