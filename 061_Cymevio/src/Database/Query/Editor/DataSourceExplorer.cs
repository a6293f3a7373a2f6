/*
 * Shows one database connection as a tree in a Windows Forms user control: a single host root
 * node, one child per database and, under the chosen database, folder nodes for tables (or
 * collections) and views. Connect asks the connection manager for connection data and shows a
 * progress dialog, then DoConnect swaps in a fresh provider and hands it to the
 * ApplicationManager, whose progress events arrive in AppManager_OnConnect. When that handler sees
 * Finished, it fills the tree through PopulateDatabases, closes the provider connection and passes
 * the provider to the query editor. The provider, connection data, progress dialog and folder-node
 * fields are shared by these methods, so SetEditor must run before a connection finishes or a live
 * one is dropped, as both paths call the editor. Disconnect releases the provider, tells the
 * editor and resets the tree.
 */
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Cymevio.Business.Framework.Connection;
using Cymevio.Database.Logic.Win.Dialogs;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Database.Provider.Data.Trigger;
using Cymevio.Database.Provider.Mongo.Data;
using Cymevio.Database.Query.DbConnection;
using Cymevio.Database.Shared.Win.Editor;
using Cymevio.Framework.Data;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework.Dialogs;
using Cymevio.Scripting.Editor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cymevio.Database.Query.Editor
{
    /// <summary>
    /// The designer section at the end builds the tree, a toolbar with Connect and Disconnect
    /// buttons, and the image list that every node ImageIndex below refers to.
    /// </summary>
    public class DataSourceExplorer : UserControl
    {
        #region VARIABLES

        /// <summary>
        /// Supplies new connection data through AddConnection, called with this control as owner
        /// and the current provider list.
        /// </summary>
        private ConnectionManager conManager = new ConnectionManager();
        /// <summary>
        /// Provider types offered when a connection is added; starts empty and is replaced by
        /// reference, not copied, in SetEditor.
        /// </summary>
        public List<ProviderType> Providers = new List<ProviderType>();
        private IContainer components = null;
        /// <summary>
        /// Column label of name, type name and nullability; a column named Id of type int that is
        /// not nullable shows as "Id (int, NOT NULL)".
        /// </summary>
        private const string columnFormat = "{0} ({1}, {2})";

        #endregion VARIABLES

        #region ALL PROPERTIES

        /// <summary>
        /// Builds the designer controls, then creates a fresh ApplicationManager and the single
        /// host root node that every later connection reuses.
        /// </summary>
        public DataSourceExplorer()
        {
            InitializeComponent();

            AppManager = new ApplicationManager();

            // INIT HOST
            if (hostFolderNode == null)
            {
                // Placeholder root; PopulateDatabases later renames it from host information and
                // stores the ConnectionData in its Tag.
                hostFolderNode = new CustomTreeNode("Data Source", CustomTreeNode.NodeType.Host);
                hostFolderNode.ImageIndex = (int)CustomTreeNode.CustomNodeImages.DataSource;
                mainTreeView.Nodes.Add(hostFolderNode);
            }
        }

        /// <summary>
        /// Must be called before a connection completes or a connected explorer is disconnected,
        /// because both paths call qeditor.OnConnection.
        /// </summary>
        public void SetEditor(IQueryEditor editor, List<ProviderType> Providers)
        {
            this.Providers = Providers;
            qeditor = editor;
        }

        #endregion ALL PROPERTIES

        #region CODE

        /// <summary>
        /// Appends to the existing list rather than replacing it, so calling it on a list that
        /// already holds these seven types adds duplicates.
        /// </summary>
        private void InitProviders()
        {
            Providers.Add(ProviderType.SQL_SERVER);
            Providers.Add(ProviderType.FIREBIRD);
            Providers.Add(ProviderType.MYSQL);
            Providers.Add(ProviderType.ORACLE);
            Providers.Add(ProviderType.POSTGRESQL);
            Providers.Add(ProviderType.VISIONDB);
            Providers.Add(ProviderType.SQLITE);
        }

        /// <summary>
        /// The root node, created once in the constructor; each connection clears and refills its
        /// children instead of replacing it.
        /// </summary>
        private CustomTreeNode hostFolderNode = null;
        /// <summary>
        /// The folder fields are set by SetNodeProperty as RetrieveDbObjects creates each folder;
        /// the Collections case also writes tablesFolderNode, so PopulateTables fills tables or
        /// collections through the same field.
        /// </summary>
        private CustomTreeNode tablesFolderNode = null;
        private CustomTreeNode viewsFolderNode = null;
        private CustomTreeNode proceduresFolderNode = null;
        private CustomTreeNode functionsFolderNode = null;
        private CustomTreeNode sequencesFolderNode = null;
        private CustomTreeNode domainsFolderNode = null;
        private CustomTreeNode schemasFolderNode = null;
        private CustomTreeNode usersFolderNode = null;
        /// <summary>
        /// The database node chosen by PopulateDatabases as the one whose folders are populated.
        /// </summary>
        private CustomTreeNode currentTreeNode = null;

        public CustomTreeNode CurrentTreeNode
        {
            get { return currentTreeNode; }
            set { currentTreeNode = value; }
        }

        /// <summary>
        /// Null whenever no connection is held; Disconnect and OnConnectionError both release it
        /// and set it back to null.
        /// </summary>
        private DatabaseProvider provider;
        public ApplicationManager AppManager;
        /// <summary>
        /// Created only by the parameterless Connect; the overload taking ConnectionData creates
        /// none, which is why the event handler uses null-conditional calls.
        /// </summary>
        private ProgressBarDialog pbd;
        /// <summary>
        /// Used for error dialogs when loading indexes, triggers, views and procedures; nothing in
        /// this class assigns it, so the host has to.
        /// </summary>
        public IMessageService ims;
        private IQueryEditor qeditor;
        private ConnectionData cd;

        /// <summary>
        /// Set only after PopulateDatabases succeeds; OnDisconnect does nothing while it is null.
        /// </summary>
        public Node ConnectedTreeNode;
        public bool IsConnected = false;

        /// <summary>
        /// True only while PopulateTables runs; its finally block clears it even when loading
        /// throws.
        /// </summary>
        private bool retrievingShield = false;

        /// <summary>
        /// Returns false when AddConnection yields no data; otherwise returns true once DoConnect
        /// has been started, whatever DoConnect returns, since the real outcome is reported later
        /// through AppManager_OnConnect.
        /// </summary>
        public bool Connect()
        {
            cd = this.conManager.AddConnection(this, Providers);

            if (cd == null) return false;

            // Shown modeless, owned by this control, before DoConnect so the handler's StepValue
            // calls have a dialog to update.
            pbd = new ProgressBarDialog(string.Format("Connecting...", cd.ConnectionName), null);
            pbd.Show(this);

            DoConnect(cd);

            return true;
        }

        /// <summary>
        /// Connects with known data and no progress dialog, returning DoConnect's result directly.
        /// </summary>
        public bool Connect(ConnectionData cd)
        {
            return DoConnect(cd);
        }
        /// <summary>
        /// The connection data is stored before Disconnect runs, so Disconnect's call to
        /// OnDisconnect receives the new data rather than the previous connection's.
        /// </summary>
        public bool DoConnect(ConnectionData cd)
        {
            if (cd == null) return false;
            
            this.cd = cd;

            try
            {
                // Releases any previous provider first so only one provider is held at a time.
                Disconnect();

                provider = ProviderFactory.CreateProvider(cd.ProviderType);
                provider.NumberOfTablesToLoad = 1000;

                string operation = String.Format("Connecting", cd.ConnectionName);

                // Removing the handler before adding it keeps exactly one subscription even when
                // DoConnect is called repeatedly.
                this.AppManager.OnConnect -= AppManager_OnConnect;
                this.AppManager.OnConnect += AppManager_OnConnect;
                // Returning true after this call means the request was started; an Error status
                // reported later goes through the event handler, while exceptions thrown
                // synchronously land in the catch below.
                this.AppManager.ConnectToHost(cd, provider);

            }
            catch (Exception exp)
            {
                // Exceptions from provider creation or ConnectToHost are not rethrown or
                // displayed; the provider and dialog are released and false is returned.
                OnConnectionError(exp);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only releases state: the exception passed in is neither shown nor logged here, and the
        /// dialog is closed only if one exists.
        /// </summary>
        private void OnConnectionError(Exception exp)
        {
            if (provider != null)
            {
                provider.Dispose();
                provider.Disconnect();
                provider = null;
            }

            if (pbd != null)
                pbd.CloseDialog();
        }

        /// <summary>
        /// Dispatches on status: Finished fills the tree and hands over the provider, Error tears
        /// down, and any other status just forwards the step value and message to the progress
        /// dialog.
        /// </summary>
        void AppManager_OnConnect(int step, ApplicationManager.ConnectionStatus status, string msg, Exception conexp)
        {
            if (status == Database.Query.DbConnection.ApplicationManager.ConnectionStatus.Finished)
            {
                try
                {
                    // The progress dialog moves through 60, 90 and 100 around the tree fill; if
                    // PopulateDatabases throws, the remaining steps and the editor notification
                    // are skipped.
                    pbd?.StepValue(60, "Retrieving Database");
                    PopulateDatabases(cd);
                    pbd?.StepValue(90, "Populate Database");
                    provider.ForceCloseConnection();
                    pbd?.StepValue(100, "");
                    pbd?.CloseDialog();
                    // The editor receives the provider only after the tree is filled; on failure
                    // OnConnectionError disposes it and the editor is not notified.
                    qeditor.OnConnection(provider);
                }
                catch (System.Exception exp)
                {
                    OnConnectionError(exp);
                }
                // Unsubscribed whether population succeeded or failed, so further events from the
                // manager no longer reach this control until DoConnect subscribes again.
                AppManager.OnConnect -= AppManager_OnConnect;
                Cursor.Current = Cursors.Default;
            }
            else if (status == ApplicationManager.ConnectionStatus.Error)
            {
                // The error message is pushed to the dialog before OnConnectionError closes it and
                // releases the provider.
                pbd?.StepContinue(50, msg);
                OnConnectionError(conexp);
                AppManager.OnConnect -= AppManager_OnConnect;
            }
            else
            {
                pbd?.StepValue(step, msg);
            }
        }

        /// <summary>
        /// No-op when no provider is held, so repeated calls are harmless.
        /// </summary>
        public void Disconnect()
        {
            if (provider == null) return;

            provider.Disconnect();
            provider.Dispose();
            provider = null;

            // The provider was nulled just above, so the editor is passed null and sees the
            // disconnected state.
            this.qeditor.OnConnection(this.provider);

            OnDisconnect(cd);

            AppManager.OnConnect -= AppManager_OnConnect;
        }

        /// <summary>
        /// Clears the root, opens the connection, renames the root from host information, adds one
        /// node per database, selects a database, builds its folder nodes and fills tables and
        /// views; on failure it resets the root and rethrows, and it always closes the connection.
        /// </summary>
        public bool PopulateDatabases(ConnectionData data)
        {
            CustomTreeNode connectedTreeNode = hostFolderNode;
            hostFolderNode.Text = data.ConnectionName;
            hostFolderNode.Tag = data;
            // Cleared before the try so a failed attempt never leaves the previous connection's
            // databases visible.
            connectedTreeNode.Nodes.Clear();

            try
            {
                provider.ForceOpenConnection();

                mainTreeView.BeginUpdate();
                mainTreeView.Cursor = Cursors.AppStarting;

                string hostInfo = provider.GetHostInformation();

                hostFolderNode.Text = data.GetConnectionName(hostInfo); 

                PopulateDatabases(connectedTreeNode, provider.Server.Databases);

                string dbName = data.DefaultDatabase;

                // DefaultDatabase must not be null; an empty value means using the provider's
                // current database instead.
                if (dbName.Length == 0)
                    dbName = provider.CurrentDatabaseName;

                // Matched case-insensitively against the database node names set by
                // AddDatabaseNode.
                CustomTreeNode ctn = FindNode(connectedTreeNode, dbName) as CustomTreeNode;
                if (ctn == null)
                    ctn = connectedTreeNode.Nodes[0] as CustomTreeNode;
          
                ctn.ImageIndex = (int)CustomTreeNode.CustomNodeImages.Database16;
                ctn.ImageExpandedIndex = (int)CustomTreeNode.CustomNodeImages.Database16;

                this.CurrentTreeNode = ctn;
                this.currentDbName = ctn.Text;
                // Must run before PopulateTables and PopulateViews, because it creates the folder
                // nodes they fill.
                RetrieveDbObjects(ctn);
                PopulateTables(true);
                PopulateViews(true);
                connectedTreeNode.Expand();

                this.ConnectedTreeNode = connectedTreeNode;
                this.IsConnected = true;

                return true;
            }
            catch(Exception e)
            {
                hostFolderNode.Text = "DataSource";
                hostFolderNode.Tag = null;
                hostFolderNode.Nodes.Clear();
                this.IsConnected = false;
                // Rethrown to AppManager_OnConnect, whose catch releases the provider and closes
                // the dialog.
                throw e;
            }
            finally
            {
                // Runs on success and failure alike, so the tree update is always ended and the
                // connection is left closed.
                mainTreeView.EndUpdate();
                mainTreeView.Cursor = Cursors.Default;
                provider.ForceCloseConnection();
            }
        }

        /// <summary>
        /// Searches direct children only, not deeper levels, comparing Name with an ordinal
        /// case-insensitive match and returning the first hit or null.
        /// </summary>
        private Node FindNode(Node parent, string name)
        {
            foreach (Node child in parent.Nodes)
            {
                if (child.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// Acts only when a tree was connected and the data is still marked connected; it clears
        /// the flag on both, removes every child and restores the root text.
        /// </summary>
        public void OnDisconnect(ConnectionData data)
        {
            if (ConnectedTreeNode == null) return;

            if (data.IsConnected)
            {
                data.IsConnected = false;
                this.IsConnected = false;

                ConnectedTreeNode.Nodes.Clear();
                ConnectedTreeNode.Text = "Data Source";
            }
        }

        /// <summary>
        /// Adds one node per entry in list order, without checking for existing names.
        /// </summary>
        public void PopulateDatabases(Node rootNode, List<DatabaseData> dbList)
        {
            foreach (DatabaseData dbi in dbList)
            {
                AddDatabaseNode(rootNode, dbi);
            }
        }

        /// <summary>
        /// Name and Text both carry the database name so FindNode can locate it; the Tag keeps the
        /// DatabaseData.
        /// </summary>
        private void AddDatabaseNode(Node rootNode, DatabaseData dbi)
        {
            CustomTreeNode ctn = new CustomTreeNode(dbi.Name, CustomTreeNode.NodeType.Database);
            ctn.Name = dbi.Name;
            ctn.Text = dbi.Name;
            ctn.ImageIndex = (int)CustomTreeNode.CustomNodeImages.DatabaseOnline16;
            ctn.ImageIndex = (int)CustomTreeNode.CustomNodeImages.DatabaseOnline16;
            ctn.Tag = dbi;
            rootNode.Nodes.Add(ctn);
        }

        /// <summary>
        /// Creates a folder per object type reported by the provider, each with a placeholder child
        /// so it shows as expandable, then expands the database node.
        /// </summary>
        private void RetrieveDbObjects(Node rootNode)
        {
            List<DbObjectType> dboList = provider.DatabaseObjects();

            int p = 0;
            CustomTreeNode ctn;
            foreach (DbObjectType dbo in dboList)
            {
                ctn = new CustomTreeNode();
                ctn.ImageIndex = (int)CustomTreeNode.CustomNodeImages.FolderClosed;
                ctn.ImageIndex = (int)CustomTreeNode.CustomNodeImages.FolderClosed;
                ctn.Tag = dbo;

                SetNodeProperty(dbo, ctn);

                rootNode.Nodes.Add(ctn);
                AddDummyNode(ctn);

                p++;
                // Stops after two folders, so only the first two types in the provider's list get
                // folders; PopulateTables and PopulateViews use tablesFolderNode and
                // viewsFolderNode, which are set only when those types are among them.
                if (p == 2)
                {
                    break;
                }
            }

            rootNode.Expand();
        }

        /// <summary>
        /// Maps each object type to the folder's name, text and node type and records the folder in
        /// the matching field; a type with no case leaves the node unnamed and unrecorded.
        /// </summary>
        private void SetNodeProperty(DbObjectType dbo, CustomTreeNode node)
        {
            switch (dbo)
            {
                case DbObjectType.Tables:
                    node.Name = "Tables";
                    node.Text = "Tables";
                    node.TreeNodeType = CustomTreeNode.NodeType.Tables;
                    tablesFolderNode = node;
                    break;

                case DbObjectType.Views:
                    node.Name = "Views";
                    node.Text = "Views";
                    node.TreeNodeType = CustomTreeNode.NodeType.Views;
                    viewsFolderNode = node;
                    break;

                case DbObjectType.Procedures:
                    node.Name = "Procedures";
                    node.Text = "Procedures";
                    node.TreeNodeType = CustomTreeNode.NodeType.Procedures;
                    proceduresFolderNode = node;
                    break;

                case DbObjectType.Collections:
                    node.Name = "Collections";
                    node.Text = "Collections";
                    node.TreeNodeType = CustomTreeNode.NodeType.Collections;
                    // Recorded as the tables folder so PopulateTables' MongoDB branch adds
                    // collections under this node.
                    tablesFolderNode = node;
                    break;

                case DbObjectType.Functions:
                    node.Name = "Functions";
                    node.Text = "Functions";
                    node.TreeNodeType = CustomTreeNode.NodeType.Functions;
                    functionsFolderNode = node;
                    break;

                case DbObjectType.Sequences:
                    node.Name = "Sequences";
                    node.Text = "Sequences";
                    node.TreeNodeType = CustomTreeNode.NodeType.Sequences;
                    sequencesFolderNode = node;
                    break;

                case DbObjectType.Domains:
                    node.Name = "Domains";
                    node.Text = "Domains";
                    node.TreeNodeType = CustomTreeNode.NodeType.Domains;
                    domainsFolderNode = node;
                    break;

                case DbObjectType.Schemas:
                    node.Name = "Schemas";
                    node.Text = "Schemas";
                    node.TreeNodeType = CustomTreeNode.NodeType.Schemas;
                    schemasFolderNode = node;
                    break;

                case DbObjectType.Users:
                    node.Name = "Users";
                    node.Text = "Users";
                    node.TreeNodeType = CustomTreeNode.NodeType.Users;
                    usersFolderNode = node;
                    break;
            }
        }

        public void AddDatabaseNode(DatabaseData dbi)
        {
        }

        /// <summary>
        /// Adds at the top level, beside the host node rather than under it.
        /// </summary>
        public void AddNode(Node node)
        {
            mainTreeView.Nodes.Add(node);
        }

        /// <summary>
        /// Treats the first top-level node as the host and removes the database child whose name
        /// matches case-insensitively.
        /// </summary>
        public void DeleteDatabaseNode(DatabaseData dbData)
        {
            Node hostNode = this.mainTreeView.Nodes[0];
            Node node = this.FindNode(hostNode, dbData.Name);
            this.mainTreeView.Nodes[0].Nodes.Remove(node);
        }

        /// <summary>
        /// With refresh false, skips when the folder is flagged as retrieved; otherwise clears it
        /// and adds one node per table, or per collection for MongoDB, from the provider's current
        /// database. Exceptions are not caught here and reach the caller after the finally block.
        /// </summary>
        public void PopulateTables(bool refresh)
        {
            if (!refresh && this.tablesFolderNode.IsViewDataRetrieved)
                return;

            try
            {
                this.retrievingShield = true;

                mainTreeView.BeginUpdate();

                tablesFolderNode.Nodes.Clear();

#region // RETRIEVE & POPULATE TABLES
                // MongoDB exposes collections instead of tables, so the same folder is filled from
                // a different list.
                if (provider.ProviderType != ProviderType.MONGODB)
                {
                    foreach (TableData td in provider.Server.CurrentDatabase.Tables)
                    {
                        AddTableData(td);
                    }
                }
                else
                {
                    foreach (CollectionData td in provider.Server.CurrentDatabase.Collections)
                    {
                        AddCollectionData(td);
                    }
                }
#endregion
            }
            finally
            {
                // Expands the folder, ends the update and clears the shield even when loading
                // throws.
                tablesFolderNode.Expand();
                mainTreeView.EndUpdate();
                this.retrievingShield = false;
            }
        }

        /// <summary>
        /// Each table node is tagged with its TableData and gets lazy-loaded subfolders built by
        /// AddTableSubFolder.
        /// </summary>
        private void AddTableData(TableData tableData)
        {
            CustomTreeNode tableNode = new CustomTreeNode(tableData.Name, CustomTreeNode.NodeType.Table);
            tableNode.Tag = tableData;
            tableNode.ImageIndex = (int)CustomTreeNode.CustomNodeImages.TableNew16;
            tableNode.ImageIndex = (int)CustomTreeNode.CustomNodeImages.TableNew16;

            AddTableSubFolder(tableNode);
            tablesFolderNode.Nodes.Add(tableNode);
        }

        /// <summary>
        /// Collections get only an Indexes subfolder, with no Columns or Triggers.
        /// </summary>
        private void AddCollectionData(CollectionData colData)
        {
            CustomTreeNode collectionNode = new CustomTreeNode(colData.Name, CustomTreeNode.NodeType.Collections);
            collectionNode.Tag = colData;
            collectionNode.ImageIndex = (int)CustomTreeNode.CustomNodeImages.CollectionList;
            collectionNode.ImageIndex = (int)CustomTreeNode.CustomNodeImages.CollectionList;

            AddIndexSubFolder(collectionNode);
            tablesFolderNode.Nodes.Add(collectionNode);
        }

        /// <summary>
        /// The placeholder child keeps the folder expandable until RetrieveTableIndexes replaces
        /// it.
        /// </summary>
        private void AddIndexSubFolder(Node tableNode)
        {
            CustomTreeNode ctn;
            ctn = new CustomTreeNode("Indexes", CustomTreeNode.NodeType.Indexes);
            ctn.ImageIndex = (int)CustomTreeNode.CustomNodeImages.FolderClosed;
            ctn.ImageIndex = (int)CustomTreeNode.CustomNodeImages.FolderClosed;
            AddDummyNode(ctn);
            tableNode.Nodes.Add(ctn);
        }

        /// <summary>
        /// Clears first so calling it again does not duplicate subfolders; Indexes and Triggers are
        /// both added only when the provider reports SupportIndexes.
        /// </summary>
        private void AddTableSubFolder(Node tableNode)
        {
            tableNode.Nodes.Clear();
            CustomTreeNode ctn = new CustomTreeNode("Columns", CustomTreeNode.NodeType.Columns);
            ctn.ImageIndex = (int)CustomTreeNode.CustomNodeImages.FolderClosed;
            ctn.ImageIndex = (int)CustomTreeNode.CustomNodeImages.FolderClosed;
            
            AddDummyNode(ctn);
            tableNode.Nodes.Add(ctn);

            if (provider.SupportIndexes)
            {
                AddIndexSubFolder(tableNode);

                ctn = new CustomTreeNode("Triggers", CustomTreeNode.NodeType.Triggers);
                ctn.ImageIndex = (int)CustomTreeNode.CustomNodeImages.FolderClosed;
                ctn.ImageIndex = (int)CustomTreeNode.CustomNodeImages.FolderClosed;
                AddDummyNode(ctn);
                tableNode.Nodes.Add(ctn);
            }
        }

        /// <summary>
        /// Loads columns once per folder: it returns early when flagged, replaces the placeholder
        /// with one node per column, and sets the flag only after every column is added, so a
        /// failed load is retried next time.
        /// </summary>
        private void RetrieveTableColumns(CustomTreeNode parentNode, TableData tableData)
        {
            if (parentNode.IsColumnDataRetrieved)
                return;

            try
            {
                mainTreeView.BeginUpdate();

                parentNode.Nodes.Clear();
                provider.LoadTableData(tableData, false);

                string nodeText;
                CustomTreeNode node;

                foreach (ColumnData cd in tableData.Columns.Items)
                {
                    nodeText = String.Format(columnFormat, cd.Name, cd.ColumnTypeName, cd.NotNull ? "NOT NULL" : "NULL");
                    node = new CustomTreeNode(nodeText, CustomTreeNode.NodeType.Column);
                    node.Tag = cd;

                    // Primary key takes precedence over foreign key when a column is both.
                    if (cd.IsPrimaryKey)
                        node.ImageIndex = (int)CustomTreeNode.CustomNodeImages.PrimaryKey;
                    else if (cd.IsForeignKey)
                        node.ImageIndex = (int)CustomTreeNode.CustomNodeImages.ForeignKey;
                    else
                        node.ImageIndex = (int)CustomTreeNode.CustomNodeImages.Column;

                    parentNode.Nodes.Add(node);
                }

                parentNode.IsColumnDataRetrieved = true;
            }
            finally
            {
                mainTreeView.EndUpdate();
            }
        }

        /// <summary>
        /// The placeholder is cleared before loading, so a load failure leaves the folder empty,
        /// unflagged and retryable after the error dialog.
        /// </summary>
        private void RetrieveTableIndexes(CustomTreeNode parentNode, DbBaseData tableData)
        {
            if (parentNode.IsIndexDataRetrieved)
                return;

            parentNode.Nodes.Clear();

            try
            {
                provider.LoadIndexList((TableData)tableData);
            }
            catch (Exception e)
            {
                ims.ShowErrorDialog("Could not retrieve the indexes.", e);
                return;
            }

            // Relational and MongoDB indexes are shown by separate methods that differ in the icon
            // used for primary-key indexes.
            if (provider.ProviderType != ProviderType.MONGODB)
                this.PopulateTableIndexes(tableData, parentNode);
            else
                this.PopulateCollectionIndexes(tableData, parentNode);

            parentNode.IsIndexDataRetrieved = true;
        }

        /// <summary>
        /// Primary-key indexes get the PrimaryKeyIndex icon; all others get the plain Index icon.
        /// </summary>
        private void PopulateTableIndexes(DbBaseData baseData, CustomTreeNode parentNode)
        {
            TableData tableData = baseData as TableData;

            CustomTreeNode tmpNode;
            foreach (IndexData indexData in tableData.Indexes)
            {
                tmpNode = new CustomTreeNode(indexData.Name, CustomTreeNode.NodeType.Index);
                tmpNode.Tag = indexData;
                if (indexData.PrimaryKey)
                    tmpNode.ImageIndex = (int)CustomTreeNode.CustomNodeImages.PrimaryKeyIndex;
                else
                    tmpNode.ImageIndex = (int)CustomTreeNode.CustomNodeImages.Index;

                parentNode.Nodes.Add(tmpNode);
            }
        }

        /// <summary>
        /// Same as the table version, except that primary-key indexes here use the PrimaryKey icon.
        /// </summary>
        private void PopulateCollectionIndexes(DbBaseData baseData, CustomTreeNode parentNode)
        {
            CollectionData tableData = baseData as CollectionData;

            CustomTreeNode tmpNode;
            foreach (IndexData indexData in tableData.Indexes)
            {
                tmpNode = new CustomTreeNode(indexData.Name, CustomTreeNode.NodeType.Index);
                tmpNode.Tag = indexData;
                if (indexData.PrimaryKey)
                    tmpNode.ImageIndex = (int)CustomTreeNode.CustomNodeImages.PrimaryKey;
                else
                    tmpNode.ImageIndex = (int)CustomTreeNode.CustomNodeImages.Index;

                parentNode.Nodes.Add(tmpNode);
            }
        }

        /// <summary>
        /// Replaces the placeholder with one node per trigger; on a load failure it shows an error
        /// and returns with the folder empty and unflagged.
        /// </summary>
        private void RetrieveTriggers(CustomTreeNode parentNode, TableData tableData)
        {
            if (parentNode.IsTriggerDataRetrieved)
                return;

            parentNode.Nodes.Clear();

            try
            {
                provider.LoadTriggerList(tableData);
            }
            catch (Exception e)
            {
                ims.ShowErrorDialog("Could not retrieve triggers.", e);
                return;
            }

            CustomTreeNode tmpNode;

            foreach (TriggerData td in tableData.Triggers)
            {
                tmpNode = new CustomTreeNode(td.Name, CustomTreeNode.NodeType.Triggers);
                tmpNode.Tag = td;
                tmpNode.Name = td.Name;
                tmpNode.ImageIndex = (int)CustomTreeNode.CustomNodeImages.TableTrigger;
                tmpNode.ImageIndex = (int)CustomTreeNode.CustomNodeImages.TableTrigger;
                parentNode.Nodes.Add(tmpNode);
            }

            parentNode.IsTriggerDataRetrieved = true;
        }

        /// <summary>
        /// A placeholder child labelled "None" makes a folder expandable before its content is
        /// loaded; each retrieve method clears it first.
        /// </summary>
        private void AddDummyNode(CustomTreeNode parentNode)
        {
            CustomTreeNode node = new CustomTreeNode("None", CustomTreeNode.NodeType.Undefined);
            parentNode.Nodes.Add(node);
        }

        /// <summary>
        /// Unlike PopulateTables, it asks the provider to reload the view list first and reports
        /// errors through ims; the retrieved flag is set only on success, while the finally block
        /// still expands the folder after a failure.
        /// </summary>
        public void PopulateViews(bool refresh)
        {
            if (!refresh && this.viewsFolderNode.IsViewDataRetrieved)
                return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                mainTreeView.BeginUpdate();

                viewsFolderNode.Nodes.Clear();

                provider.LoadViewList(true);

                foreach (ViewData vi in provider.Server.CurrentDatabase.Views)
                {
                    AddViewData(vi);
                }

                viewsFolderNode.IsViewDataRetrieved = true;
            }
            catch (Exception e)
            {
                ims.ShowErrorDialog(e.Message, e);
                return;
            }
            finally
            {
                viewsFolderNode.Expand();
                mainTreeView.EndUpdate();
                Cursor.Current = Cursors.Default;
            }

        }

        /// <summary>
        /// Builds one node per view column showing only the name, with the same key-icon precedence
        /// as table columns.
        /// </summary>
        private void RetrieveViewColumns(CustomTreeNode parentNode, ViewData viewData)
        {
            if (parentNode.IsColumnDataRetrieved)
                return;

            try
            {
                mainTreeView.BeginUpdate();

                parentNode.Nodes.Clear();

                provider.LoadViewColumns(viewData);

                CustomTreeNode node;
                foreach (ColumnData cd in viewData.Columns.Items)
                {
                    node = new CustomTreeNode(cd.Name, CustomTreeNode.NodeType.ViewColumns);
                    node.Tag = cd;

                    if (cd.IsPrimaryKey)
                        node.ImageIndex = (int)CustomTreeNode.CustomNodeImages.PrimaryKey;
                    else if (cd.IsForeignKey)
                        node.ImageIndex = (int)CustomTreeNode.CustomNodeImages.ForeignKey;
                    else
                        node.ImageIndex = (int)CustomTreeNode.CustomNodeImages.Column;

                    parentNode.Nodes.Add(node);
                }
            }
            finally
            {
                mainTreeView.EndUpdate();
            }
        }

        /// <summary>
        /// The view node's Name is set for lookup, and a placeholder child lets its columns load on
        /// expansion.
        /// </summary>
        public void AddViewData(ViewData vi)
        {
            CustomTreeNode viewNode = new CustomTreeNode(vi.Name, CustomTreeNode.NodeType.View);
            viewNode.Tag = vi;
            viewNode.Name = vi.Name;
            viewNode.ImageIndex = (int)CustomTreeNode.CustomNodeImages.View;
            viewNode.ImageIndex = (int)CustomTreeNode.CustomNodeImages.View;
            AddDummyNode(viewNode);
            viewsFolderNode.Nodes.Add(viewNode);
        }

        /// <summary>
        /// Reads procedures already held by the current database without asking the provider to
        /// reload them; the flag is set only on success, and errors are shown through ims.
        /// </summary>
        public void PopulateProcedures(bool refresh)
        {
            if (!refresh && this.proceduresFolderNode.IsProcedureDataRetrieved)
                return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                mainTreeView.BeginUpdate();

                proceduresFolderNode.Nodes.Clear();

                foreach (ProcedureData prd in provider.Server.CurrentDatabase.Procedures)
                {
                    AddProcedureData(prd);
                }

                proceduresFolderNode.IsProcedureDataRetrieved = true;
            }
            catch (Exception e)
            {
                ims.ShowErrorDialog(e);
                return;
            }
            finally
            {
                proceduresFolderNode.Expand();
                mainTreeView.EndUpdate();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Procedure nodes get no placeholder child, so they show as leaves.
        /// </summary>
        public void AddProcedureData(ProcedureData proData)
        {
            CustomTreeNode procedureNode = new CustomTreeNode(proData.Name, CustomTreeNode.NodeType.Procedure);
            procedureNode.Tag = proData;
            procedureNode.Name = proData.Name;
            procedureNode.ImageIndex = (int)CustomTreeNode.CustomNodeImages.Procedure;
            procedureNode.ImageIndex = (int)CustomTreeNode.CustomNodeImages.Procedure;
            proceduresFolderNode.Nodes.Add(procedureNode);
        }

        #endregion CODE

        #region PROPERTIES

        private string dbNameValue;
        /// <summary>
        /// Set by PopulateDatabases to the text of the selected database node.
        /// </summary>
        public string currentDbName
        {
            get => dbNameValue;
            set => dbNameValue = value;
        }

        #endregion PROPERTIES

        #region EVENTS

        /// <summary>
        /// The toolbar path uses the interactive Connect, which prompts for connection data and
        /// shows progress.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            this.Connect();
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            this.Disconnect();
        }

        #endregion EVENTS

        #region COMPONENT_DESIGNER_GENERATED_CODE
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the provider is released by
            // Disconnect, not by this method.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: the tree fills the area beneath the toolbar docked at the top,
        /// both buttons are wired to their click handlers, and the image list is loaded from
        /// resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSourceExplorer));
            this.mainTreeView = new DevComponents.AdvTree.AdvTree();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.bar2 = new DevComponents.DotNetBar.Bar();
            this.btnConnect = new DevComponents.DotNetBar.ButtonItem();
            this.btnDisconnect = new DevComponents.DotNetBar.ButtonItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.mainTreeView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
            this.SuspendLayout();
            // mainTreeView
            this.mainTreeView.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.mainTreeView.AllowDrop = true;
            this.mainTreeView.AntiAlias = false;
            this.mainTreeView.BackColor = System.Drawing.SystemColors.Window;
            this.mainTreeView.BackgroundStyle.Class = "TreeBorderKey";
            this.mainTreeView.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.mainTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTreeView.DragDropEnabled = false;
            this.mainTreeView.ImageIndex = 0;
            this.mainTreeView.ImageList = this.imageList;
            this.mainTreeView.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.mainTreeView.Location = new System.Drawing.Point(0, 25);
            this.mainTreeView.Margin = new System.Windows.Forms.Padding(0);
            this.mainTreeView.Name = "mainTreeView";
            this.mainTreeView.NodesConnector = this.nodeConnector1;
            this.mainTreeView.NodeSpacing = 1;
            this.mainTreeView.NodeStyle = this.elementStyle1;
            this.mainTreeView.PathSeparator = ";";
            this.mainTreeView.Size = new System.Drawing.Size(343, 399);
            this.mainTreeView.Styles.Add(this.elementStyle1);
            this.mainTreeView.TabIndex = 8;
            this.mainTreeView.Text = "advTree1";
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // elementStyle1
            this.elementStyle1.Class = "";
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // bar2
            this.bar2.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnConnect,
            this.btnDisconnect});
            this.bar2.Location = new System.Drawing.Point(0, 0);
            this.bar2.Name = "bar2";
            this.bar2.Size = new System.Drawing.Size(343, 25);
            this.bar2.Stretch = true;
            this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.bar2.TabIndex = 9;
            this.bar2.TabStop = false;
            this.bar2.Text = "bar2";
            // btnConnect
            this.btnConnect.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnConnect.Image = global::Cymevio.Database.Query.Editor.Images.connect16;
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Text = "Connect";
            this.btnConnect.Tooltip = "Connect to host...";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // btnDisconnect
            this.btnDisconnect.BeginGroup = true;
            this.btnDisconnect.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnDisconnect.Image = global::Cymevio.Database.Query.Editor.Images.disconnect16;
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Text = "Disconnect";
            this.btnDisconnect.Tooltip = "Disconnect";
            this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
            // imageList
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "disconnect16.gif");
            this.imageList.Images.SetKeyName(1, "connect16.gif");
            this.imageList.Images.SetKeyName(2, "db24_d.gif");
            this.imageList.Images.SetKeyName(3, "db16.gif");
            this.imageList.Images.SetKeyName(4, "FolderClosed.ico");
            this.imageList.Images.SetKeyName(5, "PrimaryKeyIndex.png");
            this.imageList.Images.SetKeyName(6, "file_16x16.gif");
            this.imageList.Images.SetKeyName(7, "Folder Star.ico");
            this.imageList.Images.SetKeyName(8, "table_16_h.gif");
            this.imageList.Images.SetKeyName(9, "Column_16.png");
            this.imageList.Images.SetKeyName(10, "view16.gif");
            this.imageList.Images.SetKeyName(11, "procedure16.gif");
            this.imageList.Images.SetKeyName(12, "indexes16.png");
            this.imageList.Images.SetKeyName(13, "server_connect.png");
            this.imageList.Images.SetKeyName(14, "DbHost.png");
            this.imageList.Images.SetKeyName(15, "db_16x16.ico");
            this.imageList.Images.SetKeyName(16, "db_16x16.ico");
            this.imageList.Images.SetKeyName(17, "key-yellow.png");
            this.imageList.Images.SetKeyName(18, "db16_d.gif");
            this.imageList.Images.SetKeyName(19, "db16_2.ico");
            this.imageList.Images.SetKeyName(20, "db16_h.gif");
            this.imageList.Images.SetKeyName(21, "db_16.gif");
            this.imageList.Images.SetKeyName(22, "table16.gif");
            this.imageList.Images.SetKeyName(23, "view16.gif");
            this.imageList.Images.SetKeyName(24, "db16.gif");
            this.imageList.Images.SetKeyName(25, "db_16_d.gif");
            this.imageList.Images.SetKeyName(26, "Table Trigger.png");
            this.imageList.Images.SetKeyName(27, "pk.png");
            this.imageList.Images.SetKeyName(28, "fk.png");
            this.imageList.Images.SetKeyName(29, "Datasource List.png");
            // DataSourceExplorer
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainTreeView);
            this.Controls.Add(this.bar2);
            this.Name = "DataSourceExplorer";
            this.Size = new System.Drawing.Size(343, 424);
            ((System.ComponentModel.ISupportInitialize)(this.mainTreeView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Designer-created controls, assigned in InitializeComponent before any other member uses
        /// them.
        /// </summary>
        private DevComponents.AdvTree.AdvTree mainTreeView;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.DotNetBar.Bar bar2;
        private DevComponents.DotNetBar.ButtonItem btnConnect;
        private DevComponents.DotNetBar.ButtonItem btnDisconnect;
        private System.Windows.Forms.ImageList imageList;

        #endregion

    }
}
