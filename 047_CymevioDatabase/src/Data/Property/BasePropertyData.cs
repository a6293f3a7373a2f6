/*
 * Declares an empty class with no state and a parameterless constructor.
 */
namespace Cymevio.Database.Data.Property
{
    public class BasePropertyData
    {
        public BasePropertyData()
        {
        }
    }
}
