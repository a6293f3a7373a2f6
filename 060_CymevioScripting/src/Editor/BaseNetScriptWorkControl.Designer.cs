using Cymevio.Database.Provider;
using Cymevio.Scripting.Controls;
using System;
using System.Drawing;

namespace Cymevio.Scripting.Editor
{
    partial class BaseNetScriptWorkControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevComponents.DotNetBar.DotNetBarManager dotNetBarManager;

        #region Dock Sites
        private DevComponents.DotNetBar.DockSite dockSiteOutput;
        private DevComponents.DotNetBar.DockSite dockSite1;
        private DevComponents.DotNetBar.DockSite dockSite2;
        private DevComponents.DotNetBar.DockSite dockSite3;
        private DevComponents.DotNetBar.DockSite dockSite5;
        private DevComponents.DotNetBar.DockSite dockSite6;
        private DevComponents.DotNetBar.DockSite dockSite7;
        private DevComponents.DotNetBar.DockSite dockSite8;
        #endregion

        #region ToolStrips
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
        #endregion

        private DevComponents.DotNetBar.Bar bar2;
        private DevComponents.DotNetBar.PanelDockContainer panelDockContainer1;

        private DevComponents.DotNetBar.DockContainerItem dockContainerItem1;
        private System.Windows.Forms.ContextMenuStrip cmsLog;
        private System.Windows.Forms.ToolStripMenuItem miCopyLogOutput;
        private System.Windows.Forms.ToolStripMenuItem miCopyAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private DevComponents.DotNetBar.ButtonItem btnSnippets;

        private Cymevio.Database.Shared.Win.Editor.ScriptEditor textEditor;

        public DevComponents.DotNetBar.ButtonItem btnGenerate;
        private Cymevio.Database.Shared.Win.DataView.OutputViewer outputViewer;
        private DevComponents.DotNetBar.TabItem tabItemLog;

        public void OnConnection(ConnectionData provider)
        {
            var hasConnection = provider != null && provider.ProviderType != Database.Provider.ProviderType.FLATFILE;
            textEditor.OnConnection(provider);

            btnExecuteAll.Enabled = hasConnection;
            if (provider != null)
                btnGenerate.Visible = provider.DbProvider.SupportsLINQ;

            if (provider != null)
            {
                this.DbProvider = provider.DbProvider;
                ScriptEngine.DbProvider = provider.DbProvider;
            }

            if (provider != null) InitQueryEngine();
        }

