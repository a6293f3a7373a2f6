/*
 * MySQL server property container subtype that adds no members of its own.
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
