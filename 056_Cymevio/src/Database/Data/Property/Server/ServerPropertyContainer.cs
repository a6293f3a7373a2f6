/*
 * Property container subtype that adds nothing beyond the inherited dictionary and name.
 */
namespace Cymevio.Database.Data.Property.Server
{
    public class ServerPropertyContainer : BasePropertyContainer
    {
        public ServerPropertyContainer()
        {

        }
    }
}
