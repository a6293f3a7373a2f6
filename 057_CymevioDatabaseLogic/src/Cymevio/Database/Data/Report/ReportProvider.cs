/*
 * Abstract base type whose only member is a protected constructor, so only subclasses can be
 * created.
 */
namespace Cymevio.Database.Data.Report
{
    public abstract class ReportProvider
    {
        protected ReportProvider()
        {
        }
    }
}
