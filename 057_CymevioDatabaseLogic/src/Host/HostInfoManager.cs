/*
 * Empty common base type shared by several of the database-specific host info managers.
 */
namespace Cymevio.Database.Logic.Host
{
    public class HostInfoManager
    {
        public HostInfoManager()
        {
        }
    }
}
