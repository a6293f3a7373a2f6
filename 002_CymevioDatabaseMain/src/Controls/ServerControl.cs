/*
 * Shows a connected database server as a tree that fills itself on demand: one root node, one
 * child per database, and under the current database one folder per object type the provider
 * reports. Most data comes from the DatabaseProvider singleton. Connecting, switching databases
 * and forced reloads go through the IProjectService obtained in InitEditor, and public Populate,
 * Add and Delete methods let outside code keep the tree in step with changes. Folders and tables
 * start with a placeholder child; each expansion reaches PopulateTreeNode, which replaces the
 * placeholder with loaded items and sets a per-node flag so most folders are not reloaded.
 * InitEditor, then CreateNewProject to build the root, must run before PopulateDatabases.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Cymevio.Database.Provider;
using Cymevio.Database.Logic.Report;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Database.Core;
using Cymevio.Database.Core.Database;
using Cymevio.Framework.Action;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Main.Service;
using Cymevio.Framework.Data;
using Cymevio.Database.Provider.Mongo.Data;
using Cymevio.Framework.Services;
using Cymevio.Database.Data.Common.Data;
using Cymevio.Common.Framework.XmlBackup;
using Cymevio.Database.Provider.Common;
using Cymevio.Database.Provider.ADOProvider;
using Cymevio.Framework.Threading;
using Cymevio.Database.Provider.Data.Trigger;
using Cymevio.Framework.Shared;
using Cymevio.Framework.Shared.Data;
using Cymevio.Database.Shared.Data;
using Cymevio.Database.Logic.Win.Data.Provider;
using Cymevio.Database.Logic.Win.Controls;
using Cymevio.Database.Main.Controls;

namespace Cymevio.Database.Main.Controls
{
	/// <summary>
	/// Tree of the connected server's databases and their objects.
	/// </summary>
	public class ServerControl : Cymevio.Common.Framework.Controls.BaseWorkControl
	{
		/// <summary>
		/// Four-slot label pattern: name, type, nullability, then an optional reference suffix.
		/// PopulateColumns builds its column labels with the same pattern written as a literal.
		/// </summary>
		private const string CONN_STR = "{0} ({1}, {2}) {3}";
		private System.ComponentModel.IContainer components;
        private ContextMenuStrip _serverMenu;
        private ToolStripMenuItem _svrMenuConnect;
        private ToolStripMenuItem _svrMenuClose;
		private ImageList _imIcons;
        private ToolStripMenuItem _tMenuToggle;
        private ContextMenuStrip _databaseMenu;
        private ToolStripMenuItem _tMenuCollapse;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripSeparator toolStripSeparator2;
		private AdvTree _dbTree;
        private NodeConnector nodeConnector1;
        private ElementStyle elementStyle1;
        private ToolStripMenuItem _tMenuExpand;
        private Bar bar1;
        private ButtonItem btnConnect;
        private ButtonItem btnDisConnect;
        private ButtonItem btnRefresh;
        private ContextMenuStrip _miscContextMenu;
        private ToolStripMenuItem _menuRefreshList;
        private ToolStripMenuItem _menuExpandTables;
        private ToolStripSeparator toolStripMenuItem4;
        private ContextMenuStrip _tableContextMenu;
        private ToolStripMenuItem _tMenuCopy;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem _tMenuExpandNode;
        private ToolStripMenuItem _tMenuCollapseNode;

        /// <summary>
        /// Name of the database whose object folders are shown. It is set to the node text when
        /// connecting and to the node Name in ChangeDatabase.
        /// </summary>
        private string _currentDbName;
        /// <summary>
        /// Built in InitEditor from the provider singleton and the ims service.
        /// </summary>
        private DatabaseManager _DbManager;
        /// <summary>
        /// Project service taken from InitEditor. Connecting, disconnecting, switching databases
        /// and forced reloads all go through it, so any handler that uses it needs InitEditor to
        /// have run first.
        /// </summary>
        private IProjectService _mainService;
        /// <summary>
        /// The database node whose object folders are built. It is drawn with image 15 while the
        /// other databases use 16. AddDatabaseNode(DatabaseData) adds new databases under this
        /// node's parent.
        /// </summary>
        private CustomTreeNode _currentTreeNode;
        /// <summary>
        /// Top-level host node. CreateNewProject creates it once and reuses it afterwards;
        /// PopulateDatabases and SetRootTree dereference it, so CreateNewProject must come first.
        /// </summary>
        private CustomTreeNode _rootNode;

        /// <summary>
        /// Set to the root node after a successful PopulateDatabases. OnDisconnect(ConnectionData)
        /// does nothing while this is still null.
        /// </summary>
        public Node ConnectedTreeNode;
        /// <summary>
        /// True only between a successful PopulateDatabases and either a disconnect or a failed
        /// connect.
        /// </summary>
        public bool IsConnected;

        /// <summary>
        /// Folder nodes of the current database, assigned by GetCustomTreeNodeName each time
        /// PopulateDbObjectTypes builds folders; after ChangeDatabase they refer to the new
        /// database's folders. The Collection folder is also stored in the tables field, which is
        /// why collections are loaded and deleted through the table methods.
        /// </summary>
        private CustomTreeNode _tablesRootNode;
        private CustomTreeNode _viewsRootNode;
        private CustomTreeNode _proceduresRootNode;
        private CustomTreeNode _functionsRootNode;
        private CustomTreeNode _sequencesRootNode;
        private CustomTreeNode _domainsRootNode;
        private CustomTreeNode _schemasRootNode;
        private CustomTreeNode _usersRootNode;

		/// <summary>
		/// Only field setup and designer layout happen here. The tree stays empty and no service is
		/// available until InitEditor and CreateNewProject run.
		/// </summary>
		public ServerControl() : base()
		{
            // Starts empty rather than null, so the field has a value before any connection is
            // made.
            this._currentDbName = string.Empty;
            
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not from a finalizer
            // pass.
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerControl));
            this._serverMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._svrMenuConnect = new System.Windows.Forms.ToolStripMenuItem();
            this._svrMenuClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this._tMenuToggle = new System.Windows.Forms.ToolStripMenuItem();
            this._imIcons = new System.Windows.Forms.ImageList(this.components);
            this._databaseMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._tMenuExpand = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this._menuExpandTables = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._tMenuCollapse = new System.Windows.Forms.ToolStripMenuItem();
            this._dbTree = new DevComponents.AdvTree.AdvTree();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btnConnect = new DevComponents.DotNetBar.ButtonItem();
            this.btnDisConnect = new DevComponents.DotNetBar.ButtonItem();
            this.btnRefresh = new DevComponents.DotNetBar.ButtonItem();
            this._miscContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._menuRefreshList = new System.Windows.Forms.ToolStripMenuItem();
            this._tableContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._tMenuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this._tMenuExpandNode = new System.Windows.Forms.ToolStripMenuItem();
            this._tMenuCollapseNode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._serverMenu.SuspendLayout();
            this._databaseMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dbTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this._miscContextMenu.SuspendLayout();
            this._tableContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _serverMenu
            // 
            this._serverMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._svrMenuConnect,
            this._svrMenuClose,
            this.toolStripMenuItem3,
            this._tMenuToggle});
            this._serverMenu.Name = "_serverMenu";
            resources.ApplyResources(this._serverMenu, "_serverMenu");
            // 
            // _svrMenuConnect
            // 
            this._svrMenuConnect.Name = "_svrMenuConnect";
            resources.ApplyResources(this._svrMenuConnect, "_svrMenuConnect");
            this._svrMenuConnect.Click += new System.EventHandler(this.OnConnect);
            // 
            // _svrMenuClose
            // 
            this._svrMenuClose.Name = "_svrMenuClose";
            resources.ApplyResources(this._svrMenuClose, "_svrMenuClose");
            this._svrMenuClose.Click += new System.EventHandler(this.OnDisconnect);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // _tMenuToggle
            // 
            this._tMenuToggle.Name = "_tMenuToggle";
            resources.ApplyResources(this._tMenuToggle, "_tMenuToggle");
            this._tMenuToggle.Click += new System.EventHandler(this.OnToggle);
            // 
            // _imIcons
            // 
            this._imIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imIcons.ImageStream")));
            this._imIcons.TransparentColor = System.Drawing.Color.Transparent;
            this._imIcons.Images.SetKeyName(0, "");
            this._imIcons.Images.SetKeyName(1, "db_mssql1.ico");
            this._imIcons.Images.SetKeyName(2, "");
            this._imIcons.Images.SetKeyName(3, "sql2.ico");
            this._imIcons.Images.SetKeyName(4, "");
            this._imIcons.Images.SetKeyName(5, "Key.ico");
            this._imIcons.Images.SetKeyName(6, "db_star.ico");
            this._imIcons.Images.SetKeyName(7, "3.ico");
            this._imIcons.Images.SetKeyName(8, "2.ico");
            this._imIcons.Images.SetKeyName(9, "column.ico");
            this._imIcons.Images.SetKeyName(10, "4.ico");
            this._imIcons.Images.SetKeyName(11, "column.ico");
            this._imIcons.Images.SetKeyName(12, "systemsettings.ico");
            this._imIcons.Images.SetKeyName(13, "");
            this._imIcons.Images.SetKeyName(14, "server-16x.png");
            this._imIcons.Images.SetKeyName(15, "database.png");
            this._imIcons.Images.SetKeyName(16, "database_grey.png");
            this._imIcons.Images.SetKeyName(17, "sql2.ico");
            this._imIcons.Images.SetKeyName(18, "Key.ico");
            this._imIcons.Images.SetKeyName(19, "column.ico");
            this._imIcons.Images.SetKeyName(20, "4.ico");
            this._imIcons.Images.SetKeyName(21, "column.ico");
            this._imIcons.Images.SetKeyName(22, "systemsettings.ico");
            this._imIcons.Images.SetKeyName(23, "column.ico");
            this._imIcons.Images.SetKeyName(24, "other_object_blue.png");
            this._imIcons.Images.SetKeyName(25, "indexes.png");
            this._imIcons.Images.SetKeyName(26, "trigger.png");
            this._imIcons.Images.SetKeyName(27, "key.png");
            this._imIcons.Images.SetKeyName(28, "PrimaryKey_16x.png");
            this._imIcons.Images.SetKeyName(29, "service2.ico");
            // 
            // _databaseMenu
            // 
            this._databaseMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tMenuExpand,
            this.toolStripMenuItem4,
            this._menuExpandTables});
            this._databaseMenu.Name = "_databaseMenu";
            resources.ApplyResources(this._databaseMenu, "_databaseMenu");
            // 
            // _tMenuExpand
            // 
            this._tMenuExpand.Name = "_tMenuExpand";
            resources.ApplyResources(this._tMenuExpand, "_tMenuExpand");
            this._tMenuExpand.Click += new System.EventHandler(this.OnExpand);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // _menuExpandTables
            // 
            this._menuExpandTables.Name = "_menuExpandTables";
            resources.ApplyResources(this._menuExpandTables, "_menuExpandTables");
            this._menuExpandTables.Click += new System.EventHandler(this.OnExpandTables);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // _tMenuCollapse
            // 
            this._tMenuCollapse.Name = "_tMenuCollapse";
            resources.ApplyResources(this._tMenuCollapse, "_tMenuCollapse");
            this._tMenuCollapse.Click += new System.EventHandler(this.OnCollapse);
            // 
            // _dbTree
            // 
            this._dbTree.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this._dbTree.AllowDrop = true;
            this._dbTree.AntiAlias = false;
            this._dbTree.BackColor = System.Drawing.SystemColors.Window;
            this._dbTree.BackgroundStyle.Class = "TreeBorderKey";
            this._dbTree.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            resources.ApplyResources(this._dbTree, "_dbTree");
            this._dbTree.DragDropEnabled = false;
            this._dbTree.DragDropNodeCopyEnabled = false;
            this._dbTree.ImageIndex = 0;
            this._dbTree.ImageList = this._imIcons;
            this._dbTree.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this._dbTree.Name = "_dbTree";
            this._dbTree.NodesConnector = this.nodeConnector1;
            this._dbTree.NodeSpacing = 1;
            this._dbTree.NodeStyle = this.elementStyle1;
            this._dbTree.PathSeparator = "";
            this._dbTree.Styles.Add(this.elementStyle1);
            this._dbTree.BeforeExpand += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.OnBeforeExpand);
            this._dbTree.BeforeNodeDragStart += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.OnBeforeNodeDragStart);
            this._dbTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this._dbTree.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            this._dbTree.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
            this._dbTree.DoubleClick += new System.EventHandler(this.OnDoubleClick);
            this._dbTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // bar1
            // 
            resources.ApplyResources(this.bar1, "bar1");
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnConnect,
            this.btnDisConnect,
            this.btnRefresh});
            this.bar1.Name = "bar1";
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.bar1.TabStop = false;
            // 
            // btnConnect
            // 
            this.btnConnect.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnConnect.Image = Images.connect16;
            this.btnConnect.Name = "btnConnect";
            resources.ApplyResources(this.btnConnect, "btnConnect");
            this.btnConnect.Click += new System.EventHandler(this.OnBtnConnect);
            // 
            // btnDisConnect
            // 
            this.btnDisConnect.Image = Images.disconnect16;
            this.btnDisConnect.Name = "btnDisConnect";
            resources.ApplyResources(this.btnDisConnect, "btnDisConnect");
            this.btnDisConnect.Click += new System.EventHandler(this.OnBtnDisConnect);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BeginGroup = true;
            this.btnRefresh.Image = Images.dbrefresh;
            this.btnRefresh.Name = "btnRefresh";
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Click += new System.EventHandler(this.OnBtnRefresh);
            // 
            // _miscContextMenu
            // 
            this._miscContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuRefreshList});
            this._miscContextMenu.Name = "_miscContextMenu";
            resources.ApplyResources(this._miscContextMenu, "_miscContextMenu");
            // 
            // _menuRefreshList
            // 
            this._menuRefreshList.Image = Images.refresh_16x16;
            this._menuRefreshList.Name = "_menuRefreshList";
            resources.ApplyResources(this._menuRefreshList, "_menuRefreshList");
            this._menuRefreshList.Click += new System.EventHandler(this.OnRefresh);
            // 
            // _tableContextMenu
            // 
            this._tableContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tMenuCopy,
            this.toolStripSeparator1,
            this._tMenuExpandNode,
            this._tMenuCollapseNode});
            this._tableContextMenu.Name = "_treeContextMenu";
            resources.ApplyResources(this._tableContextMenu, "_tableContextMenu");
            // 
            // _tMenuCopy
            // 
            this._tMenuCopy.Image = Images.CopyHS;
            this._tMenuCopy.Name = "_tMenuCopy";
            resources.ApplyResources(this._tMenuCopy, "_tMenuCopy");
            this._tMenuCopy.Click += new System.EventHandler(this.CopyHS);
            // 
            // _tMenuExpandNode
            // 
            this._tMenuExpandNode.Name = "_tMenuExpandNode";
            resources.ApplyResources(this._tMenuExpandNode, "_tMenuExpandNode");
            this._tMenuExpandNode.Click += new System.EventHandler(this.OnExpandHs);
            // 
            // _tMenuCollapseNode
            // 
            this._tMenuCollapseNode.Name = "_tMenuCollapseNode";
            resources.ApplyResources(this._tMenuCollapseNode, "_tMenuCollapseNode");
            this._tMenuCollapseNode.Click += new System.EventHandler(this.OnCollapseHs);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // ServerControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._dbTree);
            this.Controls.Add(this.bar1);
            this.Name = "ServerControl";
            this._serverMenu.ResumeLayout(false);
            this._databaseMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dbTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this._miscContextMenu.ResumeLayout(false);
            this._tableContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion

		/// <summary>
		/// Prepares the control before use. All three toolbar buttons start disabled;
		/// CreateNewProject enables Connect, and a successful PopulateDatabases enables Disconnect
		/// and Refresh. The provider argument goes to the base class, but the provider field is
		/// then set to DatabaseProvider.Instance, which the rest of the control reads.
		/// </summary>
		public override void InitEditor(DatabaseProvider provider, Form parentForm, IFrameworkServiceProvider ifsp, object hint)
		{
			base.InitEditor(provider, parentForm, ifsp, hint);
			
            this.btnDisConnect.Enabled = false;
            this.btnConnect.Enabled = false;
            this.btnRefresh.Enabled = false;

            this._DbManager = new DatabaseManager(DatabaseProvider.Instance, this.ims);
            this.provider = DatabaseProvider.Instance;
            this._mainService = ifsp.GetService<IProjectService>();
		}
		#region Properties

        /// <summary>
        /// Setting this from outside changes which node ChangeDatabase clears and greys next, and
        /// which parent AddDatabaseNode(DatabaseData) adds under.
        /// </summary>
        public CustomTreeNode CurrentTreeNode
        {
            get { return _currentTreeNode; }
            set { _currentTreeNode = value; }
        }
		#endregion

		#region Methods

        /// <summary>
        /// Removes every node from the tree, root included. The node fields keep their references.
        /// </summary>
        public void Clear()
        {
            this._dbTree.Nodes.Clear();
            this._dbTree.Refresh();
        }

		/// <summary>
		/// Event Handler for the Node Double clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnDoubleClick(object sender, EventArgs e)
		{
            if (this._dbTree.SelectedNode == null)
                return;

            // Double-clicking the current database node returns here, so that database is not
            // reloaded; any other node is handled by its type.
            CustomTreeNode node = this._dbTree.SelectedNode as CustomTreeNode;
            if (node == this._currentTreeNode)
                return;

            try
            {
                // A Host node reconnects through the service, and a Database node switches the
                // active database. The three folder types ask the service for a reload. Object
                // nodes and every other type do nothing.
                switch (node.TreeNodeType)
                {
                    case CustomTreeNode.NodeType.Host:
                        {
                            this._mainService.Connect();
                        }
                        break;
                    case CustomTreeNode.NodeType.Database:
                        {
                            ChangeDatabase(node);
                        }
                        break;
                    case CustomTreeNode.NodeType.Tables:
                    case CustomTreeNode.NodeType.Views:
                    case CustomTreeNode.NodeType.Procedures:
                        {
                            ExpandHandler(node);
                        }
                        break;                
                    case CustomTreeNode.NodeType.DbObject:
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // Errors from the service or from ChangeDatabase are shown to the user instead of
                // leaving the event handler.
                this.ims.ShowErrorDialog(ex);
            }        
		}

        /// <summary>
        /// Double-click path for folders. Tables are reloaded without forcing (false); views and
        /// procedures use service calls that take no flag.
        /// </summary>
        private void ExpandHandler(CustomTreeNode node)
        {
            switch (node.TreeNodeType)
            {
                case CustomTreeNode.NodeType.Tables:
                    this._mainService.PopulateTables(false);
                    break;
                case CustomTreeNode.NodeType.Views:
                    this._mainService.PopulateViews();
                    break;
                case CustomTreeNode.NodeType.Procedures:
                    this._mainService.PopulateProcedures();
                    break;
            }
        }

		/// <summary>
		/// Collapse the current database node
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnToggle(object sender, EventArgs e)
		{
            // Collapses the current database node, not the selected one. Does nothing before a
            // database has been chosen.
            if (this._currentTreeNode != null)
			    this._currentTreeNode.Collapse();
		}

		/// <summary>
		/// Collapse the selected node
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCollapse(object sender, EventArgs e)
		{
            this._dbTree.SelectedNode.Collapse();
		}

		/// <summary>
		/// Collapse all the nodes in the treeview
		/// </summary>
        private void OnCollapseAll()
        {
            this._dbTree.CollapseAll();
        }
        
        /// <summary>
		/// Collapse the selected node and all its children
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnExpand(object sender, EventArgs e)
		{
			if (this._dbTree.SelectedNode == null) 
				return;
			
			// Collapses the selected node together with all its descendants. The menu item wired
			// to this handler in InitializeComponent is _tMenuExpand.
			this._dbTree.SelectedNode.CollapseAll();
		}

        /// <summary>
        /// Expand the selected node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnExpandTables(object sender, EventArgs e)
        {
            if (this._dbTree.SelectedNode == null)
                return;

            // Expands only the selected node. The expansion raises BeforeExpand, so a folder that
            // still holds its placeholder child is loaded through PopulateTreeNode.
            this._dbTree.SelectedNode.Expand();
        }

        /// <summary>
        /// On Menu Connect
        /// </summary>
        private void OnConnect(object sender, EventArgs e)
        {
            this._mainService.Connect();
        }

        /// <summary>
        /// On Menu Disconnect
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDisconnect(object sender, EventArgs e)
        {
            this.Disconnect();
        }

        
        /// <summary>
        /// Handles the mouse up event for the treeview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            //if button is right will pop up the menu
            if (e.Button == MouseButtons.Right)
            {
                AdvTree tview = (AdvTree)sender;
                
                Point point = new Point(e.X, e.Y);          //get the co-ordinates of the mouse click
                // GetNodeAt takes the mouse position in tree coordinates. When the click misses
                // every node, the selected node is used instead; a node that is not a
                // CustomTreeNode gives null, and then no menu is shown.
                CustomTreeNode node = (tview.GetNodeAt(point) as CustomTreeNode) ?? (tview.SelectedNode as CustomTreeNode);   //get the node at this point

                if (node != null)
                {
                    // The clicked node is selected before the menu opens, so menu handlers that
                    // read SelectedNode, such as OnRefresh, act on that node.
                    tview.SelectedNode = node;              //set the selected node
                    this.PopulateContextMenu(tview.SelectedNode.Level, node, point); //populate the context menu
                }
            }
        }

		private void PopulateContextMenu(int nLvl, CustomTreeNode node, Point point)
		{
            // Only folder-type nodes get the refresh menu here; other nodes rely on the
            // ContextMenu set on them when they were created. Collection nodes added by
            // AddCollectionData also carry the Collections type, so a right-click on one of them
            // matches this case too.
            switch (node.TreeNodeType)
            {
                case CustomTreeNode.NodeType.Tables:
                case CustomTreeNode.NodeType.Views:
                case CustomTreeNode.NodeType.Procedures:
                case CustomTreeNode.NodeType.Functions:
                case CustomTreeNode.NodeType.Collections:
                case CustomTreeNode.NodeType.Domains:
                case CustomTreeNode.NodeType.Schemas:
                case CustomTreeNode.NodeType.Sequences:
                case CustomTreeNode.NodeType.Users:
                    this._miscContextMenu.Show(this._dbTree, point);
                    break;
            }
		}

        /// <summary>
        /// Set while PopulateTables rebuilds the tables folder. PopulateTreeNode returns at once
        /// while it is set, so the Expand inside PopulateTables, and the BeforeExpand that Expand
        /// raises, cannot start a second, nested population.
        /// </summary>
        bool _isRetrieving = false;

        private void OnBeforeExpand(object sender, AdvTreeNodeCancelEventArgs e)
        {
            // Every expansion goes through here without a forced reload, including expansions the
            // code starts with Expand. The retrieved flags checked inside each populate method
            // decide whether anything is loaded.
            this.PopulateTreeNode(e.Node, false);
        }



        /// <summary>
        /// Called by OnBeforeExpand and OnRefresh
        /// To force refresh, call the mainService.PopulateTables..
        /// </summary>
        /// <param name="node"></param>
        private void PopulateTreeNode(Node node, bool refresh)
        {
            if (_isRetrieving) return;

            if (node == null) return;
            
            CustomTreeNode customNode = node as CustomTreeNode;
            try
            {
                // With refresh set (from the refresh menu), tables, views and procedures are
                // reloaded through the service. Otherwise the local methods run, and each returns
                // early once its folder is flagged as filled. Columns, Indexes and Triggers read
                // the table data from the parent table node's Tag, while a View node carries its
                // ViewData in its own Tag. All remaining types do nothing.
                switch (customNode.TreeNodeType)
                {
                    case CustomTreeNode.NodeType.Tables:
                        if (refresh) this._mainService.PopulateTables(true);
                        else this.PopulateTables(false);
                        break;
                    case CustomTreeNode.NodeType.Views:
                        if (refresh) this._mainService.PopulateViews();
                        else this.PopulateViews(refresh);
                        break;
                    case CustomTreeNode.NodeType.Procedures:
                        if (refresh) this._mainService.PopulateProcedures();
                        else this.PopulateProcedures(refresh);
                        break;
                    case CustomTreeNode.NodeType.Columns:
                        this.PopulateColumns(customNode, customNode.Parent.Tag as TableData);
                        break;
                    case CustomTreeNode.NodeType.Indexes:
                        this.PopulateIndexes(customNode, customNode.Parent.Tag as DbBaseData);
                        break;
                    case CustomTreeNode.NodeType.Triggers:
                        this.PopulateTriggers(customNode, customNode.Parent.Tag as TableData);
                        break;
                    case CustomTreeNode.NodeType.View:
                        this.PopulateViewColumns(customNode, customNode.Tag as ViewData);
                        break;
                    case CustomTreeNode.NodeType.Functions:
                        break;
                    case CustomTreeNode.NodeType.Project:
                        break;
                    case CustomTreeNode.NodeType.CustomFolder:
                        break;
                    case CustomTreeNode.NodeType.CustomFile:
                        break;
                    case CustomTreeNode.NodeType.ViewColumns:
                        break;
                    case CustomTreeNode.NodeType.Collections:
                        break;
                    case CustomTreeNode.NodeType.Domains:
                        break;
                    case CustomTreeNode.NodeType.Schemas:
                        break;
                    case CustomTreeNode.NodeType.Sequences:
                        break;
                    case CustomTreeNode.NodeType.Users:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures are shown as an error dialog and the event is not cancelled, so the
                // expansion still goes ahead.
                this.ims.ShowErrorDialog(ex);
            }
        }

        #region SET UP TREE VIEW
		/// <summary>
		/// Connects the tree to the server described by data. It opens the provider connection,
		/// lists every database under the root, chooses and marks the current database, builds that
		/// database's object folders and asks the service to load its tables. Returns true on
		/// success; on failure it resets the root and rethrows the exception for the caller.
		/// </summary>
		public bool PopulateDatabases(ConnectionData data)
		{
            provider = DatabaseProvider.Instance;

			try
			{
				this._rootNode.Text = data.ConnectionName;
				this._rootNode.Tag = data;

				// The connection is opened for this method only. The finally block closes it again
				// after success and after failure.
				provider.ForceOpenConnection();

				// This BeginUpdate is matched by EndUpdate in finally, so a throw does not leave
				// the tree frozen.
				this._dbTree.BeginUpdate();
                
                this._dbTree.Cursor = Cursors.AppStarting;

				// Once the connection is open, the provisional connection name is replaced by one
				// built from the host information.
				this._rootNode.Text =  data.GetConnectionName( provider.GetHostInformation() );
				this.PopulateDatabases( _rootNode, provider.Server.Databases);

				// if the user passed a database name
                string dbname = data.DefaultDatabase;

                // An empty default database falls back to the provider's current database name.
                // For example, a connection with no default, on a server whose current database is
                // sales, selects the sales node.
                if (dbname.Length == 0)
                    dbname = provider.CurrentDatabaseName;

                // The lookup compares node Names and ignores case. When no node matches, the first
                // database node becomes current.
                CustomTreeNode dbnode = this.IndexOf(_rootNode, dbname) as CustomTreeNode;
                if (dbnode == null)
                    dbnode = _rootNode.Nodes[0] as CustomTreeNode;                 
               
                // Image 15 (database.png) marks the current database; AddDatabaseNode gives each
                // database 16 (database_grey.png) to start with.
                dbnode.ImageIndex = 15;
                dbnode.ImageExpandedIndex = 15;
                
                this._currentTreeNode = dbnode;
                this._currentDbName = dbnode.Text;
                // Folders are built under the chosen database before tables are requested.
                // PopulateDbObjectTypes sets the folder fields that the local PopulateTables
                // writes into.
                this.PopulateDbObjectTypes( this._currentTreeNode);
			   
                this._mainService.PopulateTables(true);
                this._rootNode.Expand();
                this.ConnectedTreeNode = _rootNode;

                this.IsConnected = true;

                // Disconnect and Refresh are enabled only on success; the catch path leaves them
                // as they were.
                this.btnDisConnect.Enabled = true;
                this.btnRefresh.Enabled = true;
				return true;
			}
			catch( Exception)
			{
				// On failure the root gets back its initial caption, drops the connection data and
				// all database nodes, and IsConnected is cleared. ConnectedTreeNode is left as it
				// was.
				this._rootNode.Text =  "Database Root";
				this._rootNode.Tag = null;
                this._rootNode.Nodes.Clear();
                this.IsConnected = false;

                // the caller should catch the exception
				throw;
			}
			finally
			{
				// Runs after success and after failure. The tree redraws, the cursor goes back to
				// default and the provider connection is force-closed, so the tree is filled while
				// connected and the connection is not kept afterwards.
				this._dbTree.EndUpdate();

                this._dbTree.Cursor = Cursors.Default;

                provider.ForceCloseConnection();
			}
		}

        /// <summary>
        /// Linear search over the direct children only. It compares Node.Name ordinally and ignores
        /// case, so sales finds a node named SALES, and it returns the first match or null.
        /// Database nodes get their Name from DatabaseData.Name in AddDatabaseNode, which is what
        /// this lookup relies on.
        /// </summary>
        private Node IndexOf(Node parentNode, string dbname)
        {
            foreach (Node n in parentNode.Nodes)
            {
                if (n.Name.Equals(dbname, StringComparison.OrdinalIgnoreCase))
                    return n; 
            }

            return null;
        }

        /// <summary>
        /// Only passes the request to the service; the tree changes for a disconnect are made in
        /// OnDisconnect(ConnectionData).
        /// </summary>
        public void Disconnect()
        {
            this._mainService.Disconnect();            
        }

        /// <summary>
        /// Clears the tree for a disconnect only when a connection was made and data still reports
        /// connected. It then clears both flags, empties the root's children and disables
        /// Disconnect and Refresh, while Connect keeps its state. A second call with the same data
        /// does nothing, because data.IsConnected is then false.
        /// </summary>
        public void OnDisconnect(ConnectionData data)
        {
            if (this.ConnectedTreeNode == null)
                return;
            
            if ( data.IsConnected)
            {
                data.IsConnected = false;
                this.IsConnected = false;

                this.ConnectedTreeNode.Nodes.Clear();

                this.ConnectedTreeNode.Text = "Database - Disconnected";
                this.btnDisConnect.Enabled = false;
                this.btnRefresh.Enabled = false;
            }
        }


		/// <summary>
		/// Retrieve the list of databases
		/// </summary>
		public void PopulateDatabases(Node rootNode, List<DatabaseData> dbList)
		{
			// Adds one node per entry, in list order, without checking for names already present.
			// RefreshList makes its own check before calling AddDatabaseNode.
			foreach(DatabaseData di in dbList )
				AddDatabaseNode(rootNode,di);   
		}

        /// <summary>
        /// Add the different types of database objects
        /// These are the nodes on the tree for tables, views, procedures, functions
        /// </summary>
        private void PopulateDbObjectTypes(Node parentNode)
        {
            // Builds one folder per object type the provider reports, in the provider's order; a
            // provider returning Table, View and Procedure gives Tables, Views and Procedures
            // folders. Each folder gets a placeholder child, so it shows as expandable and is
            // filled when first opened. A type that GetCustomTreeNodeName does not handle still
            // gets a folder, but no name or text is set on it.
            List<DbObjectType> dbObjects = provider.DatabaseObjects();
            foreach (DbObjectType dbObj in dbObjects)
            {
                CustomTreeNode treeNode = new CustomTreeNode();
                this.GetCustomTreeNodeName(dbObj, treeNode);
                treeNode.ImageIndex = 4;
                treeNode.ImageIndex = 4;
                    
                // The folder's Tag holds the DbObjectType value, not loaded data.
                treeNode.Tag = dbObj;
                parentNode.Nodes.Add(treeNode);
                this.AddTempNode(treeNode);
            }
            
            // Expanding the database node shows its new folders, which stay collapsed themselves.
            // The BeforeExpand this raises reaches PopulateTreeNode with a Database node, which
            // none of its cases handle.
            parentNode.Expand();
        }

		/// <summary>
		/// Change the selected database
		/// </summary>
		/// <param name="node"></param>
		private void ChangeDatabase(CustomTreeNode node)
		{
			// Choosing the current database again does nothing.
			if ( this._currentTreeNode == node) 
				return;
            try 
            {
                this._dbTree.Cursor = Cursors.AppStarting;
                this._dbTree.BeginUpdate();
                // The previous database loses its folders before the switch. _currentTreeNode
                // still points at it here and is moved to node only at the end, after the grey
                // image is applied.
                this._currentTreeNode.Nodes.Clear();
                // The service receives the node Name, which AddDatabaseNode set from
                // DatabaseData.Name.
                this._currentDbName = node.Name;

                this._mainService.ChangeDatabase(this._currentDbName);
                
                // Rebuilding the folders points the folder fields at the new database's nodes
                // before its tables are loaded.
                this.PopulateDbObjectTypes(node);
                this._mainService.PopulateTables(true);
                this._currentTreeNode.ImageIndex = 16;
                this._currentTreeNode.ImageExpandedIndex = 16;
                node.ImageIndex = 15;
                node.ImageExpandedIndex = 15;
                
                this._currentTreeNode = node;
            }
            finally
            {
                // Runs even when the service call throws. In that case _currentTreeNode is not
                // moved, but the old node has already lost its folders.
                this._dbTree.EndUpdate();
                this._dbTree.Cursor = Cursors.Default;
                this._dbTree.Cursor = null;
            }
		}
        #endregion

        #region UpdateDbMap

        /// <summary>
        /// Entry points for keeping the tree in step with objects added or dropped elsewhere; both
        /// go through ModifyDbObjectData.
        /// </summary>
        public void AddDbObjectData(DbBaseData dbobj)
        {
            ModifyDbObjectData(dbobj, true);
        }

        public void DropDbObjectData(DbBaseData dbobj)
        {
            ModifyDbObjectData(dbobj, false);
        }

        /// <summary>
        /// Dispatches on the runtime type, and the first match wins. Tables, views and procedures
        /// go to their own folders. Collections are added to or removed from the tables folder, and
        /// databases at the root level. FunctionData, and any type not listed, changes nothing.
        /// </summary>
        private void ModifyDbObjectData(DbBaseData dbobj, bool isAdd)
        {
            if (dbobj is TableData)
            {
                if (isAdd)
                {
                    AddTableData((TableData)dbobj);
                }
                else
                {
                    this.DeleteTable((TableData)dbobj);
                }
            }
            else if (dbobj is ViewData)
            {
                if (isAdd)
                {
                    this.AddViewData((ViewData)dbobj);
                }
                else
                {
                    DeleteView((ViewData)dbobj);
                }
            }
            else if (dbobj is ProcedureData)
            {
                if (isAdd)
                {
                    this.AddProcedureData((ProcedureData)dbobj);
                }
                else
                {
                    DeleteProcedure((ProcedureData)dbobj);
                }
            }
            else if (dbobj is CollectionData)
            {
                if (isAdd)
                    this.AddCollectionData((CollectionData)dbobj);
                else
                    this.DeleteTable(dbobj);
            }
            else if (dbobj is FunctionData)
            {
                
            }
            else if (dbobj is DatabaseData)
            {
                if (isAdd)
                {
                    this.AddDatabaseNode((DatabaseData)dbobj);
                }
                else
                {
                    this.DeleteDatabaseNode((DatabaseData)dbobj);
                }
            }
        }


        /// <summary>
        /// Fills in the name, text and node type of a folder and stores the folder in the matching
        /// field, replacing any folder kept from an earlier database. The Collection case stores
        /// its node in the tables field, so PopulateTables and DeleteTable act on it. A type
        /// without a case leaves the node unchanged.
        /// </summary>
        private void GetCustomTreeNodeName(DbObjectType objType, CustomTreeNode node)
        {
            switch( objType)
            {
                case DbObjectType.Table:
                    node.Name = "Tables";
                    node.Text = "Tables";
                    node.TreeNodeType = CustomTreeNode.NodeType.Tables;
                    _tablesRootNode = node;
                    break;

                case DbObjectType.View:
                    node.Name = "Views";
                    node.Text = "Views";
                    node.TreeNodeType = CustomTreeNode.NodeType.Views;
                    _viewsRootNode = node;
                    break;

                case DbObjectType.Procedure:
                    node.Name = "Procedures";
                    node.Text = "Procedures";
                    node.TreeNodeType = CustomTreeNode.NodeType.Procedures;
                    _proceduresRootNode = node;
                    break;

                case DbObjectType.Function:
                    node.Name = "Functions";
                    node.Text = "Functions";
                    node.TreeNodeType = CustomTreeNode.NodeType.Functions;
                    _functionsRootNode = node;
                    break;

                case DbObjectType.Sequence:
                    node.Name = "Sequences";
                    node.Text = "Sequences";
                    node.TreeNodeType = CustomTreeNode.NodeType.Sequences;
                    _sequencesRootNode = node;
                    break;

                case DbObjectType.Domain:
                    node.Name = "Domains";
                    node.Text = "Domains";
                    node.TreeNodeType = CustomTreeNode.NodeType.Domains;
                    _domainsRootNode = node;
                    break;

                case DbObjectType.Collection:
                    node.Name = "Collections";
                    node.Text = "Collections";
                    node.TreeNodeType = CustomTreeNode.NodeType.Collections;
                    _tablesRootNode = node;
                    break;

                case DbObjectType.User:
                    node.Name = "Users";
                    node.Text = "Users";
                    node.TreeNodeType = CustomTreeNode.NodeType.Users;
                    _usersRootNode = node;
                    break;

                case DbObjectType.Schema:
                    node.Name = "Schemas";
                    node.Text = "Schemas";
                    node.TreeNodeType = CustomTreeNode.NodeType.Schemas;
                    _schemasRootNode = node;
                    break;
            }
        }

		/// <summary>
		/// Set up the database object so we can query for the details with expansion, it is not neccessary to
		/// populate the information at the beginning as this will waste resources. The idea
		/// is to populate on demand. The expansion event will handle this
		/// </summary>
        private void AddDatabaseNode(Node rootNode, DatabaseData dbData)
        { 
            //Create the root node
            CustomTreeNode node = new CustomTreeNode(dbData.Name, CustomTreeNode.NodeType.Database);
            // Database nodes get the database menu but no placeholder child. Their folders are
            // built only when the node becomes current, through PopulateDatabases or
            // ChangeDatabase.
            node.ContextMenu = this._databaseMenu;

            node.Name = dbData.Name;
            node.Text = dbData.Name;
            node.ImageIndex = 16;
            node.ImageIndex = 16;
            node.Tag = dbData;

            rootNode.Nodes.Add(node);
        }

		/// <summary>
		/// Changes only the root's caption, so CreateNewProject must already have created the root.
		/// </summary>
		public void SetRootTree( string name)
		{
			this._rootNode.Text = name ; 
		}

		public void CreateNewProject()
		{
			// The service is asked to disconnect before the tree is reset.
			this.Disconnect();
			// reset all the treenodes

			if (this._rootNode != null)
			{
                // An existing root is reused and only emptied, so ConnectedTreeNode, which points
                // at the same node, still refers to it.
                this._rootNode.Nodes.Clear();
			}
			else
			{
                // On the first call the root is created with the server menu and image 14
                // (server-16x.png) and added as the tree's first top-level node.
                this._rootNode = new CustomTreeNode("Database Root", CustomTreeNode.NodeType.Host);
			    this._rootNode.ContextMenu = this._serverMenu;
                
                this._rootNode.ImageIndex = 14;
                this._dbTree.Nodes.Add(this._rootNode);
			}
            // Connect becomes available only once a root exists.
            this.btnConnect.Enabled = true;
		}

        private void OnBtnConnect(object sender, System.EventArgs e)
        {
            this._mainService.Connect();
        }

        private void OnBtnDisConnect(object sender, EventArgs e)
        {
            this.Disconnect();
        }

        public void AddDatabaseNode(DatabaseData dbi)
        {
            // Adds the new node under the parent of the current database node, which is the root,
            // so a database must be current. The provider's database list gets the same entry, so
            // the tree and that list agree.
            this.AddDatabaseNode(this._currentTreeNode.Parent, dbi);
           
            DatabaseProvider.Instance.Server.Databases.Add(dbi);
        }
       
        /// <summary>
        /// Add a node to the list
        /// </summary>
        /// <param name="node"></param>
        public void AddNode(Node node)
        {
            // Appends a top-level node, so Nodes[0], which DeleteDatabaseNode treats as the root,
            // stays the first node added.
            this._dbTree.Nodes.Add(node);
        }

        /// <summary>
        /// Delete the database node on the treeview
        /// </summary>
        /// <param name="dbData"></param>
        public void DeleteDatabaseNode(DatabaseData dbData)
        {
            // Treats the first top-level node as the database root and finds the database by name,
            // ignoring case. A name with no match passes null to Remove.
            Node root = this._dbTree.Nodes[0];
            Node dbNode = this.IndexOf(root, dbData.Name);
            this._dbTree.Nodes[0].Nodes.Remove(dbNode);
        }

		#endregion 

		#region Populate Methods

		/// <summary>
		/// Populate each table data
		/// </summary>
		public void PopulateTables(bool refresh)
		{			
            // A call that is not forced returns when the tables folder is already marked as
            // retrieved; a forced call always rebuilds.
            if (!refresh && this._tablesRootNode.IsViewDataRetrieved)
                return;
            
            try
            {
                // Guards PopulateTreeNode against re-entry while the folder is rebuilt and
                // expanded; reset in finally.
                this._isRetrieving = true;

                // begin the update on the treeview
                this._dbTree.BeginUpdate();
                // Old children, placeholder included, are removed before the folder is filled
                // again.
                this._tablesRootNode.Nodes.Clear();

                // itterate through the table
                if (provider.ProviderType != ProviderType.MongoDB)
                {
                    // Relational providers list tables. MongoDB lists collections, and
                    // AddCollectionData also places those in the tables folder.
                    foreach (TableData ti in provider.Server.CurrentDatabase.Tables)
                        AddTableData(ti);
                }
                else
                {
                    foreach (CollectionData collection in provider.Server.CurrentDatabase.Collections)
                        AddCollectionData(collection);
                }
            }
            finally
            {

                // Expanding in finally shows the folder even after a failure. The BeforeExpand
                // this raises is ignored, because _isRetrieving is still true until the last line.
                this._tablesRootNode.Expand();
                
                // close the update on the treeview
                this._dbTree.EndUpdate();

                this._isRetrieving = false;
            }

		}

		/// <summary>
		/// Add the table data
		/// </summary>
		/// <param name="ti"></param>
		private void AddTableData(TableData ti)
		{
            // for every table -> add its details into the tree
            CustomTreeNode tableNode = new CustomTreeNode(ti.Name, CustomTreeNode.NodeType.Table);
            tableNode.Tag = ti;
            tableNode.ImageIndex = 8;
            tableNode.ImageIndex = 8;
            tableNode.ContextMenu = this._tableContextMenu;
            // Each table node gets a Columns sub-folder, plus Indexes and Triggers where
            // supported, each holding a placeholder. The table's own data is loaded only when a
            // sub-folder opens.
            this.PopulateTableNode(tableNode);
            this._tablesRootNode.Nodes.Add(tableNode);
		}

        /// <summary>
        /// Add the collection data
        /// </summary>
        /// <param name="data"></param>
        private void AddCollectionData(CollectionData data)
        {
            // Collection nodes use the Collections node type, the same type as their folder, and
            // get only an Indexes sub-folder.
            CustomTreeNode node = new CustomTreeNode(data.Name, CustomTreeNode.NodeType.Collections);
            node.Tag = data;
            node.ImageIndex = 29;
            node.ImageIndex = 29;
            node.ContextMenu = this._tableContextMenu;
            this.AddIndexNode(node);
            this._tablesRootNode.Nodes.Add(node);
        }

        private void AddIndexNode(Node node)
        {
            // The Indexes sub-folder starts with a placeholder. When it is expanded,
            // PopulateIndexes reads its parent node's Tag.
            CustomTreeNode indexNode = new CustomTreeNode("Indexes", CustomTreeNode.NodeType.Indexes);
            indexNode.ImageIndex = 4;
            indexNode.ImageIndex = 4;
            this.AddTempNode(indexNode);
            node.Nodes.Add(indexNode);
        }

        private void PopulateTableNode(Node tableNode)
        {
            // Clearing first means repeated calls on the same table node leave just one set of
            // sub-folders.
            tableNode.Nodes.Clear();

            // add the valid nodes into the table - column/index/trigger
            CustomTreeNode columnNode = new CustomTreeNode("Columns", CustomTreeNode.NodeType.Columns);
            columnNode.ImageIndex = 4;
            columnNode.ImageIndex = 4;
            AddTempNode(columnNode);
            tableNode.Nodes.Add(columnNode);

            // Indexes and Triggers are added only when the provider reports index support; with
            // SupportIndexes false, a table shows just Columns.
            if( provider.SupportIndexes )
            {
                AddIndexNode(tableNode);

                CustomTreeNode trigNode = new CustomTreeNode("Triggers", CustomTreeNode.NodeType.Triggers);
                trigNode.ImageIndex = 4;
                trigNode.ImageIndex = 4;
                AddTempNode(trigNode);

                tableNode.Nodes.Add(trigNode);
            }
        }
        /// <summary>
        /// Populate the column tree
        /// </summary>
        /// <param name="node"></param>
        /// <param name="table"></param>
        private void PopulateColumns(CustomTreeNode node, TableData table)
        {
            // Loads once per Columns node. The flag set at the end stops later expansions from
            // reloading. It is not set when loading throws, so the next expansion tries again.
            if (node.IsColumnDataRetrieved)
                return;

            try
            {
                this._dbTree.BeginUpdate();
                node.Nodes.Clear();

                // Loads the table's column details through the provider before the loop reads
                // table.Columns.
                provider.LoadTableData(table, false);

                // add all the columns in to the default node
                foreach (ColumnData ci in table.Columns.Items)
                {
                    string st = string.Empty;
                    if (ci.ParentColumn != null)
                        st = "-> " + ci.ParentColumn.ParentTable.Name + "." + ci.ParentColumn.Name + " ";

                    // Label examples: a nullable int column cust_id that references column Id of
                    // table Customers gives cust_id (int, NULL) -> Customers.Id with a trailing
                    // space. A NOT NULL int column id with no reference gives id (int, NOT NULL)
                    // with a trailing space too, because st stays empty.
                    string col = string.Format("{0} ({1}, {2}) {3}", ci.Name, ci.ColumnTypeName, ( ci.NotNull ? "NOT NULL" : "NULL"), st);
                    CustomTreeNode child = new CustomTreeNode(col, CustomTreeNode.NodeType.Column);
                                        
                    child.Tag = ci;
                    
                    // Primary key is tested first, so a column that is both a primary and a
                    // foreign key shows image 27.
                    if (ci.IsPrimaryKey)
                        child.ImageIndex = 27;
                    else if (ci.IsForeignKey)
                        child.ImageIndex = 28;
                    else
                        child.ImageIndex = 9;

                    node.Nodes.Add(child);
                }
               
                // set the filled flag - to ensure that we only do this once
                node.IsColumnDataRetrieved = true;
            }
            finally
            {
                this._dbTree.EndUpdate();
            }
        }
        /// <summary>
        /// Populate the index node of a table or collection
        /// </summary>
        /// <param name="node"></param>
        /// <param name="dbData"></param>
        private void PopulateIndexes(CustomTreeNode node, DbBaseData dbData)
        {
            // Indexes load once per node. A failed provider call shows a dialog and returns after
            // the placeholder has already been removed, with the flag unset, so a later call tries
            // again.
            if (node.IsIndexDataRetrieved)
                return;
            node.Nodes.Clear();

            try
            {
                provider.LoadIndexList((TableData)dbData);
            }
            catch (Exception pe)
            {
                this.ims.ShowErrorDialog("Failed to retrieve Indexes", pe);
                return;
            }

            // MongoDB index nodes are built from CollectionData and all others from TableData;
            // both read the Indexes list after the provider call.
            if (provider.ProviderType != ProviderType.MongoDB)
                this.BuildIndexList(dbData, node);
            else
                this.BuildMongoIndexList(dbData, node);

            node.IsIndexDataRetrieved = true;
        }

        /// <summary>
        /// Relational index nodes: primary-key indexes use image 5 and all others use 12.
        /// </summary>
        private void BuildIndexList(DbBaseData dbData, CustomTreeNode node)
        {
            TableData table = dbData as TableData;
            
            foreach (IndexData ii in table.Indexes)
            {
                CustomTreeNode treeNode = new CustomTreeNode(ii.Name, CustomTreeNode.NodeType.Index);
                treeNode.Tag = ii;

                if (ii.PrimaryKey)
                    treeNode.ImageIndex = 5;
                else
                    treeNode.ImageIndex = 12;

                node.Nodes.Add(treeNode);
            }
        }

        /// <summary>
        /// Same as BuildIndexList, except that a primary-key index uses image 27.
        /// </summary>
        private void BuildMongoIndexList(DbBaseData dbData, CustomTreeNode node)
        {
            CollectionData information = dbData as CollectionData;

            foreach (IndexData ii in information.Indexes)
            {
                CustomTreeNode treeNode = new CustomTreeNode(ii.Name, CustomTreeNode.NodeType.Index);
                treeNode.Tag = ii;

                if (ii.PrimaryKey)
                    treeNode.ImageIndex = 27;
                else
                    treeNode.ImageIndex = 12;

                node.Nodes.Add(treeNode);
            }
        }


        /// <summary>
        /// Populate the trigger node with the information
        /// </summary>
        /// <param name="node">The node we d like to populate</param>
        /// <param name="tableData">The tree used for holding the information</param>
        private void PopulateTriggers(CustomTreeNode node, TableData tableData)
        {
            // Triggers load once per node. On a provider error the dialog is shown, the
            // placeholder has already been removed and the flag stays unset.
            if (node.IsTriggerDataRetrieved)
                return;
            node.Nodes.Clear();

            try 
            {
                provider.LoadTriggerList(tableData);
            }
            catch (Exception ex)
            {
                this.ims.ShowErrorDialog("Failed to retrieve Trigger Information", ex);
                return;
            }

            CustomTreeNode child;
            foreach (TriggerData ti in tableData.Triggers)
            {
                // Each trigger child uses the Triggers node type, the same type as its folder, and
                // carries its TriggerData in Tag.
                child = new CustomTreeNode(ti.Name, CustomTreeNode.NodeType.Triggers);
                child.Tag = ti;
                child.Name = ti.Name;
                child.ImageIndex = 26;
                child.ImageIndex = 26;

                node.Nodes.Add(child);
            }

            node.IsTriggerDataRetrieved = true;
        }

		/// <summary>
		/// Add a temporary node so when we click on this node in the treeview
		/// we can expand it, and this will call the populate method
		/// </summary>
		/// <param name="parentNode"></param>
		private void AddTempNode(CustomTreeNode parentNode)
		{
            // The placeholder has type Undefined and no Tag, so FindNodeAndDelete skips it and
            // PopulateTreeNode handles no case for it. The populate methods clear it before adding
            // the real children.
            CustomTreeNode child = new CustomTreeNode("Retrieving Information...", CustomTreeNode.NodeType.Undefined);
            parentNode.Nodes.Add(child);
		}

		/// <summary>
		/// populate the view data
		/// </summary>
		/// <param name="refresh"></param>
		public void PopulateViews(bool refresh)
		{
			// The views folder sets its retrieved flag after a successful load, so a later call
			// that is not forced returns here.
			if (!refresh && this._viewsRootNode.IsViewDataRetrieved)
				return;

			try 
			{
                Cursor.Current = Cursors.WaitCursor;
                this._dbTree.BeginUpdate();
                this._viewsRootNode.Nodes.Clear();

				// The view list is loaded through the provider before the current database's Views
				// are read.
				this.provider.LoadViewList(false);

			    // itterate through the table
			    foreach (ViewData vi in provider.Server.CurrentDatabase.Views)
			    	AddViewData(vi);

			    // retrieval flag
			    this._viewsRootNode.IsViewDataRetrieved = true;
			} 
			catch (Exception ex) 
			{
                // Errors are shown with their message. The flag stays unset, so a later expansion
                // loads again.
                this.ims.ShowErrorDialog( ex.Message, ex);
			}
            finally
            { 
                // The folder is expanded even after an error. After a successful load, the
                // BeforeExpand this raises finds the flag set and returns at once.
                this._viewsRootNode.Expand();

                // close the update on the treeview
                this._dbTree.EndUpdate();

                // Puts back the application-wide cursor that was set to a wait cursor at the
                // start, whatever happened in between.
                Cursor.Current = Cursors.Default;
            }
		}

        /// <summary>
        /// Populate the columns of a view
        /// </summary>
        /// <param name="node"></param>
        /// <param name="data"></param>
        private void PopulateViewColumns(CustomTreeNode node, ViewData data)
        {
            // Each expansion clears and rebuilds the column list unless IsColumnDataRetrieved has
            // been set on the node.
            if (node.IsColumnDataRetrieved)
                return;

            try
            {
                this._dbTree.BeginUpdate();
                node.Nodes.Clear();

                provider.LoadViewColumns(data);
                foreach (ColumnData col in data.Columns.Items)
                {
                    // View columns show plain names without type details and use the same key
                    // images as table columns.
                    CustomTreeNode child = new CustomTreeNode(col.Name, CustomTreeNode.NodeType.ViewColumns);
                    child.Tag = col;

                    if (col.IsPrimaryKey)
                        child.ImageIndex = 27;
                    else if (col.IsForeignKey)
                        child.ImageIndex = 28;
                    else
                        child.ImageIndex = 9;

                    node.Nodes.Add(child);
                }
            }
            finally
            {
                this._dbTree.EndUpdate();
            }
        }
        /// <summary>
        ///  Add the view data into the treeview
        /// </summary>
        /// <param name="vi"></param>
        public void AddViewData(ViewData vi) 
        {
            CustomTreeNode item = new CustomTreeNode(vi.Name, CustomTreeNode.NodeType.View);
            item.Tag = vi;
            item.Name = vi.Name;
            item.ImageIndex = 10;
            item.ImageIndex = 10;
            item.ContextMenu = this._tableContextMenu;
            // The placeholder makes a view expandable; expanding it loads its columns through
            // PopulateTreeNode's View case.
            AddTempNode(item);
            
            this._viewsRootNode.Nodes.Add(item);
        }

        /// <summary>
        /// Populate the procedures of the database schema.
        /// </summary>
        /// <param name="refresh"></param>
        public void PopulateProcedures(bool refresh)
        {
            // Procedures come straight from the current database's Procedures list, with no
            // provider load call here. The retrieved flag is set after a successful fill.
            if (!refresh && this._proceduresRootNode.IsProcedureDataRetrieved)
                return;

            try
            {

                Cursor.Current = Cursors.WaitCursor;
                this._dbTree.BeginUpdate();
                this._proceduresRootNode.Nodes.Clear();

                foreach (ProcedureData pi in provider.Server.CurrentDatabase.Procedures)
                    AddProcedureData(pi);

                // retrieval flag
                this._proceduresRootNode.IsProcedureDataRetrieved = true;
            }
            catch (Exception ex)
            {
                this.ims.ShowErrorDialog(ex);
            }
            finally
            {
                this._proceduresRootNode.Expand();

                // close the update on the treeview
                this._dbTree.EndUpdate();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Add procedure data into the treeview
        /// </summary>
        /// <param name="proData"></param>
        public void AddProcedureData(ProcedureData proData)
        {
            // Procedure nodes get no placeholder, so they cannot be expanded.
            CustomTreeNode item = new CustomTreeNode(proData.Name, CustomTreeNode.NodeType.Procedure);
            item.Tag = proData;
            item.Name = proData.Name;
            item.ImageIndex = 11;
            item.ImageIndex = 11;
            item.ContextMenu = this._tableContextMenu;

            this._proceduresRootNode.Nodes.Add(item);
        }

        /// <summary>
        /// Add a database object in the tree
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="dbData"></param>
        /// <param name="nodeType"></param>
        /// <param name="imgIndex"></param>
        public void AddDbObjectData( Node parentNode, DbBaseData dbData, CustomTreeNode.NodeType nodeType, int imgIndex)
        {
            // General adder for callers that choose the parent, node type and image themselves; no
            // context menu or placeholder is added.
            CustomTreeNode item = new CustomTreeNode(dbData.Name, nodeType);
            item.Tag = dbData;
            item.Name = dbData.Name;
            item.ImageIndex = imgIndex;
            item.ImageIndex = imgIndex;
            parentNode.Nodes.Add(item);
        }
		#endregion

		#region Delete Methods
		/// <summary>
		/// Each Delete method removes one child from its folder by name. DeleteTable also removes
		/// collections, because the Collection folder is stored in the tables field.
		/// </summary>
		public void DeleteTable( DbBaseData obj)
		{
			this.FindNodeAndDelete( this._tablesRootNode, obj);
		}
        
		public void DeleteView( DbBaseData obj)
		{
			this.FindNodeAndDelete( this._viewsRootNode, obj);			
		}
		
		public void DeleteProcedure( DbBaseData obj)
		{
			this.FindNodeAndDelete( this._proceduresRootNode, obj);
		}

        public void DeleteFunction(DbBaseData obj)
        {
            this.FindNodeAndDelete(this._functionsRootNode, obj);
        }

        public void DeleteSequence(DbBaseData obj)
        {
            this.FindNodeAndDelete(this._sequencesRootNode, obj);
        }

        public void DeleteSchema(DbBaseData obj)
        {
            this.FindNodeAndDelete(this._schemasRootNode, obj);
        }

        public void DeleteDomain(DbBaseData obj)
        {
            this.FindNodeAndDelete(this._domainsRootNode, obj);
        }

        public void DeleteUser(DbBaseData obj)
        {
            this.FindNodeAndDelete(this._usersRootNode, obj);
        }

		/// <summary>
		/// Compares the Name in each child's DbBaseData tag with dbData.Name, using ordinal,
		/// case-sensitive equality. Children without a DbBaseData tag, such as placeholders, are
		/// skipped. Only the first match is removed, and the break right after Remove ends the
		/// loop, so the collection is not enumerated after it has changed.
		/// </summary>
		private void FindNodeAndDelete(Node parentNode, DbBaseData dbData) 
		{
            foreach (Node node in parentNode.Nodes)
            {
                if (node.Tag == null) continue;

                DbBaseData obj = node.Tag as DbBaseData;
                if (obj != null)
                {
                    if (obj.Name == dbData.Name)
                    {
                        parentNode.Nodes.Remove(node);
                        break;
                    }
                }
            }
        }

		#endregion

		#region View Menu Options

		/// <summary>
		/// The property menu handlers all share ViewProperties.
		/// </summary>
		private void OnViewPropertiesTable(object sender, EventArgs e)
		{
			this.ViewProperties();
		}
        
		private void OnViewPropertiesMisc(object sender, EventArgs e)
		{
			this.ViewProperties();
		}

		private void _pMenuViewProperties_Click(object sender, EventArgs e)
		{
			this.ViewProperties();
		}

		private void OnViewPropertiesSeq(object sender, EventArgs e)
		{
			this.ViewProperties();
		}

        private void OnViewProperties(object sender, EventArgs e)
        {
            this.ViewProperties();
        }


        /// <summary>
        /// Passes the node type as its enum name, along with the node's Tag and Name. Nothing
        /// happens when no CustomTreeNode is selected.
        /// </summary>
        public void ViewProperties()
        {
            CustomTreeNode node = this._dbTree.SelectedNode as CustomTreeNode;

            if (node == null) return;

            this._mainService.ShowProperties(node.TreeNodeType.ToString(), node.Tag, node.Name);
        } 

        /// <summary>
        /// Generate a report on the Database Object
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnViewReport(object sender, EventArgs e)
        {
            this.ViewReport();
        }

        private void OnViewReportViews(object sender, EventArgs e)
        {
            this.ViewReport();
        }

        /// <summary>
        /// The report is chosen by provider type and the node type's enum name, then shown by the
        /// service under the node's Name.
        /// </summary>
        public void ViewReport()
        {
            CustomTreeNode node = this._dbTree.SelectedNode as CustomTreeNode;
            if (node == null) return;

            ReportData data = ReportFactory.GetReport(DatabaseProvider.Instance.ProviderType, node.TreeNodeType.ToString());
            this._mainService.ShowReport(data, node.Name);
        }

       
        #endregion

		#region Left side buttons

        /// <summary>
        /// Refresh the contents of the selected node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRefresh(object sender, EventArgs e)
        {
            // Forces a reload of the selected node. Tables, views and procedures reload through
            // the service; other node types reload only if their retrieved flag is unset.
            this.PopulateTreeNode(this._dbTree.SelectedNode, true);
        }

        /// <summary>
        /// The toolbar button refreshes the list of databases, not the selected node.
        /// </summary>
        private void OnBtnRefresh(object sender, EventArgs e)
        {
            RefreshList();
        }
		#endregion

        /// <summary>
        /// Called after pseudo disconnectiom to test for any new databases created.
        /// </summary>
        public void RefreshList()
        {
            // Adds the databases the server now reports and removes nodes for databases it no
            // longer reports; existing nodes keep their expanded folders. Example: nodes A, B and
            // C with a server list of A, C and D end as A, C, D.
            Cursor.Current = Cursors.WaitCursor;

            // This local variable shadows the field and reads the singleton directly.
            DatabaseProvider provider = DatabaseProvider.Instance;
            
            try
            {
                provider.RefreshDatabaseList();

                List<string> databaseNameList = new List<string>();

                // first add any new database to the map
                foreach (DatabaseData db in provider.Server.Databases)
                {
                    // When no node has this name, IndexOf returns null, Contains(null) is false
                    // and the database is added. Names are matched ignoring case here.
                    Node n = this.IndexOf( this._rootNode, db.Name);
                    if (!this._rootNode.Nodes.Contains(n))
                        AddDatabaseNode(_rootNode, db);

                    databaseNameList.Add(db.Name);
                }

                List<string> strList = new List<string>();
                // now remove any databases that we no longer have
                foreach (Node node in this._rootNode.Nodes)
                {
                    // Removal uses List.Contains, an exact case-sensitive match on the name,
                    // unlike the case-insensitive IndexOf used for adding. Names are gathered
                    // first and removed in a second loop, so the collection being enumerated is
                    // not changed.
                    if (!databaseNameList.Contains(node.Name))
                        strList.Add(node.Name);
                }

                foreach (string strName in strList)
                {
                    Node node = IndexOf(this._rootNode, strName);
                    if (node != null)
                        this._rootNode.Nodes.Remove(node);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and not rethrown, so the cursor reset below always runs.
                this.ims.ShowErrorDialog(ex);
            }

            Cursor.Current = Cursors.Default;
        }

		#region DragDrop
        private void OnDragDrop(object sender, DragEventArgs e)
        {
        }

		private void OnDragEnter(object sender, DragEventArgs e)
		{
		}

		private void OnBeforeNodeDragStart(object sender, AdvTreeNodeCancelEventArgs e)
		{
		}

		private void OnDragOver(object sender, DragEventArgs e)
		{
            // A drag is refused unless its data carries a DbObjInformation object and the pointer
            // is over a node. DragEventArgs gives screen coordinates, so they are converted to
            // tree coordinates first. The target node is selected to show where the drop would
            // land.
            AdvTree tv = (AdvTree)sender;
			e.Effect = DragDropEffects.None;
            if (e.Data.GetData(typeof(DbObjInformation)) != null)
            {
                Point screenPoint = new Point(e.X, e.Y);
                Point clientPoint = tv.PointToClient(screenPoint);

                Node TargetNode = tv.GetNodeAt(clientPoint);
                if (TargetNode != null)
                {
                    e.Effect = DragDropEffects.Copy;
                    tv.SelectedNode = TargetNode;
                }              
            }
		}
		
		#endregion

        private void CopyHS(object sender, EventArgs e)
        {
            Node node = this._dbTree.SelectedNode;
            if (node == null) return;

            // Copies the node's display text, so a column copies its full label, such as id (int,
            // NOT NULL) with its trailing space.
            this.CopytoClipboard( node.Text );
        }

        /// <summary>
        /// Expand and collapse from the table menu act on the selected node only. Expanding raises
        /// BeforeExpand, so sub-folders load in the usual way.
        /// </summary>
        private void OnExpandHs(object sender, EventArgs e)
        {
            Node node = this._dbTree.SelectedNode;
            if (node == null) return;
            node.Expand();
        }

        private void OnCollapseHs(object sender, EventArgs e)
        {
            Node node = this._dbTree.SelectedNode;
            if (node == null) return;
            node.Collapse();
        }
		#endregion
    }
}
