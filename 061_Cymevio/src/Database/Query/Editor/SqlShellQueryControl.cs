/*
 * Runs an interactive SQL shell. Each command typed at the shell prompt, or the shell's whole
 * text, runs on a BackgroundWorker through a SqlQueryEngine. The engine's result events are passed
 * back to the UI thread with ReportProgress. There they become result tabs with OutputDataView
 * grids, rows in the log grid, and progress bar steps. Runs share several pieces of state:
 * ResultCounter (result tabs filled so far), TotalCommand (commands announced by the engine) and
 * totalResult (whether any error has occurred). Init must run before anything executes, because it
 * creates the engine and the worker.
 */
namespace Cymevio.Database.Query.Editor {
    using System;
    using DevComponents.DotNetBar;
    using Framework.Services;
    using Cymevio.Common.Framework.Services;
    using Cymevio.Common.Framework;
    using Cymevio.Common.Framework.Settings;
    using Cymevio.Common.Shell;
    using System.ComponentModel;
    using Cymevio.Common.Utility;
    using Cymevio.Database.Provider;
    using Cymevio.Common.Framework.Query;
    using Cymevio.Language.Framework;
    using Cymevio.Language.Extensions;
    using System.Windows.Forms;
    using System.Data;
    using Cymevio.Database.Query.Engine;

    public partial class SqlShellQueryControl : BaseQueryControl, Shared.Win.Editor.IQueryEditor {

        const string sqlFilter = "SQL Script File (*.sql)|*.sql";

        /// <summary>
        /// Calls base.Init first, then sets up the editor. InitializeShield stays true while
        /// InitEditor resizes the output dock site, so dockSiteOutput_SizeChanged does not write
        /// those start-up sizes back into the settings. The provider must not be null here, because
        /// its ProviderType is read to build the prompt.
        /// </summary>
        public override void Init(Form parent, DatabaseProvider provider, DockContainerItem docItem, IFrameworkServiceProvider serviceProvider, string filePath, string content) {
            base.Init(parent, provider, docItem, serviceProvider, filePath, content);
            editorService = ifsp.GetService<IEditorService>();
            fileSys = serviceProvider.GetService<IFileSystem>();
            InitializeShield = true;
            editorService = editorService;
            editorSettings = editorService.EditorSettings;
            InitEditor(parent, provider, editorService, serviceProvider);
            // Each command entered at the prompt goes through ExecuteQuery(string), so it meets
            // the same guards as the toolbar button.
            textEditor1.CommandEntered += new EventCommandEntered(textEditor1_CommandEntered);
            InitializeShield = false;
            textEditor1.Prompt = provider.ProviderType.FirstName() + ">";
        }

        void textEditor1_CommandEntered(object sender, CommandEnteredEventArgs e) {
            this.ExecuteQuery(e.Command);
        }

        /// <summary>
        /// Called from Dispose after the designer components are released. It unhooks and disposes
        /// the engine, the shell control and the worker handlers, then disposes the grids attached
        /// to the result tabs before clearing the tab control.
        /// </summary>
        public void DisposeResourcen() {
            if(queryEngine != null) {
                queryEngine.Dispose();
                queryEngine.OnQueryResult -= new Cymevio.Database.Query.Engine.BaseQueryEngine.QueryResult<Cymevio.Database.Objects.BaseQueryInfo>(sqe_OnResult);
                queryEngine = null;
            }
            if(textEditor1 != null) {
                textEditor1.CommandEntered -= new EventCommandEntered(textEditor1_CommandEntered);
                textEditor1.Dispose();
                textEditor1 = null;
            }
            if(queryWorker != null) {
                queryWorker.ProgressChanged -= new ProgressChangedEventHandler(backWorker_ProgressChanged);
                queryWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
                queryWorker.Dispose();
            }
            // The log tab's attached control is a TabControlPanel, not an OutputDataView, so the
            // cast yields null and that tab is skipped here.
            foreach(TabItem tabItem in resultTabControl1.Tabs) {
                Cymevio.Database.Shared.Win.DataView.OutputDataView outputDataView = tabItem.AttachedControl as Cymevio.Database.Shared.Win.DataView.OutputDataView;
                if(outputDataView != null) {
                    outputDataView.Dispose();
                    outputDataView = null;
                }
            }
            resultTabControl1.Tabs.Clear();
            resultTabControl1.Controls.Clear();
        }

