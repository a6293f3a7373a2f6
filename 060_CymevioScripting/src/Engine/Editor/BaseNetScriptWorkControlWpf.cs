using Cymevio.Scripting.Framework;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework.Settings;
using Cymevio.Common.Gui;
using Cymevio.Common.Wpf;
using GuiUtil = Cymevio.Common.Wpf.GuiUtil;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Database.Shared.Win.Editor;
using Cymevio.Database.Objects;
using Cymevio.Shared.Wpf.Editor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Shapes;


namespace Cymevio.Scripting.Engine.Editor
{
    using Language = Cymevio.Language.Framework.Language;
    public partial class BaseNetScriptWorkControlWpf : BaseWorkControlWpf, IQueryEditor
    {
        public Cymevio.Common.Framework.Services.IFileSystem _fileSys;
        public bool SynchExecute = true;
        public string DataSourceName = String.Empty;
        public OutputViewerWpf _outputViewer;

        private string _FileExtension = "";
        private string _FileFilter = "*.*";

        public IScriptEngine ScriptEngine;

        public bool IsNewFile
        {
            get;
            set;
        }

        public string FileExtension
        {
            get
            {
                return _FileExtension;
            }
 
            set
            {
                _FileExtension = value;
                this.textEditor.FileExtension = FileExtension;
            }
        }


        public string FileFilter
        {
            get
            {
                return _FileFilter;
            }

            set
            {
                _FileFilter = value;
                textEditor.Filter = value;
            }
        }
        private bool InitializeShield;

        public int TotalCommand = 1;

        public string ScriptName = "Common";
        private EditorSettings _editorSettings;

        public Cymevio.Language.Framework.Language ScriptLanguage;


        public BaseNetScriptWorkControlWpf()
        {
            this.InitializeComponent();
            this.textEditor.TextEditorViewModel.PropertyChanged += new PropertyChangedEventHandler(TextEditorViewModel_PropertyChanged);
            // The first output tab is selected as the initial view.
            this.outputViewer.SelectTab(0);
            ModuleName = "Scripts";
        }

        public Cymevio.Business.Framework.IDataSetProvider DataSetProvider;

        public ConnectionData cd;

        public override void InitControl(Cymevio.Business.Framework.BaseModule module, ConnectionData cd, System.Windows.Forms.Form parent, IDockContainerItem dockItem, IFrameworkServiceProvider ifsp, Cymevio.Business.Data.Base.ProjectItem pitem, object hint)
        {
            InitBaseControl(parent, cd, dockItem, ifsp, pitem, hint);

            outputViewer.InitControl(ifsp, mainService, cd);
            outputViewer.TextEditor = textEditor;
            textEditor.cd = cd;
            this.cd = cd;
            // InitializeShield stays true until EndEditorInit returns, so size handlers can ignore
            // layout changes made during setup.
            InitializeShield = true;

            editorService = ifsp.GetService<IEditorService>();
            _fileSys = ifsp.GetService<IFileSystem>();
            parentFrame = editorService.ParentFrame;
            _editorSettings = editorService.EditorSettings;

            // BeginEditorInit and EndEditorInit are empty hooks around InitEditor and the initial
            // content, for derived editors to override.
            BeginEditorInit();
            InitEditor(parent, cd, editorService, ifsp);

            if (hint != null)
            {
                // A ProjectItem hint supplies its Data as the initial text; any other hint uses
                // its ToString().
                string tsql = hint is Cymevio.Business.Data.Base.ProjectItem ? ((Business.Data.Base.ProjectItem)hint).Data.ToString() : hint.ToString();
                SetContent(tsql);
            }
            EndEditorInit();
            InitializeShield = false;
        }

        public virtual void InitEditor(System.Windows.Forms.Form parent, ConnectionData cd, IEditorService editorService, IFrameworkServiceProvider ifsp)
        {
            this.ModuleName = "Scripts";
            this.ifsp = ifsp;
            _editorSettings = editorService.EditorSettings;
            if (cd != null)
                DbProvider = cd.DbProvider;

            iapp = ifsp.GetService<IApplicationService>();
            _fileSys = ifsp.GetService<IFileSystem>();
            textEditor.InitEditor(parent, iapp, cd, _editorSettings, this);
            textEditor.OnCaretPositionChanged += new ScriptEditorWpf.CaretPositionChangedHandler(textEditor_OnCaretPositionChanged);
            btnStopQuery.IsEnabled = false;
            btnExecuteAll.IsEnabled = true;
            lbConnInfo.Content = cd != null ? cd.ConnectionName : "";
            this.TextEditor = textEditor;

            textEditor.Filter = FileFilter;
            textEditor.FileExtension = FileExtension;
        }

