/*
 * Hosts a script query editor: a text editor, a toolbar, and a docked bottom panel whose tab
 * control keeps the log grid as tab 0, with one tab per result after it. Init stores the services,
 * creates the script engine through BeginEditorInit and then runs InitEditor, which ends in
 * GenerateContext; Execute and Generate stay disabled until lingEngine_OnFinishedEvent turns them
 * back on. Running a query clears earlier output and hands the text to a BackgroundWorker whose
 * DoWork calls the engine. Each OnQueryResult event from the engine is repacked as a QueryInfo and
 * sent through ReportProgress, so tabs and log rows are built in backWorker_ProgressChanged.
 * ResultCounter counts the result tabs of the current run, and RunWorkerCompleted uses it to
 * remove any tabs past the counted ones.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Query;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.Editor;

namespace Cymevio.Database.Query.Editor
{
    public class BaseLinqQueryControl : BaseQueryControl, IQueryEditor
    {
        #region Fields

        /// <summary>
        /// Tab caption pattern; {0} is filled with the result's Number, or with a running count for
        /// the tables of a DataSet.
        /// </summary>
        private static readonly string titleFormat = "Result({0})"; 
        
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// True only while Init runs, so dockSiteOutput_SizeChanged does not write the sizes
        /// InitEditor applies back into editorSettings.
        /// </summary>
        private bool InitializeShield = false;
        /// <summary>
        /// FileFilter and FileExtension are copied into the editor near the end of InitEditor, so a
        /// change made after that does not reach the editor.
        /// </summary>
        public string FileFilter = "CSharp Script File (*.csscript)|*.csscript";
        public string FileExtension = "*.csscript";
        /// <summary>
        /// Stays true until the first Error result of a run; StepBar turns the bar red only on that
        /// first error, and DoExecuteSqlQuery sets it back to true for the next run.
        /// </summary>
        private bool totalResult = true;
        /// <summary>
        /// Result tabs added in the current run, reset to zero when a run starts; because tab 0 is
        /// the log grid, the result tabs sit at indexes 1 through ResultCounter.
        /// </summary>
        private int ResultCounter = 0;
        /// <summary>
        /// Taken from TotalCounter of the Start total event; the result whose Number equals it gets
        /// select set to true in backWorker_ProgressChanged.
        /// </summary>
        public int TotalCommand = 0;
        /// <summary>
        /// ScriptName and ScriptExtension are passed unchanged to QueryEditorHelper when snippets
        /// are listed or added.
        /// </summary>
        public string ScriptName = "Common";
        public string ScriptExtension = "txt";

        public DevComponents.DotNetBar.ButtonItem btnGenerate;
        /// <summary>
        /// Created by InitScriptEngine; OnConnection, the Stop button and DoWork all call into it,
        /// so BeginEditorInit must have run before any of them.
        /// </summary>
        public Cymevio.Database.Core.Linq.ScriptLanguageManager queryEngine;
        public Cymevio.Database.Query.Engine.Linq.IScriptEngine lingEngine;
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
        private DevComponents.DotNetBar.LabelItem labelItem1;
        private DevComponents.DotNetBar.ProgressBarItem tsbProgressBar;
        private DevComponents.DotNetBar.Bar bar2;
        private DevComponents.DotNetBar.PanelDockContainer panelDockContainer1;
        private DevComponents.DotNetBar.DockContainerItem dockContainerItem1;
        private DevComponents.DotNetBar.TabControl resultTabControl;
        private DevComponents.DotNetBar.TabControlPanel logTabPage;
        private DevComponents.DotNetBar.Controls.DataGridViewX logView;
        private DevComponents.DotNetBar.TabItem tabItemLog;
        private System.Windows.Forms.ContextMenuStrip cmsLog;
        private System.Windows.Forms.ToolStripMenuItem miCopyLogOutput;
        private System.Windows.Forms.ToolStripMenuItem miCopyAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private DevComponents.DotNetBar.ButtonItem btnSnippets;
        private Cymevio.Database.Shared.Win.Editor.AdvancedQueryTextEditor textEditor;
        private System.Windows.Forms.DataGridViewTextBoxColumn colType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLine;
        private Cymevio.Common.Framework.Services.IProgressBarService ips;
        private Cymevio.Common.Framework.Settings.EditorSettings editorSettings; 
        /// <summary>
        /// Created in InitBackWorker; runs the query off the UI thread and carries each result back
        /// to the UI thread through ReportProgress.
        /// </summary>
        private System.ComponentModel.BackgroundWorker queryWorker;
        
        #endregion Fields 

        #region Windows Form Designer generated code 

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only when disposing is true, while
            // DisposeResourcen runs on every call before the base class cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            DisposeResourcen();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the Stop button starts disabled, the log grid's double-click goes to
        /// logView_CellClick, and resizing the output dock site goes to dockSiteOutput_SizeChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseLinqQueryControl));
            this.dotNetBarManager = new DevComponents.DotNetBar.DotNetBarManager(this.components);
            this.dockSiteOutput = new DevComponents.DotNetBar.DockSite();
            this.bar2 = new DevComponents.DotNetBar.Bar();
            this.panelDockContainer1 = new DevComponents.DotNetBar.PanelDockContainer();
            this.resultTabControl = new DevComponents.DotNetBar.TabControl();
            this.logTabPage = new DevComponents.DotNetBar.TabControlPanel();
            this.logView = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLine = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsLog = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miCopyLogOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.miCopyAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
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
            this.btnFind = new DevComponents.DotNetBar.ButtonItem();
            this.btnSnippets = new DevComponents.DotNetBar.ButtonItem();
            this.btnGenerate = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.tsbProgressBar = new DevComponents.DotNetBar.ProgressBarItem();
            this.textEditor = new Cymevio.Database.Shared.Win.Editor.AdvancedQueryTextEditor();
            this.dockSiteOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
            this.bar2.SuspendLayout();
            this.panelDockContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resultTabControl)).BeginInit();
            this.resultTabControl.SuspendLayout();
            this.logTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logView)).BeginInit();
            this.cmsLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barTop)).BeginInit();
            this.SuspendLayout();
            // 
            // dotNetBarManager
            // 
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.F1);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlC);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlA);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlV);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlX);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlZ);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlY);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Del);
            this.dotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Ins);
            this.dotNetBarManager.BottomDockSite = this.dockSiteOutput;
            this.dotNetBarManager.EnableFullSizeDock = false;
            this.dotNetBarManager.LeftDockSite = this.dockSite1;
            this.dotNetBarManager.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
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
            ((DevComponents.DotNetBar.DocumentBaseContainer)(new DevComponents.DotNetBar.DocumentBarContainer(this.bar2, 1022, 270)))}, DevComponents.DotNetBar.eOrientation.Vertical);
            this.dockSiteOutput.Name = "dockSiteOutput";
            this.dockSiteOutput.TabStop = false;
            this.dockSiteOutput.SizeChanged += new System.EventHandler(this.dockSiteOutput_SizeChanged);
            // 
            // bar2
            // 
            resources.ApplyResources(this.bar2, "bar2");
            this.bar2.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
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
            this.panelDockContainer1.Controls.Add(this.resultTabControl);
            resources.ApplyResources(this.panelDockContainer1, "panelDockContainer1");
            this.panelDockContainer1.Name = "panelDockContainer1";
            this.panelDockContainer1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelDockContainer1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.panelDockContainer1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.panelDockContainer1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelDockContainer1.Style.GradientAngle = 90;
            // 
            // resultTabControl
            // 
            this.resultTabControl.CanReorderTabs = true;
            this.resultTabControl.Controls.Add(this.logTabPage);
            resources.ApplyResources(this.resultTabControl, "resultTabControl");
            this.resultTabControl.Name = "resultTabControl";
            this.resultTabControl.SelectedTabFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
            this.resultTabControl.SelectedTabIndex = 0;
            this.resultTabControl.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Dock;
            this.resultTabControl.TabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Bottom;
            this.resultTabControl.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.resultTabControl.Tabs.Add(this.tabItemLog);
            // 
            // logTabPage
            // 
            this.logTabPage.Controls.Add(this.logView);
            resources.ApplyResources(this.logTabPage, "logTabPage");
            this.logTabPage.Name = "logTabPage";
            this.logTabPage.Style.BackColor1.Color = System.Drawing.Color.FromArgb(255, 255, 255);
            this.logTabPage.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.logTabPage.Style.BorderColor.Color = System.Drawing.Color.FromArgb(133, 145, 162);
            this.logTabPage.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Top)));
            this.logTabPage.Style.GradientAngle = -90;
            this.logTabPage.TabItem = this.tabItemLog;
            // 
            // logView
            // 
            this.logView.AllowUserToAddRows = false;
            this.logView.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.logView, "logView");
            this.logView.BackgroundColor = System.Drawing.Color.White;
            this.logView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.logView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.logView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colType,
            this.colInfo,
            this.colLine});
            this.logView.ContextMenuStrip = this.cmsLog;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.logView.DefaultCellStyle = dataGridViewCellStyle1;
            this.logView.GridColor = System.Drawing.Color.FromArgb(170, 170, 170);
            this.logView.Name = "logView";
            this.logView.RowHeadersVisible = false;
            this.logView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.logView_CellClick);
            // 
            // colType
            // 
            resources.ApplyResources(this.colType, "colType");
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            // 
            // colInfo
            // 
            this.colInfo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colInfo.FillWeight = 200F;
            resources.ApplyResources(this.colInfo, "colInfo");
            this.colInfo.Name = "colInfo";
            this.colInfo.ReadOnly = true;
            // 
            // colLine
            // 
            this.colLine.FillWeight = 70F;
            resources.ApplyResources(this.colLine, "colLine");
            this.colLine.Name = "colLine";
            this.colLine.ReadOnly = true;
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
            this.miCopyLogOutput.Image = Images.CopyHS;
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
            this.btnFind,
            this.btnSnippets,
            this.btnGenerate,
            this.labelItem1,
            this.tsbProgressBar});
            this.barTop.Name = "barTop";
            this.barTop.Stretch = true;
            this.barTop.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.barTop.TabStop = false;
            // 
            // btnExecuteAll
            // 
            this.btnExecuteAll.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExecuteAll.Image = Images.Execute;
            this.btnExecuteAll.Name = "btnExecuteAll";
            resources.ApplyResources(this.btnExecuteAll, "btnExecuteAll");
            this.btnExecuteAll.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // btnStopQuery
            // 
            this.btnStopQuery.Enabled = false;
            this.btnStopQuery.Image = Images.StopHS;
            this.btnStopQuery.Name = "btnStopQuery";
            resources.ApplyResources(this.btnStopQuery, "btnStopQuery");
            this.btnStopQuery.Click += new System.EventHandler(this.btnStopQuery_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.BeginGroup = true;
            this.btnOpen.Image = Images.open_document16;
            this.btnOpen.Name = "btnOpen";
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = Images.save;
            this.btnSave.Name = "btnSave";
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnUndo
            // 
            this.btnUndo.BeginGroup = true;
            this.btnUndo.Image = Images.Edit_UndoHS;
            this.btnUndo.Name = "btnUndo";
            resources.ApplyResources(this.btnUndo, "btnUndo");
            this.btnUndo.Click += new System.EventHandler(this.tsbUndo_Click);
            // 
            // btnRedo
            // 
            this.btnRedo.Image = Images.Edit_RedoHS;
            this.btnRedo.Name = "btnRedo";
            resources.ApplyResources(this.btnRedo, "btnRedo");
            this.btnRedo.Click += new System.EventHandler(this.tsbRedo_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.BeginGroup = true;
            this.btnCopy.Image = Images.CopyHS;
            this.btnCopy.Name = "btnCopy";
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // btnPaste
            // 
            this.btnPaste.Image = Images.PasteHS;
            this.btnPaste.Name = "btnPaste";
            resources.ApplyResources(this.btnPaste, "btnPaste");
            this.btnPaste.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // btnClearTabs
            // 
            this.btnClearTabs.BeginGroup = true;
            this.btnClearTabs.Image = Images.cleanup16_h;
            this.btnClearTabs.Name = "btnClearTabs";
            resources.ApplyResources(this.btnClearTabs, "btnClearTabs");
            this.btnClearTabs.Click += new System.EventHandler(this.ClearTabs_Click);
            // 
            // btnFind
            // 
            this.btnFind.BeginGroup = true;
            this.btnFind.Image = Images.FindHS;
            this.btnFind.Name = "btnFind";
            resources.ApplyResources(this.btnFind, "btnFind");
            this.btnFind.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnSnippets
            // 
            this.btnSnippets.BeginGroup = true;
            this.btnSnippets.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSnippets.Image = Images.Script_16x16;
            this.btnSnippets.Name = "btnSnippets";
            resources.ApplyResources(this.btnSnippets, "btnSnippets");
            this.btnSnippets.Click += new System.EventHandler(this.btnSnippets_Click);
            // 
            // btnGenerate
            // 
            this.btnGenerate.BeginGroup = true;
            this.btnGenerate.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnGenerate.Image = Images.Generate_16x16;
            this.btnGenerate.Name = "btnGenerate";
            resources.ApplyResources(this.btnGenerate, "btnGenerate");
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // labelItem1
            // 
            this.labelItem1.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.labelItem1.Name = "labelItem1";
            resources.ApplyResources(this.labelItem1, "labelItem1");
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
            this.tsbProgressBar.Width = 150;
            // 
            // textEditor
            // 
            this.textEditor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.textEditor.Content = "";
            this.textEditor.ContentChanged = false;
            this.textEditor.CurrentFile = "";
            resources.ApplyResources(this.textEditor, "textEditor");
            this.textEditor.Name = "textEditor";
            // 
            // BaseLinqQueryControl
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
            this.Name = "BaseLinqQueryControl";
            this.dockSiteOutput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
            this.bar2.ResumeLayout(false);
            this.panelDockContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.resultTabControl)).EndInit();
            this.resultTabControl.ResumeLayout(false);
            this.logTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.logView)).EndInit();
            this.cmsLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barTop)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion 

        #region Constructors

        /// <summary>
        /// Builds only the controls; queryEngine and queryWorker stay null until Init, so the
        /// control is not usable before Init has run.
        /// </summary>
        public BaseLinqQueryControl()
        {
            InitializeComponent();
        } 
        
        #endregion Constructors 

        #region Properties

        public bool ContentChanged
        {
            get { return textEditor.ContentChanged; }
            set { textEditor.ContentChanged = value; }
        }

        public string CurrentFile
        {
            get { return textEditor.CurrentFile; }
            set { textEditor.CurrentFile = value; }
        }

        public string QueryText
        {
            get { return textEditor.QueryText; }
        }

        /// <summary>
        /// Reads the editor's query text but writes through SetContent, so contentOpenedShield is
        /// raised while the new text is loaded.
        /// </summary>
        public string Content
        {
            get { return textEditor.QueryText; }
            set { SetContent(value); }
        }

        #endregion Properties

        #region Methods

        // Public Methods

        public virtual void BeginEditorInit()
        {
            // Default engine is LINQ-to-DataSet in C#, initialized at once; a subclass can
            // override this to choose another engine type or language.
            InitScriptEngine(Cymevio.Database.Query.Engine.Linq.ScriptEngineType.LinqToDataSet, Cymevio.Database.Query.Engine.Linq.ScriptLanguage.CSharp, true);
        }

        public void Copy()
        {
            this.textEditor.Copy();
        }

        public void Cut()
        {
            this.textEditor.Cut();
        }

        public void Redo()
        {
            this.textEditor.Redo();
        }

        public void Undo()
        {
            this.textEditor.Undo();
        }

        public void Delete()
        {
        }

        public virtual void EndEditorInit()
        {
        }

        public void DisposeResourcen()
        {
            // The engine is cancelled and disposed first; handlers are then removed with newly
            // created delegates, which works because delegates compare equal when target and
            // method match.
            if (queryEngine != null)
            {
                queryEngine.Cancel();
                queryEngine.Dispose();
                if (queryEngine.lingEngine != null)
                {
                    queryEngine.lingEngine.OnWorkEvent -= new Cymevio.Database.Query.Engine.Linq.BaseScriptManager.WorkEventHandler(lingEngine_OnWorkEvent);
                    queryEngine.lingEngine.OnFinishedEvent -= new Cymevio.Database.Query.Engine.Linq.BaseScriptManager.FinishedEventHandler(lingEngine_OnFinishedEvent);
                }
                queryEngine.OnQueryResult -= new Cymevio.Database.Core.Linq.ScriptLanguageManager.QueryResult<Cymevio.Database.Objects.BaseQueryInfo>(sqe_OnResult);
            }

            // Errors raised while the editor is disposed are swallowed and the field is set to
            // null, so members that forward to textEditor throw NullReferenceException after this.
            if (textEditor != null)
            {
                try
                {
                    textEditor.Dispose();
                    textEditor = null;
                }
                catch (Exception)
                {
                }
            }

            // DoWork stays attached; only the progress and completion handlers are removed before
            // the worker is disposed.
            if (queryWorker != null)
            {
                queryWorker.ProgressChanged -= new System.ComponentModel.ProgressChangedEventHandler(backWorker_ProgressChanged);
                queryWorker.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
                queryWorker.Dispose();
            }

            // Only OutputDataView tabs are disposed explicitly; other attached controls are merely
            // removed when Controls is cleared, which WinForms does without disposing them.
            foreach (DevComponents.DotNetBar.TabItem t in resultTabControl.Tabs)
            {
                Cymevio.Database.Shared.Win.DataView.OutputDataView v = (t.AttachedControl as Cymevio.Database.Shared.Win.DataView.OutputDataView);
                if (v != null)
                {
                    v.Dispose();
                    v = null;
                }
            }
            resultTabControl.Tabs.Clear();
            resultTabControl.Controls.Clear();
            GC.Collect();
        }

        public void DocumentChanged(string fileName)
        {
            base.DocumentChanged(fileName, textEditor.ContentChanged);
        }

        /// <summary>
        /// contentOpenedShield is true only while the editor text is being replaced, so code that
        /// reads the flag can tell a load from a user edit.
        /// </summary>
        public void SetContent(string text)
        {
            this.contentOpenedShield = true;
            textEditor.SetContent(text);
            this.contentOpenedShield = false;
        }

        public void InitBackWorker()
        {
            // Called from InitEditor; every call creates a new worker, and both progress reports
            // and cancellation requests are enabled on it.
            queryWorker = new System.ComponentModel.BackgroundWorker();
            queryWorker.WorkerReportsProgress = true;
            queryWorker.WorkerSupportsCancellation = true;
            queryWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(backWorker_DoWork);
            queryWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
            queryWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(backWorker_ProgressChanged);
        }

        public void ExecuteQuery()
        {
            // Only trailing whitespace is removed, so a text of just spaces and newlines becomes
            // empty and DoExecuteSqlQuery clears the log and then returns.
            string q = textEditor.QueryText.TrimEnd();
            ExecuteQuery(q);
        }

        /// <summary>
        /// Executes the SQL.
        /// </summary>
        /// <param name="query"></param>        
        public void ExecuteQuery(string query)
        {
            DoExecuteSqlQuery(query);
        }

        /// <summary>
        /// Explains the SQL.
        /// </summary>
        /// <param name="query"></param>
        public void ExplainQuery(string query)
        {
        }

        public void FindText()
        {
            UpdateComboBoxes();
            this.textEditor.FindNext();
        }

        /// <summary>
        /// Stores the services, builds the worker, sets up the editor and the progress bar, sizes
        /// the output dock from the saved settings and finishes with GenerateContext, which
        /// disables Execute and Generate again until the engine reports it has finished.
        /// </summary>
        public void InitEditor(Form parent,DatabaseProvider provider, IEditorService editorService, IFrameworkServiceProvider serviceProvider)
        {
            this.ifsp               = serviceProvider;
            this.editorSettings     = editorService.EditorSettings;
            this.provider           = provider;
            this.iapp						= serviceProvider.GetService<IApplicationService>();

            InitBackWorker();
            this.textEditor.InitEditor(parent,iapp, provider, this.editorSettings, this);
            this.tsbProgressBar.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            this.tsbProgressBar.Step       = 1;

            // With no provider, Execute and Generate are disabled and Stop is enabled;
            // GenerateContext below disables Execute and Generate in either case.
            ButtonAllEnabler(provider != null);

            ims         = serviceProvider.GetService<IMessageService>();
            repService  = serviceProvider.GetService<IReportService>();			
            ips         = serviceProvider.GetService<IProgressBarService>();
            
            // Saved height is kept between 100 and the control's height: 80 becomes 100, 300 in a
            // 250-pixel control becomes 250, and 200 stays 200.
            if (this.editorSettings.OutputHeight > 100)
            {
                if (this.editorSettings.OutputHeight < this.Height)
                    this.dockSiteOutput.Height = this.editorSettings.OutputHeight;
                else
                    this.dockSiteOutput.Height = this.Height;
            }
            else
                this.dockSiteOutput.Height = 100;

            // Width is applied only when the saved value is above 100 and differs from the current
            // width; otherwise the layout width is kept.
            if (this.editorSettings.OutputWidth > 100)
            {
                if (this.dockSiteOutput.Width != this.editorSettings.OutputWidth)
                {
                    this.dockSiteOutput.Width = this.editorSettings.OutputWidth;
                }
            }

            this.textEditor.Filter = this.FileFilter;
            this.textEditor.FileExtension = this.FileExtension;
            GenerateContext();
        }

        public virtual void InitLanguage(Cymevio.Database.Shared.Win.Editor.QueryEditorType editorType)
        {
            textEditor.InitLanguage(editorType);
        }

        public void InitQueryEngine()
        {
            queryEngine.Init();
        }

        public virtual void InitScriptEngine(Cymevio.Database.Query.Engine.Linq.ScriptEngineType engineType, Cymevio.Database.Query.Engine.Linq.ScriptLanguage lang,bool initQueryEngine)
        {
            // The factory-made script engine is wrapped by a ScriptLanguageManager built from the
            // provider field as it stands at this call; results reach sqe_OnResult, and progress
            // and completion reach the two lingEngine handlers.
            this.lingEngine = Cymevio.Database.Query.Engine.Linq.LinqEngineFactory.CreateEngine(engineType,lang);
            this.queryEngine = new Cymevio.Database.Core.Linq.ScriptLanguageManager(this.provider, lingEngine, lang);
            this.queryEngine.OnQueryResult += new Cymevio.Database.Core.Linq.ScriptLanguageManager.QueryResult<Cymevio.Database.Objects.BaseQueryInfo>(sqe_OnResult);
            this.queryEngine.lingEngine.OnWorkEvent += new Cymevio.Database.Query.Engine.Linq.BaseScriptManager.WorkEventHandler(lingEngine_OnWorkEvent);
            this.queryEngine.lingEngine.OnFinishedEvent += new Cymevio.Database.Query.Engine.Linq.BaseScriptManager.FinishedEventHandler(lingEngine_OnFinishedEvent);

            // Passing false leaves queryEngine.Init for a later InitQueryEngine call, such as the
            // one OnConnection makes once a provider is known.
            if (initQueryEngine)
                InitQueryEngine();            
        }

        public void OnConnection(DatabaseProvider provider)
        {
            // Execute is enabled only for a non-null provider whose ProviderType is not None;
            // Generate's visibility changes only when a provider is given.
            bool enable = (provider != null && provider.ProviderType != ProviderType.None);
            textEditor.OnConnection(provider);

            this.btnExecuteAll.Enabled = enable;
            if (provider != null)
                this.btnGenerate.Visible = provider.SupportsLINQ;
            
            this.provider              = provider;
            // The engine is given the provider even when it is null, but is initialized only when
            // there is one; queryEngine must already exist here.
            queryEngine.SetProvider(provider);
            if(provider != null)
                InitQueryEngine();
        }

        /// <summary>
        /// Pastes this instance.
        /// </summary>
        public void Paste()
        {
            textEditor.Paste();
        }
        
        /// <summary>
        /// Progresses the event.
        /// </summary>
        /// <param name="result">The query status.</param>
        /// <param name="tstep">The step.</param>
        public void Step(Cymevio.Database.Query.QueryStatus result, int tstep)
        {
            StepBar(result, tstep);
        } 
        
        // Protected Methods

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Every dialog key goes to the editor first, and base handling then runs as usual, so
            // the editor sees keys the container may consume.
            this.textEditor.KeyEventHandler(keyData);
            return base.ProcessDialogKey(keyData);
        }

        // Private Methods

        private void ButtonAllEnabler(bool enable)
        {
            // Stop is always the opposite of Execute here: enabling Execute disables Stop, and
            // disabling Execute enables Stop.
            this.btnExecuteAll.Enabled = enable;
            this.btnStopQuery.Enabled  = !enable;
            this.btnGenerate.Enabled   = enable;
        }

        private void ButtonAllEnabler2(bool enable)
        {
            // Leaves the Stop button as it is; used around context generation, where only Execute
            // and Generate are blocked.
            this.btnExecuteAll.Enabled = enable;
            this.btnGenerate.Enabled   = enable;
        }

        private void StatusInfo(int value, string msg)
        {
            this.tsbProgressBar.Value = value;
            this.tsbProgressBar.Text  = msg;
        }

        private void StatusErrorInfo(int value, string msg)
        {
            // The bar stays in the Error color until code sets ColorTable back to Normal, as
            // DoExecuteSqlQuery and GenerateContext do.
            this.tsbProgressBar.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Error;
            this.tsbProgressBar.Value = value;
            this.tsbProgressBar.Text  = msg;
        }

        private void copyLogView_Click(object sender, EventArgs e)
        {
            CopyData();
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textEditor.Cut();
        }

        private void btnExecute_Click(object sender, EventArgs e)
        {
            ExecuteQuery();
        }

        private void DoExecuteSqlQuery(string sqlQuery)
        {
            // A disabled Execute button blocks runs with no provider, runs while a query is still
            // running and runs during context generation; a busy worker is also refused, since
            // RunWorkerAsync would throw.
            if (!this.btnExecuteAll.Enabled)
                return;
            if (this.queryWorker.IsBusy)
                return;
            // The log is cleared before the empty check, so an empty query still wipes the
            // previous log but leaves the result tabs in place.
            this.logView.Rows.Clear();

            if (sqlQuery.Length == 0) return;

            // Execute is turned off and Stop on until RunWorkerCompleted calls
            // ButtonAllEnabler(true), which reverses both.
            this.btnExecuteAll.Enabled = false;
            this.btnStopQuery.Enabled = true;
            ClearOutputTabs();
            StatusInfo(0, "");

            tsbProgressBar.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;

            // Per-run state is reset before the worker starts, because the progress handlers that
            // read it may run as soon as the worker begins.
            totalResult = true;
            this.ResultCounter = 0;
            // The query text becomes DoWorkEventArgs.Argument, which backWorker_DoWork casts back
            // to string.
            queryWorker.RunWorkerAsync(sqlQuery);
            
        }

        private void ExecuteSqlQuery(string sqlCmd)
        {
            DoExecuteSqlQuery(sqlCmd);
        }

        private void explainSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string sql = textEditor.Selection;

                if (sql.Length == 0) return;
                // Exceptions from the provider, or from an empty-string check on a null selection,
                // are shown in an error dialog instead of being passed on.
                string cmd = provider.GetExplainCommand(sql);
                ExecuteSqlQuery(cmd);
            }
            catch (Exception exp)
            {
                ims.ShowErrorDialog(exp);
            }
        }

        private void executeSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sel = textEditor.Selection;
            ExecuteSqlQuery(sel);
        }

        /// <summary>
        /// Adds a two-cell row (type, message) to the log grid: Summary shows green, Error red,
        /// Warning orange, and any other type black; the message is also the row's tooltip.
        /// </summary>
        private void Log(string type, string msg)
        {
            System.Drawing.Color color = System.Drawing.Color.Black;
            switch (type)
            {
                case "Summary":
                    color = System.Drawing.Color.Green;
                    break;
                case "Error":
                    color = System.Drawing.Color.Red;
                    break;
                case "Warning":
                    color = System.Drawing.Color.Orange;
                    break;
            }

            DataGridViewRow row = new DataGridViewRow();
            DataGridViewTextBoxCell type_cell = new DataGridViewTextBoxCell();
            type_cell.Value = type;
            row.Cells.Add(type_cell);

            DataGridViewTextBoxCell info_cell = new DataGridViewTextBoxCell();
            info_cell.Value = msg;
            row.Cells.Add(info_cell);

            row.DefaultCellStyle.ForeColor = color;
            info_cell.ToolTipText = info_cell.Value.ToString();
            logView.Rows.Add(row);
        }

        /// <summary>
        /// Process the event
        /// </summary>
        public void sqe_OnResult(object sender, Cymevio.Database.Objects.BaseQueryInfo reg)
        {
            // The engine's result or total, in the QueryInfo form the result view reads.
            var info = new Cymevio.Database.Query.Engine.QueryInfo();
            // A TotalResult only carries its totals; every other result is copied field by field
            // into a QueryResultData, with the engine's Value becoming Data.
            if (reg.dataType == Cymevio.Database.Query.QueryDataType.TotalResult)
            {
                info.dataType = Cymevio.Database.Query.Engine.DataType.TotalEvent;
                info.totalInfo = reg.totalInfo;
            }
            else
            {
                info.queryResult = new Cymevio.Database.Query.Engine.QueryResultData
                {
                    QResult = reg.QueryStatus, Visualier = reg.Visualier, Number = reg.Number, Description = reg.Description,
                    Data = reg.Value, Message = reg.Message, ExecutingTime = reg.ExecutingTime, Line = reg.Line
                };
            }
            // ReportProgress makes BackgroundWorker raise ProgressChanged on the thread that
            // started the worker, so all tab and grid work happens in backWorker_ProgressChanged
            // and not in this handler.
            this.queryWorker.ReportProgress(10, info);
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            // The shield is raised around the open dialog and file load so the loaded text is not
            // handled as a user edit.
            this.contentOpenedShield = true;
            this.OpenFile();
            this.contentOpenedShield = false;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Errors from the editor's save are shown through the message service and are not
            // rethrown; only Title reaches the editor as the proposed name.
            this.SaveFile(this.CurrentFile, this.Title);
        }

        public void SaveFile(string file, string proposedName)
        {
            try
            {
                this.textEditor.SaveFile(proposedName);
            }
            catch (Exception ex)
            {
                this.ims.ShowErrorDialog(ex);
            }
        }

        private void OpenFile()
        {
            try
            {
                this.textEditor.OpenFile();
            }
            catch (Exception ex)
            {
                this.ims.ShowErrorDialog(ex);
            }
        }

        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            this.SaveFile(string.Empty, this.Title);
        }

        private void tsbRedo_Click(object sender, EventArgs e)
        {
            this.textEditor.Redo();
        }

        private void tsbUndo_Click(object sender, EventArgs e)
        {
            this.textEditor.Undo();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.textEditor.Copy();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.textEditor.Paste();
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.textEditor.SelectAll();
        }

        private void ClearTabs_Click(object sender, EventArgs e)
        {
            this.ClearOutputTabs();
        }

        private void cmbFindText_Leave(object sender, EventArgs e)
        {
            this.textEditor.Focus();
        }

        #region Search
        private void btnSearch_Click(object sender, EventArgs e)
        {
            textEditor.Find();
        }
        
        private void UpdateComboBoxes()
        {
        }

        private void InitSearchedList()
        {
        }

        #endregion

        
        private void btnStopQuery_Click(object sender, EventArgs e)
        {
            // The engine is cancelled first because DoWork never reads CancellationPending;
            // CancelAsync only marks the worker, so the run ends when queryEngine.ExecuteQuery
            // returns.
            queryEngine.Cancel();
            queryWorker.CancelAsync();
        }

        /// <summary>
        /// Order matters: the shield goes up, editorService and editorSettings are stored, the
        /// engine is created by BeginEditorInit, then InitEditor sets up editor and worker,
        /// optional file content is loaded, and EndEditorInit runs just before the shield drops.
        /// </summary>
        public override void Init(Form parent,DatabaseProvider provider, IEditorService editorService, DevComponents.DotNetBar.DockContainerItem docItem, IFrameworkServiceProvider serviceProvider, string filePath, string content)
        {
            base.Init(parent, provider, editorService, docItem, serviceProvider, filePath, content);
            this.InitializeShield = true;

            this.parentFrame    = editorService.ParentFrame;
            this.editorService  = editorService;		
            this.editorSettings = editorService.EditorSettings;

            // Generate is shown only when a provider exists; OnConnection later shows it only if
            // the provider reports LINQ support.
            this.btnGenerate.Visible = (provider != null);
            this.BeginEditorInit();

            InitEditor(parent,provider, editorService, serviceProvider);            
            
            // With an empty filePath the content argument is not loaded and the editor keeps its
            // initial text.
            if (filePath.Length > 0)
            {
                textEditor.CurrentFile = filePath;
                SetContent(content);
            }            

            this.EndEditorInit();
            this.InitializeShield = false;
        }

        public override void SetFocus()
        {
            textEditor.SetFocus();
        }

        private void backWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on a worker thread; every result the engine raises here goes to sqe_OnResult
            // and then back to the UI thread.
            string query = (string)e.Argument;
            queryEngine.ExecuteQuery(query);
        }

        private void backWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs pce)
        {
            // UserState is always the QueryInfo built by sqe_OnResult; QueryResult items add log
            // rows and tabs, and the rest are total events.
            Cymevio.Database.Query.Engine.QueryInfo reg = (Cymevio.Database.Query.Engine.QueryInfo)pce.UserState;
            if (reg.dataType == Cymevio.Database.Query.Engine.DataType.QueryResult)
            {
                Cymevio.Database.Query.Engine.QueryResultData result = reg.queryResult;
                bool select = (TotalCommand == result.Number);
                DevComponents.DotNetBar.TabItem tabItem = null;

                // Log results only write a log row; Error results add a compiler-error row with a
                // line/column cell; other results get a tab only when Data is not null.
                if (result.QResult == Cymevio.Database.Query.QueryStatus.Log)
                {
                    AddQueryLog(result, tabItem);
                }
                else if (result.QResult == Cymevio.Database.Query.QueryStatus.Error)
                {
                    AddCompilerErrorResult(result);
                }
                else
                {
                    if (result.Data != null)
                    {
                         tabItem = AddResultData(this.ifsp, result, select, textOutput);
                    }
                }

                // After the branch every result, whatever its status, also gets a log row whose
                // Tag holds the tab made above, or null when no tab was made.
                AddQueryLog(result, tabItem);
                StepBar(result.QResult, result.Number);
            }
            else
            {
                Cymevio.Database.Query.Engine.TotalEventArgs timeResult = reg.totalInfo;
                // A Start event records how many commands will run and moves the bar to 10; a
                // Finished event changes nothing here.
                if (timeResult.Status == Cymevio.Database.Query.QueryProcessStatus.Start)
                {
                    TotalCommand = timeResult.TotalCounter;
                    
                    tsbProgressBar.Value = 10;                     
                }
                else if (timeResult.Status == Cymevio.Database.Query.QueryProcessStatus.Finished)
                {                    
                }
            }
        }

        private void backWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // An exception thrown out of DoWork arrives as e.Error and is written to the log as an
            // Error row.
            if (e.Error != null)
                Log("Error", e.Error.ToString());

            // Tabs 0 to ResultCounter are kept: with ResultCounter 2 and 5 tabs, tabs 3 and 4 are
            // removed, leaving the log tab and two result tabs.
            if (this.ResultCounter + 1 < this.resultTabControl.Tabs.Count)
            {
                ClearOnlyOutputTabs(this.ResultCounter + 1);
            }

            // Restores the idle button state: Execute and Generate enabled, Stop disabled.
            ButtonAllEnabler(true);

            // The last tab is selected, so the newest result is shown, or the log tab when there
            // are no results; while the log tab exists the index is never negative.
            DevComponents.DotNetBar.TabItem item = this.resultTabControl.Tabs[this.resultTabControl.Tabs.Count - 1];
            resultTabControl.SelectedTab = item;
            resultTabControl.Refresh();
            StatusInfo(100, "");
        }

        /// <summary>
        /// Steps the bar.
        /// </summary>
        /// <param name="step">The progress step.</param>
        public void StepBar(Cymevio.Database.Query.QueryStatus result, int step)
        {
            // Only the status counts here; step is not used. Once totalResult is false, later
            // errors in the same run leave the bar alone.
            if (result == Cymevio.Database.Query.QueryStatus.Error && totalResult)
            {
                this.totalResult = false;
                this.tsbProgressBar.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Error;
            }
        }

        /// <summary>
        /// Picks a viewer from the type of Data: DataTable and DataSet go to OutputDataView, an
        /// Image goes to ImageVisualizer, a Chart visualizer goes to ChartVisualizer, and anything
        /// else to TreeOutputDataView; each viewer fills its tab, and the tab is appended after the
        /// existing ones.
        /// </summary>
        public DevComponents.DotNetBar.TabItem AddResultData(IFrameworkServiceProvider serviceProvider, Cymevio.Database.Query.Engine.QueryResultData result, bool select, bool textOutput)
        {
            int count = this.resultTabControl.Tabs.Count;
            int realCount = this.ResultCounter + 1;
            DevComponents.DotNetBar.TabItem tabItem = new DevComponents.DotNetBar.TabItem();
            
            // Single-table and other single-view results are titled from result.Number, not from
            // ResultCounter, so titles follow the engine's numbering.
            if (result.Data is System.Data.DataTable)
            {
                tabItem.Text = string.Format(titleFormat, result.Number);
                Cymevio.Database.Shared.Win.DataView.OutputDataView outDataView = new Cymevio.Database.Shared.Win.DataView.OutputDataView();
                outDataView.Dock = System.Windows.Forms.DockStyle.Fill;
                outDataView.InitControl(serviceProvider);
                outDataView.PopulateData(result.Data, result.Description,provider);
                tabItem.AttachedControl = outDataView;
                this.resultTabControl.Controls.Add(outDataView);
                this.resultTabControl.Tabs.Add(tabItem);
            }
            else if (result.Data is System.Data.DataSet)
            {
                // DataSet tables are numbered from ResultCounter + 1: with ResultCounter 1 and
                // three tables the tabs are Result(2), Result(3), Result(4), and ResultCounter
                // ends at 1 + 2 + 1 = 4.
                Cymevio.Database.Shared.Win.DataView.OutputDataView outDataView;
                System.Data.DataSet ds = (System.Data.DataSet)result.Data;
                // Each table gets its own TabItem; the last one is returned.
                foreach (System.Data.DataTable table in ds.Tables)
                {                    
                    tabItem = new DevComponents.DotNetBar.TabItem();
                    tabItem.Text = string.Format(titleFormat, realCount);
                    outDataView = new Cymevio.Database.Shared.Win.DataView.OutputDataView();
                    outDataView.Dock = System.Windows.Forms.DockStyle.Fill;
                    outDataView.InitControl(serviceProvider);
                    outDataView.PopulateData(table, result.Description,provider);
                    tabItem.AttachedControl = outDataView;
                    this.resultTabControl.Controls.Add(outDataView);
                    this.resultTabControl.Tabs.Add(tabItem);

                    realCount++;
                }
                // With zero tables this adds -1 and the increment below adds 1, so the counter
                // does not change, and the returned item is the new one from the top, which was
                // never added to the tab control.
                this.ResultCounter += ds.Tables.Count - 1;
            }
            else if (result.Data is System.Drawing.Image)
            {
                Cymevio.Database.Logic.Win.Controls.ImageVisualizer imVis;
                tabItem.Text = string.Format(titleFormat, result.Number);
                imVis = new Cymevio.Database.Logic.Win.Controls.ImageVisualizer();
                imVis.Dock = System.Windows.Forms.DockStyle.Fill;
                imVis.VisualizeImage((System.Drawing.Bitmap)result.Data);
                tabItem.AttachedControl = imVis;
                this.resultTabControl.Controls.Add(imVis);
                this.resultTabControl.Tabs.Add(tabItem);
            }
            else if (result.Visualier == Cymevio.Database.Query.VisualizerType.Chart)
            {
                // When Visualier is Chart the explicit cast expects Data to implement
                // IChartContainer and throws InvalidCastException if it does not.
                Cymevio.Common.Framework.Charting.IChartContainer container = (Cymevio.Common.Framework.Charting.IChartContainer)result.Data;
                Cymevio.Database.Logic.Win.Controls.ChartVisualizer chartView = new Cymevio.Database.Logic.Win.Controls.ChartVisualizer();
                chartView.VisualizeData(container);
                tabItem.Text = string.Format(titleFormat,result.Number);
                chartView.Dock = System.Windows.Forms.DockStyle.Fill;
                tabItem.AttachedControl = chartView;
                this.resultTabControl.Controls.Add(chartView);
                this.resultTabControl.Tabs.Add(tabItem);
            }
            else
            {
                // Fallback for any other non-null Data, shown by the tree-style view.
                tabItem.Text = string.Format(titleFormat, result.Number);
                Cymevio.Database.Shared.Win.DataView.TreeOutputDataView chartView = new Cymevio.Database.Shared.Win.DataView.TreeOutputDataView();
                chartView.Dock = System.Windows.Forms.DockStyle.Fill;
                chartView.InitControl(serviceProvider);
                chartView.PopulateData(provider, result.Data, "");
                tabItem.AttachedControl = chartView;
                this.resultTabControl.Controls.Add(chartView);
                this.resultTabControl.Tabs.Add(tabItem);
            }            

            // Counts one per tab; the DataSet branch adds the extra tables above, and
            // RunWorkerCompleted trims tabs based on this count.
            this.ResultCounter++;            
            return tabItem;
        }

        /// <summary>
        /// Disposes every OutputDataView first, then removes tabs from the end down to index 1, so
        /// the log tab at index 0 stays; with 4 tabs, indexes 3, 2 and 1 are removed.
        /// </summary>
        public void ClearOutputTabs()
        {
            foreach(DevComponents.DotNetBar.TabItem t in resultTabControl.Tabs)
            {
                Cymevio.Database.Shared.Win.DataView.OutputDataView v = (t.AttachedControl as Cymevio.Database.Shared.Win.DataView.OutputDataView);
                if (v != null)
                {
                    v.Dispose();
                    v = null;
                }
            }

            int tcount = this.resultTabControl.Tabs.Count;
            for (int i = tcount; i > 1; i--)
            {
                this.resultTabControl.Tabs.RemoveAt(i - 1);
            }
            this.resultTabControl.Refresh();
        }

        /// <summary>
        /// Removes tabs from the end down to startIndex, disposing any OutputDataView: with 5 tabs
        /// and startIndex 3, tabs 4 and 3 go, and a startIndex at or above the count removes
        /// nothing.
        /// </summary>
        public void ClearOnlyOutputTabs(int startIndex)
        {
            int tcount = this.resultTabControl.Tabs.Count;
            for (int i = tcount; i > startIndex; i--)
            {
                DevComponents.DotNetBar.TabItem t = this.resultTabControl.Tabs[i - 1];
                Cymevio.Database.Shared.Win.DataView.OutputDataView v = (t.AttachedControl as Cymevio.Database.Shared.Win.DataView.OutputDataView);
                if (v != null)
                {
                    v.Dispose();
                    v = null;
                }
                this.resultTabControl.Tabs.RemoveAt(i - 1);
            }
        }

        /// <summary>
        /// Adds the compiler error result.
        /// </summary>
        /// <param name="result">The result.</param>
        private void AddCompilerErrorResult(Cymevio.Database.Query.Engine.QueryResultData result)
        {
            // Data is cast to CompilerErrorData; if it is null, the message and position cells are
            // empty strings instead of throwing.
            Cymevio.Database.Query.Engine.CompilerErrorData cmdErr = (Cymevio.Database.Query.Engine.CompilerErrorData)result.Data;
            System.Drawing.Color color = System.Drawing.Color.Red;

            DataGridViewRow row = new DataGridViewRow();
            DataGridViewTextBoxCell type_cell = new DataGridViewTextBoxCell();
            type_cell.Value = result.QResult.FirstName();
            row.Cells.Add(type_cell);

            DataGridViewTextBoxCell info_cell = new DataGridViewTextBoxCell();
            info_cell.Value = cmdErr == null ? string.Empty : cmdErr.ErrorText;
            row.Cells.Add(info_cell);
            info_cell.ToolTipText = info_cell.Value.ToString();

            DataGridViewTextBoxCell command_cell = new DataGridViewTextBoxCell();                        
            // Position is stored as "line/column", e.g. "12/5"; logView_CellClick splits this text
            // to scroll the editor there.
            command_cell.Value = cmdErr == null ? string.Empty : cmdErr.Line + "/" + cmdErr.Column;
            row.Cells.Add(command_cell);

            row.DefaultCellStyle.ForeColor = color;
            logView.Rows.Add(row);
        }

        /// <summary>
        /// Info cell is Description and Message joined by a space; the third cell stays null, so a
        /// double-click on such a row without a tab does nothing.
        /// </summary>
        private void AddQueryLog(Cymevio.Database.Query.Engine.QueryResultData result, DevComponents.DotNetBar.TabItem tabItem)
        {
            System.Drawing.Color color = System.Drawing.Color.Black;
            DataGridViewRow row = new DataGridViewRow();
            // The tab (or null) is kept in Tag so a double-click on the row can jump to the result
            // it produced.
            row.Tag = tabItem;
            switch (result.QResult)
            {
                case Cymevio.Database.Query.QueryStatus.Success:
                    color = System.Drawing.Color.Black;
                    break;
                case Cymevio.Database.Query.QueryStatus.Error:
                    color = System.Drawing.Color.Red;
                    break;
                case Cymevio.Database.Query.QueryStatus.Info:
                    color = System.Drawing.Color.Green;
                    break;
                case Cymevio.Database.Query.QueryStatus.Warning:
                    color = System.Drawing.Color.Orange;
                    break;
            }

            DataGridViewTextBoxCell type_cell = new DataGridViewTextBoxCell();
            type_cell.Value = result.QResult.FirstName();
            row.Cells.Add(type_cell);

            DataGridViewTextBoxCell info_cell = new DataGridViewTextBoxCell();
            info_cell.Value = result.Description + " " + result.Message;
            row.Cells.Add(info_cell);

            DataGridViewTextBoxCell command_cell = new DataGridViewTextBoxCell();
            row.Cells.Add(command_cell);

            row.DefaultCellStyle.ForeColor = color;
            logView.Rows.Add(row);
        }

        private void CopyData()
        {
            // Nothing is copied unless at least one cell is selected; a failed clipboard call
            // raises ExternalException, which is shown as an error dialog.
            if (this.logView.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                try
                {
                    // Add the selection to the clipboard.
                    Clipboard.SetDataObject(this.logView.GetClipboardContent());
                }
                catch (System.Runtime.InteropServices.ExternalException ee)
                {
                    // Copy to clipboard failed.
                    ims.ShowErrorDialog(ee);
                }
            }
        }

        private void dockSiteOutput_SizeChanged(object sender, EventArgs e)
        {
            // Skipped during Init so sizes set by InitEditor are not saved back; afterwards every
            // user resize is written into the shared editorSettings.
            if (this.InitializeShield) return;
            if (this.editorSettings != null)
            {
                editorSettings.OutputHeight = this.dockSiteOutput.Height;
                editorSettings.OutputWidth = this.dockSiteOutput.Width;
            }
        }

        private void btnSnippets_Click(object sender, EventArgs e)
        {
            QueryEditorHelper.Snippets(this,ScriptName,textEditor, QueryType.LINQ, editorService, ScriptExtension);
        }

        public void AddSelectionToSnippet(bool onlySelection)
        {
            // Takes the whole query text, or only the selection when onlySelection is true, and
            // hands it to the snippet helper.
            string qr = this.textEditor.QueryText;
            if (onlySelection)
                qr = this.textEditor.SelectedText;

            QueryEditorHelper.AddToSnippet(this,ScriptName,this.ims,QueryType.LINQ, editorService, qr, ScriptExtension);
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            GenerateContext();
        }

        /// <summary>
        /// Puts the UI into the waiting state: Normal bar color, Execute and Generate disabled, log
        /// cleared and bar at 5; lingEngine_OnFinishedEvent re-enables the buttons, and subclasses
        /// extend this to start the real work.
        /// </summary>
        public virtual void GenerateContext()
        {
            this.tsbProgressBar.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            ButtonAllEnabler2(false);
            this.logView.Rows.Clear();
            StatusInfo(5, "Please wait...");
        }

        public void lingEngine_OnWorkEvent(object source, int step, string msg)
        {
            // Empty messages are dropped before any logging or progress update.
            if (msg == string.Empty) return;
            // Messages containing any of these three substrings are dropped without a log row or a
            // progress update.
            if (msg.IndexOf("msl") != -1 || msg.IndexOf("csdl") != -1 || msg.IndexOf("ssdl") != -1) return;
            // A message containing "700" is logged as Error and turns the bar red; one containing
            // "600" is logged as Warning and sets the bar color back to Normal; others are logged
            // as Info.
            if (msg.IndexOf("700") != -1)
            {
                Log("Error", msg);
                this.tsbProgressBar.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Error;
            }
            else if (msg.IndexOf("600") != -1)
            {
                Log("Warning", msg);
                this.tsbProgressBar.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            }
            else 
            {
                Log("Info", msg);
            }
            // step becomes the progress bar's value directly, so the engine must report values
            // within the bar's range.
            StatusInfo(step, msg);
        }

        public void lingEngine_OnFinishedEvent(object source, string msg, Exception exp)
        {
            // On failure the bar shows the exception message at 100 in the Error color; Stop is
            // not touched in either branch, only Execute and Generate are re-enabled.
            if (exp != null)
            {
                Log("Error", exp.Message);
                StatusErrorInfo(100, exp.Message);
                ButtonAllEnabler2(true);
            }
            else
            {
                StatusInfo(90, "Loading IntelliSense...");
                    // The engine's assembly is loaded into the editor before the bar reaches 100,
                    // which is why the bar shows 90 with a loading message first.
                    textEditor.AddDotNetAssembly(queryEngine.AssemblyPath);
                        
                    Log("Info", msg);
                    StatusInfo(100, "");
                ButtonAllEnabler2(true);
            }
        }

        private void logView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header row clicks report index -1 and are ignored.
            if (e.RowIndex == -1)
                return;
            if (logView.Rows[e.RowIndex].Tag is DevComponents.DotNetBar.TabItem)
            {
                DevComponents.DotNetBar.TabItem tItem = ((DevComponents.DotNetBar.TabItem)logView.Rows[e.RowIndex].Tag);
                resultTabControl.SelectedTab = tItem;
            }
            else
            {
                // Rows without a tab fall back to the "line/column" text in the third column; a
                // null value is skipped.
                DataGridViewCell cell = logView.Rows[e.RowIndex].Cells[2];
                if (cell.Value != null)
                {
                    try
                    {
                        string[] sVal = cell.Value.ToString().Split('/');
                        int line = int.Parse(sVal[0]);
                        int column = int.Parse(sVal[1]);
                        textEditor.ScrollTo(line, column);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        public void AddExternalReferences(string[] assFiles)
        {
            // Forwards the assembly file paths to the editor unchanged.
            textEditor.AddExternalReferences(assFiles);
        }         
        
        #endregion Methods
    }
}
