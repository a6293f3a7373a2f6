/*
 * Declares the contract for driving one map-reduce worker node: connection state, setup and work
 * calls, status queries, fetching results, and cancel and release. Disposing the client releases
 * the node.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.ServiceModel;
using Cymevio.Atomic.Core;
using Cymevio.Atomic.Core.Data;
using Cymevio.Atomic.Data;

namespace Cymevio.Atomic.Client
{
    public interface IMapReduceClusterClient : IDisposable
    {
        /// <summary>
        /// Read-only here, though the implementing class also has a setter.
        /// </summary>
        MapReduceClusterClient.NodeTypes NodeType { get; }
        
        /// <summary>
        /// Connection
        /// </summary>
        NodeConnection Connection { get; set; }

        /// <summary>
        /// StatusMessage
        /// </summary>
        string StatusMessage { get; set; }

        /// <summary>
        /// Id
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// RemoteAddress
        /// </summary>
        string RemoteAddress { get; }

        /// <summary>
        /// IsConnected
        /// </summary>
        bool IsConnected { get; }

        IClientChannel ClientChannel { get; }

        /// <summary>
        /// In MapReduceClusterClient, false means no proxy existed and nothing was sent.
        /// </summary>
        bool DoWork(string sessionId,string jobId, Stream data, Stream metaData, AtomicConfig jobConfig, List<string> codeList, string mapCode);

        DataSet DoReduce(string sessionId,ReducerContext context, DataSet mapResult);

        /// <summary>
        /// Cancel
        /// </summary>
        void Cancel(string SessionId);

        /// <summary>
        /// The implementing class reports a failed query as ConnectionStatus.Error instead of
        /// throwing.
        /// </summary>
        ConnectionStatus GetClientStatus(string sessionId);

        WorkerStatus GetJobStatus(string jobId);

        /// <summary>
        /// GetResult
        /// </summary>
        /// <param name="jobId"></param>
        /// <returns></returns>
        DataSet GetResult(string jobId);

        /// <summary>
        /// SetFree
        /// </summary>
        void SetFree();

        /// <summary>
        /// MapReduceClusterClient answers true whenever its channel is not open.
        /// </summary>
        bool IsFree();

        bool CanWork(string sessionId);

        bool Init(string sessionId, AtomicConfig jconfig, byte[] assStream);
    }
}
