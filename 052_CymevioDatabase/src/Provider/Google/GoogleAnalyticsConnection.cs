/*
 * Builds a connection whose inherited MemDbEngine is a MemoryDatabase wrapped around a new
 * GoogleAnalyticsClient, so each connection gets its own client.
 */
namespace Cymevio.Database.Provider.Google
{
    using Cymevio.Common.Utility;
    using Cymevio.Common.XmlClient;
    using Cymevio.Database.Client.Google;
    using Cymevio.Database.Engine;
    using Cymevio.Database.Provider.Engine.Object;

    public class GoogleAnalyticsConnection : XmlDbConnection
    {
        public GoogleAnalyticsConnection(string connectionString)
        {
            GoogleAnalyticsClient client = new GoogleAnalyticsClient();
            MemDbEngine = new MemoryDatabase(client);
        }
    }
}
