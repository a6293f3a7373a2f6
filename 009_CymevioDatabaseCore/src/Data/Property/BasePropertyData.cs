/*
 * Declares an empty class whose constructor does no work.
 */
namespace Cymevio.Database.Core.Data.Property {
    public class BasePropertyData {
        public BasePropertyData() {
        }
    }
}