        /// <summary>
        /// Stores the services and provider, creates the query engine for the provider, subscribes
        /// to its results and builds the background worker. Execution is enabled only for a
        /// non-null provider whose type is not DataSet, and the query builder button follows that
        /// state. The IntelliSense toggle is hidden once the trial has expired.
        /// </summary>
        public void InitEditor(Form parent, DatabaseProvider provider, IEditorService editorService, IFrameworkServiceProvider serviceProvider) {
            ifsp = serviceProvider;
            editorSettings = editorService.EditorSettings;
            this.provider = provider;
            iapp = serviceProvider.GetService<IApplicationService>();
            fileSys = serviceProvider.GetService<IFileSystem>();
            queryEngine = new Cymevio.Database.Query.Engine.SqlQueryEngine(provider);

            queryEngine.OnQueryResult += new Cymevio.Database.Query.Engine.BaseQueryEngine.QueryResult<Cymevio.Database.Objects.BaseQueryInfo>(sqe_OnResult);
            InitBackWorker();
            tsbProgressBar.ColorTable = eProgressBarItemColor.Normal;
            tsbProgressBar.Step = 1;

            btnExecuteAll.Enabled = provider != null && (provider.ProviderType != ProviderType.DataSet) ? true : false;
            this.btnQeryBuilder.Enabled = this.btnExecuteAll.Enabled;
            this.btnEnableInteli.Visible = !iapp.TrialExpired();

            ims = serviceProvider.GetService<IMessageService>();
            repService = serviceProvider.GetService<IReportService>();
            InitSearchedList();

            // The stored output height is used only when it is above 100, and it is clamped to the
            // control's height. For example, 300 with a control height of 250 gives 250, and 80
            // gives 100. The width is applied only when it is above 100 and differs from the
            // current width.
            if(editorSettings.OutputHeight > 100) {
                if(editorSettings.OutputHeight < this.Height) dockSiteOutput.Height = editorSettings.OutputHeight; else dockSiteOutput.Height = this.Height;
            }
            else dockSiteOutput.Height = 100;
            if(editorSettings.OutputWidth > 100 && dockSiteOutput.Width != editorSettings.OutputWidth) {
                dockSiteOutput.Width = editorSettings.OutputWidth;
            }
        }

        public override void SetFocus() {
            this.textEditor1.SetFocus();
        }

        /// <summary>
        /// These handlers pass the log grid to the base class overloads, which do the copying and
        /// click work.
        /// </summary>
        public void copyLogView_Click(object sender, EventArgs e) {
            copyLogView_Click(logView1, sender, e);
        }

        public void copyAllLogView_Click(object sender, EventArgs e) {
            base.copyAllLogView_Click(logView1, sender, e);
        }

        public void logView_CellClick(object sender, DataGridViewCellEventArgs e) {
            logView_CellClick(logView1, sender, e);
        }

        /// <summary>
        /// Re-applies the enable rule from InitEditor for the new provider and hands that provider
        /// to the engine. The engine must already exist, so InitEditor has to have run.
        /// </summary>
        public void OnConnection(Cymevio.Database.Provider.DatabaseProvider provider) {
            this.btnExecuteAll.Enabled = provider != null && (provider.ProviderType != ProviderType.DataSet) ? true : false;
            this.btnQeryBuilder.Enabled = this.btnExecuteAll.Enabled;
            this.provider = provider;
            queryEngine.SetProvider(provider);
        }

        public string QueryText {
            get {
                return this.textEditor1.QueryText;
            }
        }

        public void DocumentChanged(string fileName) {
        }

        public string Content {
            get {
                return textEditor1.QueryText;
            }
            set {
                textEditor1.SetContent(value);
            }
        }

        /// <summary>
        /// Progress reporting must be on, because every engine result reaches the UI through
        /// ReportProgress. Cancellation support lets the stop button call CancelAsync.
        /// </summary>
        public void InitBackWorker() {
            this.queryWorker = new BackgroundWorker();
            this.queryWorker.WorkerReportsProgress = true;
            this.queryWorker.WorkerSupportsCancellation = true;
            this.queryWorker.DoWork += new DoWorkEventHandler(backWorker_DoWork);
            this.queryWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
            this.queryWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ProgressChanged);
        }

