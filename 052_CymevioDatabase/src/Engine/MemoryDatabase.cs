using Cymevio.Database.Engine;

namespace Cymevio.Common.XmlClient
{
    /// <summary>
    /// An in-memory database whose tables come from a data client (a web or file source).
    /// </summary>
    public class MemoryDatabase
    {
        private readonly IDataClient client;

        public MemoryDatabase(IDataClient client)
        {
            this.client = client;
        }
    }
}
