/*
 * Hosts a tree view of one open project with a property grid and a toolbar, and keeps the tree in
 * step with the project's data model. Each tree node's Tag holds its model object: ProjectData for
 * the root, FolderData for folders, FileData or SQLFileData for scripts, and ConnectionData for
 * connections. Every handler that adds, deletes, renames or moves a node also edits the SubItems
 * list of the parent's ProjectData or FolderData, then calls ProjectStatusChanged to put the
 * unsaved marker on the root. Most context-menu handlers act on advTreeProject.SelectedNode, so a
 * right click first selects the node under the pointer. Opening, saving, connecting and showing
 * properties are passed on to the injected project and connection services.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.AdvTree;

using DevComponents.DotNetBar;

using Cymevio.Common.Gui;
using Cymevio.Common.Util;

using Cymevio.Framework.Data;
using Cymevio.Common.Framework;
using Cymevio.Database.Main.Data.Login;
using Cymevio.Database.Main.Data.Project;
using Cymevio.Database.Main.Data.Project.SQL;
using Cymevio.Database.Main.Data.Project.Connection;
using Cymevio.Database.Main.Main;
using Cymevio.Database.Main.Logic;
using Cymevio.Database.Main.Service;

using Cymevio.Database.Logic.Win;
using Cymevio.Database.Shared.Win;
using Cymevio.Shared.Win.Win;
using Cymevio.Shared.Win.Gui.Controls;
using Cymevio.Common.Database;

namespace Cymevio.Database.Main.Controls
{
    public class ProjectControl : UserControl
    {
        private IContainer components;
        private AdvTree advTreeProject;
        private NodeConnector nodeConnector1;
        private ElementStyle elementStyle1;
        private ElementStyle elementStyleMouseOver;
        private ElementStyle elementStyleSelected;
        private AdvPropertyGrid advPropertyGrid1;
        private ImageList imageList1;
        private ContextMenuStrip advTreeProjectCtxMenu;
        private ToolStripMenuItem projectMenCtxItemProperties;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem projectMenCtxItemConnect;
        private ContextMenuStrip projectConnectionCtxMen;
        private ToolStripMenuItem connectConnectCtxMenItem;
        private ContextMenuStrip projectItemsCtxMen;
        private ToolStripMenuItem projectItemDelete;
        private ToolStripMenuItem projectItemOpen;
        private ContextMenuStrip projectSqlFileCtxMen;
        private ToolStripMenuItem projectFolderDelete;
        private ToolStripMenuItem connectAddCtxMenItem;
        private ToolStripMenuItem connectEditCtxMenItem;
        private ToolStripMenuItem connectDeleteCtxMenItem;
        private ToolStripMenuItem connectDisconnectCtxMenItem;
        private ToolStripMenuItem projectMenCtxItemNewSqlScript;
        private ToolStripMenuItem projectMenCtxItemNewFolder;
        private ToolStripMenuItem projectItemAddConnection;
        private ToolStripMenuItem projectItemNewFolder;
        private ToolStripMenuItem projectItemRename;
        private ContextMenuStrip connectionsCtxMen;
        private ToolStripMenuItem connectionsCtxMenItemAdd;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator5;
        private Bar projectToolBar;
        private ButtonItem buttonItemNew;
        private ButtonItem buttonItemSave;
        private ButtonItem buttonItemOpen;
        private ButtonItem buttonItemEdit;
        private ButtonItem buttonItemSaveAs;
        private ExpandableSplitter expandableSplitter1;
	    private IProjectService ProjectService;
        /// <summary>
        /// Receives this control in AddConnection and EditConnection calls.
        /// </summary>
        private IConnectionService dbConnection;
        
        /// <summary>
        /// Top node built by CreateProjectRootNode; its text carries the unsaved "*" marker.
        /// </summary>
        private CustomTreeNode rootNode = null;
        /// <summary>
        /// While true, ProjectStatusChanged does nothing, so a caller can set it while loading to
        /// keep a freshly opened project from being marked changed.
        /// </summary>
        public bool projectOpenShield = false;
        /// <summary>
        /// Format string applied to the project name with string.Format to build the root text.
        /// </summary>
        private static string projectNode;
        /// <summary>
        /// Suffix appended to a connection node's text while it is connected, and removed again on
        /// disconnect.
        /// </summary>
        private static string connected;
        /// <summary>
        /// Node a rename or new-folder action works on; set from SelectedNode by the menu handlers.
        /// </summary>
        private Node clickedNode = null;
        /// <summary>
        /// Node being dragged, kept from OnNodeDragStart until OnNodeDrop.
        /// </summary>
        private Node dragNode = null;

        private BaseProjectItem itemData;

        /// <summary>
        /// Reads the two localized strings once for all instances.
        /// </summary>
        static ProjectControl()
        {
            projectNode = Localized.Project;
            connected = Localized.Connected;
        }
 
        /// <summary>
        /// Leaves both services null, so any handler that calls ProjectService or dbConnection
        /// needs the two-argument constructor. Edit, Save and Save As stay disabled until
        /// PopulateProject loads a project.
        /// </summary>
        public ProjectControl()
        {
            InitializeComponent();
            buttonItemEdit.Enabled = false;
            buttonItemSave.Enabled = false;
            buttonItemSaveAs.Enabled = false;
        }
        public ProjectControl(IProjectService ips, IConnectionService cs)
        {
            InitializeComponent();
            ProjectService = ips;
            dbConnection = cs;
            buttonItemEdit.Enabled = false;
            buttonItemSave.Enabled = false;
            buttonItemSaveAs.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tree, property grid, toolbar, splitter and five context menus and wires their
        /// events. The image list order sets the ImageIndex numbers used below: 0 folder, 1 file, 2
        /// connected connection, 3 connection, 4 project.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProjectControl));
            imageList1 = new ImageList(components);
            projectSqlFileCtxMen = new ContextMenuStrip(components);
            projectItemDelete = new ToolStripMenuItem();
            projectConnectionCtxMen = new ContextMenuStrip(components);
            connectConnectCtxMenItem = new ToolStripMenuItem();
            connectDisconnectCtxMenItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            connectAddCtxMenItem = new ToolStripMenuItem();
            connectEditCtxMenItem = new ToolStripMenuItem();
            connectDeleteCtxMenItem = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            projectMenCtxItemProperties = new ToolStripMenuItem();
            connectionsCtxMen = new ContextMenuStrip(components);
            connectionsCtxMenItemAdd = new ToolStripMenuItem();
            advTreeProject = new AdvTree();
            nodeConnector1 = new NodeConnector();
            elementStyle1 = new ElementStyle();
            elementStyleMouseOver = new ElementStyle();
            elementStyleSelected = new ElementStyle();
            advPropertyGrid1 = new AdvPropertyGrid();
            advTreeProjectCtxMenu = new ContextMenuStrip(components);
            projectItemOpen = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            projectMenCtxItemNewFolder = new ToolStripMenuItem();
            projectMenCtxItemConnect = new ToolStripMenuItem();
            projectItemsCtxMen = new ContextMenuStrip(components);
            projectItemAddConnection = new ToolStripMenuItem();
            toolStripSeparator4 = new ToolStripSeparator();
            projectMenCtxItemNewSqlScript = new ToolStripMenuItem();
            toolStripSeparator5 = new ToolStripSeparator();
            projectItemNewFolder = new ToolStripMenuItem();
            projectItemRename = new ToolStripMenuItem();
            projectFolderDelete = new ToolStripMenuItem();
            projectToolBar = new Bar();
            buttonItemNew = new ButtonItem();
            buttonItemEdit = new ButtonItem();
            buttonItemOpen = new ButtonItem();
            buttonItemSave = new ButtonItem();
            buttonItemSaveAs = new ButtonItem();
            expandableSplitter1 = new ExpandableSplitter();
            projectSqlFileCtxMen.SuspendLayout();
            projectConnectionCtxMen.SuspendLayout();
            connectionsCtxMen.SuspendLayout();
            ((ISupportInitialize)advTreeProject).BeginInit();
            ((ISupportInitialize)advPropertyGrid1).BeginInit();
            advTreeProjectCtxMenu.SuspendLayout();
            projectItemsCtxMen.SuspendLayout();
            ((ISupportInitialize)projectToolBar).BeginInit();
            SuspendLayout();
            // 
            // imageList1
            // 
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "folder");
            imageList1.Images.SetKeyName(1, "file");
            imageList1.Images.SetKeyName(2, "connected");
            imageList1.Images.SetKeyName(3, "connection");
            imageList1.Images.SetKeyName(4, "project");
            // 
            // projectSqlFileCtxMen
            // 
            projectSqlFileCtxMen.Items.AddRange(new ToolStripItem[] { projectItemDelete });
            projectSqlFileCtxMen.Name = "projectSqlFileCtxMen";
            projectSqlFileCtxMen.RenderMode = ToolStripRenderMode.Professional;
            projectSqlFileCtxMen.ShowImageMargin = false;
            resources.ApplyResources(projectSqlFileCtxMen, "projectSqlFileCtxMen");
            // 
            // projectItemDelete
            // 
            projectItemDelete.Name = "projectItemDelete";
            resources.ApplyResources(projectItemDelete, "projectItemDelete");
            projectItemDelete.Click += new EventHandler(OnProjectSqlItemDeleteClick);
            // 
            // projectConnectionCtxMen
            // 
            projectConnectionCtxMen.Items.AddRange(new ToolStripItem[] {
                connectConnectCtxMenItem,
                connectDisconnectCtxMenItem,
                toolStripSeparator1,
                connectAddCtxMenItem,
                connectEditCtxMenItem,
                connectDeleteCtxMenItem,
                toolStripSeparator2,
                projectMenCtxItemProperties });
            projectConnectionCtxMen.Name = "projectConnectionCtxMen";
            resources.ApplyResources(projectConnectionCtxMen, "projectConnectionCtxMen");
            // 
            // connectConnectCtxMenItem
            // 
            connectConnectCtxMenItem.Image = Images.connect16;
            connectConnectCtxMenItem.Name = "connectConnectCtxMenItem";
            resources.ApplyResources(connectConnectCtxMenItem, "connectConnectCtxMenItem");
            connectConnectCtxMenItem.Click += new EventHandler(OnConnectConnectionCtxMenClick);
            // 
            // connectDisconnectCtxMenItem
            // 
            connectDisconnectCtxMenItem.Image = Images.disconnect16;
            connectDisconnectCtxMenItem.Name = "connectDisconnectCtxMenItem";
            resources.ApplyResources(connectDisconnectCtxMenItem, "connectDisconnectCtxMenItem");
            connectDisconnectCtxMenItem.Click += new EventHandler(OnDisconnectConnectionCtxMenClick);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            // 
            // connectAddCtxMenItem
            // 
            connectAddCtxMenItem.Name = "connectAddCtxMenItem";
            resources.ApplyResources(connectAddCtxMenItem, "connectAddCtxMenItem");
            connectAddCtxMenItem.Click += new EventHandler(OnAddConnectionCtxMenClick);
            // 
            // connectEditCtxMenItem
            // 
            connectEditCtxMenItem.Name = "connectEditCtxMenItem";
            resources.ApplyResources(connectEditCtxMenItem, "connectEditCtxMenItem");
            connectEditCtxMenItem.Click += new EventHandler(OnEditConnectionCtxMenClick);
            // 
            // connectDeleteCtxMenItem
            // 
            connectDeleteCtxMenItem.Name = "connectDeleteCtxMenItem";
            resources.ApplyResources(connectDeleteCtxMenItem, "connectDeleteCtxMenItem");
            connectDeleteCtxMenItem.Click += new EventHandler(OnDeleteConnectionCtxMenClick);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
            // 
            // projectMenCtxItemProperties
            // 
            projectMenCtxItemProperties.Image = Images.PropertiesHS;
            projectMenCtxItemProperties.Name = "projectMenCtxItemProperties";
            resources.ApplyResources(projectMenCtxItemProperties, "projectMenCtxItemProperties");
            projectMenCtxItemProperties.Click += new EventHandler(OnPropertiesCtxMenuItemClick);
            // 
            // connectionsCtxMen
            // 
            connectionsCtxMen.Items.AddRange(new ToolStripItem[] { connectionsCtxMenItemAdd });
            connectionsCtxMen.Name = "connectionsCtxMen";
            resources.ApplyResources(connectionsCtxMen, "connectionsCtxMen");
            connectionsCtxMen.Click += new EventHandler(OnAddConnectionCtxMenClick);
            // 
            // connectionsCtxMenItemAdd
            // 
            connectionsCtxMenItemAdd.Name = "connectionsCtxMenItemAdd";
            resources.ApplyResources(connectionsCtxMenItemAdd, "connectionsCtxMenItemAdd");
            // 
            // advTreeProject
            // 
            advTreeProject.AccessibleRole = AccessibleRole.Outline;
            advTreeProject.AllowDrop = true;
            advTreeProject.AntiAlias = false;
            advTreeProject.BackColor = SystemColors.Window;
            advTreeProject.BackgroundStyle.Class = "TreeBorderKey";
            advTreeProject.BackgroundStyle.CornerType = eCornerType.Square;
            resources.ApplyResources(advTreeProject, "advTreeProject");
            advTreeProject.ImageIndex = 0;
            advTreeProject.ImageList = imageList1;
            advTreeProject.LicenseKey = "<devcomponents-license-key>";
            advTreeProject.Name = "advTreeProject";
            advTreeProject.NodesConnector = nodeConnector1;
            advTreeProject.NodeSpacing = 1;
            advTreeProject.NodeStyle = elementStyle1;
            advTreeProject.NodeStyleMouseOver = elementStyleMouseOver;
            advTreeProject.NodeStyleSelected = elementStyleSelected;
            advTreeProject.PathSeparator = ";";
            advTreeProject.Styles.Add(elementStyle1);
            advTreeProject.Styles.Add(elementStyleMouseOver);
            advTreeProject.Styles.Add(elementStyleSelected);
            advTreeProject.AfterCellEdit += new CellEditEventHandler(OnCellEditComplete);
            advTreeProject.AfterNodeSelect += new AdvTreeNodeEventHandler(OnAdvTreeProjectAfterNodeSelect);
            advTreeProject.NodeDragStart += new EventHandler(OnNodeDragStart);
            advTreeProject.DragDrop += new DragEventHandler(OnNodeDrop);
            advTreeProject.DragEnter += new DragEventHandler(OnNodeDragEnter);
            advTreeProject.DoubleClick += new EventHandler(OnNodeDoubleClick);
            advTreeProject.MouseUp += new MouseEventHandler(OnAdvTreeProjectMouseUp);
            // 
            // nodeConnector1
            // 
            nodeConnector1.LineColor = SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            elementStyle1.Class = "";
            elementStyle1.CornerType = eCornerType.Square;
            elementStyle1.Name = "elementStyle1";
            elementStyle1.TextColor = SystemColors.ControlText;
            // 
            // elementStyleMouseOver
            // 
            elementStyleMouseOver.BackColor = Color.FromArgb(234, 240, 226);
            elementStyleMouseOver.BackColor2 = Color.FromArgb(183, 201, 151);
            elementStyleMouseOver.BackColorGradientAngle = 90;
            elementStyleMouseOver.BorderBottom = eStyleBorderType.Solid;
            elementStyleMouseOver.BorderBottomWidth = 1;
            elementStyleMouseOver.BorderColor = Color.DarkGray;
            elementStyleMouseOver.BorderLeft = eStyleBorderType.Solid;
            elementStyleMouseOver.BorderLeftWidth = 1;
            elementStyleMouseOver.BorderRight = eStyleBorderType.Solid;
            elementStyleMouseOver.BorderRightWidth = 1;
            elementStyleMouseOver.BorderTop = eStyleBorderType.Solid;
            elementStyleMouseOver.BorderTopWidth = 1;
            elementStyleMouseOver.Class = "";
            elementStyleMouseOver.CornerDiameter = 4;
            elementStyleMouseOver.CornerType = eCornerType.Square;
            elementStyleMouseOver.Name = "elementStyleMouseOver";
            elementStyleMouseOver.PaddingBottom = 1;
            elementStyleMouseOver.PaddingLeft = 1;
            elementStyleMouseOver.PaddingRight = 1;
            elementStyleMouseOver.PaddingTop = 1;
            elementStyleMouseOver.TextColor = Color.Black;
            // 
            // elementStyleSelected
            // 
            elementStyleSelected.BackColor = Color.FromArgb(225, 225, 232);
            elementStyleSelected.BackColor2 = Color.FromArgb(149, 149, 170);
            elementStyleSelected.BackColorGradientAngle = 90;
            elementStyleSelected.BorderBottom = eStyleBorderType.Solid;
            elementStyleSelected.BorderBottomWidth = 1;
            elementStyleSelected.BorderColor = Color.DarkGray;
            elementStyleSelected.BorderLeft = eStyleBorderType.Solid;
            elementStyleSelected.BorderLeftWidth = 1;
            elementStyleSelected.BorderRight = eStyleBorderType.Solid;
            elementStyleSelected.BorderRightWidth = 1;
            elementStyleSelected.BorderTop = eStyleBorderType.Solid;
            elementStyleSelected.BorderTopWidth = 1;
            elementStyleSelected.Class = "";
            elementStyleSelected.CornerDiameter = 4;
            elementStyleSelected.CornerType = eCornerType.Square;
            elementStyleSelected.Name = "elementStyleSelected";
            elementStyleSelected.PaddingBottom = 1;
            elementStyleSelected.PaddingLeft = 1;
            elementStyleSelected.PaddingRight = 1;
            elementStyleSelected.PaddingTop = 1;
            elementStyleSelected.TextColor = Color.Black;
            // 
            // advPropertyGrid1
            // 
            resources.ApplyResources(advPropertyGrid1, "advPropertyGrid1");
            advPropertyGrid1.GridLinesColor = Color.WhiteSmoke;
            advPropertyGrid1.Name = "advPropertyGrid1";
            advPropertyGrid1.ToolbarVisible = false;
            // 
            // advTreeProjectCtxMenu
            // 
            advTreeProjectCtxMenu.Items.AddRange(new ToolStripItem[] {
                projectItemOpen,
                toolStripSeparator3,
                projectMenCtxItemNewFolder,
                projectMenCtxItemConnect });
            advTreeProjectCtxMenu.Name = "advTreeProjectCtxMenu";
            resources.ApplyResources(advTreeProjectCtxMenu, "advTreeProjectCtxMenu");
            // 
            // projectItemOpen
            // 
            projectItemOpen.Name = "projectItemOpen";
            resources.ApplyResources(projectItemOpen, "projectItemOpen");
            projectItemOpen.Click += new EventHandler(OnProjectItemOpen);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(toolStripSeparator3, "toolStripSeparator3");
            // 
            // projectMenCtxItemNewFolder
            // 
            projectMenCtxItemNewFolder.Image = Images.NewFolderHS;
            projectMenCtxItemNewFolder.Name = "projectMenCtxItemNewFolder";
            resources.ApplyResources(projectMenCtxItemNewFolder, "projectMenCtxItemNewFolder");
            projectMenCtxItemNewFolder.Click += new EventHandler(OnProjectItemDirCreateClick);
            // 
            // projectMenCtxItemConnect
            // 
            projectMenCtxItemConnect.Image = Images.connect16;
            projectMenCtxItemConnect.Name = "projectMenCtxItemConnect";
            resources.ApplyResources(projectMenCtxItemConnect, "projectMenCtxItemConnect");
            projectMenCtxItemConnect.Click += new EventHandler(OnAddConnectionCtxMenClick);
            // 
            // projectItemsCtxMen
            // 
            projectItemsCtxMen.Items.AddRange(new ToolStripItem[] {
                projectItemAddConnection,
                toolStripSeparator4,
                projectMenCtxItemNewSqlScript,
                toolStripSeparator5,
                projectItemNewFolder,
                projectItemRename,
                projectFolderDelete });
            projectItemsCtxMen.Name = "projectItemsCtxMen";
            resources.ApplyResources(projectItemsCtxMen, "projectItemsCtxMen");
            // 
            // projectItemAddConnection
            // 
            projectItemAddConnection.Name = "projectItemAddConnection";
            resources.ApplyResources(projectItemAddConnection, "projectItemAddConnection");
            projectItemAddConnection.Click += new EventHandler(OnAddConnectionCtxMenClick);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(toolStripSeparator4, "toolStripSeparator4");
            // 
            // projectMenCtxItemNewSqlScript
            // 
            projectMenCtxItemNewSqlScript.Image = Images.sql_script_new16;
            projectMenCtxItemNewSqlScript.Name = "projectMenCtxItemNewSqlScript";
            resources.ApplyResources(projectMenCtxItemNewSqlScript, "projectMenCtxItemNewSqlScript");
            projectMenCtxItemNewSqlScript.Click += new EventHandler(OnProjectItemOpen);
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(toolStripSeparator5, "toolStripSeparator5");
            // 
            // projectItemNewFolder
            // 
            projectItemNewFolder.Image = Images.NewFolderHS;
            projectItemNewFolder.Name = "projectItemNewFolder";
            resources.ApplyResources(projectItemNewFolder, "projectItemNewFolder");
            projectItemNewFolder.Click += new EventHandler(OnProjectItemDirCreateClick);
            // 
            // projectItemRename
            // 
            projectItemRename.Image = Images.RenameFolderHS;
            projectItemRename.Name = "projectItemRename";
            resources.ApplyResources(projectItemRename, "projectItemRename");
            projectItemRename.Click += new EventHandler(OnProjectItemRenameClick);
            // 
            // projectFolderDelete
            // 
            projectFolderDelete.Image = Images.DeleteFolderHS;
            projectFolderDelete.Name = "projectFolderDelete";
            resources.ApplyResources(projectFolderDelete, "projectFolderDelete");
            projectFolderDelete.Click += new EventHandler(OnProjectDirDeleteClick);
            // 
            // projectToolBar
            // 
            resources.ApplyResources(projectToolBar, "projectToolBar");
            projectToolBar.Items.AddRange(new BaseItem[] {
                buttonItemNew,
                buttonItemEdit,
                buttonItemOpen,
                buttonItemSave,
                buttonItemSaveAs });
            projectToolBar.Name = "projectToolBar";
            projectToolBar.Stretch = true;
            projectToolBar.Style = eDotNetBarStyle.Metro;
            projectToolBar.TabStop = false;
            // 
            // buttonItemNew
            // 
            buttonItemNew.ButtonStyle = eButtonStyle.ImageAndText;
            buttonItemNew.Image = Images.new_document16;
            buttonItemNew.Name = "buttonItemNew";
            resources.ApplyResources(buttonItemNew, "buttonItemNew");
            buttonItemNew.Click += new EventHandler(OnProjectNewClick);
            // 
            // buttonItemEdit
            // 
            buttonItemEdit.ButtonStyle = eButtonStyle.ImageAndText;
            buttonItemEdit.Image = Images.edit16;
            buttonItemEdit.Name = "buttonItemEdit";
            resources.ApplyResources(buttonItemEdit, "buttonItemEdit");
            buttonItemEdit.Click += new EventHandler(OnProjectEditClick);
            // 
            // buttonItemOpen
            // 
            buttonItemOpen.ButtonStyle = eButtonStyle.ImageAndText;
            buttonItemOpen.Image = Images.open_document16;
            buttonItemOpen.Name = "buttonItemOpen";
            resources.ApplyResources(buttonItemOpen, "buttonItemOpen");
            buttonItemOpen.Click += new EventHandler(OnProjectOpenClick);
            // 
            // buttonItemSave
            // 
            buttonItemSave.BeginGroup = true;
            buttonItemSave.ButtonStyle = eButtonStyle.ImageAndText;
            buttonItemSave.Image = Images.save;
            buttonItemSave.Name = "buttonItemSave";
            resources.ApplyResources(buttonItemSave, "buttonItemSave");
            buttonItemSave.Click += new EventHandler(OnProjectSaveClick);
            // 
            // buttonItemSaveAs
            // 
            buttonItemSaveAs.ButtonStyle = eButtonStyle.ImageAndText;
            buttonItemSaveAs.Image = Images.save_as;
            buttonItemSaveAs.Name = "buttonItemSaveAs";
            resources.ApplyResources(buttonItemSaveAs, "buttonItemSaveAs");
            buttonItemSaveAs.Click += new EventHandler(OnProjectSaveAsClick);
            // 
            // expandableSplitter1
            // 
            expandableSplitter1.BackColor2 = Color.FromArgb(101, 147, 207);
            expandableSplitter1.BackColor2SchemePart = eColorSchemePart.PanelBorder;
            expandableSplitter1.BackColorSchemePart = eColorSchemePart.PanelBackground;
            resources.ApplyResources(expandableSplitter1, "expandableSplitter1");
            expandableSplitter1.ExpandableControl = advPropertyGrid1;
            expandableSplitter1.ExpandFillColor = Color.FromArgb(101, 147, 207);
            expandableSplitter1.ExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            expandableSplitter1.ExpandLineColor = Color.FromArgb(0, 0, 0);
            expandableSplitter1.ExpandLineColorSchemePart = eColorSchemePart.ItemText;
            expandableSplitter1.GripDarkColor = Color.FromArgb(0, 0, 0);
            expandableSplitter1.GripDarkColorSchemePart = eColorSchemePart.ItemText;
            expandableSplitter1.GripLightColor = Color.FromArgb(227, 239, 255);
            expandableSplitter1.GripLightColorSchemePart = eColorSchemePart.BarBackground;
            expandableSplitter1.HotBackColor = Color.FromArgb(252, 151, 61);
            expandableSplitter1.HotBackColor2 = Color.FromArgb(255, 184, 94);
            expandableSplitter1.HotBackColor2SchemePart = eColorSchemePart.ItemPressedBackground2;
            expandableSplitter1.HotBackColorSchemePart = eColorSchemePart.ItemPressedBackground;
            expandableSplitter1.HotExpandFillColor = Color.FromArgb(101, 147, 207);
            expandableSplitter1.HotExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            expandableSplitter1.HotExpandLineColor = Color.FromArgb(0, 0, 0);
            expandableSplitter1.HotExpandLineColorSchemePart = eColorSchemePart.ItemText;
            expandableSplitter1.HotGripDarkColor = Color.FromArgb(101, 147, 207);
            expandableSplitter1.HotGripDarkColorSchemePart = eColorSchemePart.PanelBorder;
            expandableSplitter1.HotGripLightColor = Color.FromArgb(227, 239, 255);
            expandableSplitter1.HotGripLightColorSchemePart = eColorSchemePart.BarBackground;
            expandableSplitter1.Name = "expandableSplitter1";
            expandableSplitter1.Style = eSplitterStyle.Office2007;
            expandableSplitter1.TabStop = false;
            // 
            // ProjectControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(advTreeProject);
            Controls.Add(expandableSplitter1);
            Controls.Add(advPropertyGrid1);
            Controls.Add(projectToolBar);
            Name = "ProjectControl";
            projectSqlFileCtxMen.ResumeLayout(false);
            projectConnectionCtxMen.ResumeLayout(false);
            connectionsCtxMen.ResumeLayout(false);
            ((ISupportInitialize)advTreeProject).EndInit();
            ((ISupportInitialize)advPropertyGrid1).EndInit();
            advTreeProjectCtxMenu.ResumeLayout(false);
            projectItemsCtxMen.ResumeLayout(false);
            ((ISupportInitialize)projectToolBar).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// The root must exist before PopulateProjectItems runs, because top-level items are
        /// attached to rootNode. Once a project is shown, the project-level buttons are enabled.
        /// </summary>
        public void PopulateProject(ProjectData projectData)
        {
            CreateProjectRootNode(projectData);
            PopulateProjectItems(projectData);
            rootNode.Expand();
            buttonItemEdit.Enabled = true;
            buttonItemSave.Enabled = true;
            buttonItemSaveAs.Enabled = true;
        }

        /// <summary>
        /// Drops every existing node and always builds a fresh root for the given project, using
        /// the project context menu and image 4.
        /// </summary>
        private void CreateProjectRootNode(ProjectData data)
        {
            try
            {
                // Any exception from clearing the tree is swallowed, so the new root is still
                // built.
                advTreeProject.Nodes.Clear();
            }
            catch(Exception)
            {
            } 
            rootNode = null;
            if (rootNode == null)
            {
                rootNode = new CustomTreeNode(string.Format(projectNode, data.ProjectName), CustomTreeNode.NodeType.Project);
                rootNode.Tag = data;
                rootNode.ContextMenu = advTreeProjectCtxMenu;
                rootNode.ImageIndex = 4;
                rootNode.ImageExpandedIndex = 4;
                advTreeProject.Nodes.Add(rootNode);
            }
            else
            {
                rootNode.Name = data.ProjectName;
                rootNode.Text = string.Format(projectNode, data.ProjectName);
            }
        }
        
        /// <summary>
        /// Adds only the tree node, falling back to the root when parentNode is null; callers
        /// update the model's SubItems or Connections themselves. Double-clicking the new node
        /// connects through ProjectService.
        /// </summary>
        public void AddConnection(Node parentNode, ConnectionData data)
        {
            if (parentNode == null)
                parentNode = rootNode;
            CustomTreeNode node = new CustomTreeNode(data.ConnectionName, CustomTreeNode.NodeType.Connection);
            node.Tag = data;
            node.ImageIndex = 3;
            node.ImageExpandedIndex = 3;
            node.NodeDoubleClick += new EventHandler(OnProjectConnectionNodeDoubleClick);

            node.ContextMenu = projectConnectionCtxMen;
            parentNode.Nodes.Add(node);
            ProjectStatusChanged();
        }

        /// <summary>
        /// Places the new connection under the root when nothing is selected, otherwise under the
        /// nearest folder or root above the selection. It then adds it to that node's ProjectData
        /// or FolderData SubItems.
        /// </summary>
        public void AddConnection(ConnectionData data)
        {
            Node node = null;
            if (advTreeProject.SelectedNode == null)
            {
                node = rootNode;
                AddConnection(node, data);
                ProjectData projectData = node.Tag as ProjectData;
                projectData.SubItems.Add(data);
            }
            else
            {
                node = GetRootOrFolderNode(advTreeProject.SelectedNode);
                AddConnection(node, data);
                BaseProjectItem item = node.Tag as BaseProjectItem;
                ProjectData pd = item as ProjectData;
                if (pd != null)
                {
                    pd.SubItems.Add(data);
                }
                else
                {
                    FolderData fd = item as FolderData;
                    fd.SubItems.Add(data);    
                }
            }
        }

        /// <summary>
        /// Walks up from a node to the first node whose item type is BaseProjectItem, the type
        /// folders use. Recursion ends when Parent is null, and the null case returns rootNode, so
        /// a connection or file at the top resolves to the root. Example: a file inside folder F
        /// inside the root yields F.
        /// </summary>
        private Node GetRootOrFolderNode(Node node)
        {
            if (node == null)
                return rootNode;
            Node parentNode = rootNode;
            BaseProjectItem item = node.Tag as BaseProjectItem;
            if (item.ItemType != ProjectItemType.BaseProjectItem)
                return GetRootOrFolderNode(node.Parent);
            else
            {
                parentNode = node;    
                if (parentNode == null)
                    parentNode = rootNode;
            }
            return parentNode;
        }

        /// <summary>
        /// Connects the selected node rather than the sender; this works because a click selects
        /// the node before the double-click fires.
        /// </summary>
        private void OnProjectConnectionNodeDoubleClick(object sender, EventArgs e)
        {
            Node ctSelectedConnection = advTreeProject.SelectedNode;  
            ProjectService.Connect(ctSelectedConnection.Tag as ConnectionData);
        }

        /// <summary>
        /// With no project loaded there is nothing to search, so it returns at once.
        /// </summary>
        public void RemoveConnection(ConnectionData data)
        {
            if (rootNode == null)
                return;
            InnerRemoveConnection(rootNode, data);
        }

        /// <summary>
        /// Searches the children of parentNode and descends into every folder. The first connection
        /// whose Identity matches is disconnected if live and removed from its parent's model list.
        /// Its tree node is removed only after the loop, so the collection is not changed while it
        /// is enumerated.
        /// </summary>
        private void InnerRemoveConnection(Node parentNode, ConnectionData connectionData)
        {
            Node node = null;
            foreach (Node tmpNode in parentNode.Nodes)
            {
                BaseProjectItem item = tmpNode.Tag as BaseProjectItem;
                if (item.ItemType == ProjectItemType.BaseProjectItem)
                     InnerRemoveConnection(tmpNode, connectionData);
                else if (item.ItemType == ProjectItemType.Connection)
                {
                    ConnectionData data = item as ConnectionData;
                    if (data.Identity == connectionData.Identity)
                    {
                        // Disconnect takes no argument, so it ends whatever connection the service
                        // holds.
                        if (connectionData.IsConnected)
                            ProjectService.Disconnect();
                        BaseProjectItem parentItem = parentNode.Tag as BaseProjectItem;
                        if (parentItem is ProjectData)
                            ((ProjectData)parentItem).SubItems.Remove(data); 
                        else
                        {
                            FolderData fData = parentItem as FolderData;
                            fData.SubItems.Remove(data);
                        }
                        node = tmpNode;
                        break;
                    }
                }
            }
            if (node != null)
            {
                parentNode.Nodes.Remove(node);
                ProjectStatusChanged();
            }
        }

        /// <summary>
        /// Updates the icon and text of the node whose connection has the same Identity, searching
        /// from the root.
        /// </summary>
        public void SetConnectedNode(ConnectionData data)
        {
            InnerSetConnectedNode(rootNode, data);
        }

        /// <summary>
        /// Recurses into every child, connection nodes included, until a match is found. Within one
        /// level a match stops the loop, so later siblings are not visited.
        /// </summary>
        private void InnerSetConnectedNode(Node parentNode, ConnectionData connectionData)
        {
            BaseProjectItem item=null;
            foreach (Node tmpNode in parentNode.Nodes)
            {
                item = tmpNode.Tag as BaseProjectItem;
                if (item.ItemType == ProjectItemType.Connection)
                {
                    ConnectionData data = tmpNode.Tag as ConnectionData;
                    if (data.Identity == connectionData.Identity)
                    {
                        if (connectionData.IsConnected)
                        {
                        tmpNode.ImageIndex = 2;
                        tmpNode.ImageExpandedIndex = 2;
                        // Trailing spaces are trimmed before the suffix is added. If the suffix is
                        // appended while already present, it stays doubled in the text, because
                        // Replace removes every copy on disconnect.
                        tmpNode.Text = tmpNode.Text.TrimEnd(' ') + connected;
                            break;                        
                        }
                        else
                        {
                        tmpNode.ImageIndex = 3;
                        tmpNode.ImageExpandedIndex = 3;
                        tmpNode.Text = tmpNode.Text.Replace(connected, "");
                            break;                        
                        }
                        
                    }
                }
                InnerSetConnectedNode(tmpNode, connectionData);
            }
        }

        /// <summary>
        /// Merges the separately loaded Items, Folders and Connections into SubItems, in that
        /// order, and empties the three lists. It then builds one node per entry under the root.
        /// Folders are filled recursively, and top-level connections are put back into Connections,
        /// so that list ends up holding exactly the root's connections.
        /// </summary>
        public void PopulateProjectItems(ProjectData projectData)
        {
            foreach (BaseProjectItem item in projectData.Items)
                projectData.SubItems.Add(item);
            foreach (BaseProjectItem item in projectData.Folders)
                projectData.SubItems.Add(item);
            foreach (BaseProjectItem item in projectData.Connections)
                projectData.SubItems.Add(item);
            projectData.Items.Clear();
            projectData.Folders.Clear();
            projectData.Connections.Clear();
            CustomTreeNode folderNode;
            foreach (BaseProjectItem item in projectData.SubItems)
            {
                if (item.ItemType == ProjectItemType.BaseProjectItem)
                {
                    folderNode = CreateProjectFolderNode(rootNode, item);
                    PopulateSubProjecItems(folderNode, item as FolderData);
                }
                else if (item.ItemType == ProjectItemType.BaseFileProjectItem)
                {
                    CreateProjectFileNode(rootNode, item);
                }
                 else if (item.ItemType == ProjectItemType.Connection)
                 {
                     // AddConnection calls ProjectStatusChanged, which marks the project changed
                     // unless projectOpenShield is set.
                     AddConnection(rootNode,((ConnectionData)item));
                     projectData.Connections.Add(item as ConnectionData);
                 }
            }
        }

        /// <summary>
        /// Same dispatch as PopulateProjectItems for one folder level, recursing into subfolders.
        /// </summary>
        public void PopulateSubProjecItems(Node parentNode, FolderData itemData)
        {
            CustomTreeNode folderNode;
            foreach (BaseProjectItem item in itemData.SubItems)
            {
                if (item.ItemType == ProjectItemType.BaseProjectItem)
                {
                    folderNode = CreateProjectFolderNode(parentNode, item);
                    PopulateSubProjecItems(folderNode, item as FolderData);
                }
                else if (item.ItemType == ProjectItemType.BaseFileProjectItem)
                {
                    CreateProjectFileNode(parentNode, item);
                }
                else if (item.ItemType == ProjectItemType.Connection)
                {
                    // Nested connections go into ProjectManager.CurrentProject.Connections, so
                    // this assumes the project being shown is the current one.
                    AddConnection(parentNode, ((ConnectionData)item));
                    (ProjectManager.CurrentProject).Connections.Add(item as ConnectionData);
                }
            }
        }

        private CustomTreeNode CreateProjectFolderNode(Node parentNode, BaseProjectItem data)
        {
            FolderData fd = data as FolderData;
            CustomTreeNode newNode = new CustomTreeNode(fd.FolderName, CustomTreeNode.NodeType.CustomFolder);
            newNode.Tag = fd;
            newNode.ContextMenu = projectItemsCtxMen;
            newNode.ImageIndex = 0;
            newNode.ImageExpandedIndex = 0;
            parentNode.Nodes.Add(newNode);
            return newNode;
        }

        private void CreateProjectFileNode(Node parentNode, BaseProjectItem data)
        {
            FileData fileData = data as FileData;
            CustomTreeNode node = new CustomTreeNode(fileData.FileName, CustomTreeNode.NodeType.CustomFile);
            node.Tag = fileData;
            node.ImageIndex = 1;
            node.ImageExpandedIndex = 1;
            node.ContextMenu = projectSqlFileCtxMen;
            node.NodeDoubleClick += new EventHandler(OnProjectSqlProjectItemNodeDoubleClick);
            parentNode.Nodes.Add(node);
        }

        /// <summary>
        /// Records the file in the parent folder's SubItems, or in the current project's SubItems
        /// when the parent is not a folder, and then creates its node.
        /// </summary>
        public void AddSqlFile(Node parentNode, SQLFileData data)
        {
            FolderData fData = parentNode.Tag as FolderData;
            if (fData == null)
                (ProjectManager.CurrentProject).SubItems.Add(data);           
            else
                fData.SubItems.Add(data);
            ProjectStatusChanged();
            CreateProjectSqlFileNode(parentNode, data);
        }
        
        /// <summary>
        /// Uses the same icon and menu as a loaded file node, so delete and open treat both alike.
        /// </summary>
        private void CreateProjectSqlFileNode(Node parentNode, SQLFileData data)
        {
            CustomTreeNode node = new CustomTreeNode(data.FileName, CustomTreeNode.NodeType.SQLFile);
            node.Tag = data;
            node.ImageIndex = 1;
            node.ImageExpandedIndex = 1;
            node.ContextMenu = projectSqlFileCtxMen;
            ProjectStatusChanged();
            node.NodeDoubleClick += new EventHandler(OnProjectSqlProjectItemNodeDoubleClick);
            parentNode.Nodes.Add(node);
        }

        private void OnProjectSqlProjectItemNodeDoubleClick(object sender, EventArgs e)
        {
            CustomTreeNode node = advTreeProject.SelectedNode as CustomTreeNode;
            if (node == null)
                return;
            DelegateOpenSql(node);
        }

        public void RemoveSQLFile(CustomTreeNode node)
        {
            ProjectStatusChanged();
        }

        private void OnProjectItemCurrentFolderOpenClick(object sender, EventArgs e)
        {
            clickedNode = advTreeProject.SelectedNode;
            BrowseForSqlScript(clickedNode);
        }

        /// <summary>
        /// Each chosen path becomes an SQLFileData whose FileName is the name part and whose
        /// FullPath is the whole path, added under the given node. Example: C:\scripts\init.sql
        /// gives FileName init.sql. A null or empty result adds nothing.
        /// </summary>
        private void BrowseForSqlScript(Node node)
        {
            string filter = "Sql files (*.sql)|*.sql|Text files (*.txt)|*.txt";
            string[] files = GuiUtil.OpenFile(null, filter, true);  
            if (files == null || files.Length==0)
                return;
            foreach (string file in files)
            {
                SQLFileData data = new SQLFileData();
                data.FileName = System.IO.Path.GetFileName(file);
                data.FullPath = file;
                AddSqlFile(node, data);
                ProjectStatusChanged();
            }
        }
 
        /// <summary>
        /// Handles both SQLFile and CustomFile nodes by reading the Tag as SQLFileData. The entry
        /// is removed from the parent folder's list, or from the project's when the parent is the
        /// root, before the node leaves the tree.
        /// </summary>
        private void OnProjectSqlItemDeleteClick(object sender, EventArgs e)
        {
            CustomTreeNode node = advTreeProject.SelectedNode as CustomTreeNode;
            if (node.TreeNodeType == CustomTreeNode.NodeType.SQLFile || node.TreeNodeType == CustomTreeNode.NodeType.CustomFile)
            {
                FolderData fd = node.Parent.Tag as FolderData;
                SQLFileData data = node.Tag as SQLFileData;
                if (fd != null)
                    fd.SubItems.Remove(data);               
                else
                {
                    ProjectData pd = node.Parent.Tag as ProjectData;
                    pd.SubItems.Remove(data);               
                }

                ProjectStatusChanged();
                node.Parent.Nodes.Remove(node);
            }
        }

        /// <summary>
        /// Shows the wait cursor while the service opens the script at FullPath.
        /// </summary>
        private void DelegateOpenSql(CustomTreeNode node)
        {
            Cursor.Current = Cursors.WaitCursor;
            SQLFileData data = node.Tag as SQLFileData;
	        ProjectService.OpenSQLFile(data.FullPath);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The root is marked changed only when the service reports that a new project was created.
        /// </summary>
        private void OnProjectNewClick(object sender, EventArgs e)
        {
	        if (ProjectService.NewProject())
                ProjectStatusChanged();
        }
        private void OnProjectOpenClick(object sender, EventArgs e)
        {
            ProjectService.OpenProject();
        }
        private void OnProjectEditClick(object sender, EventArgs e)
        {
            ProjectService.EditProject();
        }
        private void OnProjectSaveClick(object sender, EventArgs e)
        {
            ProjectService.SaveProject();
        }
        private void OnProjectSaveAsClick(object sender, EventArgs e)
        {
            ProjectService.SaveAsProject();
        }

        private void OnAddConnectionCtxMenClick(object sender, EventArgs e)
        {
            dbConnection.AddConnection(this);
        }

        private void OnEditConnectionCtxMenClick(object sender, EventArgs e)
        {
             Node currentNode = advTreeProject.SelectedNode;
             dbConnection.EditConnection(this, currentNode.Tag as ConnectionData);                    
        }

        /// <summary>
        /// Removes the connection from the current project's Connections list and then searches
        /// only the selected node's parent, which holds the node itself.
        /// </summary>
        private void OnDeleteConnectionCtxMenClick(object sender, EventArgs e)
        {

            Node currentNode =advTreeProject.SelectedNode.Parent;
            ConnectionData data = advTreeProject.SelectedNode.Tag as ConnectionData;
            (ProjectManager.CurrentProject).Connections.Remove(data);
            InnerRemoveConnection(currentNode, data);  
        }

        private void OnConnectConnectionCtxMenClick(object sender, EventArgs e)
        {
            CustomTreeNode node = advTreeProject.SelectedNode as CustomTreeNode;
            ProjectService.Connect(node.Tag as ConnectionData);
        }

        private void OnDisconnectConnectionCtxMenClick(object sender, EventArgs e)
        {
                ProjectService.Disconnect();
        }

        /// <summary>
        /// Hands the selected node's model object to the service.
        /// </summary>
        private void OnPropertiesCtxMenuItemClick(object sender, EventArgs e)
        {
                CustomTreeNode node = (advTreeProject.SelectedNode as CustomTreeNode);
                ProjectService.ShowProperties(node.Tag);
        }

        /// <summary>
        /// Appends "*" to the root text and sets IsChanged, but only on the first change after a
        /// load or save; later calls see IsChanged already true and do nothing. Example: "Project
        /// A" becomes "Project A*" once, however many edits follow.
        /// </summary>
        public void ProjectStatusChanged()
        {
            if (rootNode != null && !projectOpenShield && !(ProjectManager.CurrentProject).IsChanged)
            {
                rootNode.Text = rootNode.Text + "*";
                (ProjectManager.CurrentProject).IsChanged = true;
            }
        }

        /// <summary>
        /// Clears the marker and the flag that ProjectStatusChanged set; TrimEnd removes every
        /// trailing '*'.
        /// </summary>
        public void ProjectSaved()
        {
            if (rootNode != null)
                rootNode.Text = rootNode.Text.TrimEnd('*');
            (ProjectManager.CurrentProject).IsChanged = false;
        }

        /// <summary>
        /// The grid edits the Tag object directly, so property changes go into the model without
        /// marking the project changed.
        /// </summary>
        private void OnAdvTreeProjectAfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            if (advTreeProject.SelectedNode != null)
                advPropertyGrid1.SelectedObject = advTreeProject.SelectedNode.Tag;
        }

        private void OnNodeDoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A right click selects the node under the pointer, falling back to the current selection,
        /// so context-menu handlers that read SelectedNode act on the node that was clicked.
        /// </summary>
        private void OnAdvTreeProjectMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Point point = new Point(e.X, e.Y);
                CustomTreeNode node = advTreeProject.GetNodeAt(point) as CustomTreeNode;
                if (node == null)
                    node = advTreeProject.SelectedNode as CustomTreeNode;
                if (node != null)
                    advTreeProject.SelectedNode = node;
            }
        } 
               
        private void OnAdvTreeMouseDown(object o, MouseEventArgs e)
        {
            clickedNode = advTreeProject.GetNodeAt(e.X, e.Y);
        }

        private void OnProjectItemRenameClick(object sender, EventArgs e)
        {
            clickedNode = advTreeProject.SelectedNode;
            SetEditNode();
        }

        /// <summary>
        /// The root has no Parent, so it cannot be renamed. Editing starts inline, and the final
        /// name is stored by OnCellEditComplete.
        /// </summary>
        private void SetEditNode()
        {
            if (clickedNode != null && clickedNode.Parent != null)
            {
                advTreeProject.SelectedNode = clickedNode;
                if (clickedNode.IsEditing)
                    return;
                clickedNode.BeginEdit();
                ProjectStatusChanged();
                FolderData data = clickedNode.Tag as FolderData;
                // Copies the text as it stands when editing starts; the tag must be FolderData
                // here.
                data.FolderName = clickedNode.Text;            
            }
            else
                MessageBoxEx.Show("Select a folder to rename.", "Cymevio");
        }

        /// <summary>
        /// Accepts a non-empty name with none of the characters @ . , ! and writes it to the edited
        /// node's FolderData. An empty or invalid name cancels the edit with a message, and a null
        /// NewText is ignored.
        /// </summary>
        private void OnCellEditComplete(object sender, CellEditEventArgs e)
        {
            if (e.NewText != null)
            {
                if (e.NewText.Length > 0)
                {
                    if (e.NewText.IndexOfAny(new char[]{'@','.',',','!'}) != -1)
                    {
                        e.Cancel = true;
                        MessageBoxEx.Show("Wrong character in name!","Cymevio");
                    }
                }
                else
                {
                    e.Cancel = true;
                    System.Windows.Forms.MessageBox.Show("Empty name!", "Cymevio");
                }
                if (e.Cancel)
                    return;
                FolderData folderData = e.Cell.Parent.Tag as FolderData;
                folderData.FolderName = e.NewText;
                ProjectStatusChanged();
            }
        }

        /// <summary>
        /// Creates a folder under the selected node, adds it to that node's FolderData or
        /// ProjectData, then makes it clickedNode and starts an inline rename.
        /// </summary>
        private void OnProjectItemDirCreateClick(object sender, EventArgs e)
        {
            // The unique name is checked against clickedNode's children, while the folder is added
            // under SelectedNode.
            string iniDirName = CreateFolderNode(clickedNode, "NewFolder", 1);
               Node parentNode = advTreeProject.SelectedNode;
               FolderData fd = parentNode.Tag as FolderData;
               FolderData newFolder = new FolderData();
            newFolder.FolderName = iniDirName;            
            CustomTreeNode newNode = new CustomTreeNode( iniDirName, CustomTreeNode.NodeType.CustomFolder);
            newNode.ContextMenu = projectItemsCtxMen;
            newNode.Tag = newFolder;
            newNode.ImageIndex = 0;
            newNode.ImageExpandedIndex = 0; 
            parentNode.Nodes.Add(newNode);           
            if (fd != null)
                fd.SubItems.Add(newFolder);
            else
            {
                ProjectData data = parentNode.Tag as ProjectData;
                data.SubItems.Add(newFolder);
            }
            clickedNode = newNode;
            ProjectStatusChanged();
            SetEditNode();
        }

        /// <summary>
        /// Builds iniName plus count and retries with count+1 while a child already has that text.
        /// Example: with children NewFolder1 and NewFolder2, it returns NewFolder3. A null parent
        /// returns iniName+count unchecked.
        /// </summary>
        private string CreateFolderNode(Node parentNode, string iniName, int count)
        {
            string folderName = iniName + count;
            if (parentNode != null)
            {
                foreach (Node node in parentNode.Nodes)
                {
                    if (node.Text == folderName)
                    {
                        count++;
                        return CreateFolderNode(parentNode, iniName, count);
                    }
                }
            }
            return folderName;
        }

        private void OnProjectItemOpen(object sender, EventArgs e)
        {
            clickedNode = advTreeProject.SelectedNode;
            BrowseForSqlScript(clickedNode);
        }

        /// <summary>
        /// Asks for confirmation, then removes the folder, with everything under it, from its
        /// parent's model list and from the tree.
        /// </summary>
        private void OnProjectDirDeleteClick(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(this, "Delete the selected folder?", "Confirm", MessageBoxButtons.YesNo);
            if (result == DialogResult.No)
                return;
            clickedNode = advTreeProject.SelectedNode;
            FolderData data = clickedNode.Tag as FolderData;
            FolderData parentData = clickedNode.Parent.Tag as FolderData;
            if (parentData != null)
              parentData.SubItems.Remove(data);
            else
            {
                ProjectData pd = clickedNode.Parent.Tag as ProjectData;
                pd.SubItems.Remove(data);
            }
            clickedNode.Parent.Nodes.Remove(clickedNode);
            ProjectStatusChanged();
        }

        /// <summary>
        /// Moves the dragged item's model entry from its old parent's SubItems to the drop target's
        /// SubItems, then attaches dragNode there.
        /// </summary>
        private void OnNodeDrop(object sender, DragEventArgs e)
        {
            AdvTree tree = (AdvTree)sender;
            Point point = new Point(e.X, e.Y);
            // Drag coordinates come in screen space and must be converted before hit-testing.
            point = tree.PointToClient(point);
            // Dropping on a file or connection lands in the folder or root above it, and dropping
            // on empty space lands at the root.
            Node node = GetRootOrFolderNode(tree.GetNodeAt(point));
            Node parent = dragNode.Parent;
            FolderData oldFolderData = parent.Tag as FolderData;
            if (oldFolderData != null)
                oldFolderData.SubItems.Remove(itemData);
            ProjectData oldProjectData = parent.Tag as ProjectData;
            if (oldProjectData != null)
                oldProjectData.SubItems.Remove(itemData);
            FolderData folderData = node.Tag as FolderData;
            if (folderData != null)
                folderData.SubItems.Add(itemData);
            ProjectData pd = node.Tag as ProjectData;
            if (pd != null)
                pd.SubItems.Add(itemData);
            // Adds the dragged node under the folder or project at or above the drop point, where
            // the model entry was added above.
            node.Nodes.Add(dragNode);
        }

        /// <summary>
        /// Every drag over the tree is shown as a move, whatever is dragged.
        /// </summary>
        private void OnNodeDragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// The item stays in its old parent's SubItems while the drag runs. OnNodeDrop takes it out
        /// of that folder or project and puts it under the drop target.
        /// itemData and dragNode carry the item between the two events.
        /// </summary>
        private void OnNodeDragStart(object sender, EventArgs e)
        {
            dragNode = (Node)sender;
            itemData = dragNode.Tag as BaseProjectItem;
            if (itemData == null)
                return;
        }
    }
}
