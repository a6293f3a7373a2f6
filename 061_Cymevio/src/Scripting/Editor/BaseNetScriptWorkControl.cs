/*
 * Hosts a script text editor in a WinForms user control, runs its text through a
 * ScriptLanguageManager on a BackgroundWorker, and shows results, logs and a progress bar in a
 * docked output viewer. InitControl builds the script engine (BeginEditorInit), then sets up
 * services, the editor and the layout (InitEditor), and then loads any file content passed as a
 * hint. A run goes from DoExecuteScript through backWorker_DoWork and RunScript into the engine.
 * The engine's OnQueryResult reaches sqe_OnResult, which is re-raised through ReportProgress to
 * backWorker_ProgressChanged on the thread that started the worker. Generation events from the
 * engine feed lingEngine_OnWorkEvent and lingEngine_OnFinishedEvent. DisposeResourcen unhooks
 * these handlers again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using DevComponents.DotNetBar;
using Cymevio.Common.Framework;
using Cymevio.Database.Query.Editor;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Settings;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Query.Engine;
using Cymevio.Database.Query;
using Cymevio.Database.Core.Linq;
using Cymevio.Database.Query.Engine.Linq;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Database.Objects;

namespace Cymevio.Scripting.Editor
{
    /// <summary>
    /// The BaseNetScriptWorkControl
    /// </summary>
    public partial class BaseNetScriptWorkControl : Cymevio.Database.Query.Editor.BaseScriptWorkControl, Cymevio.Database.Shared.Win.Editor.IQueryEditor
    {
        /// <summary>
        /// Created by InitScriptEngine and stays null until then. OnConnection returns early while
        /// it is null.
        /// </summary>
        public ScriptLanguageManager queryEngine;
        /// <summary>
        /// True until the first error result of a run. DoExecuteScript resets it, so StepBar
        /// switches the bar colour at most once per run.
        /// </summary>
        bool totalResult = true;

        /// <summary>
        /// True while InitControl lays out the control, so dockSiteOutput_SizeChanged does not
        /// write the sizes set there back into the settings.
        /// </summary>
        bool InitializeShield;
        EditorSettings editorSettings;

        /// <summary>
        /// Set by both InitScriptEngine overloads and passed to the ScriptLanguageManager.
        /// </summary>
        public IScriptEngine lingEngine;

        /// <summary>
        /// Created by InitBackWorker. Only one run can be active, because DoExecuteScript returns
        /// while it is busy.
        /// </summary>
        BackgroundWorker queryWorker;

        /// <summary>
        /// Taken from the total count in the Start event. A result whose Id equals it is flagged to
        /// AddQueryResult; for example, with a count of 3 only the result with Id 3 gets true.
        /// </summary>
        public int TotalCommand = 0;    

        private IProgressBarService ips;

        /// <summary>
        /// Name and extension handed to the snippet helpers when snippets are listed or stored.
        /// </summary>
        public string ScriptName = "Common";
        public string ScriptExtension = "txt";
        #region Constructor / Destructor
        /// <summary>
        /// Initialisiert eine neue Instanz des <see cref="BaseNetScriptWorkControl"/>-Klasse.
        /// </summary>
        public BaseNetScriptWorkControl()
        {
            // outputViewer is created inside InitializeComponent, so it must run before the tab is
            // selected.
            InitializeComponent();
            this.outputViewer.SelectTab(0);
        }

        /// <summary>
        /// Releases the designer components, then the engine, worker, editor and output tabs
        /// through DisposeResourcen, and only then calls the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            DisposeResourcen();
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Initialisiere Steuerelement
        /// </summary>
        public override void InitControl(Form parent, ConnectionData cd, DockContainerItem dockItem, IFrameworkServiceProvider ifsp, object hint)
        {
            // The base class is initialised first; the lines below read members such as
            // mainService and provider after this call.
            base.InitControl(parent, cd, dockItem, ifsp, hint);

            this.outputViewer.InitControl(ifsp, mainService, cd);
            this.outputViewer.TextEditor=this.textEditor;

            this.InitializeShield = true;

            editorService = ifsp.GetService<IEditorService>();
             _fileSys = ifsp.GetService<IFileSystem>();
            parentFrame = editorService.ParentFrame;
            this.editorService = editorService;
            // This is the same settings object that dockSiteOutput_SizeChanged writes the output
            // size into.
            editorSettings = editorService.EditorSettings; // default instance

            // This checks provider before InitEditor assigns it from cd, so it sees whatever value
            // is set at this point.
            this.btnGenerate.Visible = this.provider != null;

            // The script and query engines are built before InitEditor runs, so InitEditor's
            // GenerateContext call already has an engine.
            BeginEditorInit();
            
            InitEditor(parent, cd, editorService, ifsp);


            // The hint may be a FileInfoData, or a ProjectItem whose Data is one. Otherwise a new
            // FileInfoData is filled from the item's name and path, plus its stream read as UTF-8
            // when that stream is non-empty.
            FileInfoData finfo = hint as FileInfoData;

            ProjectItem p = hint as ProjectItem;
            if (finfo == null && p != null)
            {
                finfo = p.Data as FileInfoData;
                if (finfo == null)
                {
                    finfo = new FileInfoData();
                    finfo.Name = p.Name;
                    finfo.FilePath = p.FilePath;

                    if (p.DataAsStream.Length > 0)
                    {
                        using (StreamReader sr = new StreamReader(p.DataAsStream, Encoding.UTF8))
                        {
                            finfo.FileData = sr.ReadToEnd();
                        }
                    }

                }
            } 

            // A non-empty path becomes the editor's current file. Non-empty content is loaded
            // through SetContent; on the other paths here EndEditorInit is called instead.
            if (finfo != null)
            {
                string fileName = finfo.FilePath;
                if (fileName != null && fileName.Length > 0)
                    this.textEditor.CurrentFile = fileName;

                if (finfo.FileData != null && finfo.FileData .ToString().Length > 0)
                    this.SetContent(finfo.FileData.ToString());
                else this.EndEditorInit();

            }
            else
            {
                this.EndEditorInit();
            }


            this.InitializeShield = false;

        }
        /// <summary>
        /// Stores the services and takes the provider from cd only when cd is not null, keeping the
        /// earlier value otherwise. It then builds the worker, sets up the editor and the buttons,
        /// sizes the output dock, and starts GenerateContext.
        /// </summary>
        public virtual void InitEditor(Form parent, ConnectionData cd, IEditorService editorService, IFrameworkServiceProvider ifsp)
        {
            this.ifsp=ifsp;
            editorSettings = editorService.EditorSettings; // default instance
            if (cd != null)
                this.provider = cd.Provider;     

            this.iapp = ifsp.GetService<IApplicationService>();           
            _fileSys = ifsp.GetService<IFileSystem>();           
           
            InitBackWorker();
            // init output Tabs
            textEditor.InitEditor(parent, iapp, cd, editorSettings, this);

            tsbProgressBar.ColorTable=eProgressBarItemColor.Normal;
            tsbProgressBar.Step = 1;

            bool isConnect = cd != null;
            
            ButtonAllEnabler(isConnect);
            ims = ifsp.GetService<IMessageService>();
            repService = ifsp.GetService<IReportService>();
            ips = ifsp.GetService<IProgressBarService>();
            // Output height rule: a stored value of 100 or less gives 100, for example 80 becomes
            // 100. A larger value is capped at the control height, so 300 with a Height of 250
            // gives 250.
            if (editorSettings.OutputHeight > 100)
            {
                if (editorSettings.OutputHeight < this.Height)
                    this.dockSiteOutput.Height = editorSettings.OutputHeight;
                else this.dockSiteOutput.Height = this.Height;
            }
            else
                this.dockSiteOutput.Height = 100;

              // The stored width is applied only when it is over 100 and differs from the current
              // width.
              if (editorSettings.OutputWidth > 100 && this.dockSiteOutput.Width != editorSettings.OutputWidth)
                this.dockSiteOutput.Width = editorSettings.OutputWidth;
           
            // Save and Save As use these two values, while Save() reads the copies set on
            // textEditor.
            this.FileExtension = ".cs";
            this.FileFilter = "CSharp  File (*.cs)|*.cs";
            textEditor.Filter = FileFilter;
            textEditor.FileExtension = FileExtension;


            this.TextEditor = textEditor;

            this.GenerateContext();
        }
        /// <summary>
        /// A connection counts only when it is not null and its provider type is not Unknown.
        /// Generate visibility follows SupportsLINQ only for a non-null connection; with null it is
        /// left as it was.
        /// </summary>
        public void OnConnection(ConnectionData provider)
        {
            bool isConnect = provider != null && provider.ProviderType != ProviderType.Unknown;
            textEditor.OnConnection(provider);
            btnExecuteAll.Enabled = isConnect;
            if (provider != null)
                btnGenerate.Visible = provider.Provider.SupportsLINQ;
            this.provider = provider != null ? provider.Provider : null;
            // Editors without a LINQ query engine (SQL) make their script engine when they run.
            if (queryEngine == null)
                return;
            // The query engine is re-initialised only when a connection is given, after it
            // receives the new provider, which may be null.
            queryEngine.SetProvider(this.provider);
            if (provider != null)
                InitQueryEngine();
        }
        /// <summary>
        /// Passes this control's log view to the shared copy logic in the base class.
        /// </summary>
        public void copyLogView_Click(object sender, System.EventArgs e)
        {
            base.copyLogView_Click(this.outputViewer.LogView, sender, e);
           
        }
        public void copyAllLogView_Click(object sender, System.EventArgs e)
        {
            base.copyAllLogView_Click(this.outputViewer.LogView, sender, e);
        }


        #region IEditorNet Members    
        

        
        public virtual void InitLanguage(Language.Framework.Language editorType)
        {
            this.textEditor.InitLanguage(editorType);
        }

        public void AddExternalReferences(string[] assFiles)
        {
            textEditor.AddExternalReferences(assFiles);
        }

        public override void SetFocus()
        {
            textEditor.SetFocus();
        }
        /// <summary>
        /// Default engine is LinqToDataSet with C#, and its query engine is initialised at once.
        /// Subclasses can override this to choose another engine.
        /// </summary>
        public virtual void BeginEditorInit()
        {
            this.InitScriptEngine(ScriptEngineType.LinqToDataSet, ScriptLanguage.CSharp, true);
        }
        public virtual void InitScriptEngine(ScriptEngineType engineType, ScriptLanguage lang, bool initQueryEngine)
        {
            lingEngine = LinqEngineFactory.CreateEngine(engineType, lang);
            this.InitScriptEngine(lingEngine, lang, initQueryEngine);
        }
        /// <summary>
        /// Each call builds a new ScriptLanguageManager and subscribes the result, work and
        /// finished handlers. DisposeResourcen removes these same handlers.
        /// </summary>
        public virtual void InitScriptEngine(IScriptEngine lingEngine, ScriptLanguage lang, bool initQueryEngine)
        {
            this.lingEngine = lingEngine;
            queryEngine = new ScriptLanguageManager(provider, lingEngine, lang);
            queryEngine.OnQueryResult += new ScriptLanguageManager.QueryResult<BaseQueryInfo>(sqe_OnResult);

            queryEngine.lingEngine.OnWorkEvent += new BaseScriptManager.WorkEventHandler(lingEngine_OnWorkEvent);
            queryEngine.lingEngine.OnFinishedEvent += new BaseScriptManager.FinishedEventHandler(lingEngine_OnFinishedEvent);

            if (initQueryEngine)
              InitQueryEngine();
        }

        /// <summary>
        /// Needs queryEngine to be set, that is, InitScriptEngine must have run.
        /// </summary>
        public void InitQueryEngine()
        {
            queryEngine.Init();
        }
        /// <summary>
        /// Empty hook, called by InitControl when no content is loaded.
        /// </summary>
        public virtual void EndEditorInit()
        {
        }      

        public bool ContentChanged
        {
            get { return this.textEditor.ContentChanged; }
            set { this.textEditor.ContentChanged = value; }
        }
        public string CurrentFile
        {
            get { return this.textEditor.CurrentFile; }
            set { this.textEditor.CurrentFile = value; }
        }
        /// <summary>
        /// Reports the change together with the editor's own changed flag.
        /// </summary>
        public void DocumentChanged(string fileName)
        {
            base.DocumentChanged(fileName, this.textEditor.ContentChanged);
        }
        public void SetContent(string text)
        {
            this.textEditor.SetContent(text);
        }
        /// <summary>
        /// Setting goes through SetContent, so it behaves the same as loading a file.
        /// </summary>
        public string TextContent
        {
            get { return textEditor.TextContent; }
            set { this.SetContent(value); }
        }
        #endregion

        #region Query Worker

        /// <summary>
        /// Progress reporting must be on, because every engine result is sent back through
        /// ReportProgress. Each call replaces the worker.
        /// </summary>
        public void InitBackWorker()
        {
            queryWorker = new System.ComponentModel.BackgroundWorker();
            queryWorker.WorkerReportsProgress = true;
            queryWorker.WorkerSupportsCancellation = true;
            queryWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backWorker_DoWork);
            queryWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backWorker_RunWorkerCompleted);
            queryWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backWorker_ProgressChanged);
        }

        #endregion
        #region worker  helper

        /// <summary>
        /// UserState always carries the BaseQueryInfo passed to sqe_OnResult. Results are logged,
        /// shown and counted towards the bar colour; any other kind only handles the Start total.
        /// </summary>
        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs pce)
        {
            BaseQueryInfo reg = (BaseQueryInfo)pce.UserState;

            if (reg.dataType == QueryDataType.QueryResult)
            {
                bool fromTotalCommandBlock = TotalCommand == reg.Id;

                if (reg.QueryStatus == QueryStatus.Completed)
                {                  
                    outputViewer.AddQueryLog(reg, null);
                }
                if (reg.Value is CompilerErrorData)
                {
                    CompilerErrorData d = (CompilerErrorData)reg.Value;
                    reg.Description = d.ErrorNumber + ":" + d.ErrorText;
                    reg.LineColumn = d.Line + "/" + d.Column;
                }
                else if (reg.Value != null && reg.QueryStatus != QueryStatus.Error)
                {   
                    this.outputViewer.AddQueryResult(reg, fromTotalCommandBlock);         
                }
                outputViewer.AddQueryLog(reg, null);
                StepBar(reg.QueryStatus, reg.Id);
            }
            else
            {
                TotalEventArgs te = reg.totalInfo;

                if (te.Status == QueryProcessStatus.Start)
                {
                    // The bar jumps to 10 when a run announces its command count.
                    TotalCommand = te.TotalCounter;
                    this.tsbProgressBar.Value = 10;
                }
            }
        }


        /// <summary>
        /// Runs after every script run, even a failed one. An exception from the worker is logged,
        /// Execute and Generate are enabled again with Stop disabled, and the last output tab is
        /// selected.
        /// </summary>
        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                outputViewer.AddLog("Error", e.Error.ToString());
            ButtonAllEnabler(true);
            var selected = outputViewer.Tabs[outputViewer.Tabs.Count - 1];
            this.outputViewer.SelectedTab = selected;
            this.outputViewer.Refresh();
            StatusInfo(100, "");
        }

        /// <summary>
        /// The argument is the script string given to RunWorkerAsync in DoExecuteScript.
        /// </summary>
        private void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            RunScript((string)e.Argument);
        }

        // Runs on the worker; results come back through sqe_OnResult.
        protected virtual void RunScript(string query)
        {
            queryEngine.ExecuteQuery(query);
        }

        #endregion Worker

        /// <summary>
        /// The step argument is not read. Only the first error of a run turns the bar red.
        /// </summary>
        public void StepBar(QueryStatus result, int step)
        {
            if (result == QueryStatus.Error && totalResult == true)
            {
                totalResult = false; // one error at minimum
                this.tsbProgressBar.ColorTable = eProgressBarItemColor.Error;
            }
        }

        #region ButtonHelper
        private void btnExecute_Click(object sender, EventArgs e)
        {
            this.ExecuteQuery();
        }


        /// <summary>
        /// Cancels both engines when they exist and asks the worker to cancel.
        /// </summary>
        private void btnStopQuery_Click(object sender, System.EventArgs e)
        {
            if (queryEngine != null)
                queryEngine.Cancel();
            if (ScriptEngine != null)
                ScriptEngine.Cancel();
            queryWorker.CancelAsync();
        }
        #endregion

        /// <summary>
        /// sqlCmd
        /// </summary>
        private void ExecuteSqlQuery(string sqlCmd)
        {
            DoExecuteScript(sqlCmd);
        }
        public void ExecuteQuery(string query)
        {
            DoExecuteScript(query);
        }
        public void ExplainQuery(string query)
        {
        }
        /// <summary>
        /// Trailing whitespace is trimmed, so an editor that holds only whitespace gives length 0
        /// and no run starts.
        /// </summary>
        public void ExecuteQuery()
        {
           string query = textEditor.TextContent.TrimEnd();
           ExecuteQuery(query);
        }
        /// <summary>
        /// Guard order matters. A disabled Execute button or a busy worker ignores the call. An
        /// empty script still clears the log, but returns before the button is disabled.
        /// </summary>
        private  void DoExecuteScript(string script)
        {
            if (!this.btnExecuteAll.Enabled) return;
            if (queryWorker.IsBusy) return;        
            outputViewer.ClearLogRows();

            if (script.Length == 0) return;
            // Disabled here and enabled again in backWorker_RunWorkerCompleted, which keeps a
            // second run from starting meanwhile.
            this.btnExecuteAll.Enabled = false;
            outputViewer.ClearOutputTabs();
           
          
            StatusInfo(0, "");
            this.tsbProgressBar.ColorTable = eProgressBarItemColor.Normal;
            // Resetting these three values gives each run its own colour and error state.
            totalResult = true;
            queryWorker.RunWorkerAsync(script);           

        }
        /// <summary>
        /// Stop is always set opposite to Execute and Generate.
        /// </summary>
        private void ButtonAllEnabler(bool enable)
        {
            btnExecuteAll.Enabled = enable;
    
            btnStopQuery.Enabled = !enable;
          
            btnGenerate.Enabled = enable;
        }
        /// <summary>
        /// Leaves Stop alone; used around context generation.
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
            this.tsbProgressBar.ColorTable = eProgressBarItemColor.Error;
            tsbProgressBar.Value = value;
            tsbProgressBar.Text = msg;
        }
        /// <summary>
        /// Engine result callback. The percentage given is not read; backWorker_ProgressChanged
        /// only uses the BaseQueryInfo.
        /// </summary>
        public void sqe_OnResult(object sender, BaseQueryInfo reg)
        {            
            queryWorker.ReportProgress(10, reg);
        }

        public void Step(QueryStatus result, int tstep)
        {
            StepBar(result, tstep);
        }

        #region Events
        private void btnOpen_Click(object sender, EventArgs e)
        {
            this.OpenFile();
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Save passes the current file, while Save As below passes string.Empty instead.
            this.SaveFile(false, CurrentFile, Title, FileFilter, FileExtension);
        }
        /// <summary>
        /// ims is fetched in InitEditor, so the error dialog needs InitEditor to have run.
        /// </summary>
        private void OpenFile()
        {
            try
            {
                textEditor.OpenFile();
            }
            catch (Exception exp)
            {
                ims.ShowErrorDialog(exp);
            }
        }


        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            this.SaveFile(false, string.Empty, Title, FileFilter, FileExtension);
        }
        #endregion


        #region IQueryEditor
        public void Paste() { textEditor.Paste(); }        
        public void Copy() { textEditor.Copy(); }        
        public void Cut() { textEditor.Cut(); }
        /// <summary>
        /// Uses the filter and extension held by textEditor, which InitEditor sets equal to this
        /// control's values.
        /// </summary>
        public override bool Save() { return SaveFile(false, CurrentFile, Title, textEditor.Filter, textEditor.FileExtension); }
        public void Redo() { textEditor.Redo(); }
        public void Undo() { textEditor.Undo(); }
        #endregion

        #region EditorChanged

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


        private void ClearTabs_Click(object sender, EventArgs e)
        {
            this.outputViewer.ClearOutputTabs();
        }
        /// <summary>
        /// Engines are cancelled and disposed before their handlers are removed. Removing with a
        /// new delegate works because delegates compare equal by target and method. After this,
        /// textEditor is null, so members that forward to it must not be called.
        /// </summary>
        public void DisposeResourcen()
        {
            if (queryEngine != null)
            {
                queryEngine.Cancel();
                queryEngine.Dispose();
                if (queryEngine.lingEngine != null)
                {
                    queryEngine.lingEngine.OnWorkEvent -= new BaseScriptManager.WorkEventHandler(lingEngine_OnWorkEvent);
                    queryEngine.lingEngine.OnFinishedEvent -= new BaseScriptManager.FinishedEventHandler(lingEngine_OnFinishedEvent);
                }

                queryEngine.OnQueryResult -= new ScriptLanguageManager.QueryResult<BaseQueryInfo>(sqe_OnResult);
            }
            if (textEditor != null)
            {
                // Exceptions while disposing the editor are swallowed, so the rest of the cleanup
                // still runs.
                try
                {
                    this.textEditor.Dispose();
                    textEditor = null;
                   
                }
                catch (Exception) { }
            }

            if (queryWorker != null)
            {
                queryWorker.ProgressChanged -= new System.ComponentModel.ProgressChangedEventHandler(this.backWorker_ProgressChanged);
                queryWorker.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(this.backWorker_RunWorkerCompleted);
                queryWorker.Dispose();
            }

            // Result tabs that hold a TableDataView are disposed before all tabs and controls are
            // cleared.
            foreach (TabItem ti in outputViewer.Tabs)
            {
                TableDataView tbd = ti.AttachedControl as TableDataView;
                if (tbd != null)
                {
                    tbd.Dispose();
                    tbd = null;
                }
            }
            outputViewer.Tabs.Clear();
            outputViewer.Controls.Clear();

            // clean up memory
            GC.Collect();

        }

        public void Delete() { }

        #region Toolbar Helper
        private void cmbFindText_Leave(object sender, EventArgs e)
        {
            this.textEditor.Focus();
        }

        #endregion

        #region Output Helper

        /// <summary>
        /// Runs only the selected text; an empty selection clears the log and starts nothing.
        /// </summary>
        private void ExecuteQueryedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string script = textEditor.Selection;
            ExecuteSqlQuery(script);
        }

        /// <summary>
        /// The provider turns the selection into its explain command, and that command is run like
        /// any script. Any exception here is shown in an error dialog.
        /// </summary>
        private void explainSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string script = textEditor.Selection;
                if (script.Length == 0) return;
                string expPlanCommand = provider.GetExplainCommand(script);
                ExecuteSqlQuery(expPlanCommand);
            }
            catch (System.Exception exp)
            {
                ims.ShowErrorDialog(exp);
            }
        }
        #endregion

        #region SIZE CHANGED
        /// <summary>
        /// Stores the output size in the shared editor settings, which InitEditor reads again. It
        /// is skipped while InitializeShield is set.
        /// </summary>
        private void dockSiteOutput_SizeChanged(object sender, EventArgs e)
        {
            if (this.InitializeShield) return;
            if (editorSettings != null)
            {
                editorSettings.OutputHeight = this.dockSiteOutput.Height;
                editorSettings.OutputWidth = this.dockSiteOutput.Width; 
            }
        }
        #endregion
        #region SearchHelper
        private void btnFind_Click(object sender, System.EventArgs e)
        {
            textEditor.Find();

        }
        public void FindText() { textEditor.FindNext(); }
        #endregion

        #region SnippetHelper
        /// <summary>
        /// Text is appended only when the snippet helper returns a non-empty string.
        /// </summary>
        private void btnSnippets_Click(object sender, EventArgs e)
        {
            string query = QueryEditorHelper.Snippets(this, this.ScriptName, Cymevio.Common.Framework.Query.QueryType.LinQ, this.editorService,this.ScriptExtension);
            if (query != string.Empty)
                textEditor.AppendText(query);
        }


        /// <summary>
        /// Stores the whole editor text, or only the selected text when onlySelection is true.
        /// </summary>
        public void AddSelectionToSnippet(bool onlySelection)
        {
            string selection = textEditor.TextContent;
            if (onlySelection)
                selection = textEditor.SelectedText;

            QueryEditorHelper.AddToSnippet(this, this.ScriptName, this.ims, Cymevio.Common.Framework.Query.QueryType.LinQ, this.editorService, selection, this.ScriptExtension);
        }
        #endregion

        #region Generator

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            GenerateContext();
        }
        /// <summary>
        /// Resets the bar, disables Execute and Generate, clears the log and shows 5%. The buttons
        /// come back through lingEngine_OnFinishedEvent or at the end of a script run.
        /// </summary>
        public virtual void GenerateContext()
        {
            tsbProgressBar.ColorTable = eProgressBarItemColor.Normal;
            ButtonAllEnabler2(false);           
            this.outputViewer.LogView.Rows.Clear();
            StatusInfo(5, "Please wait...");
        }

        /// <summary>
        /// Empty messages and messages containing "msl", "csdl" or "ssdl" are dropped. A message
        /// containing "700" is logged as Error and turns the bar red; one containing "600" is
        /// logged as Warning; all others are logged as Info. The "700" test runs first, and step
        /// becomes the bar value.
        /// </summary>
        public void lingEngine_OnWorkEvent(object source, int step, string msg)
        {
            if (msg == string.Empty) return;
            if (msg.IndexOf("msl") != -1 || msg.IndexOf("csdl") != -1 || msg.IndexOf("ssdl") != -1)
                return;

            if (msg.IndexOf("700") != -1)
            {                
                outputViewer.AddLog("Error", msg);
                tsbProgressBar.ColorTable = eProgressBarItemColor.Error;
            }
            else if (msg.IndexOf("600") != -1)
            {
                outputViewer.AddLog("Warning", msg);
                tsbProgressBar.ColorTable = eProgressBarItemColor.Normal;
            }
            else
            {
                outputViewer.AddLog("Info", msg);
            }
            StatusInfo(step, msg);
        }

        /// <summary>
        /// On an exception the bar shows it in red at 100. Otherwise the generated assembly is
        /// added to the editor, but only if that file exists, and the bar passes 90 on its way to
        /// 100. Both paths enable Execute and Generate again.
        /// </summary>
        public void lingEngine_OnFinishedEvent(object source, string msg, Exception exp)
        {
            if (exp != null)
            {
                outputViewer.AddLog("Error", exp.Message);
                StatusErrorInfo(100, exp.Message);
                ButtonAllEnabler2(true);
            }
            else
            {
                StatusInfo(90, "Loading IntelliSense...");

                if(File.Exists(queryEngine.AssemblyPath))
                    this.textEditor.AddAssembly(queryEngine.AssemblyPath);
                
                outputViewer.AddLog("Info", msg);
                StatusInfo(100, "");
                ButtonAllEnabler2(true);
            }
        }

        #endregion
        #region Symbols
        /// <summary>
        /// The explicit interface property forwards to the base class flag.
        /// </summary>
        bool Cymevio.Database.Shared.Win.Editor.IQueryEditor.IsDirty
        {
            get { return base.IsDirty; }
            set { base.IsDirty = value; }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Container of designer components, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.DotNetBarManager dotNetBarManager;
        private DevComponents.DotNetBar.DockSite dockSiteOutput;
        private DevComponents.DotNetBar.DockSite dockSite1;
        private DevComponents.DotNetBar.DockSite dockSite2;
        private DevComponents.DotNetBar.DockSite dockSite3;
        private DevComponents.DotNetBar.DockSite dockSite5;
        private DevComponents.DotNetBar.DockSite dockSite6;
        private DevComponents.DotNetBar.DockSite dockSite7;
        private DevComponents.DotNetBar.DockSite dockSite8;
        protected DevComponents.DotNetBar.Bar barTop;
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
        private System.Windows.Forms.ContextMenuStrip cmsLog;
        private System.Windows.Forms.ToolStripMenuItem miCopyLogOutput;
        private System.Windows.Forms.ToolStripMenuItem miCopyAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private DevComponents.DotNetBar.ButtonItem btnSnippets;
        /// <summary>
        /// Set to null by DisposeResourcen.
        /// </summary>
        private Cymevio.Database.Shared.Win.Editor.ScriptEditor textEditor;
        public DevComponents.DotNetBar.ButtonItem btnGenerate;
        /// <summary>
        /// Protected so subclasses can reach the output tabs and logs.
        /// </summary>
        protected Cymevio.Database.Shared.Win.DataView.OutputViewer outputViewer;
        private DevComponents.DotNetBar.TabItem tabItemLog;

        /// <summary>
        /// Builds the toolbar, the editor and the bottom output dock, and hooks
        /// dockSiteOutput.SizeChanged, the reason InitControl raises InitializeShield.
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
            this.dotNetBarManager.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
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
            this.bar2.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.Caption;
            this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.dockContainerItem1});
            this.bar2.LayoutType = DevComponents.DotNetBar.eLayoutType.DockContainer;
            this.bar2.Name = "bar2";
            this.bar2.Stretch = true;
            this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.bar2.TabStop = false;
            // 
            // panelDockContainer1
            // 
            this.panelDockContainer1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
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
            this.miCopyLogOutput.Image = global::Cymevio.Database.Query.Images.CopyHS;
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
            this.btnExecuteAll.Image = global::Cymevio.Database.Query.Images.Execute;
            this.btnExecuteAll.Name = "btnExecuteAll";
            resources.ApplyResources(this.btnExecuteAll, "btnExecuteAll");
            this.btnExecuteAll.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // btnStopQuery
            // 
            this.btnStopQuery.Enabled = false;
            this.btnStopQuery.Image = global::Cymevio.Database.Query.Images.StopHS;
            this.btnStopQuery.Name = "btnStopQuery";
            resources.ApplyResources(this.btnStopQuery, "btnStopQuery");
            this.btnStopQuery.Click += new System.EventHandler(this.btnStopQuery_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.BeginGroup = true;
            this.btnOpen.Image = global::Cymevio.Database.Query.Images.open_document16;
            this.btnOpen.Name = "btnOpen";
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = global::Cymevio.Database.Query.Images.save;
            this.btnSave.Name = "btnSave";
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnUndo
            // 
            this.btnUndo.BeginGroup = true;
            this.btnUndo.Image = global::Cymevio.Database.Query.Images.Edit_UndoHS;
            this.btnUndo.Name = "btnUndo";
            resources.ApplyResources(this.btnUndo, "btnUndo");
            this.btnUndo.Click += new System.EventHandler(this.tsbUndo_Click);
            // 
            // btnRedo
            // 
            this.btnRedo.Image = global::Cymevio.Database.Query.Images.Edit_RedoHS;
            this.btnRedo.Name = "btnRedo";
            resources.ApplyResources(this.btnRedo, "btnRedo");
            this.btnRedo.Click += new System.EventHandler(this.tsbRedo_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.BeginGroup = true;
            this.btnCopy.Image = global::Cymevio.Database.Query.Images.CopyHS;
            this.btnCopy.Name = "btnCopy";
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // btnPaste
            // 
            this.btnPaste.Image = global::Cymevio.Database.Query.Images.PasteHS;
            this.btnPaste.Name = "btnPaste";
            resources.ApplyResources(this.btnPaste, "btnPaste");
            this.btnPaste.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // btnClearTabs
            // 
            this.btnClearTabs.BeginGroup = true;
            this.btnClearTabs.Image = global::Cymevio.Database.Query.Images.cleanup16_h;
            this.btnClearTabs.Name = "btnClearTabs";
            resources.ApplyResources(this.btnClearTabs, "btnClearTabs");
            this.btnClearTabs.Click += new System.EventHandler(this.ClearTabs_Click);
            // 
            // btnFind
            // 
            this.btnFind.BeginGroup = true;
            this.btnFind.Image = global::Cymevio.Database.Query.Images.FindHS;
            this.btnFind.Name = "btnFind";
            resources.ApplyResources(this.btnFind, "btnFind");
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // btnSnippets
            // 
            this.btnSnippets.BeginGroup = true;
            this.btnSnippets.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSnippets.Image = global::Cymevio.Database.Query.Images.Script_16x16;
            this.btnSnippets.Name = "btnSnippets";
            resources.ApplyResources(this.btnSnippets, "btnSnippets");
            this.btnSnippets.Click += new System.EventHandler(this.btnSnippets_Click);
            // 
            // btnGenerate
            // 
            this.btnGenerate.BeginGroup = true;
            this.btnGenerate.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnGenerate.Image = global::Cymevio.Database.Query.Images.Generate_16x16;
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