        public override bool Save()
        {
            return SaveFile(false, FilePath, Title, textEditor.Filter, textEditor.FileExtension);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            DisposeResourcen();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseNetScriptWorkControl));
            this.dotNetBarManager = new DevComponents.DotNetBar.DotNetBarManager(this.components);
            this.dockSiteOutput = new DevComponents.DotNetBar.DockSite();
            this.bar2 = new DevComponents.DotNetBar.Bar();
            this.panelDockContainer1 = new DevComponents.DotNetBar.PanelDockContainer();
            this.outputViewer = new Cymevio.Database.Shared.Win.DataView.OutputViewer();
            this.tabItemLog = new DevComponents.DotNetBar.TabItem(this.components);
            this.dockContainerItem1 = new DevComponents.DotNetBar.DockContainerItem();
            this.dockSite1 = new DevComponents.DotNetBar.DockSite();
            this.dockSite2 = new DevComponents.DotNetBar.DockSite();
            this.dockSite8 = new DevComponents.DotNetBar.DockSite();
            this.dockSite5 = new DevComponents.DotNetBar.DockSite();
            this.dockSite6 = new DevComponents.DotNetBar.DockSite();
            this.dockSite7 = new DevComponents.DotNetBar.DockSite();
            this.dockSite3 = new DevComponents.DotNetBar.DockSite();
            this.cmsLog = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miCopyLogOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.miCopyAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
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
            this.btnFind = new DevComponents.DotNetBar.ButtonItem();
            this.btnSnippets = new DevComponents.DotNetBar.ButtonItem();
            this.btnGenerate = new DevComponents.DotNetBar.ButtonItem();
            this.tsbProgressBar = new DevComponents.DotNetBar.ProgressBarItem();
            this.textEditor = new Cymevio.Database.Shared.Win.Editor.ScriptEditor();
            this.dockSiteOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
            this.bar2.SuspendLayout();
            this.panelDockContainer1.SuspendLayout();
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
            this.dotNetBarManager.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2010;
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
            new DevComponents.DotNetBar.DocumentBarContainer(this.bar2, 1022, 270)}, DevComponents.DotNetBar.eOrientation.Vertical);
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
            this.bar2.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.VerticalIcon;
            this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.dockContainerItem1});
            this.bar2.LayoutType = DevComponents.DotNetBar.eLayoutType.DockContainer;
            this.bar2.Name = "bar2";
            this.bar2.Stretch = true;
            this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2010;
            this.bar2.TabStop = false;
            // 
            // panelDockContainer1
            // 
            this.panelDockContainer1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.VS2010;
            this.panelDockContainer1.Controls.Add(this.outputViewer);
            this.panelDockContainer1.DisabledBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.panelDockContainer1, "panelDockContainer1");
            this.panelDockContainer1.Name = "panelDockContainer1";

            this.panelDockContainer1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelDockContainer1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelDockContainer1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelDockContainer1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelDockContainer1.Style.GradientAngle = 90;
            // 
            // outputViewer
            // 
            resources.ApplyResources(this.outputViewer, "outputViewer");
            this.outputViewer.Name = "outputViewer";
            this.outputViewer.SelectedTab = this.tabItemLog;
            // 
            // tabItemLog
            // 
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
            // cmsLog
            // 
            this.cmsLog.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCopyLogOutput,
            this.miCopyAll,
            this.toolStripSeparator1});
            this.cmsLog.Name = "contextMenuStrip1";
            resources.ApplyResources(this.cmsLog, "cmsLog");
            // 
            // miCopyLogOutput
            // 
            this.miCopyLogOutput.Image = ((System.Drawing.Image)(Cymevio.Scripting.Controls.Images.CopyHS));
            this.miCopyLogOutput.Name = "miCopyLogOutput";
            resources.ApplyResources(this.miCopyLogOutput, "miCopyLogOutput");

            this.miCopyLogOutput.Click += new System.EventHandler(this.copyLogView_Click);
            // 
            // miCopyAll
            // 
            this.miCopyAll.Name = "miCopyAll";
            resources.ApplyResources(this.miCopyAll, "miCopyAll");
            this.miCopyAll.Click += new System.EventHandler(this.copyAllLogView_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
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
            this.btnFind,
            this.btnSnippets,
            this.btnGenerate,
            this.tsbProgressBar});
            this.barTop.Name = "barTop";
            this.barTop.RoundCorners = false;
            this.barTop.Stretch = true;
            this.barTop.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.barTop.TabStop = false;
            // 
            // btnExecuteAll
            // 
            this.btnExecuteAll.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExecuteAll.Image = ((System.Drawing.Image)(Cymevio.Scripting.Controls.Images.Execute));
            this.btnExecuteAll.Name = "btnExecuteAll";
            resources.ApplyResources(this.btnExecuteAll, "btnExecuteAll");
            this.btnExecuteAll.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // btnStopQuery
            // 
            this.btnStopQuery.Enabled = false;
            this.btnStopQuery.Image = ((System.Drawing.Image)(Cymevio.Scripting.Controls.Images.Stop));
            this.btnStopQuery.Name = "btnStopQuery";
            resources.ApplyResources(this.btnStopQuery, "btnStopQuery");
            this.btnStopQuery.Click += new System.EventHandler(this.btnStopQuery_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.BeginGroup = true;
            this.btnOpen.Image = ((System.Drawing.Image)(Cymevio.Scripting.Controls.Images.open_document16));
            this.btnOpen.Name = "btnOpen";
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = ((System.Drawing.Image)(Cymevio.Scripting.Controls.Images.save));
            this.btnSave.Name = "btnSave";
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnUndo
            // 
            this.btnUndo.BeginGroup = true;
            this.btnUndo.Image = ((System.Drawing.Image)(Cymevio.Scripting.Controls.Images.UndoHS));
            this.btnUndo.Name = "btnUndo";
            resources.ApplyResources(this.btnUndo, "btnUndo");
            this.btnUndo.Click += new System.EventHandler(this.tsbUndo_Click);
            // 
            // btnRedo
            // 
            this.btnRedo.Image = ((System.Drawing.Image)(Cymevio.Scripting.Controls.Images.RedoHS));
            this.btnRedo.Name = "btnRedo";
            resources.ApplyResources(this.btnRedo, "btnRedo");
            this.btnRedo.Click += new System.EventHandler(this.tsbRedo_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.BeginGroup = true;
            this.btnCopy.Image = ((System.Drawing.Image)(Cymevio.Scripting.Controls.Images.CopyHS));
            this.btnCopy.Name = "btnCopy";
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // btnPaste
            // 
            this.btnPaste.Image = ((System.Drawing.Image)(Cymevio.Scripting.Controls.Images.PasteHS));
            this.btnPaste.Name = "btnPaste";
            resources.ApplyResources(this.btnPaste, "btnPaste");
            this.btnPaste.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // btnClearTabs
            // 
            this.btnClearTabs.BeginGroup = true;
            this.btnClearTabs.Image = ((System.Drawing.Image)(Cymevio.Scripting.Controls.Images.cleanup16_h));
            this.btnClearTabs.Name = "btnClearTabs";
            resources.ApplyResources(this.btnClearTabs, "btnClearTabs");
            this.btnClearTabs.Click += new System.EventHandler(this.ClearTabs_Click);
            // 
            // btnFind
            // 
            this.btnFind.BeginGroup = true;
            this.btnFind.Image = ((System.Drawing.Image)(Cymevio.Scripting.Controls.Images.Find));
            this.btnFind.Name = "btnFind";
            resources.ApplyResources(this.btnFind, "btnFind");
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // btnSnippets
            // 
            this.btnSnippets.BeginGroup = true;
            this.btnSnippets.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSnippets.Image = global::Cymevio.Scripting.Controls.Images.Script_16x16;
            this.btnSnippets.Name = "btnSnippets";
            resources.ApplyResources(this.btnSnippets, "btnSnippets");
            this.btnSnippets.Click += new System.EventHandler(this.btnSnippets_Click);
            // 
            // btnGenerate
            // 
            this.btnGenerate.BeginGroup = true;
            this.btnGenerate.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnGenerate.Image = ((System.Drawing.Image)(Cymevio.Scripting.Controls.Images.Generate_16x16));
            this.btnGenerate.Name = "btnGenerate";
            resources.ApplyResources(this.btnGenerate, "btnGenerate");
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // tsbProgressBar
            // 
            this.tsbProgressBar.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tsbProgressBar.ChunkGradientAngle = 0F;
            this.tsbProgressBar.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.tsbProgressBar.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.tsbProgressBar.Name = "tsbProgressBar";
            this.tsbProgressBar.RecentlyUsed = false;
            this.tsbProgressBar.TextVisible = true;
            this.tsbProgressBar.Width = 120;
            // 
            // textEditor
            // 
            this.textEditor.Completion = null;
            this.textEditor.ContentChanged = false;
            this.textEditor.CurrentFile = "";
            resources.ApplyResources(this.textEditor, "textEditor");
            this.textEditor.editor_KeyDown = null;
            this.textEditor.HighlightingDefinition = null;
            this.textEditor.IsDirty = false;
            this.textEditor.Name = "textEditor";

            this.textEditor.TextContent = "";
            // 
            // BaseNetScriptWorkControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textEditor);
            this.Controls.Add(this.barTop);
            this.Controls.Add(this.dockSite2);
            this.Controls.Add(this.dockSite1);
            this.Controls.Add(this.dockSite3);
            this.Controls.Add(this.dockSiteOutput);
            this.Controls.Add(this.dockSite5);
            this.Controls.Add(this.dockSite6);
            this.Controls.Add(this.dockSite7);
            this.Controls.Add(this.dockSite8);
            this.Name = "BaseNetScriptWorkControl";
            this.dockSiteOutput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
            this.bar2.ResumeLayout(false);
            this.panelDockContainer1.ResumeLayout(false);
            this.cmsLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barTop)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
