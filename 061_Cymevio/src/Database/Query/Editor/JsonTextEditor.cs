/*
 * Hosts a JSON text editor in a user control, with a toolbar above it and a docked output viewer
 * below it. The constructor links the ScriptEditor and OutputViewer to the base class. InitControl
 * sets up services and the editor through InitEditor, then loads content from the hint. While it
 * runs, InitializeShield stops output-panel resizes from being written back to the editor
 * settings. Most toolbar and IQueryEditor members forward to _scriptEditor, and the
 * query-execution members throw NotSupportedException.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Settings;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Database.Shared.Win.Editor;
using Cymevio.Common;
using ImageLib = Cymevio.Common.ImageLib;
using Cymevio.Framework.Data;
using Cymevio.Language.Framework;
using Cymevio.Database.Query.Editor;
using Cymevio.Database.Shared.Win.Visualzer;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Extensions;
using Cymevio.Framework.Dialogs;
using Cymevio.Common.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Query;

namespace Cymevio.Database.Query.Editor
{
  public partial class JsonTextEditor : BaseScriptWorkControl, IQueryEditor
  {
    internal LanguageManager langManager;
    /// <summary>
    /// While true, dockSiteOutput_SizeChanged returns early, so sizes set by code during
    /// initialisation are not stored as user preferences.
    /// </summary>
    private bool InitializeShield = false;

    private bool IntelleSenseEnable = true;
    private EditorSettings editorSettings = null;
    string Extension = "json";
    public Cymevio.Language.Framework.Language EditorType = Cymevio.Language.Framework.Language.Json;

    /// <summary>
    /// The two toolbar images set here replace the ones that InitializeComponent loads from
    /// resources. The base class gets its editor and output viewer through _outputViewer and
    /// TextEditor.
    /// </summary>
    public JsonTextEditor()
    {
      InitializeComponent();
      this.btnQeryBuilder.Image = ImageLib.SqlQueryBuilder16;
      this.btnParseCode.Image = ImageLib.SqlCheck16;
      this.outputViewer.SelectTab(0);
      this._outputViewer = this.outputViewer;
      this.TextEditor = this._scriptEditor;
      this.outputViewer.TextEditor = this._scriptEditor;

      this._scriptEditor.OnCaretPositionChanged += new ScriptEditor.CaretPositionChangedHandler(_scriptEditor_OnCaretPositionChanged);
    }

    private void _scriptEditor_OnCaretPositionChanged(int ln, int col, int ch)
    {
      this.lbCaretInfo.Text = "Ln " + ln + " Col " + col;
    }

    public void OnConnection(ConnectionData cd)
    {
    }

    public override void InitControl(Form parent, ConnectionData cd, DockContainerItem dockItem, IFrameworkServiceProvider ifsp, object hint)
    {
      // Passes the dockItem argument on, so the dock item given by the caller is what reaches
      // the base class.
      base.InitControl(parent, cd, dockItem, ifsp, hint);

      this.outputViewer.InitControl(ifsp, mainService, cd);
      this.editorService = ifsp.GetService<IEditorService>();
      this._fileSys = ifsp.GetService<IFileSystem>();

      // Set before InitEditor, which changes dockSiteOutput.Height and so can raise SizeChanged.
      InitializeShield = true;//do not store panel size changes
      editorService = base.editorService;
      editorSettings = editorService.EditorSettings;
      InitEditor(parent, cd, editorService, ifsp);

      // The hint chooses where the initial text comes from. A FileInfoData gives a path and
      // optional in-memory data. A ProjectItem gives a path whose text is read from disk if it is
      // not loaded yet. Any other hint, or null, leaves the editor empty.
      bool flag = ((hint != null) && (hint is FileInfoData));
      if (flag)
      {
        FileInfoData data = (FileInfoData)hint;
        this._scriptEditor.CurrentFile = data.FilePath;
        flag = (data.FileData != null);
        if (flag)
        {
          this._scriptEditor.SetContent(data.FileData.ToString());
        }
      }
      else
      {
        flag = ((hint != null) && (hint is ProjectItem));
        if (flag)
        {
          ProjectItem data = (ProjectItem)hint;
          this._scriptEditor.CurrentFile = data.FilePath;
          flag = (data.Data == null);
          if (flag)
          {
            // Keeps the file text in the ProjectItem, so later uses of the same item do not read
            // the disk again.
            data.Data = System.IO.File.ReadAllText(data.FilePath);
          }
          flag = (data.Data != null);
          if (flag)
          {
            this._scriptEditor.SetContent(data.Data.ToString());
          }
        }
      }
      InitializeShield = false;
    }

    /// <summary>
    /// Refreshes the Undo and Redo buttons from the editor's undo history each time the dirty state
    /// changes, then lets the base class handle the flag.
    /// </summary>
    public override void IsDirtySet(bool IsDirty)
    {
      this.btnUndo.Enabled = this._scriptEditor.CanUndo;
      this.btnRedo.Enabled = this._scriptEditor.CanRedo;
      base.IsDirtySet(IsDirty);
    }

    /// <summary>
    /// Called from Dispose whether or not disposing is true. _scriptEditor is set to null after it
    /// is disposed, so a second call skips it. Every TableDataView attached to an output tab is
    /// disposed before the tabs and child controls are cleared.
    /// </summary>
    public void DisposeResourcen()
    {
      if (this._scriptEditor != null)
      {
        this._scriptEditor.Dispose();
        this._scriptEditor = null;
      }

      foreach (TabItem item in this.outputViewer.Tabs)
      {
        TableDataView tdv = item.AttachedControl as TableDataView;
        if (tdv != null)
        {
          tdv.Dispose();
          tdv = null;
        }
      }
      this.outputViewer.Tabs.Clear();
      this.outputViewer.Controls.Clear();
    }

    /// <summary>
    /// Takes the provider from the connection when there is one. Highlighting is set to JavaScript,
    /// and database IntelliSense is turned off. Without a connection, the connection label is empty
    /// and the query-builder button is disabled.
    /// </summary>
    public virtual void InitEditor(Form parent, ConnectionData cd, IEditorService editService, IFrameworkServiceProvider ifsp)
    {
      this.ifsp = ifsp;
      this.editorSettings = editService.EditorSettings;
      if (cd != null)
      {
        provider = cd.Provider;
      }

      iapp = ifsp.GetService<IApplicationService>();
      _fileSys = ifsp.GetService<IFileSystem>();

      _scriptEditor.InitEditor(parent, iapp, cd, editorSettings, this);
      _scriptEditor.LoadDbIntelliSense = false;
      _scriptEditor.InitLanguage(Cymevio.Language.Framework.Language.JavaScript);

      bool dbConn = (cd != null);
      lbConnInfo.Text = dbConn ? cd.ConnectionName : "";

      this.btnQeryBuilder.Enabled = dbConn;

      this.ims = ifsp.GetService<IMessageService>();
      this.repService = ifsp.GetService<IReportService>();

      // Clamps the stored output height. A value of 100 or less becomes 100, and a value at or
      // above the control height becomes that height. For example, 250 in a 600-pixel control
      // stays 250, 800 becomes 600, and 80 becomes 100.
      if (this.editorSettings.OutputHeight > 100)
      {
        if (this.editorSettings.OutputHeight < this.Height)
          this.dockSiteOutput.Height = this.editorSettings.OutputHeight;
        else
          this.dockSiteOutput.Height = this.Height;
      }
      else
        this.dockSiteOutput.Height = 100;

      // The stored width is used only when it is over 100 and differs from the current width.
      if ((this.editorSettings.OutputWidth > 100) && (this.dockSiteOutput.Width != this.editorSettings.OutputWidth))
      {
        this.dockSiteOutput.Width = this.editorSettings.OutputWidth;
      }
    }

    public override void SetFocus()
    {
      _scriptEditor.SetFocus();
    }

    public void copyLogView_Click(object sender, EventArgs e)
    {
      // Forwards to the overload that takes the grid, passing the output viewer's log grid.
      this.copyLogView_Click(this.outputViewer.LogView, sender, e);
    }

    public void copyAllLogView_Click(object sender, EventArgs e)
    {
      base.copyAllLogView_Click(this.outputViewer.LogView, sender, e);
    }

    public void logView_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      this.logView_CellClick(this.outputViewer.LogView, sender, e);
    }

    #region Console Query Editor
    public bool ContentChanged
    {
      get
      {
        return this._scriptEditor.ContentChanged;
      }
      set
      {
        this._scriptEditor.ContentChanged = value;
      }
    }

    public string CurrentFile
    {
      get { return this._scriptEditor.CurrentFile; }
      set { this._scriptEditor.CurrentFile = value; }
    }

    public string TextContent
    {
      get { return this._scriptEditor.TextContent; }
    }

    /// <summary>
    /// Passes the editor's own content-changed flag to the base class with the file name.
    /// </summary>
    public void DocumentChanged(string fileName)
    {
      base.DocumentChanged(fileName, this._scriptEditor.ContentChanged);
    }

    private void btnOpen_Click(object sender, EventArgs e)
    {
      this.OpenFile();
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
      // Saves to the current file under the control's title, using the editor's file filter and
      // the "json" extension.
      this.SaveFile(false, this._scriptEditor.CurrentFile, Title, TextEditor.Filter, Extension);
    }

    private void btnSaveToLocal_Click(object sender, EventArgs e)
    {
      // Differs from btnSave_Click only in passing true as the first argument.
      this.SaveFile(true, this._scriptEditor.CurrentFile, Title, TextEditor.Filter, Extension);
    }

    public void SaveFile(string file, string proposedName)
    {
      this.SaveFile(false, file, proposedName, TextEditor.Filter, Extension);
    }

    public override bool Save()
    {
      // Returns the result of SaveFile, so callers can tell whether the save went through.
      return this.SaveFile(false, this.CurrentFile, this.Title, TextEditor.Filter, Extension);
    }

    private void btnSaveAs_Click(object sender, EventArgs e)
    {
      // Passes true and an empty path, unlike btnSave_Click, which passes the current file.
      SaveFile(true, string.Empty, this.Title, TextEditor.Filter, Extension);
    }

    /// <summary>
    /// Any exception from opening is shown in an error dialog through the message service instead
    /// of being rethrown.
    /// </summary>
    private void OpenFile()
    {
      try
      {
        this._scriptEditor.OpenFile();
      }
      catch (Exception exc)
      {
        ims.ShowErrorDialog(exc);
      }
    }

    public void Paste()
    {
      this._scriptEditor.Paste();
    }

    public void Copy()
    {
      this._scriptEditor.Copy();
    }

    public void Cut()
    {
      this._scriptEditor.Cut();
    }

    public void Redo()
    {
      _scriptEditor.Redo();
    }

    public void Undo()
    {
      _scriptEditor.Undo();
    }

    private void tsbRedo_Click(object sender, EventArgs e)
    {
      _scriptEditor.Redo();
    }

    private void tsbUndo_Click(object sender, EventArgs e)
    {
      _scriptEditor.Undo();
    }

    private void copyToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _scriptEditor.Copy();
    }

    private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _scriptEditor.Paste();
    }

    private void cutToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _scriptEditor.Cut();
    }

    private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _scriptEditor.SelectAll();
    }

    private void ClearTabs_Click(object sender, EventArgs e)
    {
      this.outputViewer.ClearOutputTabs();
    }

    public void Delete()
    {
    }
    #endregion

    private void cmbFindText_Leave(object sender, EventArgs e)
    {
      _scriptEditor.Focus();
    }

    private void btnEnableInteli_Click(object sender, EventArgs e)
    {
      this.IntelleSenseEnable = !this.IntelleSenseEnable;
    }

    private void btnFormat_Click(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Stores the output panel's current height and width in the shared editor settings. InitEditor
    /// reads these values the next time an editor is set up. Nothing is stored during
    /// initialisation or when the settings are not loaded yet.
    /// </summary>
    private void dockSiteOutput_SizeChanged(object sender, EventArgs e)
    {
      if (this.InitializeShield) return;

      if (this.editorSettings != null)
      {
        this.editorSettings.OutputHeight = this.dockSiteOutput.Height;
        this.editorSettings.OutputWidth = this.dockSiteOutput.Width;
      }
    }

    /// <summary>
    /// Builds an HTML listing from ExtensionManager and shows it in an 850 by 700 visualizer owned
    /// by this control, without blocking. If any exception is caught, nothing is shown.
    /// </summary>
    public void btnExtHelp_Click(object sender, EventArgs e)
    {
      try
      {
        string html = new ExtensionManager().GetExtensionsAsHtml();
        WebVisualizerDialog whtmlvis = new WebVisualizerDialog();
        whtmlvis.Size = new System.Drawing.Size(850, 700);
        whtmlvis.VisualizeText(html, ims);
        whtmlvis.Show(this);
      }
      catch (Exception) { }
    }

    private void btnFind_Click(object sender, EventArgs e)
    {
      this._scriptEditor.Find();
    }

    #region IQueryEditor Members

    public void FindText()
    {
      this._scriptEditor.FindNext();
    }

    #endregion

    /// <summary>
    /// The helper returns a snippet chosen by the user, with "sql" as the kind. A non-empty result
    /// is appended to the end of the editor text, and an empty result leaves the text unchanged.
    /// </summary>
    private void btnSnippets_Click(object sender, EventArgs e)
    {
      string query = QueryEditorHelper.Snippets(this, string.Empty, QueryType.Query, this.editorService, "sql");
      if (query != string.Empty)
      {
        this._scriptEditor.AppendText(query);
      }
    }

    /// <summary>
    /// Stores the whole editor text as a snippet, or only the selected text when onlySelection is
    /// true. It uses the same query type and "sql" kind as btnSnippets_Click.
    /// </summary>
    public void AddSelectionToSnippet(bool onlySelection)
    {
      string statement = this._scriptEditor.TextContent;
      if (onlySelection)
        statement = this._scriptEditor.SelectedText;
      QueryEditorHelper.AddToSnippet(this, string.Empty, this.ims, QueryType.Query, this.editorService, statement, "sql");
    }

    #region IQueryEditor Members

    /// <summary>
    /// This editor runs no queries. Every execute and explain member of IQueryEditor throws
    /// NotSupportedException when called.
    /// </summary>
    public void ExecuteQuery(string query)
    {
      throw new NotSupportedException();
    }

    public void ExecuteQuery()
    {
      throw new NotSupportedException();
    }

    public void ExplainQuery(string query)
    {
      throw new NotSupportedException();
    }

    #endregion
  }
}
