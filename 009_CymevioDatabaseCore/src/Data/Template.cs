/*
 * Declares an empty template class whose constructor does no work.
 */
namespace Cymevio.Database.Core.Data {
    public class Template {
        public Template() {
        }
    }
}