        /// <summary>
        /// Runs on the UI thread for each result that sqe_OnResult reports. A Data item creates or
        /// reuses a result tab only when it carries data, but it always adds a log row. That row is
        /// linked to the tab, which may be null. When Number equals TotalCommand, the item is the
        /// last one and its tab is selected. Other items carry totals: Start sets TotalCommand, and
        /// StepBar later divides by it, so Start has to arrive before any data item.
        /// </summary>
        void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs pce) {
            Cymevio.Database.Objects.BaseQueryInfo regMulti = (Cymevio.Database.Objects.BaseQueryInfo)pce.UserState;
            if(regMulti.dataType == Cymevio.Database.Query.QueryDataType.Data) {
                Cymevio.Database.Objects.BaseQueryInfo qir = regMulti;
                bool lastOne = this.TotalCommand == qir.Number;
                DevComponents.DotNetBar.TabItem tabItem = null;
                if(qir.Data != null) {
                    tabItem = AddQueryResultData(ifsp, qir.Data, "", qir.Description, qir.Number, lastOne, textOutput);
                }
                AddQueryLog(logView1, qir, tabItem);
                StepBar(qir.QueryStatus, qir.Number);
            }
            else {
                Cymevio.Database.Query.Engine.TotalEventArgs totalInfo = regMulti.totalInfo;
                if(totalInfo.Status == Cymevio.Database.Query.QueryProcessStatus.Start) {
                    this.TotalCommand = totalInfo.TotalCounter;
                }
                else if(totalInfo.Status == Cymevio.Database.Query.QueryProcessStatus.Error) {
                    LogOutput(logView1, Cymevio.Common.Log.NLogType.Error, totalInfo.Message);
                }
            }
        }

        /// <summary>
        /// Index 0 is the log tab and results fill indices 1 to ResultCounter, so extra tabs left
        /// by a longer earlier run are removed here. For example, with 5 tabs and ResultCounter at
        /// 2, 3 &lt; 5, so ClearOnlyOutputTabs(3) removes indices 4 and 3. The method then
        /// re-enables execution and selects the last tab in the collection.
        /// </summary>
        void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if(e.Error != null) LogOutput(logView1, Cymevio.Common.Log.NLogType.Debug, e.Error.ToString());
            if(ResultCounter + 1 < this.resultTabControl1.Tabs.Count) {
                ClearOnlyOutputTabs(ResultCounter + 1);
            }
            ButtonEnabler(true);
            TabItem firstTab = this.resultTabControl1.Tabs[this.resultTabControl1.Tabs.Count - 1];
            this.resultTabControl1.SelectedTab = firstTab;
            this.resultTabControl1.Refresh();
        }

        /// <summary>
        /// Runs on the worker thread. The engine runs the whole script in this call and raises
        /// OnQueryResult for each result as it goes.
        /// </summary>
        void backWorker_DoWork(object sender, DoWorkEventArgs e) {
            string sqlQuery = (string)e.Argument;
            queryEngine.ExecuteQuery(sqlQuery);
        }

        /// <summary>
        /// The first error turns the bar red for the rest of the run, and DoExecuteSqlQuery resets
        /// totalResult before the next run. The percentage uses integer division: step 3 of 8 gives
        /// 300 / 8 = 37, shown as "37%". It relies on TotalCommand having been set to a non-zero
        /// count.
        /// </summary>
        public void StepBar(QueryStatus result, int step) {
            if(result == QueryStatus.Error && totalResult) {
                totalResult = false;
                tsbProgressBar.ColorTable = eProgressBarItemColor.Error;
            }
            int val = step * 100 / TotalCommand;
            tsbProgressBar.Value = val;
            tsbProgressBar.Text = val + "%";
        }

        private void btnExecute_Click(object sender, EventArgs e) {
            ExecuteQuery();
        }

        /// <summary>
        /// Asks the engine to cancel and signals the worker. DoWork does not check
        /// CancellationPending, so the run stops only as far as queryEngine.Cancel ends
        /// ExecuteQuery.
        /// </summary>
        private void btnStopQuery_Click(object sender, EventArgs e) {
            queryEngine.Cancel();
            this.queryWorker.CancelAsync();
        }

        private void ExecuteSqlQuery(string sqlCmd) {
            DoExecuteSqlQuery(sqlCmd);
        }

        /// <summary>
        /// Only trailing whitespace is removed before the text runs.
        /// </summary>
        public void ExecuteQuery() {
            string query = textEditor1.QueryText.TrimEnd();
            DoExecuteSqlQuery(query);
        }

        /// <summary>
        /// Empty input returns silently. Anything the provider throws while building the explain
        /// command is shown in an error dialog.
        /// </summary>
        public void ExplainQuery(string query) {
            try {
                string sqlCmd = query;
                if(sqlCmd.Length == 0) return;
                string explainCmd = provider.GetExplainCommand(sqlCmd);
                ExecuteQuery(explainCmd);
            }
            catch(Exception ex) {
                ims.ShowErrorDialog(ex);
            }
        }

        public void ExecuteQuery(string query) {
            DoExecuteSqlQuery(query);
        }

        /// <summary>
        /// Order of the guards: a disabled execute button stops the call, whether there is no
        /// usable provider or a run is already active. A busy worker also stops it. The log is
        /// cleared before the empty check, so empty input still clears it. ResultCounter goes back
        /// to 0, so the next results reuse the existing tabs from index 1 up.
        /// </summary>
        private void DoExecuteSqlQuery(string sqlQuery) {
            if(!this.btnExecuteAll.Enabled) return;
            if(queryWorker.IsBusy) return;
            this.logView1.Rows.Clear();
            if(sqlQuery.Length == 0) return;
            ButtonEnabler(false);
            tsbProgressBar.Value = 0;
            tsbProgressBar.Text = "";
            tsbProgressBar.ColorTable = eProgressBarItemColor.Normal;
            totalResult = true;
            ResultCounter = 0;
            queryWorker.RunWorkerAsync(sqlQuery);
        }

        /// <summary>
        /// Execute and stop are always in opposite states, so only one of them can be clicked at a
        /// time.
        /// </summary>
        private void ButtonEnabler(bool enable) {
            this.btnExecuteAll.Enabled = enable;
            this.btnStopQuery.Enabled = !enable;
        }

        /// <summary>
        /// Raised on the worker thread while the engine runs. ReportProgress hands the info to the
        /// UI thread, and the handler reads only UserState, ignoring the value 10.
        /// </summary>
        void sqe_OnResult(object sender, Cymevio.Database.Objects.BaseQueryInfo reg) {
            queryWorker.ReportProgress(10, reg);
        }

        public void Step(QueryStatus result, int tstep) {
            StepBar(result, tstep);
        }

        /// <summary>
        /// Shows a single table as result number 1. It still fills the slot after ResultCounter,
        /// like engine results.
        /// </summary>
        public DevComponents.DotNetBar.TabItem AddResultData(System.Data.DataTable data) {
            return AddQueryResultData(ifsp, data, string.Empty, string.Empty, 1, true, false);
        }

        /// <summary>
        /// Fills the tab at index ResultCounter + 1 and creates it if it does not exist. For
        /// example, with the log tab plus 2 result tabs (ct = 3), ResultCounter 0 gives next 1 and
        /// reuses tab 1, while ResultCounter 2 gives next 3 and adds a new tab. A reused tab keeps
        /// the title it got when it was created.
        /// </summary>
        public DevComponents.DotNetBar.TabItem AddQueryResultData(IFrameworkServiceProvider serviceProvider, object data, string lineCol, string msg, int count, bool select, bool textOutput) {
            DataTable dt = data as DataTable;

            int ct = this.resultTabControl1.Tabs.Count;
            int next = ResultCounter + 1;
            DevComponents.DotNetBar.TabItem tabItem = new DevComponents.DotNetBar.TabItem();
            if(next >= ct) {
                tabItem.Text = string.Format(titleFormat, count);
                Cymevio.Database.Shared.Win.DataView.OutputDataView control = new Cymevio.Database.Shared.Win.DataView.OutputDataView();
                control.Dock = DockStyle.Fill;
                control.InitControl(serviceProvider);
                control.PopulateData(dt, msg, provider);
                tabItem.AttachedControl = control;
                this.resultTabControl1.Controls.Add(control);
                this.resultTabControl1.Tabs.Add(tabItem);
            }
            else {
                tabItem = this.resultTabControl1.Tabs[next];
                Cymevio.Database.Shared.Win.DataView.OutputDataView control = (Cymevio.Database.Shared.Win.DataView.OutputDataView)tabItem.AttachedControl;
                control.PopulateData(dt, msg, provider);
            }
            ResultCounter++;
            return tabItem;
        }

        /// <summary>
        /// Disposes every attached result grid, then removes every tab except index 0, the log tab,
        /// working from the last tab down.
        /// </summary>
        public void ClearOutputTabs() {
            foreach(DevComponents.DotNetBar.TabItem tabItem in this.resultTabControl1.Tabs) {
                Cymevio.Database.Shared.Win.DataView.OutputDataView outputDataView = tabItem.AttachedControl as Cymevio.Database.Shared.Win.DataView.OutputDataView;
                if(outputDataView != null) {
                    outputDataView.Dispose();
                    outputDataView = null;
                }
            }

            for(int i = this.resultTabControl1.Tabs.Count; i > 1; i--) {
                this.resultTabControl1.Tabs.RemoveAt(i - 1);
            }
            this.resultTabControl1.Refresh();
        }

        /// <summary>
        /// Removes tabs at startIndex and above, last first, so the indices still to be visited
        /// stay valid. Callers pass ResultCounter + 1, which is at least 1, so the log tab is kept.
        /// </summary>
        public void ClearOnlyOutputTabs(int startIndex) {
            for(int i = this.resultTabControl1.Tabs.Count; i > startIndex; i--) {
                DevComponents.DotNetBar.TabItem tabItem = this.resultTabControl1.Tabs[i - 1];
                Cymevio.Database.Shared.Win.DataView.OutputDataView outputDataView = tabItem.AttachedControl as Cymevio.Database.Shared.Win.DataView.OutputDataView;
                if(outputDataView != null) {
                    outputDataView.Dispose();
                    outputDataView = null;
                }
                this.resultTabControl1.Tabs.RemoveAt(i - 1);
            }
        }

        private void btnOpen_Click(object sender, EventArgs e) {
            OpenFile();
        }

        private void btnSave_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Passes the work to the base SaveFile with an SQL file filter and extension.
        /// </summary>
        public void SaveFile(string file, string proposedName) {
            SaveFile(false, file, proposedName, "SQL File|*.sql", ".sql");
        }

        public bool SaveEditor() {
            return false;
        }

        private void btnSaveAs_Click(object sender, EventArgs e) {
            SaveFile(false, string.Empty, this.Title, textEditor.Filter, ".sql");
        }
        private void OpenFile() {
            try {
            }
            catch(Exception ex) {
                ims.ShowErrorDialog(ex);
            }
        }



        protected override bool ProcessDialogKey(Keys keyData) {
            return base.ProcessDialogKey(keyData);
        }

        public void Paste() {
            textEditor1.Paste();
        }

        public void Copy() {
        }

        public void Cut() {
            textEditor1.Cut();
        }

        public void Redo() {
            textEditor1.Redo();
        }

        public void Undo() {
            textEditor1.Undo();
        }

        private void tsbRedo_Click(object sender, EventArgs e) {
            textEditor1.Redo();
        }

        private void tsbUndo_Click(object sender, EventArgs e) {
            textEditor1.Undo();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e) {
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e) {
            textEditor1.Paste();
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e) {
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e) {
            textEditor1.SelectAll();
        }

        private void ClearTabs_Click(object sender, EventArgs e) {
            ClearOutputTabs();
        }

        public void Delete() {
        }

        private void cmbFindText_Leave(object sender, EventArgs e) {
            textEditor1.Focus();
        }

        /// <summary>
        /// Runs only the selected text. An empty selection still clears the log in
        /// DoExecuteSqlQuery before it returns.
        /// </summary>
        private void executeSelectedToolStripMenuItem_Click(object sender, EventArgs e) {
            string sqlCmd = textEditor1.Selection;
            ExecuteSqlQuery(sqlCmd);
        }

        /// <summary>
        /// Builds the explain command for the selected text through the provider. Errors go to the
        /// message service's dialog.
        /// </summary>
        private void explainSelectedToolStripMenuItem_Click(object sender, EventArgs e) {
            try {
                string sqlCmd = textEditor1.Selection;
                if(sqlCmd.Length == 0) return;
                string explainCmd = provider.GetExplainCommand(sqlCmd);
                ExecuteSqlQuery(explainCmd);
            }
            catch(Exception ex) {
                ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Saves the output dock size to the editor settings whenever the user resizes it. It is
        /// skipped while InitializeShield is set during Init.
        /// </summary>
        private void dockSiteOutput_SizeChanged(object sender, EventArgs e) {
            if(InitializeShield) return;
            if(editorSettings != null) {
                editorSettings.OutputHeight = dockSiteOutput.Height;
                editorSettings.OutputWidth = dockSiteOutput.Width;
            }
        }

        private void btnSearch_Click(object sender, EventArgs e) {
        }

        public void FindText() {
            UpdateComboBoxes();
            this.textEditor1.FindNext();
        }

        private void UpdateComboBoxes() {
        }

        private void InitSearchedList() {
        }

        /// <summary>
        /// Opens the query builder as a modal dialog, starting with "SELECT ". The using block
        /// disposes it when it closes.
        /// </summary>
        private void btnQeryBuilder_Click(object sender, EventArgs e) {
            using(Shared.Win.QueryBuilder.Dialogs.QueryBuilderForm qb = new Shared.Win.QueryBuilder.Dialogs.QueryBuilderForm(ifsp, this.provider, "SELECT ")) {
                if(qb.ShowDialog() == DialogResult.OK) {
                }
            }
        }

        /// <summary>
        /// Appends the snippet the helper returns. An empty string leaves the text as it is.
        /// </summary>
        private void btnSnippets_Click(object sender, EventArgs e) {
            string s = QueryEditorHelper.Snippets(this, "", QueryType.Sql, this.editorService, "sql");
            if(s != string.Empty) textEditor1.AppendText(s);
        }

        /// <summary>
        /// Sends either the whole shell text or only the selection to the snippet helper.
        /// </summary>
        public void AddSelectionToSnippet(bool onlySelection) {
            string sqlQuery = textEditor1.QueryText;
            if(onlySelection) sqlQuery = textEditor1.SelectedText;
            QueryEditorHelper.AddToSnippet(this, "", this.ims, QueryType.Sql, this.editorService, sqlQuery, "sql");
        }

        private void btnParseCode_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Flips the flag, then sets the caption, tooltip and icon to show what the next click will
        /// do.
        /// </summary>
        private void btnEnableInteli_Click(object sender, EventArgs e) {
            IntelleSenseEnable = !IntelleSenseEnable;
            if(IntelleSenseEnable) {
                this.btnEnableInteli.Text = "Disable";
                this.btnEnableInteli.Tooltip = "Disable IntelliSense";
                this.btnEnableInteli.Image = Images.lightbulb;
            }
            else {
                this.btnEnableInteli.Text = "Enable";
                this.btnEnableInteli.Tooltip = "Enable IntelliSense";
                this.btnEnableInteli.Image = Images.lightbulb_off;
            }
        }

        /// <summary>
        /// Replaces the textEditor content with the engine's formatted version of its query text.
        /// </summary>
        private void buttonItem1_Click(object sender, EventArgs e) {
            this.textEditor.Content = queryEngine.FormatQuery(this.textEditor.QueryText);
        }

        private void logView_CellClick2(object sender, DataGridViewCellEventArgs e) {
            if(e.RowIndex == -1) return;
            DataGridViewCell cell1 = logView1.Rows[e.RowIndex].Cells[4];
            if(cell1.Value != null) {
                try {
                    int line;
                    int col = 0;
                    string s = cell1.Value.ToString().Trim(new char[] { '(' });
                    s = s.Trim(new char[] { ')' });
                    string[] lc = s.Split(new char[] { ':' });
                    line = int.Parse(lc[0]);
                    if(lc.Length > 1) col = int.Parse(lc[1]);
                    textEditor.ScrollTo(line, col);
                }
                catch(Exception) { }
            }
        }

        public string CurrentFile {
            get {
                return string.Empty;
            }
            set {
            }
        }

        /// <summary>
        /// Maps the interface's ContentChanged onto the base class property.
        /// </summary>
        bool Shared.Win.Editor.IQueryEditor.ContentChanged {
            get {
                return base.ContentChanged;
            }
            set {
                base.ContentChanged = value;
            }
        }
    } // End class
}
