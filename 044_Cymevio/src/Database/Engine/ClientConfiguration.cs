/*
 * Settings that GenericProxies reads to build requests and to serialize outgoing or incoming
 * bodies.
 */
namespace Cymevio.Database.Engine
{
    public class ClientConfiguration
    {
        public string ContentType { get; set; }
        public string Accept { get; set; }
        /// <summary>
        /// When true, requests share one cookie container per host.
        /// </summary>
        public bool RequrieSession { get; set; }
        public ISerializerAdapter OutBoundSerializerAdapter { get; set; }
        public ISerializerAdapter InBoundSerializerAdapter { get; set; }
    }
}
