/*
 * Provides an OLE DB connection info type whose connection-string builder does nothing.
 */
namespace Cymevio.Database.Provider.Data.Connection.Db
{
    public class OleDbConnectionInfo : DbConnectionInfo
    {
        public override void ToConnectionString()
        {
        }
    }
}
