/*
 * Holds BaseCommandGroup, an empty internal class with a parameterless constructor.
 */
namespace Cymevio.Business.Framework
{
    class BaseCommandGroup
    {
        public BaseCommandGroup()
        {
            
        }
    }
}
