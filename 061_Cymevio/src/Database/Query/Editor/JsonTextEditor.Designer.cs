using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Cymevio.Framework.Services;
using Cymevio.Database.Shared.Win.Editor;

namespace Cymevio.Database.Query.Editor
{
  partial class JsonTextEditor
  {
    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    public ButtonItem btnParseCode;
    public ScriptEditor _scriptEditor;
    public ButtonItem btnFormat;
    public LabelItem lbCaretInfo;
    public LabelItem lbConnInfo;
    private DataGridViewTextBoxColumn colType;
    private DataGridViewTextBoxColumn Info;
    private DataGridViewTextBoxColumn colDesc;
    private DataGridViewTextBoxColumn colExeTime;
    private DataGridViewTextBoxColumn colLine;
    public ButtonItem btnQeryBuilder;

    #region IQueryEditor Members
    bool IQueryEditor.IsDirty { get { return base.IsDirty; } set { base.IsDirty = value; } }

    #endregion

    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      DisposeResourcen();
      base.Dispose(disposing);
    }

    #region Vom Komponenten-Designer generierter Code

    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JsonTextEditor));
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
      this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Info = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colExeTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colLine = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.cmsLog = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miCopyLogOutput = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.miCopyAll = new System.Windows.Forms.ToolStripMenuItem();
      this.barTop = new DevComponents.DotNetBar.Bar();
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
      this.btnParseCode = new DevComponents.DotNetBar.ButtonItem();
      this.btnFormat = new DevComponents.DotNetBar.ButtonItem();
      this.lbConnInfo = new DevComponents.DotNetBar.LabelItem();
      this.lbCaretInfo = new DevComponents.DotNetBar.LabelItem();
      this._scriptEditor = new Cymevio.Database.Shared.Win.Editor.ScriptEditor();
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
      this.dotNetBarManager.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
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
            new DevComponents.DotNetBar.DocumentBarContainer(this.bar2, 865, 261)}, DevComponents.DotNetBar.eOrientation.Vertical);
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
      this.bar2.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
      this.bar2.IsMaximized = false;
      this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.dockContainerItem1});
      this.bar2.LayoutType = DevComponents.DotNetBar.eLayoutType.DockContainer;
      this.bar2.Name = "bar2";
      this.bar2.Stretch = true;
      this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
      this.bar2.TabStop = false;
      // 
      // panelDockContainer1
      // 
      this.panelDockContainer1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
      this.panelDockContainer1.Controls.Add(this.outputViewer);
      this.panelDockContainer1.DisabledBackColor = System.Drawing.Color.Empty;
      resources.ApplyResources(this.panelDockContainer1, "panelDockContainer1");
      this.panelDockContainer1.Name = "panelDockContainer1";
      this.panelDockContainer1.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelDockContainer1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.panelDockContainer1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
      this.panelDockContainer1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.panelDockContainer1.Style.GradientAngle = 90;
      // 
      // outputViewer
      // 
      resources.ApplyResources(this.outputViewer, "outputViewer");
      this.outputViewer.Name = "outputViewer";
      this.outputViewer.SelectedTab = this.tabItemLog;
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
      // colType
      // 
      this.colType.Name = "colType";
      // 
      // Info
      // 
      this.Info.Name = "Info";
      // 
      // colDesc
      // 
      this.colDesc.Name = "colDesc";
      // 
      // colExeTime
      // 
      this.colExeTime.Name = "colExeTime";
      // 
      // colLine
      // 
      this.colLine.Name = "colLine";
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
      this.miCopyLogOutput.Image = global::Cymevio.Database.Shared.Win.Images.CopyHS;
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
      // barTop
      // 
      resources.ApplyResources(this.barTop, "barTop");
      this.barTop.IsMaximized = false;
      this.barTop.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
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
            this.btnParseCode,
            this.btnFormat,
            this.lbConnInfo,
            this.lbCaretInfo});
      this.barTop.Name = "barTop";
      this.barTop.RoundCorners = false;
      this.barTop.Stretch = true;
      this.barTop.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
      this.barTop.TabStop = false;
      // 
      // btnOpen
      // 
      this.btnOpen.BeginGroup = true;
      this.btnOpen.Image = global::Cymevio.Database.Shared.Win.Images.open_document16;
      this.btnOpen.Name = "btnOpen";
      resources.ApplyResources(this.btnOpen, "btnOpen");
      this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
      // 
      // btnSave
      // 
      this.btnSave.Image = global::Cymevio.Database.Shared.Win.Images.save;
      this.btnSave.Name = "btnSave";
      resources.ApplyResources(this.btnSave, "btnSave");
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
      // 
      // btnUndo
      // 
      this.btnUndo.BeginGroup = true;
      this.btnUndo.Image = Cymevio.Database.Shared.Win.Images.Edit_UndoHS;
      this.btnUndo.Name = "btnUndo";
      resources.ApplyResources(this.btnUndo, "btnUndo");
      this.btnUndo.Click += new System.EventHandler(this.tsbUndo_Click);
      // 
      // btnRedo
      // 
      this.btnRedo.Image = global::Cymevio.Database.Shared.Win.Images.Edit_RedoHS;
      this.btnRedo.Name = "btnRedo";
      resources.ApplyResources(this.btnRedo, "btnRedo");
      this.btnRedo.Click += new System.EventHandler(this.tsbRedo_Click);
      // 
      // btnCopy
      // 
      this.btnCopy.BeginGroup = true;
      this.btnCopy.Image = global::Cymevio.Database.Shared.Win.Images.CopyHS;
      this.btnCopy.Name = "btnCopy";
      resources.ApplyResources(this.btnCopy, "btnCopy");
      this.btnCopy.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
      // 
      // btnPaste
      // 
      this.btnPaste.Image = global::Cymevio.Database.Shared.Win.Images.PasteHS;
      this.btnPaste.Name = "btnPaste";
      resources.ApplyResources(this.btnPaste, "btnPaste");
      this.btnPaste.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
      // 
      // btnClearTabs
      // 
      this.btnClearTabs.BeginGroup = true;
      this.btnClearTabs.Image = Cymevio.Database.Shared.Win.Images.cleanup16_h;
      this.btnClearTabs.Name = "btnClearTabs";
      resources.ApplyResources(this.btnClearTabs, "btnClearTabs");
      this.btnClearTabs.Click += new System.EventHandler(this.ClearTabs_Click);
      // 
      // btnQeryBuilder
      // 
      this.btnQeryBuilder.BeginGroup = true;
      this.btnQeryBuilder.Image = ((global::System.Drawing.Image)(resources.GetObject("btnQeryBuilder.Image")));
      this.btnQeryBuilder.Name = "btnQeryBuilder";
      resources.ApplyResources(this.btnQeryBuilder, "btnQeryBuilder");
      // 
      // btnFind
      // 
      this.btnFind.BeginGroup = true;
      this.btnFind.Image = global::Cymevio.Database.Shared.Win.Images.FindHS;
      this.btnFind.Name = "btnFind";
      resources.ApplyResources(this.btnFind, "btnFind");
      this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
      // 
      // btnSnippets
      // 
      this.btnSnippets.BeginGroup = true;
      this.btnSnippets.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
      this.btnSnippets.Image = global::Cymevio.Database.Shared.Win.Images.Script_16x16;
      this.btnSnippets.Name = "btnSnippets";
      resources.ApplyResources(this.btnSnippets, "btnSnippets");
      this.btnSnippets.Click += new System.EventHandler(this.btnSnippets_Click);
      // 
      // btnParseCode
      // 
      this.btnParseCode.BeginGroup = true;
      this.btnParseCode.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
      this.btnParseCode.Image = ((global::System.Drawing.Image)(resources.GetObject("btnParseCode.Image")));
      this.btnParseCode.Name = "btnParseCode";
      resources.ApplyResources(this.btnParseCode, "btnParseCode");
      // 
      // btnFormat
      // 
      this.btnFormat.BeginGroup = true;
      this.btnFormat.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
      this.btnFormat.Image = global::Cymevio.Database.Shared.Win.Images.script_code_red;
      this.btnFormat.Name = "btnFormat";
      resources.ApplyResources(this.btnFormat, "btnFormat");
      this.btnFormat.Click += new System.EventHandler(this.btnFormat_Click);
      // 
      // lbConnInfo
      // 
      this.lbConnInfo.BeginGroup = true;
      this.lbConnInfo.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
      this.lbConnInfo.Name = "lbConnInfo";
      // 
      // lbCaretInfo
      // 
      this.lbCaretInfo.BeginGroup = true;
      this.lbCaretInfo.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
      this.lbCaretInfo.Name = "lbCaretInfo";
      // 
      // _scriptEditor
      // 
      this._scriptEditor.Completion = null;
      this._scriptEditor.ContentChanged = false;
      this._scriptEditor.CurrentFile = "";
      resources.ApplyResources(this._scriptEditor, "_scriptEditor");
      this._scriptEditor.editor_KeyDown = null;
      this._scriptEditor.HighlightingDefinition = null;
      this._scriptEditor.IsDirty = false;
      this._scriptEditor.Name = "_scriptEditor";
      this._scriptEditor.TextContent = "";
      // 
      // $this
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._scriptEditor);
      this.Controls.Add(this.barTop);
      this.Controls.Add(this.dockSite2);
      this.Controls.Add(this.dockSite1);
      this.Controls.Add(this.dockSite3);
      this.Controls.Add(this.dockSiteOutput);
      this.Controls.Add(this.dockSite5);
      this.Controls.Add(this.dockSite6);
      this.Controls.Add(this.dockSite7);
      this.Controls.Add(this.dockSite8);
      this.Name = "JsonTextEditor";
      this.dockSiteOutput.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
      this.bar2.ResumeLayout(false);
      this.panelDockContainer1.ResumeLayout(false);
      this.cmsLog.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.barTop)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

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
    private DevComponents.DotNetBar.ButtonItem btnOpen;
    private DevComponents.DotNetBar.ButtonItem btnSave;
    private DevComponents.DotNetBar.ButtonItem btnUndo;
    private DevComponents.DotNetBar.ButtonItem btnRedo;
    private DevComponents.DotNetBar.ButtonItem btnCopy;
    private DevComponents.DotNetBar.ButtonItem btnPaste;
    private DevComponents.DotNetBar.ButtonItem btnFind;
    private DevComponents.DotNetBar.ButtonItem btnClearTabs;
    private DevComponents.DotNetBar.Bar bar2;
    private DevComponents.DotNetBar.PanelDockContainer panelDockContainer1;
    private DevComponents.DotNetBar.DockContainerItem dockContainerItem1;
    private System.Windows.Forms.ContextMenuStrip cmsLog;
    private System.Windows.Forms.ToolStripMenuItem miCopyLogOutput;
    private System.Windows.Forms.ToolStripMenuItem miCopyAll;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private DevComponents.DotNetBar.ButtonItem btnSnippets;
    private DevComponents.DotNetBar.TabItem tabItemLog;
    public Cymevio.Database.Shared.Win.DataView.OutputViewer outputViewer;
  }
}
