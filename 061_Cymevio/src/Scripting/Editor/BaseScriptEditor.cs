/*
 * A WinForms editor control that runs its script text through a script engine on a background
 * worker and shows each result in its own tab next to a log grid. Init gets the services, creates
 * the engine through BeginEditorInit, then InitEditor sets up the worker, the text editor and the
 * output dock, and ends with GenerateContext. A run hands the text to the worker, whose DoWork
 * calls ScriptLanguageManager.ExecuteQuery. Result events from the manager pass through
 * ReportProgress, so tabs and log rows are built in backWorker_ProgressChanged. ResultCounter,
 * TotalCommand and totalResult hold per-run state that DoExecuteSqlQuery resets before each run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


using Cymevio.Database.Query;
using Cymevio.Database.Core;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

using Cymevio.Common.Framework.Query;

using Cymevio.Database.Provider.Data;

using Cymevio.Database.Shared.Win;
using Cymevio.Database.Shared.Win.Editor;

using DevComponents.DotNetBar;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Settings;

using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Database.Logic.Win.Controls;
using Cymevio.Common.Framework.Charting;
using Cymevio.Database.Core.Linq;
using Cymevio.Database.Query.Engine;
using Cymevio.Database.Query.Engine.Linq;
using Cymevio.Database.Query.Editor;

namespace Cymevio.Scripting.Editor
{
    /// <summary>
    /// Result tabs are added after the log tab that the designer puts in resultTabControl first.
    /// The clearing methods keep index 0, so they rely on the log tab staying at that index.
    /// </summary>
    public class BaseScriptEditor : BaseQueryControl, IQueryEditor
    {
        /// <summary>
        /// Stays null until InitScriptEngine builds it. OnConnection, btnStopQuery_Click and
        /// backWorker_DoWork use it without a null check, so an engine has to exist before they
        /// run.
        /// </summary>
        public ScriptLanguageManager queryEngine = null;

        /// <summary>
        /// The engine handed to the manager. Its work and finish events are subscribed through
        /// queryEngine.lingEngine and removed again in DisposeResourcen.
        /// </summary>
        public IScriptEngine lingEngine = null;
        /// <summary>
        /// Set to true for the length of Init, so that dock resizes made during setup are not
        /// written back into editorSettings by dockSiteOutput_SizeChanged.
        /// </summary>
        private bool InitializeShield=false;
        private IProgressBarService ips;
       
        private EditorSettings editorSettings;
        
        /// <summary>
        /// InitEditor copies these two values into textEditor, so changing them only has an effect
        /// if it happens before InitEditor runs.
        /// </summary>
        public string FileFilter = "CSharp  File (*.cs)|*.cs";
        public string FileExtension = "*.cs";

        private BackgroundWorker queryWorker;
        
        /// <summary>
        /// Starts each run as true and turns false at the first error. StepBar uses it so the
        /// progress bar switches to the error colour only once per run.
        /// </summary>
        private bool totalResult = true;
        /// <summary>
        /// Counts the result tabs added in the current run, one for each table of a DataSet. On
        /// completion, tabs past index ResultCounter are removed: that is the log tab plus
        /// ResultCounter results.
        /// </summary>
        private int ResultCounter = 0;
        /// <summary>
        /// Set from the Started total event. A result whose Number equals this value is the last
        /// one, and its tab is selected.
        /// </summary>
        public int TotalCommand = 0;

        /// <summary>
        /// Passed as the name and extension to QueryEditorHelper when snippets are listed or saved.
        /// </summary>
        public string ScriptName = "Common";
        public string ScriptExtension = "txt";

        private static readonly string titleFormat = "Result({0})";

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
        public DevComponents.DotNetBar.ButtonItem btnGenerate;

        /// <summary>
        /// Builds the designer controls only. Init, or at least InitEditor with an engine, must run
        /// before any query, because the worker and the engine are created there.
        /// </summary>
        public BaseScriptEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters. BeginEditorInit creates the engine before InitEditor, which ends with
        /// the overridable GenerateContext. Content is loaded last, with the shield still raised,
        /// so any size events during setup are ignored.
        /// </summary>
        public override void Init(Form parent, DatabaseProvider provider,DockContainerItem docItem,IFrameworkServiceProvider ifsp, string filePath, string content)
        {
            base.Init(parent,provider,docItem, ifsp, filePath, content);
            
            InitializeShield = true;
            editorService = ifsp.GetService<IEditorService>();
            fileSys=ifsp.GetService<IFileSystem>();

            parentFrame=editorService.ParentFrame;
            this.editorService=editorService;
            editorSettings = editorService.EditorSettings;
            // Only a first guess. OnConnection later makes the button visible only when the
            // provider reports SupportsLINQ.
            btnGenerate.Visible = provider != null;
            
            BeginEditorInit();
            InitEditor(parent,provider, editorService,ifsp);

            // filePath must not be null. An empty path leaves the editor's current file as it is.
            if(filePath.Length>0)textEditor.CurrentFile=filePath;

            EndEditorInit();
            // Empty content skips SetContent, so the editor keeps its designer default.
            if(content!=string.Empty)SetContent(content);
            InitializeShield = false;
          
        }

        /// <summary>
        /// Sets up the parts that need services and a provider. It can be called again with a new
        /// service provider, but each call creates a new BackgroundWorker.
        /// </summary>
        public void InitEditor(Form parent, DatabaseProvider provider, IEditorService editorService, IFrameworkServiceProvider serviceProvider)
        {
            ifsp = serviceProvider;
            editorSettings = editorService.EditorSettings;
            this.provider = provider;
            iapp = serviceProvider.GetService<IApplicationService>();
            fileSys = serviceProvider.GetService<IFileSystem>();
            

            // The worker is created here, so executing a query before InitEditor finds queryWorker
            // null.
            InitBackWorker();
            textEditor.InitEditor(parent,iapp,provider,editorSettings, this);

            tsbProgressBar.ColorTable = eProgressBarItemColor.Normal;
            tsbProgressBar.Step = 1;

            // With no provider, Execute and Generate are disabled and Stop is enabled.
            // ButtonAllEnabler always sets Stop to the opposite of Execute.
            ButtonAllEnabler(provider != null ? true : false);
            ims = serviceProvider.GetService<IMessageService>();
            repService = serviceProvider.GetService<IReportService>();
            ips = serviceProvider.GetService<IProgressBarService>();

            // Restores the saved output height. A value of 100 or less falls back to 100, and a
            // larger value is capped at the control's height. For example, 350 in a control 300
            // high gives 300, and 80 gives 100.
            if (editorSettings.OutputHeight > 100)
            {
                if (editorSettings.OutputHeight < this.Height)
                    dockSiteOutput.Height = editorSettings.OutputHeight;
                else
                    dockSiteOutput.Height = this.Height;
            }
            else dockSiteOutput.Height = 100;

            // The saved width is applied only when it is above 100 and differs from the current
            // width. Otherwise the designer width stays.
            if (editorSettings.OutputWidth > 100 && dockSiteOutput.Width != editorSettings.OutputWidth)
            {
                dockSiteOutput.Width = editorSettings.OutputWidth;
            }
            textEditor.Filter = FileFilter;
            textEditor.FileExtension = FileExtension;

            // Gives the base class the same editor instance, so its file and change handling work
            // on this control's text.
            base.textEditor = textEditor;

            GenerateContext();

        }

        /// <summary>
        /// Calls the base overload that takes the grid, so the context menu copies from logView.
        /// </summary>
        public void copyLogView_Click(object sender, EventArgs e)
        {
            copyLogView_Click(logView,sender, e);
        }

        public void copyAllLogView_Click(object sender, EventArgs e)
        {
            base.copyAllLogView_Click(logView, sender, e);
        }


        public virtual void InitLanguage(QueryEditorType editorType)
        {
            textEditor.InitLanguage(editorType);
        }



        public override void SetFocus()
        {
            textEditor.SetFocus();
        }


        #region Visualizer Section

        /// <summary>
        /// By default this builds a C# LINQ-to-DataSet engine and initializes it at once.
        /// Subclasses override it to pick another engine type or language.
        /// </summary>
        public virtual void BeginEditorInit()
        {
            InitScriptEngine(ScriptEngineType.LinqToDataSet, ScriptLanguage.CSharp, true);
        }

        public virtual void InitScriptEngine(ScriptEngineType engineType, ScriptLanguage lang, bool initQueryEngine)
        {
            lingEngine = LinqEngineFactory.CreateEngine(engineType, lang);


            InitScriptEngine(lingEngine, lang, initQueryEngine);

        }

        /// <summary>
        /// Each call creates a new ScriptLanguageManager over the current provider field and
        /// subscribes this control to it and to its engine. Handlers on an earlier manager are not
        /// removed here.
        /// </summary>
        public virtual void InitScriptEngine(IScriptEngine lingEngine, ScriptLanguage lang, bool initQueryEngine)
        {
            this.lingEngine = lingEngine;

            queryEngine = new ScriptLanguageManager(provider, lingEngine, lang);
            // Results do not update the UI directly. They are passed to sqe_OnResult, which routes
            // them through the worker's ReportProgress.
            queryEngine.OnQueryResult += new ScriptLanguageManager.QueryResult<BaseQueryInfo>(sqe_OnResult);
            queryEngine.lingEngine.OnWorkEvent += lingEngine_OnWorkEvent;
            queryEngine.lingEngine.OnFinishedEvent += lingEngine_OnFinishedEvent;

            // With false, the manager is built without Init, so a caller can wait until a provider
            // is known, as OnConnection does.
            if (initQueryEngine) InitQueryEngine();
        }

        public void InitQueryEngine()
        {

            queryEngine.Init();
        }

        public virtual void EndEditorInit()
        {
        }



        #endregion

        #region Dispose Section
        /// <summary>
        /// Cancels any running query before disposing the manager, and only then removes the event
        /// handlers. Errors while disposing the text editor are swallowed, and textEditor is set to
        /// null. After this, every tab, including the log tab, is gone from resultTabControl.
        /// </summary>
        public void DisposeResourcen()
        {
            if (queryEngine != null)
            {
                queryEngine.Cancel();
                queryEngine.Dispose();
                if (queryEngine.lingEngine != null)
                {
                    queryEngine.lingEngine.OnWorkEvent -= lingEngine_OnWorkEvent;
                    queryEngine.lingEngine.OnFinishedEvent -= lingEngine_OnFinishedEvent;

                }
                queryEngine.OnQueryResult -= sqe_OnResult;
               
            }
            if (textEditor != null)
            {
                try
                {
                    textEditor.Dispose();
                    textEditor = null;
                }
                catch (System.Exception)
                {
                }
            }
            if (queryWorker != null)
            {
                queryWorker.ProgressChanged -= new ProgressChangedEventHandler(backWorker_ProgressChanged);
                queryWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
                queryWorker.Dispose();
            }

            // Only OutputDataView controls are disposed explicitly here. Other attached controls
            // are only removed by the Clear calls below.
            foreach (TabItem tabItem in resultTabControl.Tabs)
            {
                OutputDataView view = tabItem.AttachedControl as OutputDataView;
                if (view != null)
                {
                    view.Dispose();
                    view = null;
                }
            }
            resultTabControl.Tabs.Clear();
            resultTabControl.Controls.Clear();
            GC.Collect();

        }

        /// <summary>
        /// DisposeResourcen runs whatever the disposing flag is, after the designer components when
        /// disposing is true.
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


        #region Toolbar Methods
        /// <summary>
        /// Execute is enabled only for a non-null provider whose type is not Unknown. With a null
        /// provider the engine still receives it through SetProvider but is not re-initialized, and
        /// btnGenerate keeps its visibility.
        /// </summary>
        public void OnConnection(DatabaseProvider provider)
        {
            bool state = false;
            if (provider != null)
            {
                if (provider.ProviderType != ProviderType.Unknown)
                    state = true;
            }

            textEditor.OnConnection(provider);
            btnExecuteAll.Enabled = state;
            if(provider!=null)btnGenerate.Visible = provider.SupportsLINQ;
            this.provider = provider;

            queryEngine.SetProvider(provider);

            if (provider != null)
                InitQueryEngine();
        }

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

        public void DocumentChanged(string fileName)
        {
            base.DocumentChanged(fileName, textEditor.ContentChanged);
        }


        /// <summary>
        /// contentOpenedShield is raised only while the text editor loads the text and is lowered
        /// right after.
        /// </summary>
        public void SetContent(string text)
        {

            contentOpenedShield = true;
            textEditor.SetContent(text);
            contentOpenedShield = false;
        }

        /// <summary>
        /// The getter returns QueryText, and the setter goes through SetContent so the shield is
        /// raised around the load.
        /// </summary>
        public string Content
        {
            get
            {
                return textEditor.QueryText;
            }
            set
            {
                SetContent(value);
            }
        }

        #endregion

        #region Backworker Section
        /// <summary>
        /// Progress reporting is what lets results produced during DoWork reach the UI handler.
        /// Cancellation support is what lets btnStopQuery_Click call CancelAsync.
        /// </summary>
        public void InitBackWorker()
        {
            queryWorker = new BackgroundWorker();
            queryWorker.WorkerReportsProgress = true;
            queryWorker.WorkerSupportsCancellation = true;
            queryWorker.DoWork += new DoWorkEventHandler(backWorker_DoWork);
            queryWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
            queryWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ProgressChanged);
        }

        /// <summary>
        /// The state object is always a BaseQueryInfo from sqe_OnResult. Executed results become
        /// tabs and log rows. Any other kind carries totalInfo, and only its Started status is
        /// used.
        /// </summary>
        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs pce)
        {
            var result = (BaseQueryInfo)pce.UserState;

            if (result.dataType == QueryDataType.Executered)
            {
                BaseQueryInfo br = result;
                // For example, with TotalCommand 3, the result numbered 3 gets its tab selected
                // and results 1 and 2 do not.
                bool bLast=br.Number==TotalCommand?true:false;//selected if last Result

                TabItem tabItem= null;

                if (br.QueryStatus == QueryStatus.Cancelled)
                {
                    AddQueryLog(br, tabItem);
                }
                else
                if (br.QueryStatus == QueryStatus.Error)
                {
                        // A compiler error gets a red row with its line and column, and then the
                        // usual status row added below.
                        AddCompilerErrorResult(br);
                   
                }
                else if (br.Data != null)
                {
                    // A tab is created only for successful or informational results that carry
                    // data. The returned tab is stored in the log row's Tag for navigation.
                    tabItem = AddResultData(ifsp,br,bLast,textOutput);
                   
                }
                // tabItem stays null when no tab was made, which leaves the row untagged.
                AddQueryLog(br, tabItem);
                StepBar(br.QueryStatus, br.Number);
            }
            else
            {
                // On Started, the command count is recorded and the bar jumps to 10. Other
                // statuses are ignored.
                TotalEventArgs br = result.totalInfo;
                if (br.Status == QueryProcessStatus.Started)
                {
                    TotalCommand = br.TotalCounter;
                    tsbProgressBar.Value = 10;
                }
            }

        }


        /// <summary>
        /// Removes leftover tabs beyond the log tab and this run's results. For example, with
        /// ResultCounter 2 and 5 tabs, ClearOnlyOutputTabs(3) removes indices 4 and 3. Then it
        /// re-enables the buttons, selects the last tab and fills the bar.
        /// </summary>
        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null) Log("Error", e.Error.ToString());
            if (ResultCounter + 1 < resultTabControl.Tabs.Count)
            {
                ClearOnlyOutputTabs(ResultCounter + 1);
            }

            ButtonAllEnabler(true);

            TabItem tab = resultTabControl.Tabs[resultTabControl.Tabs.Count - 1];
            resultTabControl.SelectedTab = tab;
            resultTabControl.Refresh();
            StatusInfo(100, "");
        }

        /// <summary>
        /// Runs off the UI thread and blocks until the manager finishes. Every result raised
        /// meanwhile goes through sqe_OnResult.
        /// </summary>
        private void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string sqlQuery = (string)e.Argument;
            queryEngine.ExecuteQuery(sqlQuery);
            return;
        }

        /// <summary>
        /// The step argument is not used. Only the first error of a run changes the bar colour,
        /// because totalResult then turns false until the next run resets it.
        /// </summary>
        public void StepBar(QueryStatus result, int step)
        {
            if (result == QueryStatus.Error && totalResult)
            {
                totalResult = false;
                tsbProgressBar.ColorTable = eProgressBarItemColor.Error;
            }
        }
        private void btnExecute_Click(object sender, EventArgs e)
        {

            ExecuteQuery();
        }

        /// <summary>
        /// Cancels both the manager's work and the worker. RunWorkerCompleted still runs afterwards
        /// and re-enables the buttons.
        /// </summary>
        private void btnStopQuery_Click(object sender, EventArgs e)
        {
            queryEngine.Cancel();

            queryWorker.CancelAsync();
        }

        private void ExecuteSqlQuery(string sqlCmd)
        {
            DoExecuteSqlQuery(sqlCmd);

        }

        public void ExecuteQuery(string query)
        {
            DoExecuteSqlQuery(query);

        }

        public void ExplainQuery(string query)
        {
        }

        /// <summary>
        /// TrimEnd turns whitespace-only text into an empty string, which DoExecuteSqlQuery then
        /// ignores.
        /// </summary>
        public void ExecuteQuery()
        {
            string querystring = textEditor.QueryText.TrimEnd();
            ExecuteQuery(querystring);
        }

        /// <summary>
        /// A disabled Execute button means a run or a generation is in progress, or there is no
        /// provider, so the request is dropped. The log is cleared before the empty check, so an
        /// empty query still clears it.
        /// </summary>
        private void DoExecuteSqlQuery(string sqlQuery)
        {
            if (!btnExecuteAll.Enabled)
                return;
            if (queryWorker.IsBusy)
                return;

            logView.Rows.Clear();

            if (sqlQuery.Length == 0)
                return;

            // Execute stays disabled until RunWorkerCompleted calls ButtonAllEnabler(true).
            btnExecuteAll.Enabled = false;
            ClearOutputTabs();

            StatusInfo(0, "");
            tsbProgressBar.ColorTable = eProgressBarItemColor.Normal;
            totalResult = true;
            ResultCounter = 0;

            queryWorker.RunWorkerAsync(sqlQuery);
        }

        private void ButtonAllEnabler(bool enable)
        {
            btnExecuteAll.Enabled = enable;
            btnStopQuery.Enabled = !enable;

            btnGenerate.Enabled = enable;
        }

        /// <summary>
        /// Unlike ButtonAllEnabler, this leaves Stop as it is. GenerateContext and the engine
        /// finish handler use it around generation.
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
            tsbProgressBar.ColorTable = eProgressBarItemColor.Error;
            tsbProgressBar.Value = value;
            tsbProgressBar.Text = msg;
        }

        /// <summary>
        /// Checks are made in order DataTable, DataSet, Image, Control, chart flag, then anything
        /// else as a tree. So a Control flagged as a chart shows as a plain control. The tab for
        /// the last result is selected only through bLast, and the select parameter is not read
        /// here.
        /// </summary>
        public TabItem AddResultData(IFrameworkServiceProvider serviceProvider, BaseQueryInfo result, bool select,bool textOutput)
        {
            int index = resultTabControl.Tabs.Count;
            int rCi = ResultCounter + 1;
            TabItem tsti = new TabItem();

                // Single-result tabs are titled with result.Number, while DataSet tabs use a
                // running count that starts at ResultCounter + 1.
                if (result.Data is DataTable)
                {
                    tsti.Text = string.Format(titleFormat, result.Number);
                    OutputDataView tableEditor = new OutputDataView();
                    
                    
                    tableEditor.Dock = DockStyle.Fill;
                    tableEditor.InitControl(serviceProvider);
                    tableEditor.PopulateData(result.Data, result.Description,provider);
                    tsti.AttachedControl = tableEditor;

                    resultTabControl.Controls.Add(tableEditor);
                    resultTabControl.Tabs.Add(tsti);
                }
                else if (result.Data is DataSet)
                {
                    // One tab per table. For example, 3 tables with ResultCounter at 1 give
                    // "Result(2)", "Result(3)" and "Result(4)", and ResultCounter ends at 1 + 2 +
                    // 1 = 4. An empty DataSet adds no tab, and the unused first TabItem is
                    // returned.
                    DataSet ds = (DataSet)result.Data;
                    foreach (DataTable dataTable in ds.Tables)
                    {
                        tsti = new TabItem();
                        tsti.Text = string.Format(titleFormat, rCi);
                        OutputDataView tableEditor = new OutputDataView();
                        tableEditor.Dock = DockStyle.Fill;
                        tableEditor.InitControl(serviceProvider);
                        tableEditor.PopulateData(dataTable, result.Description, provider);
                        tsti.AttachedControl = tableEditor;

                        resultTabControl.Controls.Add(tableEditor);
                        resultTabControl.Tabs.Add(tsti);
                        rCi++;

                    }
                    ResultCounter += ds.Tables.Count - 1;
                }
                else if (result.Data is System.Drawing.Image)
                {
                    tsti.Text = string.Format(titleFormat, result.Number);

                    ImageVisualizer editor = new ImageVisualizer();
                    editor.Dock = DockStyle.Fill;
                    // Data must be a Bitmap here, because the cast throws for other Image types.
                    editor.VisualizeImage((Bitmap)result.Data);
                    tsti.AttachedControl = editor;

                    resultTabControl.Controls.Add(editor);
                    resultTabControl.Tabs.Add(tsti);
                }
                else if (result.Data is Control)
                {
                    tsti.Text = string.Format(titleFormat, result.Number);
                    Control editor = result.Data as Control;
                    editor.Dock = DockStyle.Fill;
                    tsti.AttachedControl = editor;

                    resultTabControl.Controls.Add(editor);
                    resultTabControl.Tabs.Add(tsti);
                }
                else if (result.Visualier == VisualizerType.Chart)
                {
                    // A result flagged as a chart must carry an IChartContainer, because the cast
                    // throws otherwise.
                    IChartContainer cchart = (IChartContainer)result.Data;
                    ChartVisualizer chart = new ChartVisualizer();
                    chart.VisualizeData(cchart);

                    tsti.Text = string.Format(titleFormat, result.Number);
                    chart.Dock = DockStyle.Fill;
                    tsti.AttachedControl = chart;

                    resultTabControl.Controls.Add(chart);
                    resultTabControl.Tabs.Add(tsti);
                }
                else
                {
                    // Any other non-null data, such as objects or lists, is shown as a tree.
                    tsti.Text = string.Format(titleFormat, result.Number);
                    TreeOutputDataView tree = new TreeOutputDataView();
                    tree.Dock = DockStyle.Fill;
                    tree.InitControl(serviceProvider);
                    tree.PopulateData(provider, result.Data, "");
                    tsti.AttachedControl = tree;

                    resultTabControl.Controls.Add(tree);
                    resultTabControl.Tabs.Add(tsti);


                }
            // This goes up once per call. The DataSet branch above adds the extra tables.
            ResultCounter++;
            return tsti;
        }

        /// <summary>
        /// First disposes every OutputDataView. The log tab's panel is not one, so it survives.
        /// Then it removes tabs from the end down to index 1: with 4 tabs it removes indices 3, 2
        /// and 1.
        /// </summary>
        public void ClearOutputTabs()
        {
            foreach (TabItem tabItem in resultTabControl.Tabs)
            {
                OutputDataView view = tabItem.AttachedControl as OutputDataView;
                if (view != null)
                {
                    view.Dispose();
                    view = null;
                }
            }
            int tabPageCount = resultTabControl.Tabs.Count;
            int i = tabPageCount;
            for (; i > 1; i--)
            {
                resultTabControl.Tabs.RemoveAt(i - 1);
            }
            resultTabControl.Refresh();
        }

        /// <summary>
        /// Keeps the first startIndex tabs and disposes and removes the rest from the end
        /// backwards, so the indices still to visit do not shift.
        /// </summary>
        public void ClearOnlyOutputTabs(int startIndex)
        {
            int tabPageCount = resultTabControl.Tabs.Count;

            int i = tabPageCount;
            for (; i > startIndex; i--)
            {
                TabItem tabItem = resultTabControl.Tabs[i - 1];
                OutputDataView view = tabItem.AttachedControl as OutputDataView;
                if (view != null)
                {
                    view.Dispose();
                    view = null;
                }

                resultTabControl.Tabs.RemoveAt(i - 1);
            }

        }

        /// <summary>
        /// Three cells, matching the type, info and line columns. The line cell holds "line/column"
        /// text that logView_CellClick parses back. Without CompilerErrorData, the info and line
        /// cells are empty.
        /// </summary>
        private void AddCompilerErrorResult(BaseQueryInfo result)
        {
            CompilerErrorData data = result.Data as CompilerErrorData;
            Color cForeColor = Color.Red;
             

                DataGridViewRow item = new DataGridViewRow();
                DataGridViewTextBoxCell cellType = new DataGridViewTextBoxCell();
                cellType.Value = result.QueryStatus.FirstName();
                item.Cells.Add(cellType);

                DataGridViewTextBoxCell cellInfo = new DataGridViewTextBoxCell();
                cellInfo.Value = data != null ? data.ErrorText : string.Empty;
                item.Cells.Add(cellInfo);
                cellInfo.ToolTipText = cellInfo.Value.ToString();

                DataGridViewTextBoxCell cellLeve = new DataGridViewTextBoxCell();
                cellLeve.Value = data != null ? data.Line + "/" + data.Column : string.Empty;
                item.Cells.Add(cellLeve);
                item.DefaultCellStyle.ForeColor = cForeColor;
                logView.Rows.Add(item);
            }


           
        

        /// <summary>
        /// Cancelled and Info rows stay black. The third cell has no value, so double-clicking an
        /// untagged row does nothing.
        /// </summary>
        private void AddQueryLog(BaseQueryInfo result, TabItem tabItem)
        {
            Color cForeColor = Color.Black;
            DataGridViewRow item = new DataGridViewRow();
            // The tab, or null, is kept so a double-click on the row can bring its result tab
            // forward.
            item.Tag = tabItem;

            switch (result.QueryStatus)
            {
                case QueryStatus.Info:
                    cForeColor = Color.Black;
                    break;
                case QueryStatus.Error:
                    cForeColor = Color.Red;
                    break;
                case QueryStatus.Success:
                    cForeColor = Color.Green;
                    break;
                case QueryStatus.Warning:
                    cForeColor = Color.Orange;
                    break;

            }

            DataGridViewTextBoxCell cellType = new DataGridViewTextBoxCell();
            cellType.Value = result.QueryStatus.FirstName();
            item.Cells.Add(cellType);

            DataGridViewTextBoxCell cellInfo = new DataGridViewTextBoxCell();
            cellInfo.Value = result.Description + " " + result.Message;
            item.Cells.Add(cellInfo);

            DataGridViewTextBoxCell cellLeve = new DataGridViewTextBoxCell();
            item.Cells.Add(cellLeve);
            item.DefaultCellStyle.ForeColor = cForeColor;
            logView.Rows.Add(item);
        }
        /// <summary>
        /// Colour depends on the type string. Any type other than Summary, Error or Warning, Info
        /// for example, stays black.
        /// </summary>
        private void Log(string type, string msg)
        {
            Color cForeColor = Color.Black;
            switch (type)
            {
                case "Summary":
                    cForeColor = Color.Green;
                    break;
                case "Error":
                    cForeColor = Color.Red;
                    break;
                case "Warning":
                    cForeColor = Color.Orange;
                    break;
            }
            DataGridViewRow item = new DataGridViewRow();
            DataGridViewTextBoxCell cellType = new DataGridViewTextBoxCell();
            cellType.Value = type;
            item.Cells.Add(cellType);

            DataGridViewTextBoxCell cellInfo = new DataGridViewTextBoxCell();
            cellInfo.Value = msg;
            item.Cells.Add(cellInfo);
            item.DefaultCellStyle.ForeColor = cForeColor;
            cellInfo.ToolTipText = cellInfo.Value.ToString();
            logView.Rows.Add(item);
        }
        /// <summary>
        /// Copies only when cells are selected. A clipboard failure is shown as an error dialog
        /// instead of being thrown.
        /// </summary>
        private void CopyData()
        {
            if (logView.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                try
                {
                    Clipboard.SetDataObject(logView.GetClipboardContent());
                }
                catch (System.Runtime.InteropServices.ExternalException exception)
                {
                    ims.ShowErrorDialog(exception);
                }
            }

        }

        /// <summary>
        /// Called on the worker thread while ExecuteQuery runs. ReportProgress passes the result to
        /// backWorker_ProgressChanged, which ignores the percentage of 10.
        /// </summary>
        public void sqe_OnResult(object sender, BaseQueryInfo reg)
        {
            queryWorker.ReportProgress(10, reg);
        }

        public void Step(QueryStatus result, int tstep)
        {
            StepBar(result, tstep);
        }
        #endregion



        #region File Methods
        /// <summary>
        /// The shield is raised for the whole open, error dialog included.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            contentOpenedShield = true;
            OpenFile();
            contentOpenedShield = false;
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Save passes CurrentFile, whereas Save As passes an empty path to the same SaveFile
            // call.
            SaveFile(false, CurrentFile, base.Title, textEditor.Filter, textEditor.FileExtension);
        }
        private void OpenFile()
        {
            try
            {
                textEditor.OpenFile();
            }
            catch (System.Exception e)
            {
                ims.ShowErrorDialog(e);
            }
        }
        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            SaveFile(false, string.Empty,base.Title,textEditor.Filter, textEditor.FileExtension);
        }
        #endregion

        /// <summary>
        /// Every dialog key goes to the text editor first, and the normal handling still follows.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            textEditor.KeyEventHandler(keyData);
            return base.ProcessDialogKey(keyData);
        }

        #region Clipboard Methods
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
        #endregion
        #region Toolbar Menu / Tool Events
        private void tsbRedo_Click(object sender, EventArgs e)
        {
            textEditor.Redo();
        }

        private void tsbUndo_Click(object sender, EventArgs e)
        {
            textEditor.Undo();
        }

        #endregion

        #region WorkArea Menu Events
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
            ClearOutputTabs();
        }


        #region Class Methods
        public void Delete()
        {
        }
        #endregion

        private void cmbFindText_Leave(object sender, EventArgs e)
        {
            textEditor.Focus();
        }

        #region findMenuItem

        /// <summary>
        /// An empty selection reaches DoExecuteSqlQuery, which clears the log and then stops.
        /// </summary>
        private void executeSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string querystring = textEditor.Selection;
            ExecuteSqlQuery(querystring);
        }

        /// <summary>
        /// The provider turns the selection into its explain command. Any exception, including one
        /// from a missing provider, is shown in a dialog.
        /// </summary>
        private void explainSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                {
                    string querystring = textEditor.Selection;
                    if (querystring.Length == 0)
                        return;
                    querystring = provider.GetExplainCommand(querystring);
                    ExecuteSqlQuery(querystring);
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }


        /// <summary>
        /// Writes the dock size into editorSettings on every resize after Init, which is how
        /// InitEditor can restore it next time.
        /// </summary>
        private void dockSiteOutput_SizeChanged(object sender, System.EventArgs e)
        {

            if (InitializeShield) return;

            if (editorSettings != null)
            {
                editorSettings.OutputHeight = dockSiteOutput.Height;
                editorSettings.OutputWidth = dockSiteOutput.Width;
            }
        }


        private void btnSearch_Click(object sender, EventArgs e)
        {
            textEditor.Find();
        }
        public void FindText()
        {
            UpdateComboBoxes();
            textEditor.FindNext();
        }
        private void UpdateComboBoxes()
        {
        }

        private void InitSearchedList()
        {
        }
        #endregion


        /// <summary>
        /// An empty string from the snippet dialog means nothing is appended.
        /// </summary>
        private void btnSnippets_Click(object sender, EventArgs e)
        {
   
            string newtContent = QueryEditorHelper.Snippets(this, ScriptName, QueryType.Script, editorService, ScriptExtension);
            if (newtContent != string.Empty)
                textEditor.AppendText(newtContent);
        }


        /// <summary>
        /// With onlySelection, only the selected text is saved as a snippet, even when that
        /// selection is empty.
        /// </summary>
        public void AddSelectionToSnippet(bool onlySelection)
        {
            string queryText = textEditor.QueryText;
            if (onlySelection) queryText = textEditor.SelectedText;

            QueryEditorHelper.AddToSnippet(this, ScriptName, ims, QueryType.Script, editorService, queryText, ScriptExtension);
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            GenerateContext();
        }


        /// <summary>
        /// The base version only prepares the UI: Execute and Generate are disabled, the log is
        /// cleared and the bar shows 5. lingEngine_OnFinishedEvent re-enables the buttons.
        /// </summary>
        public virtual void GenerateContext()
        {

            tsbProgressBar.ColorTable = eProgressBarItemColor.Normal;

            ButtonAllEnabler2(false);
            logView.Rows.Clear();
            StatusInfo(5, "Please wait...");
   
        }
        #region lingEngine Engine Events
        /// <summary>
        /// Empty messages and ones mentioning msl, csdl or ssdl are dropped without a log row or a
        /// bar update. A message containing "700" is logged as an error and turns the bar red, one
        /// containing "600" is a warning, and the rest are info.
        /// </summary>
        public void lingEngine_OnWorkEvent(object source, int step, string msg)
        {
            if (msg == string.Empty)
                return;


            if (msg.IndexOf("msl") != -1 || msg.IndexOf("csdl") != -1 || msg.IndexOf("ssdl") != -1)
                return;

            if (msg.IndexOf("700") != -1)
            {
                Log("Error", msg);
                tsbProgressBar.ColorTable = eProgressBarItemColor.Error;
            }
            else if (msg.IndexOf("600") != -1)
            {
                Log("Warning", msg);
                tsbProgressBar.ColorTable = eProgressBarItemColor.Normal;
            }
            else
                Log("Info", msg);

            StatusInfo(step, msg);

        }

        /// <summary>
        /// On failure, the bar shows the exception message in red at 100. On success, the engine's
        /// assembly at AssemblyPath is loaded into the editor for IntelliSense before the bar
        /// completes. Both paths re-enable Execute and Generate.
        /// </summary>
        public void lingEngine_OnFinishedEvent(object source, string msg, Exception exp)
        {
            if (exp != null)
            {

                Log("Error", exp.Message);

                StatusErrorInfo(100, exp.Message);
                ButtonAllEnabler2(true);

            }
            else
            {
                StatusInfo(90, "Loading IntelliSense...");
                textEditor.AddDotNetAssembly(queryEngine.AssemblyPath);

                Log("Info", msg);
                StatusInfo(100, "");
                ButtonAllEnabler2(true);
            }
        }

        

        #endregion

        private void logView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
                return;
            if (logView.Rows[e.RowIndex].Tag is TabItem)
            {
                TabItem tabItem = (TabItem)logView.Rows[e.RowIndex].Tag;
                resultTabControl.SelectedTab = tabItem;
            }
            else
            {
                DataGridViewCell cell = logView.Rows[e.RowIndex].Cells[2];
                if (cell.Value != null)
                {
                    try
                    {
                        string[] ar = cell.Value.ToString().Split('/');
                        int row = int.Parse(ar[0]);
                        int col = int.Parse(ar[1]);
                        textEditor.ScrollTo(row, col);
                    }
                    catch (System.Exception)
                    {

                    }
                }
            }
        }

        public void AddExternalReferences(string[] assFiles)
        {
            textEditor.AddExternalReferences(assFiles);
        }

        /// <summary>
        /// Returns whatever SaveFile reports, using the current file path.
        /// </summary>
        public virtual bool SaveEditor()
        {
            return SaveFile(false, CurrentFile, base.Title, textEditor.Filter, textEditor.FileExtension);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout. The bottom dock site holds resultTabControl with the log tab first. The
        /// log grid's double-click goes to logView_CellClick, and every toolbar button is wired to
        /// its click handler here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseScriptEditor));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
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
            this.panelDockContainer1.Controls.Add(this.resultTabControl);
            this.panelDockContainer1.DisabledBackColor = System.Drawing.Color.Empty;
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
            this.resultTabControl.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Document;
            this.resultTabControl.TabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Bottom;
            this.resultTabControl.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.resultTabControl.Tabs.Add(this.tabItemLog);
            // 
            // logTabPage
            // 
            this.logTabPage.Controls.Add(this.logView);
            this.logTabPage.DisabledBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.logTabPage, "logTabPage");
            this.logTabPage.Name = "logTabPage";
            this.logTabPage.Style.BackColor1.Color = System.Drawing.Color.FromArgb(253, 253, 254);
            this.logTabPage.Style.BackColor2.Color = System.Drawing.Color.FromArgb(157, 188, 227);
            this.logTabPage.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.logTabPage.Style.BorderColor.Color = System.Drawing.Color.FromArgb(146, 165, 199);
            this.logTabPage.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) | DevComponents.DotNetBar.eBorderSide.Top));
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
            this.logView.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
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
            this.miCopyLogOutput.Image = Cymevio.Database.Query.Images.CopyHS;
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
            this.barTop.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.barTop.TabStop = false;
            // 
            // btnExecuteAll
            // 
            this.btnExecuteAll.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExecuteAll.Image = Cymevio.Database.Query.Images.Execute;
            this.btnExecuteAll.Name = "btnExecuteAll";
            resources.ApplyResources(this.btnExecuteAll, "btnExecuteAll");
            this.btnExecuteAll.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // btnStopQuery
            // 
            this.btnStopQuery.Enabled = false;
            this.btnStopQuery.Image = Cymevio.Database.Query.Images.StopHS;
            this.btnStopQuery.Name = "btnStopQuery";
            resources.ApplyResources(this.btnStopQuery, "btnStopQuery");
            this.btnStopQuery.Click += new System.EventHandler(this.btnStopQuery_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.BeginGroup = true;
            this.btnOpen.Image = Cymevio.Database.Query.Images.open_document16;
            this.btnOpen.Name = "btnOpen";
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = Cymevio.Database.Query.Images.save;
            this.btnSave.Name = "btnSave";
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnUndo
            // 
            this.btnUndo.BeginGroup = true;
            this.btnUndo.Image = Cymevio.Database.Query.Images.Edit_UndoHS;
            this.btnUndo.Name = "btnUndo";
            resources.ApplyResources(this.btnUndo, "btnUndo");
            this.btnUndo.Click += new System.EventHandler(this.tsbUndo_Click);
            // 
            // btnRedo
            // 
            this.btnRedo.Image = Cymevio.Database.Query.Images.Edit_RedoHS;
            this.btnRedo.Name = "btnRedo";
            resources.ApplyResources(this.btnRedo, "btnRedo");
            this.btnRedo.Click += new System.EventHandler(this.tsbRedo_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.BeginGroup = true;
            this.btnCopy.Image = Cymevio.Database.Query.Images.CopyHS;
            this.btnCopy.Name = "btnCopy";
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // btnPaste
            // 
            this.btnPaste.Image = Cymevio.Database.Query.Images.PasteHS;
            this.btnPaste.Name = "btnPaste";
            resources.ApplyResources(this.btnPaste, "btnPaste");
            this.btnPaste.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // btnClearTabs
            // 
            this.btnClearTabs.BeginGroup = true;
            this.btnClearTabs.Image = Cymevio.Database.Query.Images.cleanup16_h;
            this.btnClearTabs.Name = "btnClearTabs";
            resources.ApplyResources(this.btnClearTabs, "btnClearTabs");
            this.btnClearTabs.Click += new System.EventHandler(this.ClearTabs_Click);
            // 
            // btnFind
            // 
            this.btnFind.BeginGroup = true;
            this.btnFind.Image = Cymevio.Database.Query.Images.FindHS;
            this.btnFind.Name = "btnFind";
            resources.ApplyResources(this.btnFind, "btnFind");
            this.btnFind.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnSnippets
            // 
            this.btnSnippets.BeginGroup = true;
            this.btnSnippets.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSnippets.Image = Cymevio.Database.Query.Images.Script_16x16;
            this.btnSnippets.Name = "btnSnippets";
            resources.ApplyResources(this.btnSnippets, "btnSnippets");
            this.btnSnippets.Click += new System.EventHandler(this.btnSnippets_Click);
            // 
            // btnGenerate
            // 
            this.btnGenerate.BeginGroup = true;
            this.btnGenerate.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnGenerate.Image = Cymevio.Database.Query.Images.Generate_16x16;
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
            this.textEditor.Content = "";
            this.textEditor.ContentChanged = false;
            this.textEditor.CurrentFile = "";
            resources.ApplyResources(this.textEditor, "textEditor");
            this.textEditor.Name = "textEditor";
            // 
            // BaseScriptEditor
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
            this.Name = "BaseScriptEditor";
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
    }
}