        void textEditor_OnCaretPositionChanged(int ln, int col, int ch)
        {
            // The caret position text is stored in the splitter's DataContext for display.
            gridSplitter.DataContext = "Line:" + ln.ToString() + " Column: " + col.ToString();
        }

        public string Content
        {
            get
            {
                return textEditor.TextContent;
            }
            set
            {
                textEditor.TextContent = value;
            }
        }

        public ScriptEditorWpf TextEditor
        {
            get
            {
                return textEditor;
            }
            set
            {
                textEditor = value;
                // Replacing the editor subscribes the dirty tracking to the new view model as
                // well.
                this.textEditor.TextEditorViewModel.PropertyChanged += new PropertyChangedEventHandler(TextEditorViewModel_PropertyChanged);

            }
        }


        public override void IsDirtySet(bool IsDirty)
        {
            // The value is only written when it differs, so the PropertyChanged handler does not
            // echo the same IsDirty value back.
            if (textEditor.TextEditorViewModel.IsDirty != IsDirty)
            {
                textEditor.TextEditorViewModel.IsDirty = IsDirty;
            }
        }

        void TextEditorViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsDirty is mirrored from the editor view model into the control.
            if (e.PropertyName == "IsDirty")
            {
                IsDirty = textEditor.TextEditorViewModel.IsDirty;
            }
        }

        public virtual void InitLanguage(Language scriptLang)
        {
            ScriptLanguage = scriptLang;
            textEditor.InitLanguage(scriptLang);
        }
        public virtual void InitSyntaxHighlighting(string xshdFile)
        {
            textEditor.InitSyntaxHighlighting(xshdFile);
        }

        public virtual void AddAssembly(string assPath)
        {
            textEditor.AddAssembly(assPath);
        }

        public virtual void AddExternalReferences(string[] assPath)
        {
            textEditor.AddExternalReferences(assPath);
        }

        public override void SetFocus()
        {
            textEditor.SetFocus();
        }

        public virtual void BeginEditorInit()
        {
        }

