/*
 * Builds and maintains the database explorer tree: one root node per connection, then server
 * object categories, databases, schema categories and the objects inside them. AddConnection must
 * run first, because OnConnection finds its root node by reference and returns false without it.
 * OnConnection opens the provider, rebuilds the categories and the database list, and fills the
 * schema categories of the default database. PopulateChildItems runs later from expand or Refresh
 * actions: it resolves the connection and the host container, then ShowDbObjects and AddDbObject
 * build object nodes whose context menus come from modules found through cmdManager. Every lookup
 * here walks node Tags (ConnectionData, DbObjectCategory, DBase, DbObject), and in trial mode
 * every list disables its nodes after the fifth.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using Cymevio.App.LicenseManager.Logic;
using Cymevio.App.Shell.Logic;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.Project;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;
using ImageLib = Cymevio.Common.ImageLib;
using Cymevio.Common.Utility;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.App.Shell.ViewModels
{
    /// <summary>
    /// Represents the DatabaseExplorer Panel.
    /// Database Connections are supposed to be represented by children nodes on this Panel.
    /// Database objects will be children nodes of the connections.
    /// The node structures are defined in relevant BaseModule objects
    /// </summary>
    public class DatabaseExplorerViewModel : ViewModel
    {
        /// <summary>
        /// Used to show errors caught in PopulateChildItems, and passed on to the command manager
        /// and to any module created here.
        /// </summary>
        public Cymevio.Common.Framework.Services.IMessageService ims;
        /// <summary>
        /// The constructor replaces this default with the localized text, which becomes the header
        /// of every Refresh menu item built in this class.
        /// </summary>
        public string RefreshStr = "Refresh";
        public string ModuleName;
        public ProjectItem pitem;
        public ProjectItem ProjectItem;

        /// <summary>
        /// The project service
        /// </summary>
        public IProjectService projectService;

        /// <summary>
        /// The cmd manager
        /// </summary>
        public AppCommandManager cmdManager;

        /// <summary>
        /// Resolved once in the constructor from the service provider; used to connect a connection
        /// node and when a Tablespaces node is activated.
        /// </summary>
        private IConnectionService ics;
        private IMainService mainService;
        private IFrameworkServiceProvider ifsp;
        /// <summary>
        /// Together with folderOpen, the base folder image that category nodes draw their own
        /// category image onto through ImageUtil.DrawImage.
        /// </summary>
        private readonly System.Drawing.Image folderClosed;
        private readonly System.Drawing.Image folderOpen;
        private AppInfo appInfo;
        private bool _IsConnected;
        /// <summary>
        /// Formatting with "{0}" gives back the argument unchanged, so PopulateDbObjectNames leaves
        /// a database node's text as it is.
        /// </summary>
        private readonly string txtFormat = "{0}";


        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseExplorerViewModel"/> class.
        /// </summary>
        /// <param name="treeView">The tree view.</param>
        /// <param name="localizer">The localizer.</param>
        /// <param name="ifsp">The ifsp.</param>
        /// <param name="projectService">The project service.</param>
        /// <param name="mainService">The main service.</param>
        /// <param name="ims">The ims.</param>
        public DatabaseExplorerViewModel(TreeView treeView, ILocalizationProvider localizer, IFrameworkServiceProvider ifsp, IProjectService projectService, IMainService mainService, IMessageService ims, AppInfo appInfo)
        {
            this.mainService = mainService;
            this.ims = ims;
            this.ifsp = ifsp;
            this.projectService = projectService;
            this.appInfo = appInfo;
            // Must be resolved here, because GetConnectionAndConnect and PopulateChildItems call
            // it without checking for null.
            ics = ifsp.GetService<IConnectionService>();
            // Falls back to the English word "Refresh" when the "Common" section has no localized
            // entry.
            RefreshStr = localizer.Localize("Common", "Refresh", "Refresh");
            // The command manager keeps the tree view and supplies the modules and context menus
            // for database and object nodes.
            cmdManager = new AppCommandManager(null, localizer, ifsp, projectService, mainService, this.ims, treeView, appInfo);
            this.folderClosed = ImageLib.Folder16;
            this.folderOpen = ImageLib.FolderOpenState16;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is connected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is connected; otherwise, <c>false</c>.
        /// </value>
        public bool IsConnected
        {
            get { return _IsConnected; }
            set { _IsConnected = value; }
        }

        /// <summary>
        /// Holds the top-level connection nodes; each node added by AddConnection carries its
        /// ConnectionData in Tag, which GetConnectionNode, GetConnection and DropDbObject depend
        /// on.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Node> _Items = new System.Collections.ObjectModel.ObservableCollection<Node>();

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public System.Collections.ObjectModel.ObservableCollection<Node> Items
        {
            get { return _Items; }
            set { _Items = value; }
        }

        /// <summary>
        /// Called when [connection].
        /// </summary>
        /// <param name="cd">The cd.</param>
        /// <returns></returns>
        public bool OnConnection(ConnectionData cd)
        {
            // cdata and cd are the same object, so the provider assigned below stays on the
            // caller's ConnectionData and later calls reuse it.
            ConnectionData cdata = cd;
            if (cdata.DbProvider == null)
            {
                cdata.DbProvider = projectService.GetDbProvider(cdata);
            }
            // Returns false when the project service cannot supply a provider for this connection;
            // the tree is left as it was.
            if (cdata.DbProvider == null)
            {
                return false;
            }
            // The connection must already have a root node from AddConnection; otherwise nothing
            // is built and false is returned.
            var xroot = GetConnectionNode(cdata);
            if (xroot == null)
            {
                return false;
            }
            // Doubling each underscore, for example my_conn becomes my__conn, is the WPF escape
            // that makes an underscore display literally instead of being read as an access-key
            // marker.
            xroot.Text = cdata.ConnectionName.Replace("_", "__");
            // Read once here, so every category list built in this pass applies the same trial
            // limit.
            bool trialmode = NLicenseManager.NLicenseStatus == NLicenseStatus.TrialMode;
            try
            {
                // The connection stays open only while the tree is built; the finally block closes
                // it whether the build succeeds or throws.
                cdata.DbProvider.ForceOpenConnection();
                xroot.Tooltip = cdata.DbProvider.GetHostInformation();
                // Clears the earlier children so that connecting again rebuilds the categories
                // instead of adding duplicates.
                xroot.Items.Clear();

                var coll = cdata.DbProvider.GetServerObjects();

                // Each server category becomes a node with a closed and an open folder image and a
                // context menu whose only item is Refresh.
                foreach (DbObjectCategory dbocat in coll)
                {
                    Node majorNode = new Node(xroot);
                    majorNode.Nodes.Clear();

                    majorNode.ContextMenu =new ContextMenu();
                    majorNode.Name = dbocat.Name;
                    majorNode.Text = dbocat.Name.Replace("_", "__");
                    majorNode.Image = folderClosed;
                    majorNode.ImageExpanded = folderOpen;
                    majorNode.Tag = dbocat;
                    majorNode.Parent = xroot;
                    majorNode.ExpandVisibility = eNodeExpandVisibility.Visible;
                    xroot.Items.Add(majorNode);
                    MenuItem item = new MenuItem();
                    item.Header = new Label() { Content = RefreshStr };
                    item.Tag = dbocat;
                    // The lambda captures this majorNode, so each Refresh item reloads only its
                    // own category, with refresh set and without creating a manager.
                    item.Click += (sender, e) => { PopulateChildItems(majorNode, true, false); };
                    majorNode.ContextMenu.Items.Add(item);
                    // Counts the subcategories so the trial limit can be applied below.
                    int i = 0;
                    foreach (DbObjectCategory dbocat2 in dbocat.SubItems)
                    {
                        Node childNode = new Node(majorNode);
                        childNode.Name = dbocat2.Name;
                        childNode.Text = dbocat2.Name.Replace("_", "__");
                        childNode.Image = ImageUtil.DrawImage(folderClosed, dbocat2.Image, false);
                        childNode.ImageExpanded = ImageUtil.DrawImage(folderOpen, dbocat2.Image, false);
                        childNode.Tag = dbocat2;
                        childNode.Parent = majorNode;
                        childNode.ExpandVisibility = eNodeExpandVisibility.Visible;
                        // The check is i > 4, so the first five subcategories stay enabled; with
                        // eight subcategories, indices 5, 6 and 7 are disabled.
                        if (trialmode && i > 4)
                        {
                            childNode.IsEnabled = false;
                        }
                        majorNode.Nodes.Add(childNode);
                        i++;
                    }
                    // Only the Databases category also gets its database list and the schema
                    // categories of one chosen database.
                    if (dbocat.DbObjectType == DbObjectType.Databases)
                    {
                        // The connection's first child node is used as the root of the database
                        // nodes.
                        Node dbRoot = (Node)xroot.Nodes[0];
                        PopulateDatabases(dbRoot, dbocat, DbObjectType.Databases, cdata.DbProvider, false);

                        string defaultDatabaseName = cd.DefaultDatabase;
                        // An empty DefaultDatabase falls back to the database the provider
                        // currently uses.
                        if (defaultDatabaseName.Length == 0)
                        {
                            defaultDatabaseName = cdata.DbProvider.CurrentDatabaseName;
                        }
                        // FindNode compares names case-insensitively; if nothing matches, the
                        // first database node is used, so the list must not be empty.
                        Node dbNode = FindNode(dbRoot, defaultDatabaseName);
                        if (dbNode == null)
                        {
                            dbNode = (Node)dbRoot.Nodes[0];
                        }
                        // Adds the schema categories, such as tables or views, under the chosen
                        // database node.
                        PopulateDbObjectNames(dbNode, cd);
                        xroot.Expand();
                        dbRoot.Expand();
                        IsConnected = true;
                        // When this app setting is on, the first schema category of the chosen
                        // database is filled at once, with createManager set so the project
                        // service is also populated.
                        if (this.appInfo.PopulateTablesOnConnection)
                        {
                            PopulateChildItems((Node)dbNode.Nodes[0], false, true);
                        }
                    }
                }
                return true;
            }
            catch (System.Exception)
            {
                xroot.Nodes.Clear();
                IsConnected = false;
                throw;
            }
            finally
            {
                cdata.DbProvider.ForceCloseConnection();
            }
        }

        /// <summary>
        /// Adds the connection.
        /// </summary>
        /// <param name="cd">The cd.</param>
        public void AddConnection(ConnectionData cd)
        {
            // A null parent marks a root node; ConnectionData in Tag is what every upward walk in
            // this class stops at.
            Node root = new Node(null);

            root.Tag = cd;
            root.Text = cd.ConnectionName;
            root.Image = cd.Image16;
            // Auto visibility leaves the expand arrow to the node, since no children exist until
            // OnConnection runs.
            root.ExpandVisibility = eNodeExpandVisibility.Auto;
            Items.Add(root);
        }

        /// <summary>
        /// Finds the node.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private Node FindNode(Node parent, string name)
        {
            // Searches direct children only and returns the first match, ignoring case; it returns
            // null when there is none.
            foreach (Node node in parent.Nodes)
            {
                if (node.Name.Equals(name, System.StringComparison.OrdinalIgnoreCase))
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Called when [disconnect].
        /// </summary>
        /// <param name="cd">The cd.</param>
        public void OnDisconnect(ConnectionData cd)
        {
            Node node = null;
            // Nothing happens unless the connection is marked connected. Matching is by reference,
            // and each matching root node loses its child nodes while the connection is marked
            // disconnected.
            if (cd.IsConnected)
            {
                foreach (Node n in this.Items)
                {
                    if (n.Tag == (object)cd)
                    {
                        cd.IsConnected = false;
                        n.Nodes.Clear();
                    }
                }
            
            }
            if (node != null)
            {
                this.Items.Remove(node);
            }
        }

        /// <summary>
        /// Populates the databases.
        /// </summary>
        /// <param name="rootNode">The root node.</param>
        /// <param name="dbocat">The dbocat.</param>
        /// <param name="dboType">Type of the dbo.</param>
        /// <param name="dbProvider">The database provider.</param>
        /// <param name="refresh">if set to <c>true</c> [refresh].</param>
        public void PopulateDatabases(Node rootNode, DbObjectCategory dbocat, DbObjectType dboType, DatabaseProvider dbProvider, bool refresh)
        {
            // The old database nodes are removed first, so every call rebuilds the list from the
            // provider's Host.
            rootNode.Items.Clear();

            // Only with refresh does the provider reload the database list; otherwise the list
            // already cached in Host is shown.
            if (refresh)
            {
                dbProvider.GetDbObjects(dbocat, dboType, null, refresh);
            }

            foreach (DBase dbase in dbProvider.Host[DbObjectType.Databases])
            {
                // Forces the type to Databases, so PopulateChildItems later treats an activated
                // database node as a database switch.
                if (dbase.DbObjectType != DbObjectType.Databases)
                {
                    dbase.DbObjectType = DbObjectType.Databases;
                }
                // The ConnectionData is taken from each database's own provider, not from the
                // caller.
                AddDatabaseNode(rootNode, dbase, dbase.DbProvider.ConnectionData);
            }
        }

        /// <summary>
        /// Drops the database object.
        /// </summary>
        /// <param name="dbobj">The dbobj.</param>
        public void DropDbObject(DbObject dbobj)
        {
            // Searches every connection's category nodes; within one connection the search stops
            // once DropDbObjectRec reports a removal.
            foreach (var connection in Items)
            {
                foreach (Node tnode in connection.Nodes)
                {
                    if (DropDbObjectRec(dbobj, tnode))
                        break;
                }
            }
        }

        /// <summary>
        /// Looks for a direct child whose Tag is the same object reference, then recurses into
        /// every child, the matched one included, before removing it. It returns true only when the
        /// match was a direct child of mnode; a removal deeper down stops the loop at that level
        /// but still returns false here.
        /// </summary>
        private bool DropDbObjectRec(DbObject dbobj, Node mnode)
        {
            Node node = null;
            foreach (Node n in mnode.Nodes)
            {
                if (n.Tag == dbobj)
                {
                    node = n;
                    break;
                }
            }
            foreach (Node n in mnode.Nodes)
            {
                if (DropDbObjectRec(dbobj, n))
                    break;
            }
            if (node != null)
            {
                node.Remove();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the database node.
        /// </summary>
        /// <param name="rootNode">The root node.</param>
        /// <param name="dbase">The database.</param>
        /// <param name="cd">The cd.</param>
        private void AddDatabaseNode(Node rootNode, DBase dbase, ConnectionData cd)
        {
            // The module is looked up for the database with no parent object; its context menu
            // becomes the node's menu.
            BaseModule module = cmdManager.GetModule(dbase, null);
            // Name keeps the raw database name that FindNode and DeleteDatabaseNode match on,
            // while Text shows the escaped display name.
            var node = new Node(rootNode, dbase.Name);
            node.Name = dbase.Name;
            node.Text = dbase.DisplayName.Replace("_", "__");
            node.Image = dbase.Image;
            node.Tag = dbase;
            node.Parent = rootNode;
            node.ContextMenu = cmdManager.GetContextMenuFromModule(dbase, module);
            rootNode.Nodes.Add(node);
        }

        /// <summary>
        /// Adds the db object.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="dbData">The db data.</param>
        /// <param name="nodeType">Type of the node.</param>
        /// <param name="imgIndex">Index of the img.</param>
        public void AddDbObject(Node parentNode, DbObject dbData, DbObjectType nodeType, int imgIndex)
        {
            // Adds a bare node with only the object and its name; it gets no text, image or menu.
            Node node = new Node(parentNode);
            node.Tag = dbData;
            node.Name = dbData.Name;
            parentNode.Nodes.Add(node);
        }

        /// <summary>
        /// Deletes the node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="dbdata">The dbdata.</param>
        private void DeleteNode(Node parentNode, DbObject dbdata)
        {
            // Removes only the first child whose object name equals the given name, compared
            // case-sensitively. The break is needed because removing an item while the foreach is
            // still enumerating the same collection would make the next step throw.
            foreach (Node node in parentNode.Nodes)
            {
                if (node.Tag != null && (node.Tag as DbObject).Name == dbdata.Name)
                {
                    parentNode.Nodes.Remove(node);
                    break;
                }
            }
        }

        /// <summary>
        /// Adds the node.
        /// </summary>
        /// <param name="node">The node.</param>
        public void AddNode(Node node)
        {
            // Adds the node as a new top-level entry beside the connection nodes.
            Items.Add(node);
        }

        /// <summary>
        /// Deletes the database node.
        /// </summary>
        /// <param name="dbData">The dbdata.</param>
        public void DeleteDatabaseNode(DBase dbData)
        {
            foreach (Node node in Items)
            {
                // Database nodes sit under the databases category of each connection. A
                // connection without a node of this name is skipped.
                foreach (Node catNode in node.Nodes)
                {
                    // Skips category nodes not tagged as the Databases category; a matching
                    // database node is removed from every connection that has one.
                    var cat = catNode.Tag as DbObjectCategory;
                    if (cat == null || cat.DbObjectType != DbObjectType.Databases)
                    {
                        continue;
                    }
                    var node2 = FindNode(catNode, dbData.Name);
                    if (node2 != null)
                    {
                        node2.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        public ConnectionData GetConnection(Node node)
        {
            // Walks up through the parents until a node tagged with ConnectionData is found, as
            // every root added by AddConnection is.
            ConnectionData cd = node.Tag as ConnectionData;
            if (cd != null)
            {
                return cd;
            }
            return GetConnection(node.Parent);
        }

        /// <summary>
        /// Gets the connection node.
        /// </summary>
        /// <param name="cd">The cd.</param>
        /// <returns></returns>
        public Node GetConnectionNode(ConnectionData cd)
        {
            Node returnValue = null;
            // Compares Tags by reference against top-level nodes only, and returns null when the
            // connection has no root node.
            foreach (Node node in Items)
            {
                if (cd == node.Tag)
                {
                    returnValue = node;
                    break;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Gets the database node.
        /// </summary>
        /// <param name="connNode">The conn node.</param>
        /// <param name="cd">The cd.</param>
        /// <returns></returns>
        public Node GetDbNode(Node connNode, DBase cd)
        {
            // Searches two levels below the connection node, its categories and then their
            // children, matching the DBase by reference; null when none matches.
            foreach (Node node2 in connNode.Nodes)
            {
                foreach (Node node3 in node2.Nodes)
                {
                    if (cd == node3.Tag)
                    {
                        return node3;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Populates the name of the database object.
        /// </summary>
        /// <param name="dbNdode">The database ndode.</param>
        /// <param name="cd">The cd.</param>
        public void PopulateDbObjectNames(Node dbNdode, ConnectionData cd)
        {
            dbNdode.Text = string.Format(txtFormat, dbNdode.Text);
            // The provider returns the categories for its current database; their number and kinds
            // depend on the provider.
            List<DbObjectCategory> coll = cd.DbProvider.GetSchemaObjects();

            // Evaluated once so that every nested category list below uses the same limit.
            bool trialmode = NLicenseManager.NLicenseStatus == NLicenseStatus.TrialMode;
            foreach (DbObjectCategory cat in coll)
            {
                // Links each category to the current database so GetConnectionFromNode can reach a
                // provider through ParentData even when the category has none of its own.
                cat.ParentData = cd.DbProvider.CurrentDatabase;
                Node node = new Node(dbNdode, cat.Name);
                node.Name = cat.Name;
                node.Text = cat.DisplayName;
                node.Image =   ImageUtil.DrawImage(folderClosed, cat.Image, false);
                node.ImageExpanded = ImageUtil.DrawImage(folderOpen, cat.Image, false);
                node.Tag = cat;
                node.ExpandVisibility = eNodeExpandVisibility.Visible;
                node.Parent = dbNdode;
                dbNdode.Nodes.Add(node);
                // Only categories of type Databases get their subitems as child nodes; other
                // categories are filled later by PopulateChildItems.
                if (cat.DbObjectType == DbObjectType.Databases)
                {
                    int i = 0;
                    foreach (DbObjectCategory cat2 in cat.SubItems)
                    {
                        Node childNode = new Node(node, cat2.Name);
                        childNode.Image = ImageUtil.DrawImage(folderClosed, cat2.Image, false);
                        childNode.Name = cat2.Name;
                        childNode.Text = cat2.Name.Replace("_", "__");
                        childNode.Tag = cat2;
                        childNode.ExpandVisibility = eNodeExpandVisibility.Visible;
                        childNode.Parent = node;

                        // The first five child categories stay enabled; from the sixth on they are
                        // disabled in trial mode.
                        if (trialmode && i > 4)
                        {
                            childNode.IsEnabled = false;
                        }
                        node.Nodes.Add(childNode);
                        i++;
                    }
                }
            }
            // Existing children are not cleared here; ChangeDatabase clears them before calling,
            // and OnConnection calls it on a freshly built node.
            dbNdode.Expand();
        }

        private void refreshMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Shows the db objects.
        /// </summary>
        /// <param name="parentdbo">The parent container.</param>
        /// <param name="provider">The database provider.</param>
        /// <param name="dbo">The dbo.</param>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="showOnlyItems">if set to <c>true</c> [show only items].</param>
        /// <param name="refresh">if set to <c>true</c> [refresh].</param>
        /// <param name="createManager">if set to <c>true</c> [create manager].</param>
        public void ShowDbObjects(DbObjectContainer parentdbo, DatabaseProvider provider, DbObject dbo, Node parentNode, bool showOnlyItems, bool refresh, bool createManager)
        {
            // Without a provider, one is found by walking up from the node through GetProvider.
            if (provider == null)
            {
                provider = GetProvider(parentNode);
            }
            // Only category objects list children; any other object returns without change.
            DbObjectCategory sco = dbo as DbObjectCategory;
            if (sco == null)
            {
                return;
            }
            // A root connection node is never filled here.
            if (parentNode.Parent == null)
            {
                return;
            }
            dbo.DbProvider = provider;

            bool trialMode = NLicenseManager.NLicenseStatus == NLicenseStatus.TrialMode;
            // Loading is skipped only when the node already has children and no refresh is asked
            // for; the createManager step below still runs.
            if (!showOnlyItems || refresh)
            {
                // GetObjects fills parentdbo's collection for this category's type, reloading from
                // the server when refresh is set.
                parentdbo.GetObjects(dbo as DbObjectCategory, dbo.DbObjectType, parentdbo, refresh);
                // The context menu is replaced on each load, so the node never holds more than one
                // Refresh item.
                parentNode.ContextMenu = new ContextMenu();
                MenuItem item = new MenuItem();
                item.Header = new Label() { Content = RefreshStr };
                item.Tag = dbo;
                // The click forces a reload and then rebuilds this node with the same captured
                // arguments.
                item.Click += (sender, e) =>
                {
                    parentdbo.GetObjects(dbo as DbObjectCategory, dbo.DbObjectType, parentdbo, true);
                    this.ShowDbObjects(parentdbo, provider, dbo, parentNode, showOnlyItems, refresh, createManager);
                };
                parentNode.ContextMenu.Items.Add(item);
                DbObjectCollection<DbObject> dbcoll = parentdbo[dbo.DbObjectType];
                parentNode.Nodes.Clear();
                // Shows the name and the object count, for example a Tables node with 12 objects
                // becomes "Tables 12 ".
                parentNode.Text = parentNode.Name + " " + dbcoll.Count.ToString() + " ";
                // The module is looked up once from the first object and reused for every object
                // in the list.
                BaseModule baseModule = null;
                int i = 0;
                foreach (DbObject dbData in dbcoll)
                {
                    dbData.DbProvider = provider;
                    if (baseModule == null)
                    {
                        baseModule = cmdManager.GetModule(dbData, parentdbo);
                    }
                    bool isEnabled = true;
                    // Objects after the fifth are added disabled in trial mode; with seven tables,
                    // the sixth and seventh are disabled.
                    if (trialMode && i > 4)
                    {
                        isEnabled = false;
                    }
                    AddDbObject(parentNode, dbData, provider.ConnectionData, baseModule, isEnabled);
                    i++;
                }
            }
            // Passes the category and container to the project service, whether or not the tree
            // was rebuilt above.
            if (createManager)
            {
                projectService.PopulateDbObjects(dbo.DbProvider, sco, parentdbo, refresh);
            }
        }

        /// <summary>
        /// Adds the db object.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="dbo">The database object.</param>
        /// <param name="cd">The cd.</param>
        /// <param name="module">The module.</param>
        /// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
        public void AddDbObject(Node parent, DbObject dbo, ConnectionData cd, BaseModule module, bool isEnabled)
        {
            _ = NLicenseManager.NLicenseStatus;
            Node groupNode = parent;

            // if it's a schema item
            DbSchemaObject scho = dbo as DbSchemaObject;  // non-schema objects

            // Objects with a schema are grouped under one node per schema name, compared
            // case-sensitively. The first object of a schema creates the group node and later ones
            // reuse it, so two tables in schema sales share one sales node.
            if (scho != null && scho.Schema != string.Empty)
            {
                Node snode = null;

                // find if a group node is created before
                foreach (Node node in parent.Nodes)
                {
                    if (node.Name == scho.Schema)
                    {
                        snode = node;
                        break;
                    }
                }
                // else create it
                if (snode == null)
                {
                    snode = new Node(parent, scho.Schema);
                    snode.Name = scho.Schema;
                    // The schema group node reuses the parent category's image.
                    snode.Image = parent.Image;
                    parent.Nodes.Add(snode);
                }

                groupNode = snode;
            }

            Node node2 = new Node(groupNode, dbo.DisplayName);
            node2.Tag = dbo;
            node2.Text = dbo.DisplayName.Replace("_", "__");
            node2.Image = dbo.Image;
            // The menu comes from the module chosen by the caller, and its Tag carries the object
            // so menu commands can reach it.
            node2.ContextMenu = cmdManager.GetContextMenuFromModule(dbo, module);
            node2.ContextMenu.Tag = dbo;
            node2.IsEnabled = isEnabled;
            // The expand arrow is shown only when the object reports child items.
            node2.ExpandVisibility = dbo.HasChildItems ? eNodeExpandVisibility.Visible : eNodeExpandVisibility.Hidden;
            groupNode.Nodes.Add(node2);
            int i = 0;
            // Each subcategory of the object, such as columns or indexes, becomes a folder node
            // that shares the object's enabled state.
            foreach (DbObjectCategory category in dbo.SubItems)
            {
                Node node3 = new Node(node2);
                node3.Name = category.Name;
                node3.Text = category.Name;
                node3.Image = ImageUtil.DrawImage(folderClosed, category.Image, false);
                node3.ImageExpanded = folderOpen;
                node3.Tag = category;
                node3.ExpandVisibility = eNodeExpandVisibility.Visible;
                node3.IsEnabled = isEnabled;
                node2.Nodes.Add(node3);
                i++;
            }
        }

        /// <summary>
        /// Adds the db object data.
        /// </summary>
        /// <param name="dbobj">The dbobj.</param>
        /// <param name="parent">The parent.</param>
        public void AddDbObjectData(DbObject dbobj, DbObject parent)
        {
            // Scans every connection's category nodes; in each category the first node whose
            // object type is Database receives the new object, then the scan moves to the next
            // category.
            foreach (Node n in Items)
            {
                foreach (Node n2 in n.Nodes)
                {
                    foreach (Node n3 in n2.Nodes)
                    {
                        BaseModule baseModule = null;
                        if ((n3.Tag as DbObject).DbObjectType == DbObjectType.Database)
                        {
                            if (baseModule == null)
                            {
                                // baseModule is reset on each pass, so the module is looked up
                                // again for every database node that receives the object.
                                baseModule = cmdManager.GetModule(dbobj, parent);
                            }
                            ConnectionData cd = dbobj.DbProvider.ConnectionData;
                            AddDbObject(n3, dbobj, cd, baseModule, true);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates the child items.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="refresh">if set to <c>true</c> [refresh].</param>
        /// <param name="createManager">if set to <c>true</c> [create manager].</param>
        public void PopulateChildItems(Node parentNode, bool refresh, bool createManager)
        {
            // Everything runs inside the try, so any failure in connecting or loading ends in an
            // error dialog instead of reaching the caller.
            try
            {
                DbObject dbo = (DbObject)(parentNode.Tag);

                DbObjectCategory dbCat = dbo as DbObjectCategory;
                var dbContainer = dbo as DbObjectContainer;
                // A node that is neither a container nor a category, or that is a SchemaItems
                // category, has nothing to list and is left alone.
                if (dbContainer == null)
                {
                    if (dbCat == null || dbCat.DbObjectType == DbObjectType.SchemaItems)
                        return;
                }

                // Resolves the node's connection, connecting through the connection service when
                // it has to be found from a connection node.
                ConnectionData cd = this.GetConnectionAndConnect(parentNode);
                dbo.DbProvider = cd.DbProvider;
                DbObjectContainer host = parentNode.Tag as DbObjectContainer;
                Node n = parentNode;

                // Walks up to the nearest node whose Tag is a container. Reaching a connection
                // node ends the walk with the provider's Host instead, which also receives the
                // provider.
                while (host == null)
                {
                    n = n.Parent;
                    host = n.Tag as DbObjectContainer;

                    if (n.Tag is ConnectionData)
                    {
                        host = cd.DbProvider.Host;
                        host.DbProvider = cd.DbProvider;
                        break;
                    }

                }

                // A connection node is listed only while its connection is marked connected, and
                // without forcing a reload.
                if (dbo is ConnectionData)
                {
                    if (cd.IsConnected)
                        this.ShowDbObjects(dbContainer, null, dbo, parentNode, true, refresh, createManager);
                }
                else if (dbCat != null)
                {
                    var iconSet = dbo.EditorType;
                    BaseModule baseModule = null;
                    // The first registered module handling this category's object type is used.
                    foreach (var t in mainService.Modules)
                    {
                        if (t.DbObjectType == dbCat.DbObjectType)
                        {
                            baseModule = t;
                            break;
                        }
                    }
                    // When no module handles the type, a generic DbObjectModule is built from this
                    // object's connection and images and registered, so later calls find it.
                    if (baseModule == null)
                    {
                        baseModule = new DbObjectModule();
                        baseModule.ifsp = ifsp;
                        baseModule.ims = ims;
                        baseModule.MainService = mainService;
                        baseModule.Connection = dbo.DbProvider.ConnectionData;
                        baseModule.ItemIcon = dbo.Image;
                        baseModule.SmallIcon = dbo.Image;
                        baseModule.LargeIcon = dbo.ImageLarge;
                        baseModule.DbObjectType = dbo.DbObjectType;
                        mainService.Modules.Add(baseModule);
                    }

                    var ef = baseModule.ControlType;
                    // A category that already has children is not reloaded unless refresh is set.
                    bool showOnlyItems = parentNode.Nodes.Count > 0;

                    this.ShowDbObjects(host, null, dbo, parentNode, showOnlyItems, refresh, createManager);
                }
                else if (dbo.EditorType != null && parentNode.Parent != null)
                    {
                    var dboc = (DbObjectCategory)parentNode.Parent.Tag;
                    projectService.LoadFileFromProject (dboc.Name,  dbo.Name);
                    var pitemname = NProjectDefinition.ProjectFilePathExt + dboc.Name + System.IO.Path.DirectorySeparatorChar + dbo.Name;

                    // Opens a workbench control of the object's editor type, passing the
                    // connection, image, object name and host container.
                    mainService.AddWorkbenchControl(dbo.EditorType, cd, dbo.Image, dbo.Name, dbo.Name, true, null, host);


                }
                else
                {
                    // Other objects act by type: a database node switches the current database, a
                    // tablespace node connects, and any other object lists its children.
                    DbObject db = parentNode.Tag as DbObject;
                    if (db == null)
                        return;

                    DbSchemaObject dbs = parentNode.Tag as DbSchemaObject;
                    switch (db.DbObjectType)
                    {
                        case DbObjectType.Databases:
                            this.ChangeDatabase(cd, parentNode);
                            break;

                        case DbObjectType.Tablespaces:
                            ics.Connect();
                            break;

                        default:
                            bool showOnlyItems = parentNode.Nodes.Count > 0;
                           
                            this.ShowDbObjects(dbs, null, db, parentNode, showOnlyItems, refresh, createManager);
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Changes the database.
        /// </summary>
        /// <param name="node">The node.</param>
        public void ChangeDatabase(ConnectionData cd, Node node)
        {
            // Nodes that are not tagged with a DBase are ignored; the switch itself is left to the
            // main service.
            DBase dd = node.Tag as DBase;
            if (dd == null)
            {
                return;
            }
            mainService.ChangeDatabase(cd, dd);
        }

        /// <summary>
        /// Changes the database.
        /// </summary>
        /// <param name="cd">The cd.</param>
        /// <param name="db">The database.</param>
        public void ChangeDatabase(ConnectionData cd, DBase db)
        {
            // Nothing changes when the database has no node under this connection.
            Node connNode = GetConnectionNode(cd);
            Node currNode = GetDbNode(connNode, db);
            if (currNode == null)
            {
                return;
            }
            Node dbrootNode = currNode.Parent;
            if (dbrootNode == null)
            {
                return;
            }
            // Every sibling database gets its plain escaped name back and loses its children, so
            // after the call only the chosen database shows schema categories.
            foreach (Node node in dbrootNode.Nodes)
            {
                DBase db2 = (DBase)(node.Tag);
                node.Text = db2.Name.Replace("_", "__");
                node.Nodes.Clear();
            }
            PopulateDbObjectNames(currNode, cd);
        }

        /// <summary>
        /// Gets the connection and connect.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        public ConnectionData GetConnectionAndConnect(Node node)
        {
            // A provider already reachable from the node's object is used without connecting.
            ConnectionData cd = GetConnectionFromNode(node);
            if (cd != null)
            {
                return cd;
            }
            // Only a node tagged with ConnectionData triggers a connect through the connection
            // service.
            cd = node.Tag as ConnectionData;
            if (cd != null)
            {
                ics.Connect(cd);
                return cd;
            }
            // Otherwise the search moves up one level; the root node falls back to its object's
            // provider.
            if (node.Parent != null)
            {
                return GetConnectionAndConnect(node.Parent);
            }
            return (node.Tag as DbObject).DbProvider.ConnectionData;
        }

        /// <summary>
        /// Gets the provider.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        public DatabaseProvider GetProvider(Node node)
        {
            // Uses the same lookup order as GetConnectionAndConnect but never connects, returning
            // the first provider found while walking up.
            ConnectionData cd = GetConnectionFromNode(node);
            if (cd != null)
            {
                return cd.DbProvider;
            }
            cd = node.Tag as ConnectionData;
            if (cd != null)
            {
                return cd.DbProvider;
            }
            return GetProvider(node.Parent);
        }

        /// <summary>
        /// Gets the connection from node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        private ConnectionData GetConnectionFromNode(Node node)
        {
            // Looks only at the node's own object and then one level of ParentData, as set on
            // categories by PopulateDbObjectNames; it returns null when neither has a provider.
            ConnectionData cd = null;
            if (node.Tag is DbObject)
            {
                DbObject dbo = (DbObject)node.Tag;
                if (dbo.DbProvider != null)
                {
                    return dbo.DbProvider.ConnectionData;
                }
                dbo = dbo.ParentData;
                if (dbo != null && dbo.DbProvider != null)
                {
                    return dbo.DbProvider.ConnectionData;
                }
            }
            return cd;
        }
    }
}
