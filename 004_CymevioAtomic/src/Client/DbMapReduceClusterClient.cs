/*
 * Subclass of MapReduceClusterClient that adds no behaviour of its own and only passes the node
 * address to the base constructor.
 */
using System.ServiceModel;
using Cymevio.Atomic.Core.Plugin;
using Cymevio.Atomic.Core;
using Cymevio.Atomic.Enums;
using System.ServiceModel.Channels;

using System.ServiceModel.Description;
using System.ServiceModel.Configuration;
using Cymevio.Atomic.Data;
using Cymevio.Atomic.Core.Services;
using Cymevio.Atomic.Core.Exceptions;
namespace Cymevio.Atomic.Client
{
    public class DbMapReduceClusterClient:MapReduceClusterClient
    {
        /// <summary>
        /// The address is passed through unchanged.
        /// </summary>
        public DbMapReduceClusterClient(string  address):base(address)
        {
            
        }
    }
}
