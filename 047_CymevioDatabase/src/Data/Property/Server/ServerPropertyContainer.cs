/*
 * Derives from the base property container, adding no state; Items starts as an empty dictionary.
 */
namespace Cymevio.Database.Data.Property.Server
{
    public class ServerPropertyContainer : BasePropertyContainer
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ServerPropertyContainer()
        {
        }
    }
}
