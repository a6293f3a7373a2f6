namespace Cymevio.Common.XmlClient
{
    /// <summary>
    /// Base of the connections whose queries run against a memory database.
    /// </summary>
    public class XmlDbConnection
    {
        public MemoryDatabase MemDbEngine { get; set; }
    }
}
