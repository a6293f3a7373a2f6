/*
 * Declares an empty public class, with no members or behavior.
 */
namespace Reporting
{
    public class IReportService
    {
    }
}
