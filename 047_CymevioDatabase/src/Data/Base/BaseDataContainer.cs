/*
 * Declares an empty class that holds no state and is built with no arguments.
 */
namespace Cymevio.Database.Data.Base
{
    public class BaseDataContainer
    {
        public BaseDataContainer()
        {
        }
    }
}
