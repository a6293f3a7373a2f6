/*
 * Composes a Server=host:port;Database;UID;PWD connection string from the inherited Host, Port,
 * DatabaseName, Username and Password.
 */
namespace Cymevio.Database.Provider.Data.Connection
{
    public class  ExcelConnectionInfo:DbConnectionInfo
    {
        public override void ToConnectionString()
        {
            string strCon = string.Format("Server={0}:{1};Database={2};UID={3};PWD={4};", new object[]{
                Host,
                Port,
                DatabaseName,
                Username,
                Password});
            this.ConnectionString = strCon; 
        }
    }
}
