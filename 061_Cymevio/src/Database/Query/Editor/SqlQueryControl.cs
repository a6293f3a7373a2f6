using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.QueryBuilder.Dialogs;
using Cymevio.Database.Shared.Win.Visualzer;
using Cymevio.Scripting.Engine;

namespace Cymevio.Database.Query.Editor
{
    /// <summary>
    /// Query editor of a connection in its own language (SQL; JSON for document stores): the
    /// script runs statement by statement on the connection's script engine, which the control
    /// makes for the connection it runs on. Besides run/open/save it offers a syntax check,
    /// formatting, the query builder and the language help.
    /// </summary>
    public class SqlQueryControl : Cymevio.Scripting.Editor.BaseNetScriptWorkControl
    {
        public ButtonItem btnParseCode = new ButtonItem { Name = "btnParseCode", Text = "Check" };
        public ButtonItem btnFormat = new ButtonItem { Name = "btnFormat", Text = "Format" };
        public ButtonItem btnQeryBuilder = new ButtonItem { Name = "btnQeryBuilder", Text = "Query Builder" };
        public ButtonItem btnSqlHelp = new ButtonItem { Name = "btnSqlHelp", Text = "Help" };
        public string QueryBuilderType = "SQL";
        public Cymevio.Language.Framework.Language EditorType = Cymevio.Language.Framework.Language.Sql;
        private DatabaseProvider engineProvider;

        public SqlQueryControl()
        {
            btnParseCode.Tooltip = "Script Check";
            btnSqlHelp.Tooltip = "SQL Help";
            btnParseCode.Click += btnParseCode_Click;
            btnFormat.Click += btnFormat_Click;
            btnQeryBuilder.Click += btnQeryBuilder_Click;
            btnSqlHelp.Click += btnSqlHelp_Click;
            barTop.Items.AddRange(new BaseItem[] { btnParseCode, btnFormat, btnQeryBuilder, btnSqlHelp });
        }

        // No LINQ engine: the script engine is made for the connection when a script runs.
        public override void BeginEditorInit()
        {
        }

        // There is no data context to generate.
        public override void GenerateContext()
        {
        }

        public override void InitEditor(Form parent, ConnectionData provider, IEditorService editService, IFrameworkServiceProvider ifsp)
        {
            base.InitEditor(parent, provider, editService, ifsp);
            InitLanguage(EditorType);
            FileExtension = ".sql";
            FileFilter = "SQL (*.sql)|*.sql|All Files(*.*)|*.*";
        }

        // The engine of the current connection (SQL, JQL, ... as the provider's query language).
        IScriptEngine GetEngine()
        {
            if (ScriptEngine == null || engineProvider != provider)
            {
                InitScriptEngine(ScriptEngineType.None, EditorType, provider, false);
                engineProvider = provider;
            }
            return ScriptEngine;
        }

        protected override void RunScript(string query)
        {
            GetEngine().ExecuteScriptSynch(provider, null, null, query, null);
        }

        public virtual void btnSqlHelp_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://www.w3schools.com/sql");
            }
            catch (Exception)
            {
                // no browser to open the page
            }
        }

        private void btnFormat_Click(object sender, EventArgs e)
        {
            if (provider == null)
                return;
            TextEditor.SetContent(GetEngine().FormatScript(TextEditor.TextContent));
        }

        private void btnQeryBuilder_Click(object sender, EventArgs e)
        {
            using (var qb = new QueryBuilderForm(ifsp, provider, QueryBuilderType))
            {
                if (qb.ShowDialog(this) == DialogResult.OK && qb.SqlStatement.Length > 0)
                    TextEditor.InsertString(qb.SqlStatement);
            }
        }

        // Each statement of the script is checked by the provider's parser; the log lists what
        // it found per statement.
        private void btnParseCode_Click(object sender, EventArgs e)
        {
            if (provider == null)
                return;
            try
            {
                var engine = GetEngine();
                var langManager = new LanguageManager(provider, engine.Extension);
                outputViewer.ClearOutputTabs();
                outputViewer.ClearLogRows();
                outputViewer.AddLog("Info", "Syntax check is started...");
                foreach (BaseQueryInfo statement in engine.ParseScript(TextEditor.TextContent))
                {
                    langManager.ParseCode(statement.Query);
                    List<ParserResult> errors = langManager.GetParserErrors();
                    if (errors.Count == 0)
                        outputViewer.AddLog("Success", statement.Query);
                    foreach (var error in errors)
                        outputViewer.AddLog(error.LogType.FirstName(), statement.Query + ": " + error.Message + " " + error.Location);
                }
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
            }
        }
    }
}
