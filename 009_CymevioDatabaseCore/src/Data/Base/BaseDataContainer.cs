/*
 * Declares an empty class whose constructor does no work.
 */
namespace Cymevio.Database.Core.Data.Base
{
    public class BaseDataContainer
    {
        public BaseDataContainer()
        {
        }
    }
}
