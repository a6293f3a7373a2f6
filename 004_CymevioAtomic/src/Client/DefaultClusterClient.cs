/*
 * Represents the local node as a cluster client that makes no network calls. It counts as
 * connected from construction, acts as its own ClientChannel, and reports itself as an open
 * channel. The constructor creates a DbMapReduceService in the inherited dbMapReduceService field
 * and sets the base address to DefaultNode. Connect, Disonnect, Open, Close and Dispose succeed
 * without doing anything, and State always reads Opened. Most other channel members throw
 * NotSupportedException, so callers can rely only on the lifecycle calls. ClusterManager creates
 * one of these on its first pass and skips it in its reconnect logic.
 */
using System;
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
    public class DefaultClusterClient : MapReduceClusterClient, System.ServiceModel.IClientChannel
    {
        public DefaultClusterClient(string address)
            : base(address)
        {
            dbMapReduceService = new DbMapReduceService();
            // IsConnected is true from the start, so code that checks it before connecting or
            // disconnecting sees a live client. ClientChannel points back at this object, whose
            // channel members are defined below.
            this.IsConnected = true;
            this.ClientChannel = this;
            // Sets the inherited address. That is the value seen through a MapReduceClusterClient
            // reference, such as in ClusterManager status messages.
            base.RemoteAddress = "DefaultNode";
        }

        #region IClientChannel Members

        /// <summary>
        /// Initialization-UI members have no meaning for an in-process node and throw on any
        /// access.
        /// </summary>
        public bool AllowInitializationUI
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public IAsyncResult BeginDisplayInitializationUI(AsyncCallback callback, object state)
        {
            throw new NotSupportedException();
        }

        public bool DidInteractiveInitialization
        {
            get { throw new NotSupportedException(); }
        }

        public void DisplayInitializationUI()
        {
            throw new NotSupportedException();
        }

        public void EndDisplayInitializationUI(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public event EventHandler<UnknownMessageReceivedEventArgs> UnknownMessageReceived;

        public Uri Via
        {
            get { throw new NotSupportedException(); }
        }

        #endregion

        #region IOutputChannel Members

        public bool AllowOutputBatching
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public IInputSession InputSession
        {
            get { throw new NotSupportedException(); }
        }

        public EndpointAddress LocalAddress
        {
            get { throw new NotSupportedException(); }
        }

        public TimeSpan OperationTimeout
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public IOutputSession OutputSession
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Hides the base RemoteAddress assigned in the constructor. Reads through the channel
        /// interface get LocalNode, while reads through a MapReduceClusterClient reference get
        /// DefaultNode.
        /// </summary>
        public EndpointAddress RemoteAddress
        {
            get { return new EndpointAddress("LocalNode"); }
        }

        public string SessionId
        {
            get { throw new NotSupportedException(); }
        }

        #endregion

        #region IChannel Members

        /// <summary>
        /// No channel properties are exposed; any lookup throws rather than returning null.
        /// </summary>
        public T GetProperty<T>() where T : class
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ICommunicationObject Members

        /// <summary>
        /// Abort and all the Begin methods throw. The synchronous Open/Close overloads and
        /// EndOpen/EndClose are accepted as no-ops.
        /// </summary>
        public void Abort()
        {
            throw new NotSupportedException();
        }

        public IAsyncResult BeginClose(TimeSpan timeout, AsyncCallback callback, object state)
        {
            throw new NotSupportedException();
        }

        public IAsyncResult BeginClose(AsyncCallback callback, object state)
        {
            throw new NotSupportedException();
        }

        public IAsyncResult BeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
        {
            throw new NotSupportedException();
        }

        public IAsyncResult BeginOpen(AsyncCallback callback, object state)
        {
            throw new NotSupportedException();
        }

        public void Close(TimeSpan timeout)
        {

        }

        public void Close()
        {
            
        }

        public event EventHandler Closed;

        public event EventHandler Closing;

        public void EndClose(IAsyncResult result)
        {
            
        }

        public void EndOpen(IAsyncResult result)
        {
        }

        public event EventHandler Faulted;

        public void Open(TimeSpan timeout)
        {
            
        }

        public void Open()
        {
            
        }

        public event EventHandler Opened;

        public event EventHandler Opening;

        /// <summary>
        /// Fixed at Opened because the object has no real lifecycle; Open and Close change nothing.
        /// </summary>
        public CommunicationState State
        {
            get { return CommunicationState.Opened; }
        }

        #endregion

        #region IExtensibleObject<IContextChannel> Members

        public IExtensionCollection<IContextChannel> Extensions
        {
            get { throw new NotSupportedException(); }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Replaces the base Dispose with a no-op.
        /// </summary>
        public override void Dispose()
        {
            
        }

        #endregion

        #region IClientChannel Members


        /// <summary>
        /// Always succeeds without any network attempt, so connecting the local node can never
        /// fail.
        /// </summary>
        public override bool Connect()
        {
            return true;
        }

        /// <summary>
        /// The address argument is ignored and the result is always true.
        /// </summary>
        public override bool Connect(string address)
        {
            return true;
        }

        /// <summary>
        /// Nothing is torn down.
        /// </summary>
        public override void Disonnect()
        {
            
        }

        #endregion
    }
}
