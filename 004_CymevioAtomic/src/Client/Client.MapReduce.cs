/*
 * Wraps a WCF channel to a remote map-reduce worker service so that one cluster node can be driven
 * from the client side. Connect builds a streamed NetTcp channel factory, opens a proxy and pings
 * it. Every later call (Init, CanWork, DoWork, the status queries, GetResult, Cancel, SetFree)
 * goes through that one proxy, and many of them write the shared Connection.Status, so Connection
 * must be assigned before they run. Several methods catch remote failures and copy the message
 * into StatusMessage instead of throwing; DoWork, DoReduce, CanWork and Init let them propagate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Cymevio.Atomic.Core;
using Cymevio.Atomic.Core.Data;
using Cymevio.Atomic.Core.Interfaces;
using Cymevio.Atomic.Core.Logic;
using Cymevio.Atomic.Data;

namespace Cymevio.Atomic.Client
{
    public class MapReduceClusterClient : IMapReduceClusterClient
    {
        private string address = string.Empty;
        private NodeTypes _ClientType;
        internal ChannelFactory<IDbMapReduceService> _channelFactory;
        /// <summary>
        /// Used by GetResult to turn the compressed result stream from the service back into a
        /// DataSet.
        /// </summary>
        private readonly DataSetCompressor compressor = new DataSetCompressor();
        /// <summary>
        /// Random for each instance until the Id setter replaces it.
        /// </summary>
        private Guid id = Guid.NewGuid();
        /// <summary>
        /// Written only by the IsConnected setter; the getter probes the service instead of reading
        /// this.
        /// </summary>
        private bool isConnected;
        /// <summary>
        /// Proxy created by Connect; null before connecting and after a failed ping in IsConnected
        /// or a Dispose.
        /// </summary>
        internal IDbMapReduceService dbMapReduceService;
        
        /// <summary>
        /// Same object as dbMapReduceService, cast so it can be opened and closed and its state
        /// read.
        /// </summary>
        private IClientChannel _clientChannel;
        private string remoteAddress = string.Empty;
        private string statusMsg = string.Empty;


        /// <summary>
        /// Address and RemoteAddress start equal; the parameterless Connect uses Address, while
        /// RemoteAddress only appears in status messages.
        /// </summary>
        public MapReduceClusterClient(string address)
        {
            this.Address = address;
            this.RemoteAddress = address;
        }

        public string Address
        {
            get => address;

            set => address = value;
        }

        public NodeConnection Connection { get; set; }

        public NodeTypes NodeType
        {
            get => _ClientType;
            set => _ClientType = value;
        }

        public Guid Id
        {
            get => id;

            set => id = value;
        }

        public bool IsConnected
        {
            get
            {
                // No proxy means Connect never succeeded or the proxy was already dropped.
                if (this.dbMapReduceService == null)
                    return false;
                try
                {
                    // A real round trip to the service; a broken or faulted channel throws here.
                    this.dbMapReduceService.Ping();
                }
                catch (Exception ec)
                {
                    this.StatusMessage = ec.Message;
                    // Aborting the factory and clearing the proxy makes later DoWork, CanWork and
                    // Init return false until Connect runs again.
                    _channelFactory.Abort();

                    dbMapReduceService = null;
                    return false;
                }

                // Even after a successful ping, true is returned only while the channel reports
                // Opened.
                if (ClientChannel.State == CommunicationState.Opened)
                    return true;
                return false;

            }

            set => this.isConnected = value;
        }

        public string StatusMessage
        {
            get => statusMsg;

            set => statusMsg = value;
        }

        public IClientChannel ClientChannel
        {
            get => _clientChannel;

            set => _clientChannel = value;
        }

        public string RemoteAddress
        {
            get => remoteAddress;

            set => remoteAddress = value;
        }


        /// <summary>
        /// Forwards the context and map result to the service; jobId is not sent on, and remote
        /// errors are not caught.
        /// </summary>
        public DataSet DoReduce(string jobId, ReducerContext context, DataSet mapResult)
        {
            return this.dbMapReduceService.DoReduce(context,mapResult);
        }

        public virtual bool DoWork(string sessionId, string jobId, Stream data, Stream metaData, AtomicConfig jobConfig, List<string> codeList, string mapCode)
        {
            // jobConfig must be non-null, since its DataMapping is read before any connection
            // check.
            var taskContext = new MapperContext();
            
            taskContext.SessionId = sessionId;
            taskContext.JobId = jobId;
            taskContext.DataAsStream = data;
            taskContext.DataFormat = jobConfig.DataMapping.DataFormat;
            taskContext.CodeList = codeList;
            
            // With an open factory or at least a live proxy, Connection is marked Working before
            // the call; exceptions from the service reach the caller.
            if (_channelFactory != null && _channelFactory.State == CommunicationState.Opened)
            {
                Connection.Status = ConnectionStatus.Working;
                this.dbMapReduceService.DoWork(taskContext);
                return true;
            }
            if (dbMapReduceService != null)
            {
                Connection.Status = ConnectionStatus.Working;
                dbMapReduceService.DoWork(taskContext);
                return true;
            }
            // False means there is no proxy, so nothing was sent.
            return false;
        }

        /// <summary>
        ///     GetResult
        /// </summary>
        /// <param name="jobId"></param>
        /// <returns></returns>
        public DataSet GetResult(string jobId)
        {
            try
            {
                // The service returns an object whose Result stream holds a compressed DataSet.
                var result = this.dbMapReduceService.GetResult(jobId);
                return compressor.DecompressFromStream(result.Result);
            }
            catch (Exception ec)
            {
                this.StatusMessage = ec.Message;
            }

            // Reached only after a failure: the node is set back to Ready and null tells the
            // caller there is no result.
            this.Connection.Status = ConnectionStatus.Ready;
            return null;
        }

        public virtual ConnectionStatus GetClientStatus(string sessionId)
        {
            var clientStatus = WorkerStatus.Ready;
            try
            {
                if (_channelFactory != null && _channelFactory.State == CommunicationState.Opened)
                {
                    clientStatus = this.dbMapReduceService.GetClientStatus(sessionId);
                }
                else
                {
                    clientStatus = this.dbMapReduceService.GetClientStatus(sessionId);
                }
            }
            catch (Exception ec)
            {
                // A failed query is reported as Error rather than thrown.
                StatusMessage = ec.Message;
                return ConnectionStatus.Error;
            }

            // Completed becomes Finished, Ready and Working keep their names, and any other value,
            // such as Faulty, is reported as Ready.
            if (clientStatus == WorkerStatus.Completed)
                return ConnectionStatus.Finished;
            else
            if (clientStatus == WorkerStatus.Ready)
                return ConnectionStatus.Ready;
            else
            if (clientStatus == WorkerStatus.Working)
                return ConnectionStatus.Working;
            else
                return ConnectionStatus.Ready;
        }

        /// <summary>
        /// Returns the worker's own status; a failed call yields Faulty, with the message kept in
        /// StatusMessage.
        /// </summary>
        public virtual WorkerStatus GetJobStatus(string jobId)
        {
            var clientStatus = WorkerStatus.Ready;
            clientStatus = WorkerStatus.Working;
            try
            {
                if (_channelFactory != null && _channelFactory.State == CommunicationState.Opened)
                {
                    clientStatus = this.dbMapReduceService.GetJobStatus(jobId);
                }
                else
                {
                    clientStatus = this.dbMapReduceService.GetJobStatus(jobId);
                }
                return clientStatus;
            }
            catch (Exception ec)
            {
                StatusMessage = ec.Message;
                return WorkerStatus.Faulty;
            }
        }

        public virtual void SetFree()
        {
            try
            {
                // The release request, sent with an empty id, goes out only while the factory is
                // Opened; a failure marks Connection as Error.
                if (_channelFactory.State == CommunicationState.Opened)
                {
                    this.dbMapReduceService.SetFree("");
                }
            }
            catch (Exception ec)
            {
                StatusMessage = ec.Message;
                Connection.Status = ConnectionStatus.Error;
            }
        }

        public virtual bool IsFree()
        {
            try
            {
                if (_channelFactory.State == CommunicationState.Opened)
                {
                    return this.dbMapReduceService.IsFree();
                }
            }
            catch (Exception ec)
            {
                StatusMessage = ec.Message;
                return false;
            }

            // A factory that is not Opened counts as free without asking the service; only a
            // failed call returns false.
            return true;
        }

        public virtual void Dispose()
        {
            // Frees the worker, closes the channel and drops the proxy; if any step throws, the
            // rest are skipped and only the message is kept.
            try
            {
                this.dbMapReduceService.SetFree("");
                _clientChannel.Close();
                dbMapReduceService = null;
            }
            catch (Exception ec)
            {
                StatusMessage = ec.Message;
            }
        }

        /// <summary>
        /// Cancel
        /// </summary>
        /// <param name="jobId"></param>
        public void Cancel(string jobId)
        {
            try
            {
                // Cancel and SetFree both receive the same jobId; Connection returns to Ready only
                // when both succeed.
                this.dbMapReduceService.Cancel(jobId);
                this.dbMapReduceService.SetFree(jobId);
                Connection.Status = ConnectionStatus.Ready;
            }
            catch (Exception ec)
            {
                this.StatusMessage = ec.Message;
            }
        }

        ~MapReduceClusterClient()
        {
            // A finalizer must not let exceptions escape, so any error while disposing the channel
            // is swallowed.
            try
            {
                if (_clientChannel != null)
                    _clientChannel.Dispose();
            }
            catch (Exception)
            {
            }
        }
        public virtual bool Connect()
        {
            return Connect(Address);
        }

        /// <summary>
        /// Builds a binary-encoded, streamed TCP binding; Connect creates its own NetTcpBinding
        /// instead of calling this.
        /// </summary>
        public static System.ServiceModel.Channels.Binding CreateStreamingBinding()
        {
            // create a streaming binding with tweaks

            var transport = new TcpTransportBindingElement();
            var encoding = new BinaryMessageEncodingBindingElement();

            transport.TransferMode = TransferMode.Streamed;

            return new CustomBinding(encoding, transport);
        }

        public virtual bool Connect(string address)
        {
            var host = string.Empty;

            try
            {
                var svcType = "TableMapReduceService";
                
                var baseAddress = new Uri(address);
                var svcAddress = new Uri(baseAddress, svcType);

                var basicBinding = new BasicHttpBinding();
                basicBinding.MaxReceivedMessageSize = int.MaxValue;
                basicBinding.MaxBufferSize = int.MaxValue;
                basicBinding.MaxBufferPoolSize = int.MaxValue;
                basicBinding.TransferMode = TransferMode.Streamed;
                basicBinding.ReaderQuotas.MaxDepth = 64;
                basicBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                basicBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                basicBinding.ReaderQuotas.MaxBytesPerRead = 4096;
                basicBinding.ReaderQuotas.MaxNameTableCharCount = 16384;
                basicBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                basicBinding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
                basicBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                basicBinding.ReaderQuotas.MaxDepth = int.MaxValue;
                basicBinding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;

                // allow for large data streaming
                
                var netTcpBinding = new NetTcpBinding();
                // Streamed transfer with an int.MaxValue message limit lets large data pass in one
                // message, and a CloseTimeout of TimeSpan.MaxValue lets Close wait without limit.
                netTcpBinding.TransferMode = TransferMode.Streamed;
                netTcpBinding.MaxReceivedMessageSize = int.MaxValue;
                netTcpBinding.CloseTimeout = TimeSpan.MaxValue;

                // The endpoint is the given address itself.
                var epAddr = new EndpointAddress(baseAddress);

                _channelFactory = new ChannelFactory<IDbMapReduceService>(netTcpBinding, epAddr);
                // The Faulted handler is empty, so a faulted factory is only noticed by the next
                // IsConnected ping or failed call.
                _channelFactory.Faulted += new EventHandler(channelFactory_Faulted);
                
                dbMapReduceService = (IDbMapReduceService)_channelFactory.CreateChannel();
                // The proxy is also the client channel, so opening it here opens the connection
                // the proxy uses.
                _clientChannel = (IClientChannel) dbMapReduceService;
                _clientChannel.Open();
                // Opening alone does not prove the service answers; if the ping throws, Connect
                // reports failure.
                dbMapReduceService.Ping();
				IsConnected = true;
                
                StatusMessage = "Connected to:" + RemoteAddress;
                var state = _clientChannel.State;
                // Connection must be set before Connect, because both this line and the catch
                // write its Status.
                Connection.Status = ConnectionStatus.Ready;
                return true;
            }
            catch (Exception ec)
            {
                // Records the reason and returns false instead of throwing.
                StatusMessage = "Connection Failed to:" + RemoteAddress +" Message:"+ ec.Message;
                Connection.Status = ConnectionStatus.Error;
            }

            return false;
        }

        internal virtual void CreateChannelFactory()
        {

        }

        private void channelFactory_Faulted(object sender, EventArgs e)
        {
            
        }

        public virtual void Disonnect()
        {
            // Cancels with an empty id, frees the worker, marks Connection Ready and closes the
            // factory; an exception skips every remaining step, including the IsConnected
            // assignment, which only stores a flag.
            try
            {
                if (_channelFactory != null)
                {
                    dbMapReduceService.Cancel(String.Empty);
                    dbMapReduceService.SetFree("");
                    Connection.Status = ConnectionStatus.Ready;
                    _channelFactory.Close();
                }


				IsConnected = false;
            }
            catch (Exception ec)
            {
                StatusMessage = ec.Message;
            }
        }

        public bool CanWork(string sessionId)
        {
            if (dbMapReduceService != null)
            {
                // Connection is marked Working before the service answers, even when the answer is
                // false.
                Connection.Status = ConnectionStatus.Working;
                return this.dbMapReduceService.CanWork(sessionId);
            }
            return false;
        }
        public bool Init(string sessionId, AtomicConfig jconfig, byte[] assStream)
        {
            // Sends the session id, config and byte array to the worker and returns true once the
            // call returns; false means there is no proxy.
            if (dbMapReduceService != null)
            {
                Connection.Status = ConnectionStatus.Working;
                this.dbMapReduceService.Init(sessionId, jconfig, assStream);
                return true;
            }
            return false;
        }

        public enum NodeTypes
        {
            Work,
            Local,
            Remote,
            Reduce
        }
    }
}
