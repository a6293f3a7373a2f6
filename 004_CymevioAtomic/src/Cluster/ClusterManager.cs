/*
 * Keeps the set of map-reduce cluster nodes, their saved configuration, and the list of usable
 * clients. Adding a node to or removing one from ConnectionContainer.Connections creates or drops
 * a tracked client and rewrites ClusterConfig.xml under the user's application data folder.
 * Connect, Disconnect and Deactivate only record a requested status. A BackgroundWorker loop runs
 * ConnectToClients every five seconds to act on those requests, reach pending nodes and rebuild
 * the Clients snapshot. Each change is sent as a ClientResponse through the worker's progress
 * reporting, which raises OnClusterEvent. Only Instance() loads the configuration and starts the
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.Concurrent;
using System.IO;
using Cymevio.Atomic.Data;
using Cymevio.Atomic.Logic;
using Cymevio.Atomic.Enums;
using Cymevio.Atomic.Core.Services;
using Cymevio.Atomic.Client;
using System.Windows.Forms;
using Cymevio.Atomic.Core;
using System.Threading;
using System.ComponentModel;
namespace Cymevio.Atomic.Cluster
{
    public class ClusterManager:IDisposable
    {
        /// <summary>
        /// Signature of OnClusterEvent. The source is the BackgroundWorker that posted the
        /// progress, not the manager.
        /// </summary>
        public delegate void ClusterEventHandler(object source, ClientResponse response);
        public event ClusterEventHandler OnClusterEvent;
        
        
        
        /// <summary>
        /// The single shared instance, created lazily by Instance().
        /// </summary>
        static ClusterManager clientManager;
        private ClusterConfiguration _ConnectionContainer = new ClusterConfiguration();
        /// <summary>
        /// False until the first ConnectToClients pass has run; that pass also creates the local
        /// DefaultNode client.
        /// </summary>
        bool initialize = false;
        /// <summary>
        /// True while UpdateClients rebuilds Clients, which tells readers the snapshot may be empty
        /// or partial at that moment.
        /// </summary>
        public bool WaitForClientUpdates=false;
        /// <summary>
        /// A bare file name until InitConfig joins it to productWorkspace.
        /// </summary>
        private string conFile = @"ClusterConfig.xml";
        /// <summary>
        /// Nodes taking part in the current pass, cleared and refilled by every ConnectToClients
        /// call.
        /// </summary>
        private readonly ConcurrentDictionary<NodeConnection, MapReduceClusterClient> Connections = new ConcurrentDictionary<NodeConnection, MapReduceClusterClient>();
        /// <summary>
        /// Working list of clients in use. UpdateClients copies it into outClients.
        /// </summary>
        private readonly List<IMapReduceClusterClient> inclients = new List<IMapReduceClusterClient>();
        /// <summary>
        /// Published snapshot keyed by client Id, exposed as Clients.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, IMapReduceClusterClient> outClients = new ConcurrentDictionary<Guid, IMapReduceClusterClient>();
        private string productWorkspace = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Cymevio Software\Atomic");
        BackgroundWorker backWorker;
        /// <summary>
        /// Every tracked remote node mapped to its client, whether or not it is connected. Filled
        /// by AddClient; entries are removed only in RemoveClient.
        /// </summary>
        private readonly ConcurrentDictionary<NodeConnection, MapReduceClusterClient> TotalConnections = new ConcurrentDictionary<NodeConnection, MapReduceClusterClient>();
        public ClusterManager()
        {

            // Only prepares the worker; loading the configuration and starting the loop happen in
            // Instance().
            InitBackWorker();

        }

        public ConcurrentDictionary<Guid, IMapReduceClusterClient> Clients
        {
            get { return outClients; }

        }

        public ClusterConfiguration ConnectionContainer
        {
            get
            {
                return _ConnectionContainer;
            }
            set { _ConnectionContainer = value; }
        }

        public void Dispose() {
            foreach (var ele in Clients.Values) {
            }
        }


        /// <summary>
        /// The first call builds the manager, loads the saved nodes and starts the five-second
        /// loop. Later calls return the same object.
        /// </summary>
        public static ClusterManager Instance()
        {
            if (clientManager == null)
            {

                
                clientManager = new ClusterManager();
                clientManager.InitConfig();
                clientManager.backWorker.RunWorkerAsync();

            }
            return clientManager;


        }

        /// <summary>
        /// Keeps tracked clients in step with edits to the node list, skipping the DefaultNode
        /// entry, and then saves the whole configuration.
        /// </summary>
        private void Connections_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Assumes one item per event: an Add reads the new node by NewStartingIndex, and a
                // Remove below takes only OldItems[0].
                NodeConnection conn = ConnectionContainer.Connections[e.NewStartingIndex];
                if (conn.Address != "DefaultNode")
                {
                    AddClient(conn);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                NodeConnection conn = (NodeConnection)e.OldItems[0];
                if (conn.Address != "DefaultNode")
                {
                    RemoveClient(conn);
                }

            }

            try
            {
                // Runs after every add or remove, so adding the DefaultNode on the first pass also
                // rewrites the file. A failed write is caught and the in-memory list keeps the
                // change.
                XmlUtility.SerializeXml<ClusterConfiguration>(ConnectionContainer, conFile);
            }
            catch (System.Exception ex)
            {
                
            }


        }

        /// <summary>
        /// Replaces the Clients snapshot with the current working list. When two clients share an
        /// Id, TryAdd keeps the first.
        /// </summary>
        public void UpdateClients() {
            WaitForClientUpdates = true;

            outClients.Clear();

            foreach (IMapReduceClusterClient ele in inclients)
            {
                outClients.TryAdd(ele.Id, ele);
            }

            WaitForClientUpdates = false;
        }


        /// <summary>
        /// Prefixes conFile with the workspace path, creates the folder if needed, then loads the
        /// saved nodes or writes a new file.
        /// </summary>
        public void InitConfig()
        {
            conFile = Path.Combine(productWorkspace, conFile);

            if (!Directory.Exists(productWorkspace))
            {
                Directory.CreateDirectory(productWorkspace);
            }



            // Subscribed before loading so each node copied from the file goes through
            // Connections_CollectionChanged, which adds its client and re-saves the file.
            ConnectionContainer.Connections.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Connections_CollectionChanged);

            if (File.Exists(conFile))
            {
                try
                {
                    ClusterConfiguration lstContainer = XmlUtility.DeserializeXml<ClusterConfiguration>(conFile);
                    foreach (NodeConnection conn in lstContainer.Connections)
                    {

                        // Saved DefaultNode entries are dropped because the first loop pass adds a
                        // fresh local node with a fixed Id.
                        if (conn.Address != "DefaultNode")
                        {
                            ConnectionContainer.Connections.Add(conn);
                        }

                    }
                    lstContainer.Connections.Clear();

                }
                catch (Exception ex)
                {
                }
            }
            else
            {
                // No file yet, so the current list is written out so that later loads find one.
                XmlUtility.SerializeXml<ClusterConfiguration>(ConnectionContainer, conFile);



            }

            // Nodes already tracked through the CollectionChanged path hit the ContainsKey check
            // in AddClient, so no node gets a second client.
            foreach (NodeConnection conn in ConnectionContainer.Connections)
            {

                AddClient(conn);

            }


        }

        /// <summary>
        /// Registers a node with a new MapReduceClusterClient so the loop will try to connect it. A
        /// node already tracked is left alone and still returns true. A node whose Client is
        /// already set returns false with no client created, though its status may already have
        /// been changed. Any exception also returns false.
        /// </summary>
        private Boolean AddClient(NodeConnection conn)
        {
            try
            {

                if (!TotalConnections.ContainsKey(conn))
                {
                    // Deactiveted and Connected are kept as loaded. Any other status, for example
                    // Disconnected from the saved file, becomes Connect so the next pass attempts
                    // a connection.
                    if ((conn.Status != ConnectionStatus.Deactiveted) && (conn.Status != ConnectionStatus.Connected))
                    {
                        conn.Status = ConnectionStatus.Connect;
                    }

                    if (conn.Client != null)
                    {
                        return false;
                    }
                    MapReduceClusterClient dbClient = new MapReduceClusterClient(conn.Address);
                    dbClient.Id = conn.Id;
                    TotalConnections.TryAdd(conn, dbClient);
                    dbClient.Connection = conn;
                    // Announces Add before any connection attempt; a Connect report follows from
                    // the loop once the node is reached.
                    ReportProgress(conn,dbClient, ClientResponse.Status.Add);

                }

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Stops tracking the node matched by ==: removes it from TotalConnections, disconnects its
        /// client if connected, drops it from the working list, republishes Clients and reports
        /// Remove. Returns true when nothing matches, and false for the DefaultNode (after a
        /// message box) or on any exception.
        /// </summary>
        public Boolean RemoveClient(NodeConnection gid)
        {
            try
            {
                foreach (NodeConnection con in TotalConnections.Keys)
                {
                    if (con == gid)
                    {
                        if (con.Address == "DefaultNode")
                        {
                            MessageBox.Show("Could not remove the default node");
                            return false;
                        }
                        MapReduceClusterClient outValue = null;
                        TotalConnections.TryRemove(con, out outValue);
                        if (outValue.IsConnected)
                        {
                            outValue.Disonnect();
                        }
                        inclients.Remove(outValue);
                        UpdateClients();
                        ReportProgress(con,outValue, ClientResponse.Status.Remove);
                        break;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Connect, Deactivate and Disconnect only record the request on the node. The next loop
        /// pass, within about five seconds, carries it out and reports the result.
        /// </summary>
        public void Connect(NodeConnection id)
        {
            ConnectDisConnect(id, false, true);
        }
        public void Deactivate(NodeConnection id)
        {
            ConnectDisConnect(id, true);
        }

        public void Disconnect(NodeConnection id)
        {
            ConnectDisConnect(id, false,false);
        }

       /// <summary>
       /// Sets Deactivete when deactivate is true, otherwise Disconnect or Connect depending on
       /// connect. Nodes not in TotalConnections are ignored.
       /// </summary>
       private void ConnectDisConnect(NodeConnection gid, Boolean deactivate,Boolean connect=true)
        {
            foreach (NodeConnection con in TotalConnections.Keys)
            {
                if (con == gid)
                {
                    if (deactivate)
                    {
                        con.Status = ConnectionStatus.Deactivete;
                    }
                    else if (!connect)
                    {
                        con.Status = ConnectionStatus.Disconnect;
                    }
                    else
                    {
                        // A Disconnected or Deactiveted node set back to Connect re-enters the
                        // next pass, because only those two final statuses are filtered out there.
                        con.Status = ConnectionStatus.Connect;
                    }
                    break;
                }
            }
          
        }


        /// <summary>
        /// One pass of the loop. It rebuilds Connections from tracked nodes that are not in a final
        /// state. For each remote node it either carries out a pending Disconnect or Deactivete, or
        /// tries to connect a node that is not yet Connected, updating inclients and reporting each
        /// change. Finally it republishes Clients if needed and posts a node count.
        /// </summary>
        private void ConnectToClients()
        {
            Boolean clientIsChanged = false;

            Connections.Clear();

            if (!initialize)
            {
                // First pass only. The local node gets a fixed Id and is added to the node list,
                // which saves the file but creates no tracked client. Its DefaultClusterClient
                // goes straight into the working list.
                NodeConnection localCon = new NodeConnection("DefaultNode");
                localCon.Id = new Guid("1af754ba-a865-4bd4-ab4f-1bc044c20446");// fixed id for local client
                localCon.Status = ConnectionStatus.Connected;
                ConnectionContainer.Connections.Add(localCon);


                DefaultClusterClient DefaultClient = new DefaultClusterClient("DefaultClient");
                DefaultClient.Connection = localCon;
                localCon.Client = DefaultClient;
                DefaultClient.NodeType = MapReduceClusterClient.NodeTypes.Local;
                inclients.Add(DefaultClient);
                Connections.TryAdd(localCon, DefaultClient);
                ReportProgress(localCon, DefaultClient, ClientResponse.Status.Connect);
            }
            foreach (NodeConnection con in TotalConnections.Keys)
            {
                // Final states are excluded. For example, a node set to Disconnected on the last
                // pass is skipped until Connect puts it back to Connect.
                if ((con.Status != ConnectionStatus.Disconnected) && (con.Status != ConnectionStatus.Deactiveted))
                {
                    MapReduceClusterClient dbClient = TotalConnections[con];
                    Connections.TryAdd(con, dbClient);
                }
            }
            List<IMapReduceClusterClient> lostClients = new List<IMapReduceClusterClient>();
            foreach (NodeConnection conn in Connections.Keys)
            {
                if (conn.Address != "DefaultNode")
                {

                    if ((conn.Status == ConnectionStatus.Connect) || (conn.Status == ConnectionStatus.Connected) || (conn.Status == ConnectionStatus.Disconnect) || (conn.Status == ConnectionStatus.Deactivete) || (conn.Status == ConnectionStatus.Error))
                    {
                        MapReduceClusterClient client = Connections[conn];
                        {
                            // A pending user request: disconnect if needed, then move to the
                            // matching final state so the node drops out of later passes.
                            if ((conn.Status == ConnectionStatus.Deactivete) || (conn.Status == ConnectionStatus.Disconnect))
                            {
                                
                                if (client.IsConnected)
                                {
                                    client.Disonnect();
                                }

                                if (conn.Status == ConnectionStatus.Disconnect)
                                {
                                    conn.Status = ConnectionStatus.Disconnected;
                                    
                                    client.StatusMessage = "Disconnected from:" + client.RemoteAddress + ". User is disconnected.";
                                    ReportProgress(conn, client, ClientResponse.Status.Disconnect);
                                }
                                else
                                {
                                    conn.Status = ConnectionStatus.Deactiveted;
                                    client.StatusMessage = "Disconnected from:" + client.RemoteAddress + ". User deactivated the connection.";
                                    ReportProgress(conn, client, ClientResponse.Status.Disconnect);
                                }

                                clientIsChanged = true;
                                inclients.Remove(client);
                            }
                            else if((!client.IsConnected) || (conn.Status!=ConnectionStatus.Connected))
                            {
                                // The node is pending or its client has dropped, so a connection
                                // is tried. On success it is added to the working list at most
                                // once, by Id, and marked Connected.
                                if (client.Connect())
                                {
                                    if (!IsAlreadyUse(client)) {
                                        inclients.Add(client);
                                        clientIsChanged = true;
                                        conn.Status = ConnectionStatus.Connected;
                                        ReportProgress(conn, client, ClientResponse.Status.Connect);
                                    }
                                }
                                else
                                {
                                    // The node was Connected but is now unreachable, so the loss
                                    // is reported. Its status stays Connected, so it remains
                                    // eligible on later passes.
                                    if (conn.Status == ConnectionStatus.Connected)
                                    {
                                        client.Disonnect();
                                        client.StatusMessage = "Connection is lost. Disconnected from:" + client.RemoteAddress + ". " + client.StatusMessage;

                                        clientIsChanged = true;

                                        ReportProgress(conn, client, ClientResponse.Status.Disconnect);
                                    }

                                    // A failed node of any status leaves the working list.
                                    inclients.Remove(client);
                                    clientIsChanged = true;
                                   
                                }
                            }
                        }
                    }
                   
                }
            }

            //We remove the lostClients
            foreach (IMapReduceClusterClient lclient in lostClients)
            {
                inclients.Remove(lclient);
                clientIsChanged = true;
                ReportProgress(lclient.Connection, lclient, ClientResponse.Status.Remove);
            }

            // Republish on the first pass, so the local client appears, or whenever the working
            // list may have changed.
            if( (!initialize) || clientIsChanged)
            {
                UpdateClients();          
            }

            initialize = true;
            ClientResponse cv = new ClientResponse();
            cv.Msg = "Connected Nodes:" + outClients.Count;
            // Percent 100 marks the summary message, whose status stays None; per-node reports use
            // -1.
            backWorker.ReportProgress(100,cv);
        }



        private Boolean IsAlreadyUse(IMapReduceClusterClient uri)
        { /// Check whether given uri exist in enableclient list
            foreach (IMapReduceClusterClient client in inclients)
            {
                // Matching by Id means a second client object for the same node is not added.
                if (((MapReduceClusterClient)client).Id == uri.Id)
                {
                    return true;
                }
               
            }
            return false;
        }


        private void InitBackWorker()
        {
            if (backWorker == null)
            {
                backWorker = new BackgroundWorker();
                // Reporting must be enabled because every cluster event travels through
                // ReportProgress. The handlers are attached only once, guarded by the null check.
                backWorker.WorkerReportsProgress = true;
                backWorker.WorkerSupportsCancellation = true;
                backWorker.DoWork += backWorker_DoWork;
                backWorker.RunWorkerCompleted += backWorker_RunWorkerCompleted;
                backWorker.ProgressChanged += backWorker_ProgressChanged;
            }

        }

        /// <summary>
        /// Runs through BackgroundWorker progress, so subscribers are called on the synchronization
        /// context that was current when Instance() first started the worker, such as a WinForms UI
        /// thread.
        /// </summary>
        void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (OnClusterEvent != null)
            {
                   // The cast holds because both ReportProgress calls in this class pass a
                   // ClientResponse.
                   OnClusterEvent(sender, (ClientResponse)e.UserState);
            }
        }



        void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Never returns. An exception in one pass is caught, and the next pass starts after the
        /// 5000 ms sleep.
        /// </summary>
        void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {

                try
                {

                    ConnectToClients();

                }
                catch (System.Exception ex)
                {
                }
                

                
                Thread.Sleep(5000);

            }
        }


        /// <summary>
        /// Captures one node event. Msg is the client's StatusMessage at the moment of the call,
        /// and the percent value -1 marks it as a per-node report.
        /// </summary>
        private void ReportProgress(NodeConnection con, IMapReduceClusterClient mrClient, ClientResponse.Status status)
        {
            ClientResponse response = new ClientResponse();
            response.Uri = con.Address;
            response.Id = con.Id;
            response.ConnectionStatus = status;
            response.Msg = mrClient.StatusMessage;
            response.NodeConn = con;
            backWorker.ReportProgress(-1, response);
        }

    }
}
