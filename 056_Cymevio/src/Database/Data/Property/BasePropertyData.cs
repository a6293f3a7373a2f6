/*
 * Empty class whose only member is a parameterless constructor that does nothing.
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
