namespace Cymevio.Database.Query.Editor {
    using System;
    
    
    /// <summary>
    ///Designer-Klasse für Steuerelement SqlShellQueryControl.
    /// </summary>
    public partial class SqlShellQueryControl : Cymevio.Database.Query.Editor.BaseQueryControl {
        
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        private bool InitializeShield = false;
        
        private bool totalResult = true;
        
        public int TotalCommand = 0;
        
        public SqlShellQueryControl() {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (((disposing == true) 
                        && (this.components != null))) {
                this.components.Dispose();
            }
              this.DisposeResourcen();
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
                this.components = new System.ComponentModel.Container();
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlShellQueryControl));
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
                this.dotNetBarManager = new DevComponents.DotNetBar.DotNetBarManager(this.components);
                this.dockSiteOutput = new DevComponents.DotNetBar.DockSite();
                this.bar2 = new DevComponents.DotNetBar.Bar();
                this.panelDockContainer1 = new DevComponents.DotNetBar.PanelDockContainer();
                this.resultTabControl1 = new DevComponents.DotNetBar.TabControl();
                this.logTabPage = new DevComponents.DotNetBar.TabControlPanel();
                this.logView1 = new DevComponents.DotNetBar.Controls.DataGridViewX();
                this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
                this.Info = new System.Windows.Forms.DataGridViewTextBoxColumn();
                this.colDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
                this.colExeTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
                this.colLine = new System.Windows.Forms.DataGridViewTextBoxColumn();
                this.cmsLog = new System.Windows.Forms.ContextMenuStrip(this.components);
                this.miCopyLogOutput = new System.Windows.Forms.ToolStripMenuItem();
                this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
                this.miCopyAll = new System.Windows.Forms.ToolStripMenuItem();
                this.tabItemLog = new DevComponents.DotNetBar.TabItem(this.components);
                this.dockContainerItem1 = new DevComponents.DotNetBar.DockContainerItem();
                this.dockSite1 = new DevComponents.DotNetBar.DockSite();
                this.dockSite2 = new DevComponents.DotNetBar.DockSite();
                this.dockSite8 = new DevComponents.DotNetBar.DockSite();
                this.dockSite5 = new DevComponents.DotNetBar.DockSite();
                this.dockSite6 = new DevComponents.DotNetBar.DockSite();
                this.dockSite7 = new DevComponents.DotNetBar.DockSite();
                this.dockSite3 = new DevComponents.DotNetBar.DockSite();
                this.barTop = new DevComponents.DotNetBar.Bar();
                this.btnExecuteAll = new DevComponents.DotNetBar.ButtonItem();
                this.btnStopQuery = new DevComponents.DotNetBar.ButtonItem();
                this.btnOpen = new DevComponents.DotNetBar.ButtonItem();
                this.btnSave = new DevComponents.DotNetBar.ButtonItem();
                this.btnUndo = new DevComponents.DotNetBar.ButtonItem();
                this.btnRedo = new DevComponents.DotNetBar.ButtonItem();
                this.btnCopy = new DevComponents.DotNetBar.ButtonItem();
                this.btnPaste = new DevComponents.DotNetBar.ButtonItem();
                this.btnClearTabs = new DevComponents.DotNetBar.ButtonItem();
                this.btnQeryBuilder = new DevComponents.DotNetBar.ButtonItem();
                this.btnFind = new DevComponents.DotNetBar.ButtonItem();
                this.btnSnippets = new DevComponents.DotNetBar.ButtonItem();
                this.btnEnableInteli = new DevComponents.DotNetBar.ButtonItem();
                this.tsbProgressBar = new DevComponents.DotNetBar.ProgressBarItem();
                this.textEditor1 = new Cymevio.Common.Shell.ShellControl();
                this.dockSiteOutput.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
                this.bar2.SuspendLayout();
                this.panelDockContainer1.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.resultTabControl1)).BeginInit();
                this.resultTabControl1.SuspendLayout();
                this.logTabPage.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.logView1)).BeginInit();
                this.cmsLog.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.barTop)).BeginInit();
                this.SuspendLayout();
                // 
                // dotNetBarManager
                // 
                this.dotNetBarManager.AutoDispatchShortcuts.AddRange(new DevComponents.DotNetBar.eShortcut[] {
            DevComponents.DotNetBar.eShortcut.F1,
            DevComponents.DotNetBar.eShortcut.CtrlC,
            DevComponents.DotNetBar.eShortcut.CtrlA,
            DevComponents.DotNetBar.eShortcut.CtrlV,
            DevComponents.DotNetBar.eShortcut.CtrlX,
            DevComponents.DotNetBar.eShortcut.CtrlZ,
            DevComponents.DotNetBar.eShortcut.CtrlY,
            DevComponents.DotNetBar.eShortcut.Del,
            DevComponents.DotNetBar.eShortcut.Ins});
                this.dotNetBarManager.BottomDockSite = this.dockSiteOutput;
                this.dotNetBarManager.EnableFullSizeDock = false;
                this.dotNetBarManager.LeftDockSite = this.dockSite1;
                this.dotNetBarManager.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
                this.dotNetBarManager.ParentForm = null;
                this.dotNetBarManager.ParentUserControl = this;
                this.dotNetBarManager.RightDockSite = this.dockSite2;
                this.dotNetBarManager.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
                this.dotNetBarManager.ToolbarBottomDockSite = this.dockSite8;
                this.dotNetBarManager.ToolbarLeftDockSite = this.dockSite5;
                this.dotNetBarManager.ToolbarRightDockSite = this.dockSite6;
                this.dotNetBarManager.ToolbarTopDockSite = this.dockSite7;
                this.dotNetBarManager.TopDockSite = this.dockSite3;
                // 
                // dockSiteOutput
                // 
                this.dockSiteOutput.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
                this.dockSiteOutput.Controls.Add(this.bar2);
                resources.ApplyResources(this.dockSiteOutput, "dockSiteOutput");
                this.dockSiteOutput.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer(new DevComponents.DotNetBar.DocumentBaseContainer[] {
                new DevComponents.DotNetBar.DocumentBarContainer(this.bar2, 865, 257)}, DevComponents.DotNetBar.eOrientation.Vertical);
                this.dockSiteOutput.Name = "dockSiteOutput";
                this.dockSiteOutput.TabStop = false;
                this.dockSiteOutput.SizeChanged += new System.EventHandler(this.dockSiteOutput_SizeChanged);
                // 
                // bar2
                // 
                resources.ApplyResources(this.bar2, "bar2");
                this.bar2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
                this.bar2.AutoSyncBarCaption = true;
                this.bar2.CloseSingleTab = true;
                this.bar2.Controls.Add(this.panelDockContainer1);
                this.bar2.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.Caption;
                this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.dockContainerItem1});
                this.bar2.LayoutType = DevComponents.DotNetBar.eLayoutType.DockContainer;
                this.bar2.Name = "bar2";
                this.bar2.Stretch = true;
                this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
                this.bar2.TabStop = false;
                // 
                // panelDockContainer1
                // 
                this.panelDockContainer1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
                this.panelDockContainer1.Controls.Add(this.resultTabControl1);
                this.panelDockContainer1.DisabledBackColor = System.Drawing.Color.Empty;
                resources.ApplyResources(this.panelDockContainer1, "panelDockContainer1");
                this.panelDockContainer1.Name = "panelDockContainer1";
                this.panelDockContainer1.Style.Alignment = System.Drawing.StringAlignment.Center;
                this.panelDockContainer1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
                this.panelDockContainer1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
                this.panelDockContainer1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
                this.panelDockContainer1.Style.GradientAngle = 90;
                // 
                // resultTabControl1
                // 
                this.resultTabControl1.CanReorderTabs = true;
                this.resultTabControl1.Controls.Add(this.logTabPage);
                resources.ApplyResources(this.resultTabControl1, "resultTabControl1");
                this.resultTabControl1.Name = "resultTabControl1";
                this.resultTabControl1.SelectedTabFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
                this.resultTabControl1.SelectedTabIndex = 0;
                this.resultTabControl1.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Dock;
                this.resultTabControl1.TabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Bottom;
                this.resultTabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
                this.resultTabControl1.Tabs.Add(this.tabItemLog);
                // 
                // logTabPage
                // 
                this.logTabPage.Controls.Add(this.logView1);
                this.logTabPage.DisabledBackColor = System.Drawing.Color.Empty;
                resources.ApplyResources(this.logTabPage, "logTabPage");
                this.logTabPage.Name = "logTabPage";
                this.logTabPage.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
                this.logTabPage.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
                this.logTabPage.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
                this.logTabPage.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
                this.logTabPage.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Top) 
                            | DevComponents.DotNetBar.eBorderSide.Right)));
                this.logTabPage.Style.GradientAngle = -90;
                this.logTabPage.TabItem = this.tabItemLog;
                // 
                // logView1
                // 
                this.logView1.AllowUserToAddRows = false;
                this.logView1.AllowUserToDeleteRows = false;
                resources.ApplyResources(this.logView1, "logView1");
                this.logView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
                dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
                dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
                dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
                dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
                dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
                dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
                this.logView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
                this.logView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                this.logView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colType,
            this.Info,
            this.colDesc,
            this.colExeTime,
            this.colLine});
                this.logView1.ContextMenuStrip = this.cmsLog;
                dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
                dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
                dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
                dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
                dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
                dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
                this.logView1.DefaultCellStyle = dataGridViewCellStyle2;
                this.logView1.EnableHeadersVisualStyles = false;
                this.logView1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
                this.logView1.Name = "logView1";
                this.logView1.ReadOnly = true;
                dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
                dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
                dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
                dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
                dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.WindowText;
                dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
                this.logView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
                this.logView1.RowHeadersVisible = false;
                this.logView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.logView_CellClick2);
                // 
                // colType
                // 
                resources.ApplyResources(this.colType, "colType");
                this.colType.Name = "colType";
                this.colType.ReadOnly = true;
                // 
                // Info
                // 
                this.Info.FillWeight = 150F;
                resources.ApplyResources(this.Info, "Info");
                this.Info.Name = "Info";
                this.Info.ReadOnly = true;
                // 
                // colDesc
                // 
                this.colDesc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
                this.colDesc.FillWeight = 250F;
                resources.ApplyResources(this.colDesc, "colDesc");
                this.colDesc.Name = "colDesc";
                this.colDesc.ReadOnly = true;
                // 
                // colExeTime
                // 
                this.colExeTime.FillWeight = 70F;
                resources.ApplyResources(this.colExeTime, "colExeTime");
                this.colExeTime.Name = "colExeTime";
                this.colExeTime.ReadOnly = true;
                // 
                // colLine
                // 
                resources.ApplyResources(this.colLine, "colLine");
                this.colLine.Name = "colLine";
                this.colLine.ReadOnly = true;
                // 
                // cmsLog
                // 
                this.cmsLog.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCopyLogOutput,
            this.toolStripSeparator1,
            this.miCopyAll});
                this.cmsLog.Name = "contextMenuStrip1";
                resources.ApplyResources(this.cmsLog, "cmsLog");
                // 
                // miCopyLogOutput
                // 
                this.miCopyLogOutput.Image = global::Cymevio.Database.Query.Editor.Images.CopyHS;
                this.miCopyLogOutput.Name = "miCopyLogOutput";
                resources.ApplyResources(this.miCopyLogOutput, "miCopyLogOutput");
                this.miCopyLogOutput.Click += new System.EventHandler(this.copyLogView_Click);
                // 
                // toolStripSeparator1
                // 
                this.toolStripSeparator1.Name = "toolStripSeparator1";
                resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
                // 
                // miCopyAll
                // 
                this.miCopyAll.Name = "miCopyAll";
                resources.ApplyResources(this.miCopyAll, "miCopyAll");
                this.miCopyAll.Click += new System.EventHandler(this.copyAllLogView_Click);
                // 
                // tabItemLog
                // 
                this.tabItemLog.AttachedControl = this.logTabPage;
                this.tabItemLog.Name = "tabItemLog";
                resources.ApplyResources(this.tabItemLog, "tabItemLog");
                // 
                // dockContainerItem1
                // 
                this.dockContainerItem1.Control = this.panelDockContainer1;
                this.dockContainerItem1.Name = "dockContainerItem1";
                resources.ApplyResources(this.dockContainerItem1, "dockContainerItem1");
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
                resources.ApplyResources(this.dockSite2, "dockSite2");
                this.dockSite2.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
                this.dockSite2.Name = "dockSite2";
                this.dockSite2.TabStop = false;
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
                // barTop
                // 
                resources.ApplyResources(this.barTop, "barTop");
                this.barTop.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnExecuteAll,
            this.btnStopQuery,
            this.btnOpen,
            this.btnSave,
            this.btnUndo,
            this.btnRedo,
            this.btnCopy,
            this.btnPaste,
            this.btnClearTabs,
            this.btnQeryBuilder,
            this.btnFind,
            this.btnSnippets,
            this.btnEnableInteli,
            this.tsbProgressBar});
                this.barTop.Name = "barTop";
                this.barTop.Stretch = true;
                this.barTop.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this.barTop.TabStop = false;
                // 
                // btnExecuteAll
                // 
                this.btnExecuteAll.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
                this.btnExecuteAll.Image = global::Cymevio.Database.Query.Editor.Images.Execute;
                this.btnExecuteAll.Name = "btnExecuteAll";
                resources.ApplyResources(this.btnExecuteAll, "btnExecuteAll");
                this.btnExecuteAll.Visible = false;
                this.btnExecuteAll.Click += new System.EventHandler(this.btnExecute_Click);
                // 
                // btnStopQuery
                // 
                this.btnStopQuery.Enabled = false;
                this.btnStopQuery.Image = global::Cymevio.Database.Query.Editor.Images.StopHS;
                this.btnStopQuery.Name = "btnStopQuery";
                resources.ApplyResources(this.btnStopQuery, "btnStopQuery");
                this.btnStopQuery.Visible = false;
                this.btnStopQuery.Click += new System.EventHandler(this.btnStopQuery_Click);
                // 
                // btnOpen
                // 
                this.btnOpen.BeginGroup = true;
                this.btnOpen.Image = global::Cymevio.Database.Query.Editor.Images.open_document16;
                this.btnOpen.Name = "btnOpen";
                resources.ApplyResources(this.btnOpen, "btnOpen");
                this.btnOpen.Visible = false;
                this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
                // 
                // btnSave
                // 
                this.btnSave.Image = global::Cymevio.Database.Query.Editor.Images.save;
                this.btnSave.Name = "btnSave";
                resources.ApplyResources(this.btnSave, "btnSave");
                this.btnSave.Visible = false;
                this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
                // 
                // btnUndo
                // 
                this.btnUndo.BeginGroup = true;
                this.btnUndo.Image = global::Cymevio.Database.Query.Editor.Images.Edit_UndoHS;
                this.btnUndo.Name = "btnUndo";
                resources.ApplyResources(this.btnUndo, "btnUndo");
                this.btnUndo.Click += new System.EventHandler(this.tsbUndo_Click);
                // 
                // btnRedo
                // 
                this.btnRedo.Image = global::Cymevio.Database.Query.Editor.Images.Edit_RedoHS;
                this.btnRedo.Name = "btnRedo";
                resources.ApplyResources(this.btnRedo, "btnRedo");
                this.btnRedo.Click += new System.EventHandler(this.tsbRedo_Click);
                // 
                // btnCopy
                // 
                this.btnCopy.BeginGroup = true;
                this.btnCopy.Image = global::Cymevio.Database.Query.Editor.Images.CopyHS;
                this.btnCopy.Name = "btnCopy";
                resources.ApplyResources(this.btnCopy, "btnCopy");
                this.btnCopy.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
                // 
                // btnPaste
                // 
                this.btnPaste.Image = global::Cymevio.Database.Query.Editor.Images.PasteHS;
                this.btnPaste.Name = "btnPaste";
                resources.ApplyResources(this.btnPaste, "btnPaste");
                this.btnPaste.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
                // 
                // btnClearTabs
                // 
                this.btnClearTabs.BeginGroup = true;
                this.btnClearTabs.Image = global::Cymevio.Database.Query.Editor.Images.cleanup16_h;
                this.btnClearTabs.Name = "btnClearTabs";
                resources.ApplyResources(this.btnClearTabs, "btnClearTabs");
                this.btnClearTabs.Click += new System.EventHandler(this.ClearTabs_Click);
                // 
                // btnQeryBuilder
                // 
                this.btnQeryBuilder.Image = global::Cymevio.Database.Query.Editor.Images.sql_query;
                this.btnQeryBuilder.Name = "btnQeryBuilder";
                resources.ApplyResources(this.btnQeryBuilder, "btnQeryBuilder");
                this.btnQeryBuilder.Click += new System.EventHandler(this.btnQeryBuilder_Click);
                // 
                // btnFind
                // 
                this.btnFind.BeginGroup = true;
                this.btnFind.Image = global::Cymevio.Database.Query.Editor.Images.FindHS;
                this.btnFind.Name = "btnFind";
                resources.ApplyResources(this.btnFind, "btnFind");
                this.btnFind.Visible = false;
                this.btnFind.Click += new System.EventHandler(this.btnSearch_Click);
                // 
                // btnSnippets
                // 
                this.btnSnippets.BeginGroup = true;
                this.btnSnippets.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
                this.btnSnippets.Image = global::Cymevio.Database.Query.Editor.Images.Script_16x16;
                this.btnSnippets.Name = "btnSnippets";
                resources.ApplyResources(this.btnSnippets, "btnSnippets");
                this.btnSnippets.Click += new System.EventHandler(this.btnSnippets_Click);
                // 
                // btnEnableInteli
                // 
                this.btnEnableInteli.BeginGroup = true;
                this.btnEnableInteli.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
                this.btnEnableInteli.Image = global::Cymevio.Database.Query.Editor.Images.lightbulb;
                this.btnEnableInteli.Name = "btnEnableInteli";
                resources.ApplyResources(this.btnEnableInteli, "btnEnableInteli");
                this.btnEnableInteli.Click += new System.EventHandler(this.btnEnableInteli_Click);
                // 
                // tsbProgressBar
                // 
                this.tsbProgressBar.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
                this.tsbProgressBar.ChunkGradientAngle = 0;
                this.tsbProgressBar.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
                this.tsbProgressBar.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
                this.tsbProgressBar.Name = "tsbProgressBar";
                this.tsbProgressBar.RecentlyUsed = false;
                this.tsbProgressBar.TextVisible = true;
                this.tsbProgressBar.Width = 120;
                // 
                // textEditor1
                // 
                this.textEditor1.BorderStyle = System.Windows.Forms.BorderStyle.None;
                resources.ApplyResources(this.textEditor1, "textEditor1");
                this.textEditor1.Name = "textEditor1";
                this.textEditor1.Prompt = ">>>";
                this.textEditor1.ShellTextBackColor = System.Drawing.Color.WhiteSmoke;
                this.textEditor1.ShellTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.textEditor1.ShellTextForeColor = System.Drawing.Color.Black;
                // 
                // $this
                // 
                resources.ApplyResources(this, "$this");
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.Controls.Add(this.textEditor1);
                this.Controls.Add(this.barTop);
                this.Controls.Add(this.dockSite2);
                this.Controls.Add(this.dockSite1);
                this.Controls.Add(this.dockSite3);
                this.Controls.Add(this.dockSiteOutput);
                this.Controls.Add(this.dockSite5);
                this.Controls.Add(this.dockSite6);
                this.Controls.Add(this.dockSite7);
                this.Controls.Add(this.dockSite8);
                this.Name = "SqlShellQueryControl";
                this.dockSiteOutput.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
                this.bar2.ResumeLayout(false);
                this.panelDockContainer1.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.resultTabControl1)).EndInit();
                this.resultTabControl1.ResumeLayout(false);
                this.logTabPage.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.logView1)).EndInit();
                this.cmsLog.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.barTop)).EndInit();
                this.ResumeLayout(false);
            }
        
        #region
        private DevComponents.DotNetBar.DotNetBarManager dotNetBarManager;
        
        private DevComponents.DotNetBar.DockSite dockSiteOutput;
        
        private DevComponents.DotNetBar.DockSite dockSite1;
        
        private DevComponents.DotNetBar.DockSite dockSite2;
        
        private DevComponents.DotNetBar.DockSite dockSite3;
        
        private DevComponents.DotNetBar.DockSite dockSite5;
        
        private DevComponents.DotNetBar.DockSite dockSite6;
        
        private DevComponents.DotNetBar.DockSite dockSite7;
        
        private DevComponents.DotNetBar.DockSite dockSite8;
        
        private DevComponents.DotNetBar.Bar barTop;
        
        private DevComponents.DotNetBar.ButtonItem btnExecuteAll;
        
        private DevComponents.DotNetBar.ButtonItem btnStopQuery;
        
        private DevComponents.DotNetBar.ButtonItem btnOpen;
        
        private DevComponents.DotNetBar.ButtonItem btnSave;
        
        private DevComponents.DotNetBar.ButtonItem btnUndo;
        
        private DevComponents.DotNetBar.ButtonItem btnRedo;
        
        private DevComponents.DotNetBar.ButtonItem btnCopy;
        
        private DevComponents.DotNetBar.ButtonItem btnPaste;
        
        private DevComponents.DotNetBar.ButtonItem btnFind;
        
        private DevComponents.DotNetBar.ButtonItem btnClearTabs;
        
        private DevComponents.DotNetBar.ProgressBarItem tsbProgressBar;
        
        private DevComponents.DotNetBar.Bar bar2;
        
        private DevComponents.DotNetBar.PanelDockContainer panelDockContainer1;
        
        private DevComponents.DotNetBar.DockContainerItem dockContainerItem1;
        
        private DevComponents.DotNetBar.TabControlPanel logTabPage;
        
        private DevComponents.DotNetBar.TabItem tabItemLog;
        
        private System.Windows.Forms.ContextMenuStrip cmsLog;
        
        private System.Windows.Forms.ToolStripMenuItem miCopyLogOutput;
        
        private System.Windows.Forms.ToolStripMenuItem miCopyAll;
        
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        
        private System.Windows.Forms.DataGridViewTextBoxColumn colType;
        
        private System.Windows.Forms.DataGridViewTextBoxColumn Info;
        
        private System.Windows.Forms.DataGridViewTextBoxColumn colDesc;
        
        private System.Windows.Forms.DataGridViewTextBoxColumn colExeTime;
        
        private System.Windows.Forms.DataGridViewTextBoxColumn colLine;
        
        private DevComponents.DotNetBar.ButtonItem btnSnippets;
        
        public Cymevio.Common.Shell.ShellControl textEditor1;
        
        public DevComponents.DotNetBar.Controls.DataGridViewX logView1;
        
        public DevComponents.DotNetBar.TabControl resultTabControl1;
        #endregion
        
        private Cymevio.Database.Query.Engine.SqlQueryEngine queryEngine;
        
        private Cymevio.Common.Framework.Settings.EditorSettings editorSettings;
        
        private DevComponents.DotNetBar.ButtonItem btnQeryBuilder;
        
        private DevComponents.DotNetBar.ButtonItem btnEnableInteli;
        
        private bool IntelleSenseEnable = true;
        
        private System.ComponentModel.BackgroundWorker queryWorker;
        }
}
