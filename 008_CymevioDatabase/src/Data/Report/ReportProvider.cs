/*
 * Declares an abstract base type that only subclasses can construct.
 */
namespace Cymevio.Database.Data.Report {
    public abstract class ReportProvider {
        protected ReportProvider() {
        }
    }
}
