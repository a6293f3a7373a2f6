/*
 * Pairs a script text editor with a docked output viewer and a toolbar progress bar, and runs the
 * editor text through an IScriptEngine whose work and finish events are turned into log rows,
 * progress values and button states. InitControl sets InitializeShield, fetches services, creates
 * and subscribes the engine through BeginEditorInit, and then calls InitEditor, which configures
 * the editor, the buttons and the output dock size and ends in GenerateContext. A run goes
 * ExecuteScript, then the engine, then scriptEngine_OnWorkEvent for each step and
 * scriptEngine_OnFinishedEvent at the end, which re-enables the buttons. DisposeResourcen is
 * called from Dispose before base.Dispose and undoes the event subscriptions.
 */
using Cymevio.Business.Framework;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework.Settings;
using Cymevio.Common.Utility;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Database.Shared.Win.Editor;
using Cymevio.Database.Shared.Win.MessageHandler;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Framework;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Cymevio.Scripting.Editor
{
    public partial class BaseNetScriptWorkControl : BaseScriptWorkControl, IQueryEditor
    {
        /// <summary>
        /// Starts true for each run and flips to false on the first FINISH_EXECUTE_WITH_ERROR in
        /// StepBar, so the bar turns to the error colour only once; ExecuteScript resets it.
        /// </summary>
        private bool totalResult = true;
        /// <summary>
        /// Set by InitScriptEngine; scriptEngine_OnFinishedEvent casts it to NetScriptingEngine, so
        /// a successful finish needs that concrete type.
        /// </summary>
        public IScriptEngine ScriptEngine;
        private IProgressBarService ips;
        /// <summary>
        /// True for the whole of InitControl, so the heights and widths InitEditor applies to
        /// dockSiteOutput are not written back into editorSettings by dockSiteOutput_SizeChanged.
        /// </summary>
        private bool InitializeShield = false;

        // Editor Settings.
        private EditorSettings editorSettings = null;

        public int TotalCommand = 0;
        /// <summary>
        /// ScriptName and ScriptExtension are passed to QueryEditorHelper when snippets are listed
        /// or added.
        /// </summary>
        public string ScriptName = "Common";
        public string ScriptExtension = "txt";

        #region constructor
        /// <summary>
        /// The designer builds all controls first; then the first output tab is selected.
        /// </summary>
        public BaseNetScriptWorkControl()
        {
            InitializeComponent();
            outputViewer.SelectTab(0);
        }
        #endregion

        #region Initialize
        #region InitControl

        /// <summary>
        /// Order matters: the base control is set up first, the engine is created by
        /// BeginEditorInit, and InitEditor runs last with the shield still raised.
        /// </summary>
        public override void InitControl(BaseModule module, ConnectionData cd, Form parent,
            IDockContainerItem dockItem, IFrameworkServiceProvider ifsp,
            Cymevio.Business.Data.Base.ProjectItem pitem, object hint)
        {
            InitBaseControl(parent, cd, dockItem, ifsp, pitem, hint);

            outputViewer.InitControl(ifsp, mainService, cd);
            outputViewer.TextEditor = textEditor;


            // Initialize Editor based on Arguments passed.
            this.InitializeShield = true;

            editorService = ifsp.GetService<IEditorService>();
            _fileSys = ifsp.GetService<Common.Framework.Services.IFileSystem>();
            parentFrame = editorService.ParentFrame;
            editorService = editorService;
            editorSettings = editorService.EditorSettings;

            // Shown only if a provider is already known here; OnConnection later sets visibility
            // from SupportsLINQ.
            btnGenerate.Visible = DbProvider != null;
            BeginEditorInit();

            InitEditor(parent, cd, editorService, ifsp);
            InitializeShield = false;
        }

        /// <summary>
        /// Can also be called on its own; it fetches its own services from ifsp and takes its
        /// settings from editorService.
        /// </summary>
        public void InitEditor(Form parent, ConnectionData cd, IEditorService editorService, IFrameworkServiceProvider ifsp)
        {
            this.ifsp = ifsp;

            this.editorSettings = editorService.EditorSettings;

            // A null connection keeps whatever DbProvider was already set.
            if (cd != null) DbProvider = cd.Provider;
            iapp = ifsp.GetService<IApplicationService>();
            _fileSys = ifsp.GetService<Common.Framework.Services.IFileSystem>();

            textEditor.InitEditor(parent, iapp, cd, editorSettings, this);

            tsbProgressBar.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            tsbProgressBar.Step = 1;

            var hasConnection = cd != null;
            // With a connection, execute and generate are on and stop is off; with none, stop is
            // the only one enabled.
            ButtonAllEnabler(hasConnection);

            ims = ifsp.GetService<IMessageService>();
            mainService = ifsp.GetService<Cymevio.Framework.Services.IMainService>();
            ips = ifsp.GetService<IProgressBarService>();

            // Stored heights up to 100 give 100, larger ones are capped at the control height; for
            // example stored 300 with Height 250 gives 250, and stored 80 gives 100.
            if (editorSettings.OutputHeight > 100)
                if (editorSettings.OutputHeight < this.Height)
                {
                    dockSiteOutput.Height = editorSettings.OutputHeight;
                }
                else
                {
                    dockSiteOutput.Height = this.Height;
                }
            else
                dockSiteOutput.Height = 100;

            // The stored width is applied only when above 100 and different from the current
            // width.
            if (editorSettings.OutputWidth > 100 && dockSiteOutput.Width != editorSettings.OutputWidth)
            {
                dockSiteOutput.Width = editorSettings.OutputWidth;
            }

            // The C# filter and extension are copied into the editor because Save reads them from
            // textEditor.
            FileExtension = ".cs";
            FileFilter = "CSharp  File (*.cs)|*.cs";
            textEditor.Filter = FileFilter;
            textEditor.FileExtension = FileExtension;
            TextEditor = textEditor;

            // This leaves execute and generate disabled; in this class only
            // scriptEngine_OnFinishedEvent turns them back on.
            GenerateContext();
        }

        public void copyLogView_Click(object sender, EventArgs e)
        {
            // Both log copy handlers forward to base overloads, passing outputViewer.LogView as
            // the grid to copy from.
            copyLogView_Click(outputViewer.LogView, sender, e);
        }

        public void copyAllLogView_Click(object sender, EventArgs e)
        {
            copyAllLogView_Click(outputViewer.LogView, sender, e);
        }

        public virtual void InitLanguage(Cymevio.Language.Framework.Language editorType)
        {
            textEditor.InitLanguage(editorType);
        }

        public override void SetFocus()
        {
            textEditor.SetFocus();
        }
        #endregion

        #region Initialize Editor
        public virtual void BeginEditorInit()
        {
            // Creates an engine of type BOTH with no database provider and asks for the query
            // engine.
            InitScriptEngine(ScriptEngineType.BOTH, Cymevio.Language.Framework.Language.NUC, null, true);
        }

        public virtual void InitScriptEngine(ScriptEngineType engineType, Cymevio.Language.Framework.Language lang, DatabaseProvider provider, bool initQueryEngine)
        {
            // The factory builds the engine, and the overload below wires its events.
            ScriptEngine = ScriptEngineFactory.CreateEngine(engineType, lang, mainService, projectService, provider);
            InitScriptEngine(ScriptEngine, lang, initQueryEngine);
        }

        public virtual void InitScriptEngine(IScriptEngine scriptEngine, Cymevio.Language.Framework.Language lang, bool initQueryEngine)
        {
            ScriptEngine = scriptEngine;
            // These subscriptions are removed again in DisposeResourcen; a second call adds a
            // second pair of handlers to the new engine.
            ScriptEngine.OnWorkEvent += scriptEngine_OnWorkEvent;
            ScriptEngine.OnFinishedEvent += scriptEngine_OnFinishedEvent;
        }

        public void InitQueryEngine()
        {
        }

        public virtual void EndEditorInit()
        {
        }
        #endregion
        #endregion Initialization

        #region Property
        /// <summary>
        /// Determines if the content has changed and need to be saved.
        /// </summary>
        public bool ContentChanged
        {
            get { return textEditor.ContentChanged; }
            set { textEditor.ContentChanged = value; }
        }

        /// <summary>
        /// Updates the state of this document after it was saved.
        /// </summary>
        /// <param name="fileName"></param>
        public void DocumentChanged(string fileName)
        {
            // Passes the editor's own dirty flag to the base overload.
            DocumentChanged(fileName, textEditor.ContentChanged);
        }

        public void SetContent(string text)
        {
            textEditor.SetContent(text);
        }

        /// <summary>
        /// This property holds the text that is currently shown in the editor.
        /// </summary>
        public string TextContent
        {
            get
            {
                return textEditor.TextContent;
            }
            set
            {
                SetContent(value);
            }
        }
        #endregion


        #region events
        public void StepBar(QueryStatus result, int step)
        {
            // Only the error status changes the bar, and only while the run has no earlier error.
            if (result == QueryStatus.FINISH_EXECUTE_WITH_ERROR && totalResult)
            {
                totalResult = false;
                tsbProgressBar.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Error;
            }
        }
        #endregion


        #region execute query

        private void btnExecute_Click(object sender, EventArgs e)
        {
            ExecuteScript();
        }

        private void btnStopQuery_Click(object sender, EventArgs e)
        {
            // Cancelling is left to the engine; the buttons are reset by its finish event.
            ScriptEngine.Cancel();
        }

        public void ExplainScript(string script)
        {

        }
        /// <summary>
        /// Executes the script.
        /// </summary>
        /// <remarks>
        /// If there is content selected in the editor then only the selected
        /// content is executed, else the complete script is executed.
        /// </remarks>
        public void ExecuteScript()
        {
            // A non-empty selection wins; otherwise the full editor text is executed.
            if (textEditor.SelectedText != string.Empty)
                ExecuteScript(textEditor.SelectedText);
            else
                ExecuteScript(textEditor.TextContent);
        }

        public void ExecuteScript(string script)
        {
            // The disabled execute button doubles as a busy flag: it is cleared below and set
            // again only by the finish event.
            if (!btnExecuteAll.Enabled) return;
            // Log rows are cleared even when the script turns out to be empty.
            outputViewer.ClearLogRows();
            if (script.Length == 0) return;

            btnExecuteAll.Enabled = false;

            outputViewer.ClearOutputTabs();
            StatusInfo(0, "");
            tsbProgressBar.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            totalResult = true;

            // Execute the Script
            ScriptEngine.ExecuteScript(DbProvider, null, script, null);
        }

        private void ButtonAllEnabler(bool enable)
        {
            // Stop is always set to the opposite of execute and generate.
            btnExecuteAll.Enabled = enable;
            btnStopQuery.Enabled = !enable;
            btnGenerate.Enabled = enable;
        }

        /// <summary>
        /// Unlike ButtonAllEnabler, the stop button is left as it is.
        /// </summary>
        private void ButtonAllEnabler2(bool enable)
        {
            btnExecuteAll.Enabled = enable;
            btnGenerate.Enabled = enable;
        }

        private void StatusInfo(int value, string msg)
        {
            tsbProgressBar.Value = value;
            tsbProgressBar.Text = msg;
        }

        private void StatusErrorInfo(int value, string msg)
        {
            // Switches the bar to the error colour before setting the value and text.
            tsbProgressBar.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Error;
            tsbProgressBar.Value = value;
            tsbProgressBar.Text = msg;
        }

        public void sqe_OnResult(object sender, BaseQueryInfo reg)
        {
        }


        public void Step(QueryStatus result, int tstep)
        {
            StepBar(result, tstep);
        }
        #endregion

        #region File handling
        /// <summary>
        /// Event handler opens a file and shows it inside the editor.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            OpenFile();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Saves to the current FilePath; btnSaveAs_Click passes an empty path instead.
            SaveFile(false, FilePath, Title, FileFilter, FileExtension);
        }

        private void OpenFile()
        {
            try
            {
                // Any failure while opening is shown as an error dialog rather than thrown.
                textEditor.OpenFile();
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            SaveFile(false, string.Empty, Title, FileFilter, FileExtension);
        }
        #endregion File handling

        #region Editor events
        #region TextEditor

        public void Paste()
        {
            textEditor.Paste();
        }

        public void Copy()
        {
            textEditor.Copy();
        }

        public void Cut()
        {
            textEditor.Cut();
        }

        public void Redo()
        {
            textEditor.Redo();
        }

        public void Undo()
        {
            textEditor.Undo();
        }

        private void tsbRedo_Click(object sender, EventArgs e)
        {
            textEditor.Redo();
        }

        private void tsbUndo_Click(object sender, EventArgs e)
        {
            textEditor.Undo();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textEditor.Copy();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textEditor.Paste();
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textEditor.Cut();
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textEditor.SelectAll();
        }
        #endregion

        #region Output
        private void ClearTabs_Click(object sender, EventArgs e)
        {
            outputViewer.ClearOutputTabs();
        }

        #endregion
        #endregion	

        #region Query changed
        public void Delete()
        {
        }


        #endregion

        #region Context Menu
        private void cmbFindText_Leave(object sender, EventArgs e)
        {
            textEditor.Focus();
        }

        private void ExecuteQueryedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the editor's Selection; an empty one reaches ExecuteScript, which clears the
            // log and returns.
            string selText = textEditor.Selection;
            ExecuteScript(selText);
        }

        private void explainSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string selText = textEditor.Selection;
                if (selText.Length == 0) return;

                // The provider wraps the selected statement in its own explain syntax, which then
                // runs as a normal script; errors go to the message service.
                string explainStmt = DbProvider.GetExplainCommand(selText);
                ExecuteScript(explainStmt);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }
        #endregion

        #region SizeChanged
        private void dockSiteOutput_SizeChanged(object sender, EventArgs e)
        {
            // Sizes are only saved after initialisation, so user resizing persists but setup
            // changes do not.
            if (InitializeShield)
                return;

            if (editorSettings != null)
            {
                editorSettings.OutputHeight = this.dockSiteOutput.Height;
                editorSettings.OutputWidth = this.dockSiteOutput.Width;
            }
        }
        #endregion

        #region SQL Snippets
        private void btnFind_Click(object sender, EventArgs e)
        {
            textEditor.Find();
        }

        public void FindText()
        {
            textEditor.FindNext();
        }

        private void btnSnippets_Click(object sender, EventArgs e)
        {
            // The helper returns the chosen snippet text; an empty result appends nothing.
            string content = Cymevio.Scripting.Engine.Editor.QueryEditorHelper.Snippets(this, mainService, provider, ScriptName, editorService, ScriptExtension);

            if (content != string.Empty)
            {
                textEditor.AppendText(content);
            }
        }

        public void AddSelectionToSnippet(bool onlySelection)
        {
            // The whole text is used unless onlySelection is set.
            string content = textEditor.TextContent;
            if (onlySelection)
                content = textEditor.SelectedText;

            Cymevio.Scripting.Engine.Editor.QueryEditorHelper.AddToSnippet(this, mainService, provider, ScriptName, ims, editorService, content, ScriptExtension);
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            GenerateContext();
        }

        public virtual void GenerateContext()
        {
            // Resets the colour, locks execute and generate, clears the log and shows 5 percent
            // with a wait message.
            tsbProgressBar.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            ButtonAllEnabler2(false);

            outputViewer.LogView.Rows.Clear();
            StatusInfo(5, "Please wait...");
        }
        #endregion
        #region Engine event handling
        void scriptEngine_OnWorkEvent(object source, int step, string msg)
        {
            // Empty messages are ignored without touching the bar.
            if (msg == string.Empty) return;

            // Messages containing msl, csdl or ssdl are dropped from the log and do not update the
            // status.
            if (msg.IndexOf("msl") != -1 || msg.IndexOf("csdl") != -1 || msg.IndexOf("ssdl") != -1) return;

            // The 700 test runs first, so a message containing both 700 and 600 is logged as an
            // error and turns the bar red.
            if (msg.IndexOf("700") != -1)
            {
                outputViewer.AddLog("Error", msg);
                tsbProgressBar.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Error;
            }
            else if (msg.IndexOf("600") != -1)
            {
                outputViewer.AddLog("Warning", msg);
                // A warning resets the bar to the normal colour, even after an earlier 700 message
                // in the same run.
                tsbProgressBar.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            }
            else
            {
                outputViewer.AddLog("Info", msg);
            }
            // The step from the engine becomes the bar value and the message becomes its text.
            StatusInfo(step, msg);
        }

        void scriptEngine_OnFinishedEvent(object source, string msg, Exception exp)
        {
            // On failure the bar is filled to 100 in the error colour, the buttons are re-enabled
            // and the assembly step is skipped.
            if (exp != null)
            {
                outputViewer.AddLog("Error", exp.Message);
                StatusErrorInfo(100, exp.Message);
                ButtonAllEnabler2(true);
                return;
            }

            StatusInfo(90, "Loading IntelliSense...");

            // An engine of any other type throws InvalidCastException here.
            var ns = (NetScriptingEngine)ScriptEngine;

            // The built assembly is added to the editor only if its file exists.
            if (File.Exists(ns.AssemblyPath))
                textEditor.AddAssembly(ns.AssemblyPath);

            outputViewer.AddLog("Info", msg);

            // 100 with empty text marks the run as done before the buttons come back.
            StatusInfo(100, "");
            ButtonAllEnabler2(true);
        }
        #endregion

        public void AddExternalReferences(string[] assFiles)
        {
            // Passes the assembly paths straight to the editor.
            textEditor.AddExternalReferences(assFiles);
        }

        public void DisposeResourcen()
        {
            if (null != ScriptEngine)
            {
                // Detaches the handlers that InitScriptEngine attached, so the engine no longer
                // calls into this control.
                ScriptEngine.OnWorkEvent -= new BaseScriptEngine.WorkEventHandler(scriptEngine_OnWorkEvent);
                ScriptEngine.OnFinishedEvent -= new BaseScriptEngine.FinishedEventHandler(scriptEngine_OnFinishedEvent);
            }

            if (null != textEditor)
            {
                // Exceptions from disposing the editor are swallowed so the rest of the cleanup
                // still runs.
                try
                {
                    textEditor.Dispose();
                    textEditor = null;
                }
                catch (System.Exception)
                {
                }
            }

            // Only tabs whose attached control is a TableDataView are disposed; the others are
            // just removed from the collection below.
            foreach (DevComponents.DotNetBar.TabItem ti in outputViewer.Tabs)
            {
                Component cc = ti.AttachedControl as Database.Shared.Win.DataView.TableDataView;
                if (cc != null)
                {
                    cc.Dispose();
                    cc = null;
                }
            }

            outputViewer.Tabs.Clear();
            outputViewer.Controls.Clear();

            // Forces a full collection after the tabs and editor are released.
            GC.Collect();
        }
    }
}
