/*
 * Declares an empty options class whose constructor does no work.
 */
namespace Cymevio.Database.Core.Data.Options {
    public class DataExportOptions {
        public DataExportOptions() {
        }
    }
}
