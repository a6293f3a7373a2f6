namespace Cymevio.Database.Shared.Win.DataView
{
    using DevComponents.AdvTree;
    using DevComponents.DotNetBar;
    using Cymevio.Common.Shared.Win;
    using Cymevio.Database.Shared.Win.Visualzer;
    using Cymevio.Database.Logic.Win.Controls;
    using System.Windows.Forms;

    partial class TreeAdvancedDataView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem btnBack;
        private DevComponents.DotNetBar.LabelItem tbStart;
        private DevComponents.DotNetBar.LabelItem tbEnd;
        private DevComponents.DotNetBar.ButtonItem btnNext;
        private DevComponents.DotNetBar.LabelItem lbItems;
        private DevComponents.DotNetBar.ButtonItem btnRefresh;
        private System.Windows.Forms.ToolStripMenuItem collapseAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem expandAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem collapseSelectedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem expandToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private DevComponents.DotNetBar.DotNetBarManager dotNetBarManager;
        private DevComponents.DotNetBar.DockSite dockSite4;
        private DevComponents.DotNetBar.DockSite dockSite1;
        private DevComponents.DotNetBar.DockSite dockSite2;
        private DevComponents.DotNetBar.Bar bar2;
        private DevComponents.DotNetBar.PanelDockContainer panelDockContainer1;
        private DevComponents.DotNetBar.DockContainerItem dockContainerItem1;
        private DevComponents.DotNetBar.DockSite dockSite3;
        private DevComponents.DotNetBar.DockSite dockSite5;
        private DevComponents.DotNetBar.DockSite dockSite6;
        private DevComponents.DotNetBar.DockSite dockSite7;
        private DevComponents.DotNetBar.DockSite dockSite8;

        private DevComponents.AdvTree.AdvTree treeView;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.AdvTree.ColumnHeader columnHeaderDoc;
        private DevComponents.AdvTree.ColumnHeader columnHeaderValue;
        private TextVisualizer textVisualizer;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem copyAllToolStripMenuItem;
        private DevComponents.DotNetBar.ButtonItem btnExport;
        private DevComponents.AdvTree.ColumnHeader chType;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private DevComponents.DotNetBar.ButtonItem btnGo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem deleteDocumentToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem copyAllAsJSONToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem deleteDocumentToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem copyAllAsJSONToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem expandToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem collapseToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem colToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eToolStripMenuItem;
        private DevComponents.DotNetBar.ButtonItem btnCopy;
        private DevComponents.DotNetBar.ButtonItem btnCopyImage;
        private DevComponents.DotNetBar.ButtonItem btnCopyAsJson;
        private System.Windows.Forms.ToolStripMenuItem addDocumentToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem collapseParentToolStripMenuItem;
        private DevComponents.DotNetBar.ComboBoxItem cboxTables;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private ButtonItem btnFirst;
        private ButtonItem btnLast;
        private System.Windows.Forms.ToolStripMenuItem copyNodeAsInsertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem1;
        private ButtonItem buttonItem6;
        private System.Windows.Forms.ToolStripMenuItem copyAsLINQQueryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem simpleLINQQueryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem entityClassToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editDocumentWithTextEditor;
        private System.Windows.Forms.ToolStripMenuItem copyNodesAsJSONQuery;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private DevComponents.DotNetBar.ButtonItem btnFind;
        private DevComponents.DotNetBar.TextBoxItem tbSearch;
        private ButtonItem btnFullScreen;
        private System.Windows.Forms.ToolStripMenuItem editWithAdvancedEditorToolStripMenuItem;
        private DevComponents.DotNetBar.CheckBoxItem cbAutoRefresh;
        private TextBoxItem tbInterval;
        private PanelDockContainer panelDockContainer3;
        private DockContainerItem dockContainerItem3;
        private WebVisualizer webVisualizer1;
        private LabelItem lvViewAs;

        private DevComponents.DotNetBar.ComboBoxItem cboxViewAs;
    
        private ToolStripMenuItem addWithTextEditorToolStripMenuItem;
        private DevComponents.DotNetBar.ButtonItem btnAddDocument;
  

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            this.DisposeResources();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeAdvancedDataView));
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btnFirst = new DevComponents.DotNetBar.ButtonItem();
            this.btnBack = new DevComponents.DotNetBar.ButtonItem();
            this.tbStart = new DevComponents.DotNetBar.LabelItem();
            this.tbEnd = new DevComponents.DotNetBar.LabelItem();
            this.btnNext = new DevComponents.DotNetBar.ButtonItem();
            this.btnLast = new DevComponents.DotNetBar.ButtonItem();
            this.btnRefresh = new DevComponents.DotNetBar.ButtonItem();
            this.btnGo = new DevComponents.DotNetBar.ButtonItem();
            this.btnFind = new DevComponents.DotNetBar.ButtonItem();
            this.btnExport = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem6 = new DevComponents.DotNetBar.ButtonItem();
            this.btnCopy = new DevComponents.DotNetBar.ButtonItem();
            this.btnCopyImage = new DevComponents.DotNetBar.ButtonItem();
            this.btnCopyAsJson = new DevComponents.DotNetBar.ButtonItem();
            this.btnFullScreen = new DevComponents.DotNetBar.ButtonItem();
            this.cboxTables = new DevComponents.DotNetBar.ComboBoxItem();
            this.cbAutoRefresh = new DevComponents.DotNetBar.CheckBoxItem();
            this.tbInterval = new DevComponents.DotNetBar.TextBoxItem();
            this.lvViewAs = new DevComponents.DotNetBar.LabelItem();
            this.cboxViewAs = new DevComponents.DotNetBar.ComboBoxItem();
            this.lbItems = new DevComponents.DotNetBar.LabelItem();
            this.tbSearch = new DevComponents.DotNetBar.TextBoxItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.copyAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.collapseSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.collapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.dotNetBarManager = new DevComponents.DotNetBar.DotNetBarManager(this.components);
            this.dockSite4 = new DevComponents.DotNetBar.DockSite();
            this.dockSite1 = new DevComponents.DotNetBar.DockSite();
            this.dockSite2 = new DevComponents.DotNetBar.DockSite();
            this.bar2 = new DevComponents.DotNetBar.Bar();
            this.panelDockContainer1 = new DevComponents.DotNetBar.PanelDockContainer();
            this.textVisualizer = new Cymevio.Database.Logic.Win.Controls.TextVisualizer();
            this.panelDockContainer3 = new DevComponents.DotNetBar.PanelDockContainer();
            this.webVisualizer1 = new Cymevio.Database.Shared.Win.Visualzer.WebVisualizer();
            this.dockContainerItem1 = new DevComponents.DotNetBar.DockContainerItem();
            this.dockContainerItem3 = new DevComponents.DotNetBar.DockContainerItem();
            this.dockSite8 = new DevComponents.DotNetBar.DockSite();
            this.dockSite5 = new DevComponents.DotNetBar.DockSite();
            this.dockSite6 = new DevComponents.DotNetBar.DockSite();
            this.dockSite7 = new DevComponents.DotNetBar.DockSite();
            this.dockSite3 = new DevComponents.DotNetBar.DockSite();
            this.treeView = new DevComponents.AdvTree.AdvTree();
            this.columnHeaderDoc = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeaderValue = new DevComponents.AdvTree.ColumnHeader();
            this.chType = new DevComponents.AdvTree.ColumnHeader();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyAllAsJSONToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.copyNodesAsJSONQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.copyNodeAsInsertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.copyAsLINQQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.addDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addWithTextEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editDocumentWithTextEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.editWithAdvancedEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteDocumentToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.expandToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.eToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.collapseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.collapseParentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.simpleLINQQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.entityClassToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.copyAllAsJSONToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAddDocument = new DevComponents.DotNetBar.ButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.dockSite2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
            this.bar2.SuspendLayout();
            this.panelDockContainer1.SuspendLayout();
            this.panelDockContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // bar1
            // 
            resources.ApplyResources(this.bar1, "bar1");
            this.bar1.IsMaximized = false;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnFirst,
            this.btnBack,
            this.tbStart,
            this.tbEnd,
            this.btnNext,
            this.btnLast,
            this.btnRefresh,
            this.btnAddDocument,
            this.btnGo,
            this.btnFind,
            this.btnExport,
            this.buttonItem6,
            this.btnCopy,
            this.btnFullScreen,
            this.cboxTables,
            this.cbAutoRefresh,
            this.tbInterval,
            this.lvViewAs,
            this.cboxViewAs,
            this.lbItems,
            this.tbSearch});
            this.bar1.Name = "bar1";
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabStop = false;
            // 
            // btnFirst
            // 
            this.btnFirst.Image = global::Cymevio.Database.Shared.Win.Images.first_square16_h;
            this.btnFirst.Name = "btnFirst";
            resources.ApplyResources(this.btnFirst, "btnFirst");
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // btnBack
            // 
            this.btnBack.Image = global::Cymevio.Database.Shared.Win.Images.previous_square16_h;
            this.btnBack.Name = "btnBack";
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // tbStart
            // 
            this.tbStart.BorderType = DevComponents.DotNetBar.eBorderType.Sunken;
            this.tbStart.Enabled = false;
            this.tbStart.Name = "tbStart";
            this.tbStart.Width = 70;
            // 
            // tbEnd
            // 
            this.tbEnd.BorderType = DevComponents.DotNetBar.eBorderType.Sunken;
            this.tbEnd.Enabled = false;
            this.tbEnd.Name = "tbEnd";
            this.tbEnd.Width = 70;
            // 
            // btnNext
            // 
            this.btnNext.Image = global::Cymevio.Database.Shared.Win.Images.next_square16_h;
            this.btnNext.Name = "btnNext";
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnLast
            // 
            this.btnLast.Image = global::Cymevio.Database.Shared.Win.Images.last_square16_h;
            this.btnLast.Name = "btnLast";
            resources.ApplyResources(this.btnLast, "btnLast");
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BeginGroup = true;
            this.btnRefresh.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnRefresh.Image = global::Cymevio.Database.Shared.Win.Images.refresh_16x16;
            this.btnRefresh.Name = "btnRefresh";
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click_1);
            // 
            // btnGo
            // 
            this.btnGo.BeginGroup = true;
            this.btnGo.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnGo.Image = global::Cymevio.Database.Shared.Win.Images.ArrowLeft;
            this.btnGo.Name = "btnGo";
            resources.ApplyResources(this.btnGo, "btnGo");
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // btnFind
            // 
            this.btnFind.BeginGroup = true;
            this.btnFind.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnFind.Image = global::Cymevio.Database.Shared.Win.Images.FindHS;
            this.btnFind.Name = "btnFind";
            resources.ApplyResources(this.btnFind, "btnFind");
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // btnExport
            // 
            this.btnExport.BeginGroup = true;
            this.btnExport.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExport.Image = global::Cymevio.Database.Shared.Win.Images.export_data16_h;
            this.btnExport.Name = "btnExport";
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click_1);
            // 
            // buttonItem6
            // 
            this.buttonItem6.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem6.Image = global::Cymevio.Database.Shared.Win.Images.Report16;
            this.buttonItem6.Name = "buttonItem6";
            resources.ApplyResources(this.buttonItem6, "buttonItem6");
            this.buttonItem6.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.AutoExpandOnClick = true;
            this.btnCopy.Image = global::Cymevio.Database.Shared.Win.Images.copy_clipboard16;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCopyImage,
            this.btnCopyAsJson});
            resources.ApplyResources(this.btnCopy, "btnCopy");
            // 
            // btnCopyImage
            // 
            this.btnCopyImage.Name = "btnCopyImage";
            resources.ApplyResources(this.btnCopyImage, "btnCopyImage");
            this.btnCopyImage.Click += new System.EventHandler(this.btnCopyImage_Click);
            // 
            // btnCopyAsJson
            // 
            this.btnCopyAsJson.Name = "btnCopyAsJson";
            resources.ApplyResources(this.btnCopyAsJson, "btnCopyAsJson");
            this.btnCopyAsJson.Click += new System.EventHandler(this.btnCopyAsJson_Click);
            // 
            // btnFullScreen
            // 
            this.btnFullScreen.Image = ((System.Drawing.Image)(resources.GetObject("btnFullScreen.Image")));
            this.btnFullScreen.Name = "btnFullScreen";
            resources.ApplyResources(this.btnFullScreen, "btnFullScreen");
            this.btnFullScreen.Visible = false;
            this.btnFullScreen.Click += new System.EventHandler(this.btnFullScreen_Click);
            // 
            // cboxTables
            // 
            this.cboxTables.BeginGroup = true;
            this.cboxTables.ComboWidth = 120;
            this.cboxTables.DropDownHeight = 106;
            this.cboxTables.Name = "cboxTables";
            this.cboxTables.SelectedIndexChanged += new System.EventHandler(this.cboxTables_SelectedIndexChanged);
            // 
            // cbAutoRefresh
            // 
            this.cbAutoRefresh.BeginGroup = true;
            this.cbAutoRefresh.Name = "cbAutoRefresh";
            resources.ApplyResources(this.cbAutoRefresh, "cbAutoRefresh");
            this.cbAutoRefresh.Click += new System.EventHandler(this.cbAutoRefresh_Click);
            // 
            // tbInterval
            // 
            this.tbInterval.Enabled = false;
            this.tbInterval.Name = "tbInterval";
            resources.ApplyResources(this.tbInterval, "tbInterval");
            this.tbInterval.TextBoxWidth = 40;
            this.tbInterval.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.tbInterval.TextChanged += new System.EventHandler(this.tbInterval_TextChanged);
            // 
            // lvViewAs
            // 
            this.lvViewAs.BeginGroup = true;
            this.lvViewAs.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.lvViewAs.Name = "lvViewAs";
            resources.ApplyResources(this.lvViewAs, "lvViewAs");
            // 
            // cboxViewAs
            // 
            this.cboxViewAs.DropDownHeight = 106;
            this.cboxViewAs.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.cboxViewAs.Name = "cboxViewAs";
            resources.ApplyResources(this.cboxViewAs, "cboxViewAs");
            this.cboxViewAs.Click += new System.EventHandler(this.cboxViewAs_Click);
            // 
            // lbItems
            // 
            this.lbItems.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.lbItems.Name = "lbItems";
            resources.ApplyResources(this.lbItems, "lbItems");
            // 
            // tbSearch
            // 
            this.tbSearch.BeginGroup = true;
            this.tbSearch.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.TextBoxWidth = 120;
            resources.ApplyResources(this.tbSearch, "tbSearch");
            this.tbSearch.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // copyAllToolStripMenuItem
            // 
            this.copyAllToolStripMenuItem.Name = "copyAllToolStripMenuItem";
            resources.ApplyResources(this.copyAllToolStripMenuItem, "copyAllToolStripMenuItem");
            this.copyAllToolStripMenuItem.Click += new System.EventHandler(this.copyAllToolStripMenuItem_Click_1);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // collapseSelectedToolStripMenuItem
            // 
            this.collapseSelectedToolStripMenuItem.Name = "collapseSelectedToolStripMenuItem";
            resources.ApplyResources(this.collapseSelectedToolStripMenuItem, "collapseSelectedToolStripMenuItem");
            this.collapseSelectedToolStripMenuItem.Click += new System.EventHandler(this.collapseSelectedToolStripMenuItem_Click);
            // 
            // expandToolStripMenuItem
            // 
            this.expandToolStripMenuItem.Name = "expandToolStripMenuItem";
            resources.ApplyResources(this.expandToolStripMenuItem, "expandToolStripMenuItem");
            this.expandToolStripMenuItem.Click += new System.EventHandler(this.expandToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // collapseAllToolStripMenuItem
            // 
            this.collapseAllToolStripMenuItem.Name = "collapseAllToolStripMenuItem";
            resources.ApplyResources(this.collapseAllToolStripMenuItem, "collapseAllToolStripMenuItem");
            this.collapseAllToolStripMenuItem.Click += new System.EventHandler(this.collapseAllToolStripMenuItem_Click);
            // 
            // expandAllToolStripMenuItem
            // 
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            resources.ApplyResources(this.expandAllToolStripMenuItem, "expandAllToolStripMenuItem");
            this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // dotNetBarManager
            // 
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.F1);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtlC);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtlA);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtlV);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtlX);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtlZ);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtlY);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Del);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Ins);
            this.dotNetBarManager.BottomDockSite = this.dockSite4;
            this.dotNetBarManager.EnableFullSizeDock = false;
            this.dotNetBarManager.LeftDockSite = this.dockSite1;
            this.dotNetBarManager.LicenseKey = "<DOTNETBAR-LICENSE-KEY>";
            this.dotNetBarManager.ParentForm = null;
            this.dotNetBarManager.ParentUserControl = this;
            this.dotNetBarManager.RightDockSite = this.dockSite2;
            this.dotNetBarManager.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.dotNetBarManager.ToolbarBottomDockSite = this.dockSite8;
            this.dotNetBarManager.ToolbarLeftDockSite = this.dockSite5;
            this.dotNetBarManager.ToolbarRightDockSite = this.dockSite6;
            this.dotNetBarManager.ToolbarTopDockSite = this.dockSite7;
            this.dotNetBarManager.TopDockSite = this.dockSite3;
            this.dotNetBarManager.DockTabChange += new DevComponents.DotNetBar.DotNetBarManager.DockTabChangeEventHandler(this.dotNetBarManager_DockTabChange);
            // 
            // dockSite4
            // 
            this.dockSite4.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite4, "dockSite4");
            this.dockSite4.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite4.Name = "dockSite4";
            this.dockSite4.TabStop = false;
            // 
            // dockSite1
            // 
            this.dockSite1.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite1, "dockSite1");
            this.dockSite1.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite1.Name = "dockSite1";
            this.dockSite1.TabStop = false;
            // 
            // dockSite2
            // 
            this.dockSite2.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite2.Controls.Add(this.bar2);
            resources.ApplyResources(this.dockSite2, "dockSite2");
            this.dockSite2.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer(new DevComponents.DotNetBar.DocumentBaseContainer[] {
            new DevComponents.DotNetBar.DocumentBarContainer(this.bar2, 353, 574)}, DevComponents.DotNetBar.eOrientation.Horizontal);
            this.dockSite2.Name = "dockSite2";
            this.dockSite2.TabStop = false;
            // 
            // bar2
            // 
            resources.ApplyResources(this.bar2, "bar2");
            this.bar2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.bar2.AutoSyncBarCaption = true;
            this.bar2.CloseSingleTab = true;
            this.bar2.Controls.Add(this.panelDockContainer1);
            this.bar2.Controls.Add(this.panelDockContainer3);
            this.bar2.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.Caption;
            this.bar2.IsMaximized = false;
            this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.dockContainerItem1,
            this.dockContainerItem3});
            this.bar2.LayoutType = DevComponents.DotNetBar.eLayoutType.DockContainer;
            this.bar2.Name = "bar2";
            this.bar2.SelectedDockTab = 0;
            this.bar2.Stretch = true;
            this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar2.TabStop = false;
            this.bar2.TabIndexChanged += new System.EventHandler(this.bar2_TabIndexChanged);
            // 
            // panelDockContainer1
            // 
            this.panelDockContainer1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelDockContainer1.Controls.Add(this.textVisualizer);
            this.panelDockContainer1.DisabledBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.panelDockContainer1, "panelDockContainer1");
            this.panelDockContainer1.Name = "panelDockContainer1";
            this.panelDockContainer1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelDockContainer1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelDockContainer1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelDockContainer1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelDockContainer1.Style.GradientAngle = 90;
            // 
            // textVisualizer
            // 
            resources.ApplyResources(this.textVisualizer, "textVisualizer");
            this.textVisualizer.Name = "textVisualizer";
            // 
            // panelDockContainer3
            // 
            this.panelDockContainer3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelDockContainer3.Controls.Add(this.webVisualizer1);
            this.panelDockContainer3.DisabledBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.panelDockContainer3, "panelDockContainer3");
            this.panelDockContainer3.Name = "panelDockContainer3";
            this.panelDockContainer3.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelDockContainer3.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelDockContainer3.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelDockContainer3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelDockContainer3.Style.GradientAngle = 90;
            // 
            // webVisualizer1
            // 
            resources.ApplyResources(this.webVisualizer1, "webVisualizer1");
            this.webVisualizer1.Name = "webVisualizer1";
            // 
            // dockContainerItem1
            // 
            this.dockContainerItem1.Control = this.panelDockContainer1;
            this.dockContainerItem1.Name = "dockContainerItem1";
            resources.ApplyResources(this.dockContainerItem1, "dockContainerItem1");
            // 
            // dockContainerItem3
            // 
            this.dockContainerItem3.Control = this.panelDockContainer3;
            this.dockContainerItem3.Name = "dockContainerItem3";
            resources.ApplyResources(this.dockContainerItem3, "dockContainerItem3");
            // 
            // dockSite8
            // 
            this.dockSite8.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite8, "dockSite8");
            this.dockSite8.Name = "dockSite8";
            this.dockSite8.TabStop = false;
            // 
            // dockSite5
            // 
            this.dockSite5.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite5, "dockSite5");
            this.dockSite5.Name = "dockSite5";
            this.dockSite5.TabStop = false;
            // 
            // dockSite6
            // 
            this.dockSite6.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite6, "dockSite6");
            this.dockSite6.Name = "dockSite6";
            this.dockSite6.TabStop = false;
            // 
            // dockSite7
            // 
            this.dockSite7.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite7, "dockSite7");
            this.dockSite7.Name = "dockSite7";
            this.dockSite7.TabStop = false;
            // 
            // dockSite3
            // 
            this.dockSite3.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite3, "dockSite3");
            this.dockSite3.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite3.Name = "dockSite3";
            this.dockSite3.TabStop = false;
            // 
            // treeView
            // 
            this.treeView.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.treeView.BackColor = System.Drawing.SystemColors.Window;
            this.treeView.BackgroundStyle.Class = "TreeBorderKey";
            this.treeView.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.treeView.Columns.Add(this.columnHeaderDoc);
            this.treeView.Columns.Add(this.columnHeaderValue);
            this.treeView.Columns.Add(this.chType);
            this.treeView.ContextMenuStrip = this.contextMenu;
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.DragDropEnabled = false;
            this.treeView.ExpandButtonSize = new System.Drawing.Size(10, 10);
            this.treeView.ExpandLineColor = System.Drawing.Color.Green;
            this.treeView.FullRowSelect = false;
            this.treeView.GridRowLines = true;
            this.treeView.HotTracking = true;
            this.treeView.LicenseKey = "<DOTNETBAR-LICENSE-KEY>";
            this.treeView.MultiSelect = true;
            this.treeView.Name = "treeView";
            this.treeView.NodesConnector = this.nodeConnector1;
            this.treeView.NodeStyle = this.elementStyle1;
            this.treeView.PathSeparator = ";";
            this.treeView.SelectionBoxStyle = DevComponents.AdvTree.eSelectionStyle.FullRowSelect;
            this.treeView.SelectionPerCell = true;
            this.treeView.Styles.Add(this.elementStyle1);
            this.treeView.BeforeExpand += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.treeView_BeforeExpand);
            this.treeView.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.treeView_AfterNodeSelect);
            this.treeView.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.treeView_NodeClick);
            this.treeView.NodeDoubleClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.treeView_NodeDoubleClick);
            this.treeView.CellSelected += new DevComponents.AdvTree.AdvTreeCellEventHandler(this.treeView_CellSelected);
            this.treeView.Click += new System.EventHandler(this.treeView_Click);
            this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView_KeyDown);
            // 
            // columnHeaderDoc
            // 
            this.columnHeaderDoc.Name = "columnHeaderDoc";
            resources.ApplyResources(this.columnHeaderDoc, "columnHeaderDoc");
            this.columnHeaderDoc.Width.Absolute = 300;
            // 
            // columnHeaderValue
            // 
            this.columnHeaderValue.Name = "columnHeaderValue";
            resources.ApplyResources(this.columnHeaderValue, "columnHeaderValue");
            this.columnHeaderValue.Width.Absolute = 400;
            // 
            // chType
            // 
            this.chType.Name = "chType";
            resources.ApplyResources(this.chType, "chType");
            this.chType.Width.Absolute = 150;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyAllAsJSONToolStripMenuItem1,
            this.copyNodesAsJSONQuery,
            this.toolStripSeparator13,
            this.copyNodeAsInsertToolStripMenuItem,
            this.copyAsLINQQueryToolStripMenuItem,
            this.toolStripSeparator11,
            this.addDocumentToolStripMenuItem,
            this.addWithTextEditorToolStripMenuItem,
            this.editDocumentWithTextEditor,
            this.editWithAdvancedEditorToolStripMenuItem,
            this.toolStripSeparator7,
            this.deleteDocumentToolStripMenuItem1,
            this.toolStripSeparator8,
            this.expandToolStripMenuItem1,
            this.eToolStripMenuItem,
            this.toolStripSeparator9,
            this.collapseToolStripMenuItem,
            this.colToolStripMenuItem,
            this.toolStripSeparator10,
            this.refreshToolStripMenuItem1,
            this.toolStripSeparator12,
            this.collapseParentToolStripMenuItem});
            this.contextMenu.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // copyAllAsJSONToolStripMenuItem1
            // 
            this.copyAllAsJSONToolStripMenuItem1.Image = global::Cymevio.Database.Shared.Win.Images.copyhs;
            this.copyAllAsJSONToolStripMenuItem1.Name = "copyAllAsJSONToolStripMenuItem1";
            resources.ApplyResources(this.copyAllAsJSONToolStripMenuItem1, "copyAllAsJSONToolStripMenuItem1");
            this.copyAllAsJSONToolStripMenuItem1.Click += new System.EventHandler(this.copyAllToolStripMenuItem_Click_1);
            // 
            // copyNodesAsJSONQuery
            // 
            this.copyNodesAsJSONQuery.Name = "copyNodesAsJSONQuery";
            resources.ApplyResources(this.copyNodesAsJSONQuery, "copyNodesAsJSONQuery");
            this.copyNodesAsJSONQuery.Click += new System.EventHandler(this.copyNodesAsJSONQuery_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // copyNodeAsInsertToolStripMenuItem
            // 
            this.copyNodeAsInsertToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectToolStripMenuItem,
            this.insertToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.deleteToolStripMenuItem1});
            this.copyNodeAsInsertToolStripMenuItem.Name = "copyNodeAsInsertToolStripMenuItem";
            resources.ApplyResources(this.copyNodeAsInsertToolStripMenuItem, "copyNodeAsInsertToolStripMenuItem");
            // 
            // selectToolStripMenuItem
            // 
            this.selectToolStripMenuItem.Name = "selectToolStripMenuItem";
            resources.ApplyResources(this.selectToolStripMenuItem, "selectToolStripMenuItem");
            this.selectToolStripMenuItem.Click += new System.EventHandler(this.selectToolStripMenuItem_Click);
            // 
            // insertToolStripMenuItem
            // 
            this.insertToolStripMenuItem.Name = "insertToolStripMenuItem";
            resources.ApplyResources(this.insertToolStripMenuItem, "insertToolStripMenuItem");
            this.insertToolStripMenuItem.Click += new System.EventHandler(this.insertToolStripMenuItem_Click);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            resources.ApplyResources(this.updateToolStripMenuItem, "updateToolStripMenuItem");
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            resources.ApplyResources(this.deleteToolStripMenuItem1, "deleteToolStripMenuItem1");
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem1_Click);
            // 
            // copyAsLINQQueryToolStripMenuItem
            // 
            this.copyAsLINQQueryToolStripMenuItem.Name = "copyAsLINQQueryToolStripMenuItem";
            resources.ApplyResources(this.copyAsLINQQueryToolStripMenuItem, "copyAsLINQQueryToolStripMenuItem");
            this.copyAsLINQQueryToolStripMenuItem.Click += new System.EventHandler(this.simpleLINQQueryToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // addDocumentToolStripMenuItem
            // 
            this.addDocumentToolStripMenuItem.Name = "addDocumentToolStripMenuItem";
            resources.ApplyResources(this.addDocumentToolStripMenuItem, "addDocumentToolStripMenuItem");
            this.addDocumentToolStripMenuItem.Click += new System.EventHandler(this.btnAddMongoDBDoc_Click);
            // 
            // addWithTextEditorToolStripMenuItem
            // 
            this.addWithTextEditorToolStripMenuItem.Name = "addWithTextEditorToolStripMenuItem";
            resources.ApplyResources(this.addWithTextEditorToolStripMenuItem, "addWithTextEditorToolStripMenuItem");
            this.addWithTextEditorToolStripMenuItem.Click += new System.EventHandler(this.addWithTextEditorToolStripMenuItem_Click);
            // 
            // editDocumentWithTextEditor
            // 
            this.editDocumentWithTextEditor.Name = "editDocumentWithTextEditor";
            resources.ApplyResources(this.editDocumentWithTextEditor, "editDocumentWithTextEditor");
            this.editDocumentWithTextEditor.Click += new System.EventHandler(this.editDocumentWithTextEditor_Click);
            // 
            // editWithAdvancedEditorToolStripMenuItem
            // 
            this.editWithAdvancedEditorToolStripMenuItem.Name = "editWithAdvancedEditorToolStripMenuItem";
            resources.ApplyResources(this.editWithAdvancedEditorToolStripMenuItem, "editWithAdvancedEditorToolStripMenuItem");
            this.editWithAdvancedEditorToolStripMenuItem.Click += new System.EventHandler(this.editWithAdvancedEditorToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // deleteDocumentToolStripMenuItem1
            // 
            this.deleteDocumentToolStripMenuItem1.Image = global::Cymevio.Database.Shared.Win.Images.delete_16;
            this.deleteDocumentToolStripMenuItem1.Name = "deleteDocumentToolStripMenuItem1";
            resources.ApplyResources(this.deleteDocumentToolStripMenuItem1, "deleteDocumentToolStripMenuItem1");
            this.deleteDocumentToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // expandToolStripMenuItem1
            // 
            this.expandToolStripMenuItem1.Name = "expandToolStripMenuItem1";
            resources.ApplyResources(this.expandToolStripMenuItem1, "expandToolStripMenuItem1");
            this.expandToolStripMenuItem1.Click += new System.EventHandler(this.expandToolStripMenuItem_Click);
            // 
            // eToolStripMenuItem
            // 
            this.eToolStripMenuItem.Name = "eToolStripMenuItem";
            resources.ApplyResources(this.eToolStripMenuItem, "eToolStripMenuItem");
            this.eToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // collapseToolStripMenuItem
            // 
            this.collapseToolStripMenuItem.Name = "collapseToolStripMenuItem";
            resources.ApplyResources(this.collapseToolStripMenuItem, "collapseToolStripMenuItem");
            this.collapseToolStripMenuItem.Click += new System.EventHandler(this.collapseSelectedToolStripMenuItem_Click);
            // 
            // colToolStripMenuItem
            // 
            this.colToolStripMenuItem.Name = "colToolStripMenuItem";
            resources.ApplyResources(this.colToolStripMenuItem, "colToolStripMenuItem");
            this.colToolStripMenuItem.Click += new System.EventHandler(this.collapseAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // refreshToolStripMenuItem1
            // 
            this.refreshToolStripMenuItem1.Image = global::Cymevio.Database.Shared.Win.Images.refresh_16x16;
            this.refreshToolStripMenuItem1.Name = "refreshToolStripMenuItem1";
            resources.ApplyResources(this.refreshToolStripMenuItem1, "refreshToolStripMenuItem1");
            this.refreshToolStripMenuItem1.Click += new System.EventHandler(this.btnRefresh_Click_1);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // collapseParentToolStripMenuItem
            // 
            this.collapseParentToolStripMenuItem.Name = "collapseParentToolStripMenuItem";
            resources.ApplyResources(this.collapseParentToolStripMenuItem, "collapseParentToolStripMenuItem");
            this.collapseParentToolStripMenuItem.Click += new System.EventHandler(this.collapseParentToolStripMenuItem_Click);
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
            // simpleLINQQueryToolStripMenuItem
            // 
            this.simpleLINQQueryToolStripMenuItem.Name = "simpleLINQQueryToolStripMenuItem";
            resources.ApplyResources(this.simpleLINQQueryToolStripMenuItem, "simpleLINQQueryToolStripMenuItem");
            this.simpleLINQQueryToolStripMenuItem.Click += new System.EventHandler(this.simpleLINQQueryToolStripMenuItem_Click);
            // 
            // entityClassToolStripMenuItem
            // 
            this.entityClassToolStripMenuItem.Name = "entityClassToolStripMenuItem";
            resources.ApplyResources(this.entityClassToolStripMenuItem, "entityClassToolStripMenuItem");
            this.entityClassToolStripMenuItem.Click += new System.EventHandler(this.entityClassToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // copyToolStripMenuItem1
            // 
            this.copyToolStripMenuItem1.Name = "copyToolStripMenuItem1";
            resources.ApplyResources(this.copyToolStripMenuItem1, "copyToolStripMenuItem1");
            // 
            // copyAllAsJSONToolStripMenuItem
            // 
            this.copyAllAsJSONToolStripMenuItem.Name = "copyAllAsJSONToolStripMenuItem";
            resources.ApplyResources(this.copyAllAsJSONToolStripMenuItem, "copyAllAsJSONToolStripMenuItem");
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.Images.delete_16;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.Images.copyhs;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.Images.refresh_16x16;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.btnRefresh_Click_1);
            // 
            // deleteDocumentToolStripMenuItem
            // 
            this.deleteDocumentToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.Images.delete_16;
            this.deleteDocumentToolStripMenuItem.Name = "deleteDocumentToolStripMenuItem";
            resources.ApplyResources(this.deleteDocumentToolStripMenuItem, "deleteDocumentToolStripMenuItem");
            // 
            // btnAddDocument
            // 
            this.btnAddDocument.BeginGroup = true;
            this.btnAddDocument.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnAddDocument.Image = global::Cymevio.Database.Shared.Win.Images.add;
            this.btnAddDocument.Name = "btnAddDocument";
            resources.ApplyResources(this.btnAddDocument, "btnAddDocument");
            this.btnAddDocument.Click += new System.EventHandler(this.addWithTextEditorToolStripMenuItem_Click);
            // 
            // TreeAdvancedDataView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.dockSite2);
            this.Controls.Add(this.dockSite1);
            this.Controls.Add(this.bar1);
            this.Controls.Add(this.dockSite3);
            this.Controls.Add(this.dockSite4);
            this.Controls.Add(this.dockSite5);
            this.Controls.Add(this.dockSite6);
            this.Controls.Add(this.dockSite7);
            this.Controls.Add(this.dockSite8);
            this.Name = "TreeAdvancedDataView";
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.dockSite2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
            this.bar2.ResumeLayout(false);
            this.panelDockContainer1.ResumeLayout(false);
            this.panelDockContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
