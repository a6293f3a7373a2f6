/*
 * Declares an abstract base type with only a protected, empty constructor, so it holds no state
 * and can only be built through a subclass.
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
