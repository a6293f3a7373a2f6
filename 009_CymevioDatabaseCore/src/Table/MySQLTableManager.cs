/*
 * Declares an empty class whose constructor does no work.
 */
namespace Cymevio.Database.Core.Table {
    public class MySQLTableManager {
        public MySQLTableManager() {
        }
    }
}
