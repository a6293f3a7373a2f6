/*
 * Carries one cluster notification: the node it concerns (Id, NodeConn, Uri), what happened to it
 * as a Status value, and a text message. ClusterManager builds these and hands them to
 * OnClusterEvent handlers.
 */
using System;
using Cymevio.Atomic.Enums;
using Cymevio.Atomic.Data;
namespace Cymevio.Atomic.Client
{
    public class ClientResponse
    {
        public Guid Id;
        public NodeConnection NodeConn;
        public string Address = string.Empty;
        public Status ConnectionStatus = Status.None;
        public string Msg = string.Empty;
        public string Name = string.Empty;
        public string Uri = string.Empty;
        /// <summary>
        /// Int-backed values. None is the default for a response about no node change, such as the
        /// periodic node-count summary.
        /// </summary>
        public enum Status :int
        {
            Add=0,
            Connect = 1,
            Disconnect = 2,
            Lost = 3,
            Remove = 4,
            None=5
        }
    }
}
