/*
 * Derives from the server container without adding any state or behaviour.
 */
namespace Cymevio.Database.Data.Property.Server
{
    public class MySQLServerPropertyContainer : ServerPropertyContainer
    {
        public MySQLServerPropertyContainer()
        {
        }
    }
}