        public virtual void InitScriptEngine(ScriptEngineType engineType, Cymevio.Language.Framework.Language lang, bool initScriptEngine)
        {
            // The factory-created engine is passed through the overload below, so both paths
            // attach the same handlers.
            ScriptEngine = ScriptEngineFactory.CreateEngine(engineType, lang, mainService, this.projectService, this.DbProvider);
            InitScriptEngine(ScriptEngine, lang, initScriptEngine);
        }
        public virtual void InitScriptEngine(IScriptEngine scriptEngine, Cymevio.Language.Framework.Language lang, bool initScriptEngine)
        {
            ScriptEngine = scriptEngine;
            // Progress and completion handlers are attached on every call, so each engine instance
            // passed here gets them.
            ScriptEngine.ExecuteWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ProgressChanged);
            ScriptEngine.ExecuteWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
            textEditor.InitLanguage(lang);
            // References are extracted from the text that is current at this moment, so content
            // set afterwards is not scanned.
            List<string> refs = ScriptingHelper.ExtractReferences(Content);
            textEditor.AddExternalReferences(refs.ToArray());
        }

        public virtual void EndEditorInit()
        {
        }

        public void AddCommand(string cmdName, string cmdTitle, System.Windows.Controls.Image img)
        {
            System.Windows.Controls.Button cmd = new System.Windows.Controls.Button();
            cmd.Click += new System.Windows.RoutedEventHandler(Command_Click);
            cmd.ToolTip = cmdTitle;
            cmd.Name = cmdName;
            // Name and Tag both hold cmdName, so a Command_Click override can tell the buttons
            // apart.
            cmd.Tag = cmdName;
            cmd.BorderThickness = new System.Windows.Thickness(0);
            cmd.Background = System.Windows.Media.Brushes.Transparent;
            cmd.Width = 24;
            cmd.Height = 24;
            cmd.Padding = new System.Windows.Thickness(0);
            cmd.Margin = new System.Windows.Thickness(5, 0, 5, 0);
            cmd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            /**Bild muss mit 16 x 16 daher muss es nachtraeglich in der groesse veraendert werden*/
            img.Width = 16;
            img.Height = 16;
            System.Windows.Controls.StackPanel sp = new System.Windows.Controls.StackPanel();
            sp.Orientation = System.Windows.Controls.Orientation.Horizontal;
            sp.Margin = new System.Windows.Thickness(0, 0, 0, 0);
            sp.Width = 20;
            sp.Height = 20;
            sp.Children.Add(img);
            cmd.Content = sp;
            toolbar.Children.Add(cmd);
        }

        public virtual void Command_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        public bool ContentChanged
        {
            get
            {
                return textEditor.ContentChanged;
            }
            set
            {
                textEditor.ContentChanged = value;
            }
        }

        public void DocumentChanged(string fileName)
        {
            base.DocumentChanged(fileName, textEditor.ContentChanged);
        }

        public void SetContent(string text)
        {
            textEditor.SetContent(text);
        }

        public string TextContent
        {
            set
            {
                SetContent(value);
            }
            get
            {
                return textEditor.TextContent;
            }
        }

        public void OnConnection(ConnectionData provider)
        {
            // A FILE provider counts as not connected, so Execute is disabled for it as well as
            // for null.
            bool isConnected = provider != null && provider.ProviderType != Cymevio.Database.Provider.ProviderType.FILE;
            textEditor.OnConnection(provider);
            btnExecuteAll.IsEnabled = isConnected;
            DbProvider = provider != null ? provider.DbProvider : null;
            // ScriptEngine must already be created through InitScriptEngine before a connection
            // change arrives.
            this.ScriptEngine.DbProvider = DbProvider;
        }


        public override void OpenFile(string filePath, Stream fileStream)
        {
            textEditor.CurrentFile = filePath;
            Stream fs = fileStream;
            // The stream is rewound so the whole file is read as UTF-8. The text is appended to
            // the existing content rather than replacing it.
            fs.Position = 0;
            using (StreamReader reader = new StreamReader(fs, System.Text.Encoding.UTF8))
            {
                string content = reader.ReadToEnd();
                textEditor.AppendText(content);
            }
        }

        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs pce)
        {
            BaseQueryInfo qi = pce.UserState as BaseQueryInfo;

            // Only BaseQueryInfo payloads are handled; any other user state, including plain
            // string messages, is ignored.
            if (qi == null || pce.UserState is string)
                return;
            int id;
            CompilerErrorData cd;
            if (qi.EventDataType == QueryResultType.Query)
            {
                // id holds the expected total, so a result counts as the last one only when its Id
                // equals TotalCommand.
                id = TotalCommand;
                if (qi.QueryStatus == QueryStatus.Cancel)
                {
                    this.outputViewer.AddQueryLog(qi, null);
                }

                cd = qi.Value as CompilerErrorData;
                if (cd != null)
                {
                    // Compiler errors are shown as "number:text", or as the text alone when there
                    // is no error number.
                    qi.Description = cd.ErrorNumber + ":" + cd.ErrorText;
                    if (cd.ErrorNumber == String.Empty)
                        qi.Description = cd.ErrorText;
                    qi.LineColumn = cd.Line + "/" + cd.Column;
                    // A line of -1 means the error has no source position, so the line/column cell
                    // is left empty.
                    if (cd.Line == -1)
                    {
                        qi.LineColumn = "";
                    }
                }
                else if (qi.Value != null && qi.QueryStatus != Cymevio.Database.Query.QueryStatus.Error)
                {
                    this.outputViewer.AddQueryResult(qi, (id == qi.Id));
                }

                outputViewer.AddQueryLog(qi, null);
                StepBar(qi.QueryStatus, qi.Id);
                return;
            }

            TotalEventArgs tea = qi.TotalInfo;

            // At the start of a run the counters are reset and TotalCommand is taken from the
            // engine, with a minimum of 1 so StepBar never divides by zero.
            if (tea.Status == QueryProcessStatus.Start)
            {
                lbError.Content = 0;
                lbSuccess.Content = 0;
                this.TotalCommand = tea.TotalCounter;
                if (TotalCommand < 1)
                    TotalCommand = 1;
            }
            else if (tea.Status == QueryProcessStatus.Stop)
            {
                lbError.Content = tea.ErrorCounter;
                lbSuccess.Content = tea.SuccessCounter;
                outputViewer.AddLog("Summary", tea.Message, string.Empty);
            }
        }



        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A worker exception is only logged; in every case the buttons are then switched back
            // to the idle state.
            if (e.Error != null)
            {
                string err = e.Error.ToString();
                outputViewer.AddLog("Error", err);
            }
            else if (e.Result != null)
            {
                BaseQueryInfo qi = e.Result as BaseQueryInfo;
                // A result that is not a BaseQueryInfo is wrapped in one so the output viewer can
                // display it.
                if (qi == null)
                {
                    qi = new BaseQueryInfo();
                    qi.Value = e.Result;
                }
                outputViewer.AddQueryResult(qi, true);
            }

            btnStopQuery.IsEnabled = false;
            btnExecuteAll.IsEnabled = true;
            var lastTabItem=(System.Windows.Controls.TabItem)outputViewer.Tabs[outputViewer.Tabs.Count-1];
            outputViewer.SelectedTab = lastTabItem;
        }


        public void StepBar(QueryStatus result, int id)
        {
            // TotalCommand is the divisor below, so it is clamped to at least 1 to avoid a
            // division by zero.
            if (TotalCommand < 1)
                TotalCommand = 1;
            // Progress is a whole percentage of the commands finished so far. For example, id 3 of
            // TotalCommand 12 gives (100*3)/12 = 25. The multiplication comes before the division
            // so integer division does not truncate to 0.
            int step = (100 * id) / TotalCommand;

            if (result == Cymevio.Database.Query.QueryStatus.Error)
            {
                StatusInfoError("", step);
            }
            else
            {
                StatusInfoSuccess("", step);
            }
        }



        private void btnExecute_Click(object sender, RoutedEventArgs e)
        {
            ExecuteScript();
        }


        private void btnStopQuery_Click(object sender, RoutedEventArgs e)
        {
            // Cancel only sends the stop request; the buttons are reset here without waiting for
            // the worker to finish.
            ScriptEngine.Cancel();
            btnExecuteAll.IsEnabled = true;
            btnStopQuery.IsEnabled = false;
        }

        public void ExecuteScript()
        {
            // A non-empty selection takes precedence over the whole document.
            if (textEditor.SelectedText != String.Empty)
                ExecuteScript(textEditor.SelectedText);
            else
                ExecuteScript(textEditor.TextContent);
        }

        public void ExecuteScript(string script)
        {
            // Execute is disabled while a run is active, and also by OnConnection when there is no
            // usable connection, so this check blocks both re-entry and running without a
            // provider.
            if (btnExecuteAll.IsEnabled == false)
                return;
            // The log is cleared before the empty check, so an empty script still clears the
            // previous log without starting anything.
            outputViewer.ClearLogRows();

            if (script.Length == 0) return;
            btnStopQuery.IsEnabled = true;
            btnExecuteAll.IsEnabled = false;

            this.outputViewer.ClearOutputTabs();


            StatusInfoInit(0);
           List<DataSet> datasets = null;
           // Datasets are only supplied when a DataSetProvider has been set; otherwise the engine
           // receives null.
           if (DataSetProvider != null)
               datasets = DataSetProvider.GetDataSetList(null, DataSourceName, null);
            if (SynchExecute)
            {
                ScriptEngine.ExecuteScriptSynch(DbProvider, datasets, null, script, null);
            }
            else
            {
                this.ScriptEngine.ExecuteScript(this.DbProvider, datasets, script, null);
            }

            // A synchronous run has already finished here, so the buttons are restored
            // immediately. An asynchronous run restores them in backWorker_RunWorkerCompleted
            // instead.
            if (SynchExecute)
            {
                btnExecuteAll.IsEnabled = true;
                btnStopQuery.IsEnabled = false;
            }
        }

        public void ExplainScript(string script)
        {
        }

        private void StatusInfoInit(int total)
        {
            tsbProgressBar.Value = 0;

            tsbProgressBar.Foreground = System.Windows.Media.Brushes.Gray;
        }

        private void StatusInfoSuccess(string msg, int step)
        {
            tsbProgressBar.Value = step;

            // Once any step has turned the bar red, later successful steps keep it red for the
            // rest of the run. Only StatusInfoInit resets it to gray.
            if (tsbProgressBar.Foreground != System.Windows.Media.Brushes.Red)
                tsbProgressBar.Foreground = System.Windows.Media.Brushes.Green;
        }

        //This is a step that failed
        private void StatusInfoError(string msg, int step)
        {
            tsbProgressBar.Value = step;
            tsbProgressBar.Foreground = System.Windows.Media.Brushes.Red;
        }

        public void Step(QueryStatus result, int tstep)
        {
            StepBar(result, tstep);
        }


        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            SaveFile(false, FilePath, Title, FileFilter, FileExtension);
        }

        public virtual void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string[] files = GuiUtil.OpenFile(null, FileFilter, FileExtension, false);
                // An empty array means the dialog was cancelled, and nothing changes.
                if (files.Length > 0)
                {
                    string filename1 = files[0];
                    textEditor.OpenFile(filename1);

                    Title = System.IO.Path.GetFileName(filename1);
                    FilePath = filename1;
                    // An opened file is flagged as extern and keeps its own path as FilePath.
                    IsNewFile = true;
                    IsExternFile = true;
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        public bool IsExternFile { get; set; }

        private void btnSaveAs_Click(object sender, RoutedEventArgs e)
        {
            SaveFile(false, string.Empty, Title, FileFilter, FileExtension);
        }

        public override bool Save()
        {
            return SaveFile(false, FilePath, Title, FileFilter, FileExtension);
        }

        public bool SaveFile(bool savelocal, string filePath, string name, string filter, string ext)
        {
            try
            {
                ProjectItem.Data = textEditor.TextContent;
                // The title shown afterwards is whatever the file system returns for the saved
                // item.
                Title = _fileSys.Save<string>(ProjectItem);
                // The dirty state and the content-changed flag are both cleared so the editor and
                // the host agree after a save.
                IsDirty = false;
                IsNewFile = false;
                textEditor.ContentChanged = false;
                textEditor.CurrentFile = FilePath;
                return true;
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
                return false;
            }
        }

        public virtual void btnSqlHelp_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.w3schools.com/sql");
            }
            catch (Exception)
            {
            }
        }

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

        private void tsbRedo_Click(object sender, RoutedEventArgs e)
        {
            textEditor.Redo();
        }

        private void tsbUndo_Click(object sender, RoutedEventArgs e)
        {
            textEditor.Undo();
        }

        private void copyToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            textEditor.Copy();
        }

        private void pasteToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            textEditor.Paste();
        }

        private void cutToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            textEditor.Cut();
        }

        private void selectAllToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            textEditor.SelectAll();
        }

        private void btnClearTabs_Click(object sender, RoutedEventArgs e)
        {
            outputViewer.ClearOutputTabs();
        }

        public void Delete()
        {
        }

        private void cmbFindText_Leave(object sender, RoutedEventArgs e)
        {
            this.textEditor.Focus();
        }


        private void ExecuteQueryedToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            string script = textEditor.Selection;
            ExecuteScript(script);
        }

        private void explainSelectedToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string script = textEditor.Selection;
                // An empty selection produces no explain command and runs nothing.
                if (script.Length == 0) return;
                // The provider wraps the selected text in its own explain syntax, and the result
                // runs through the normal execute path.
                string explaintext = DbProvider.GetExplainCommand(script);
                ExecuteScript(explaintext);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }


        private void dockSiteOutput_SizeChanged(object sender, RoutedEventArgs e)
        {
            if (InitializeShield)
                return;
        }

        private void btnFind_Click(object sender, RoutedEventArgs e)
        {
            textEditor.Find();
        }

        public void FindText()
        {
            textEditor.FindNext();
        }

        private void btnScripts_Click(object sender, RoutedEventArgs e)
        {
            var sqlFile = QueryEditorHelper.Snippets(null, mainService, 
                                                     DbProvider, ScriptName, 
                                                     editorService, FileExtension);
            // An empty string from the snippet dialog means nothing was chosen.
            if (sqlFile != string.Empty)
                textEditor.AppendText(sqlFile);
        }

        public void AddSelectionToSnippet(bool onlySelection)
        {
            string snip = textEditor.TextContent;
            // When onlySelection is set, only the selected text is stored; otherwise the whole
            // document is stored.
            if (onlySelection)
                snip = textEditor.SelectedText;
            QueryEditorHelper.AddToSnippet(null, mainService, DbProvider, ScriptName, ims, editorService, snip, FileExtension);
        }

        public override void Dispose()
        {
            DisposeResourcen();
        }

        public void DisposeResourcen()
        {
            if (ScriptEngine != null)
            {

                // The engine is cancelled before it is disposed, so a running worker is asked to
                // stop first.
                ScriptEngine.Cancel();
                ((IDisposable)ScriptEngine).Dispose();
            }
            if (textEditor != null)
            {
                try
                {
                    textEditor.Dispose();
                    this.textEditor = null;
                }
                catch (Exception)
                {
                }
            }

            // Only tabs that are TableDataView instances hold resources to dispose; all tabs are
            // removed afterwards.
            foreach (var oTab in outputViewer.Tabs)
            {
                var tableDataView = oTab as TableDataView;
                if (tableDataView != null)
                {
                    tableDataView.Dispose();
                    tableDataView = null;
                }
            }
            outputViewer.Tabs.Clear();
            GC.Collect();
        }
    }
}
