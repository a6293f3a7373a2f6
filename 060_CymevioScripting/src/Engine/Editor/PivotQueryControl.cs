/*
 * Provides three WPF script editors, for cross-tab (pivot), GraphQL and workflow scripts, each
 * built on the shared .NET script work control. Each BeginEditorInit sets the file filter,
 * extension and module name, picks a script engine type and language, and registers toolbar
 * commands by name. Command_Click later routes a clicked button, by that name, to a private
 * handler. The syntax check splits the editor text into queries with the script engine and runs
 * each query through a LanguageManager that is created on first use. It logs one success row per
 * clean query or one row per parser error.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using Button = System.Windows.Controls.Button;
using Control = System.Windows.Forms.Control;
using Form = System.Windows.Forms.Form;
using Image = System.Windows.Controls.Image;
using MessageBox = System.Windows.MessageBox;

using Cymevio.Database.Objects;
using Cymevio.Scripting.Framework;
using Cymevio.Database.Shared.Win.Visualzer;
using Cymevio.Database.Shared.Win.QueryBuilder.Dialogs;
using Cymevio.Scripting.Extensions;

namespace Cymevio.Scripting.Engine.Editor
{
    public class PivotQueryControlWpf : BaseNetScriptWorkControlWpf
    {
        /// <summary>
        /// Passed to QueryBuilderForm each time the query builder opens.
        /// </summary>
        public string QueryBuilderType = "SQL";

        /// <summary>
        /// Created on the first syntax check and reused for every later one, so it keeps the
        /// provider and engine extension that were current at that moment.
        /// </summary>
        internal LanguageManager langManager;

        public PivotQueryControlWpf()
        {
            
        }

        /// <summary>
        /// The first argument of each AddCommand is the button name that Command_Click compares
        /// against. Renaming a command here needs the same change in the dispatch below.
        /// </summary>
        public override void BeginEditorInit()
        {
            FileFilter = "CrossTab Query (*.ctsql)|*.ctsql";
            FileExtension = ".ctsql";

            ModuleName = "CrossTab";

            // Cross-tab scripts use the SQL query language setting, while the GraphQL editor below
            // uses the script language.
            InitScriptEngine(ScriptEngineType.Pivot, Cymevio.Language.Framework.Language.SqlQueryLang, true);

            var btnSqlCheck = new Image();
            btnSqlCheck.Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/SqlCheck16.png", UriKind.Relative));
            AddCommand("btnSqlCheck", "Script Check", btnSqlCheck);

            var btnFormat = new Image();
            // Unlike the other icons, this one is loaded by a relative path rather than from the
            // Cymevio.Common.Utility resource assembly.
            btnFormat.Source = new BitmapImage(new Uri("../Resources/script_code_red.png", UriKind.Relative));            
            AddCommand("btnFormat", "Format", btnFormat);

            var btnQueryBuilder = new Image();
            btnQueryBuilder.Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/SqlQueryBuilder16.png", UriKind.Relative));
            AddCommand("btnQueryBuilder", "Query Builder", btnQueryBuilder);

            var btnExtensions = new Image();
            btnExtensions.Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/Extension16.png", UriKind.Relative));
            AddCommand("btnExtension", "Extensions", btnExtensions);
            
            var btnHelp = new Image();
            btnHelp.Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/Help16.png", UriKind.Relative));
            AddCommand("btnSqlHelp", "Help", btnHelp);
        }

        /// <summary>
        /// Dispatches on the Name of the clicked button. A name without a matching branch does
        /// nothing.
        /// </summary>
        public override void Command_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (btn.Name == "btnSqlCheck")
            {
                btnParseCode_Click(sender, e);
            }
            else if (btn.Name == "btnFormat")
            {
                btnFormat_Click(sender, e);
                return;
            }
            else if (btn.Name == "btnQueryBuilder")
            {
                btnQeryBuilder_Click(sender, e);
            }
            else if (btn.Name == "btnExtension")
            {
                btnExtHelp_Click(sender, e);
            }
            else if (btn.Name == "btnSqlHelp")
            {
                btnSqlHelp_Click(sender, e);
            }
        }

        /// <summary>
        /// Opens an external SQL tutorial page with the system's default handler. A failure to
        /// start it is caught and ignored.
        /// </summary>
        public override void btnSqlHelp_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.w3schools.com/sql");
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Builds HTML describing the available extensions from an ExtensionManager created with
        /// null arguments. It shows that HTML in a modeless 850 by 700 web dialog. Any exception,
        /// including one raised while building the HTML, is swallowed, so on failure the button
        /// simply does nothing.
        /// </summary>
        private void btnExtHelp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var helpHtml = new ExtensionManager(null, null).GetExtensionsAsHtml();
                var webViewer = new WebVisualizerDialog();
                webViewer.Size = new System.Drawing.Size(850, 700);
                webViewer.VisualizeText(helpHtml, ims);
                webViewer.Show();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Reformats the whole script rather than a selection, by clearing the editor and appending
        /// the engine's formatted output. Exceptions from FormatScript are not caught here and
        /// propagate to the caller.
        /// </summary>
        private void btnFormat_Click(object sender, EventArgs e)
        {
            string code = ScriptEngine.FormatScript(TextEditor.TextContent);

            TextEditor.Text = "";
            TextEditor.AppendText(code);
        }

        /// <summary>
        /// Opens the modal query builder with the current DbProvider and QueryBuilderType. Only an
        /// OK result with a non-empty statement changes the editor text. The using block disposes
        /// the form in every case.
        /// </summary>
        public void btnQeryBuilder_Click(object sender, RoutedEventArgs e)
        {
            using (var qb = new QueryBuilderForm(ifsp, DbProvider, QueryBuilderType))
            {
                if (qb.ShowDialog() == DialogResult.OK)
                {
                    if (qb.SqlStatement.Length > 0)
                    {
                        TextEditor.InsertString(qb.SqlStatement);
                    }
                }
            }
        }
        
        /// <summary>
        /// Clears the previous output first, so each check shows only its own results. The log
        /// always begins with one Info row. For example, a script the engine splits into two
        /// queries, where the second has two parser errors, yields Info, Success for the first
        /// query, and two error rows carrying the second query's text.
        /// </summary>
        private void btnParseCode_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (langManager == null)
                {
                    // Built from the provider field and the engine's extension. Later checks reuse
                    // this instance even if either of those changes.
                    langManager = new LanguageManager(provider, ScriptEngine.Extension);
                }

                outputViewer.ClearOutputTabs();
                outputViewer.ClearLogRows();

                // Parsing happens after the output is cleared, so an exception here leaves the
                // output empty and shows an error dialog instead.
                var objQuery = ScriptEngine.ParseScript(TextEditor.TextContent);
                
                outputViewer.AddLog("Info", "Syntax check is started...", "Checks only the syntax of script");

                foreach (BaseQueryInfo qi in objQuery)
                {
                    langManager.ParseCode(qi.Query);
                    // The errors are read right after each ParseCode, so each query's rows are
                    // logged against that query's own text.
                    var lstError = langManager.GetParserErrors();

                    if (lstError.Count == 0)
                    {
                        outputViewer.AddLog("Success", qi.Query, "OK");
                    }
                    else
                    {
                        foreach (ParserResult p in lstError)
                        {
                            // The level column is the first name that EnumNames gives for the
                            // error's LogType. The error's location is passed with the row.
                            outputViewer.AddLog(Cymevio.Database.Provider.EnumNames.FirstName(p.LogType), qi.Query, p.Message, string.Empty, p.Location);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during the check is shown as an error dialog. Rows already logged
                // for earlier queries stay visible.
                ims.ShowErrorDialog(ex);
            }
        }
    }

    /// <summary>
    /// An editor for .gpql GraphQL scripts. BeginEditorInit adds only the extension and help
    /// buttons. Command_Click also routes the check and format names, using the same handlers as
    /// the cross-tab editor.
    /// </summary>
    public class GraphQLQueryControlWpf : BaseNetScriptWorkControlWpf
    {
        internal LanguageManager langManager;

        public GraphQLQueryControlWpf()
        {
        }

        public override void BeginEditorInit()
        {
            FileFilter = "GraphQL File (*.gpql)|*.gpql";
            FileExtension = ".gpql";

            ModuleName = "GraphQL";

            // GraphQL scripts use the general script language rather than the SQL query language.
            InitScriptEngine(ScriptEngineType.GraphQL, Cymevio.Language.Framework.Language.ScriptLang, true);
            
            var btnExtensions = new Image();
            btnExtensions.Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/Extension16.png", UriKind.Relative));
            AddCommand("btnExtension", "Workflow Extensions", btnExtensions);

            var btnHelp = new Image();
            btnHelp.Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/Help16.png", UriKind.Relative));
            AddCommand("btnSqlHelp", "Help", btnHelp);
        }

        public override void Command_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (btn.Name == "btnSqlCheck")
            {
                btnParseCode_Click(sender, e);
            }
            else if (btn.Name == "btnFormat")
            {
                btnFormat_Click(sender, e);
                return;
            }
            else if (btn.Name == "btnExtension")
            {
                btnExtHelp_Click(sender, e);
            }
            else if (btn.Name == "btnSqlHelp")
            {
                btnSqlHelp_Click(sender, e);
            }
        }

        /// <summary>
        /// Opens the same external SQL tutorial page as the cross-tab editor. A launch failure is
        /// ignored.
        /// </summary>
        public override void btnSqlHelp_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.w3schools.com/sql");
            }
            catch (Exception)
            {

            }
        }
        
        private void btnExtHelp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var helpHtml = new ExtensionManager(null, null).GetExtensionsAsHtml();
                var webViewer = new WebVisualizerDialog();
                webViewer.Size = new System.Drawing.Size(850, 700);
                webViewer.VisualizeText(helpHtml, ims);
                webViewer.Show();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Formats the full text in place, and exceptions from the engine reach the caller.
        /// </summary>
        private void btnFormat_Click(object sender, EventArgs e)
        {
            string code = ScriptEngine.FormatScript(TextEditor.TextContent);

            TextEditor.Text = "";
            TextEditor.AppendText(code);
        }
        
        private void btnParseCode_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (langManager == null)
                {
                    // Built once from DbProvider and the engine's extension, then reused by every
                    // later check on this editor.
                    langManager = new LanguageManager(DbProvider, ScriptEngine.Extension);
                }

                outputViewer.ClearOutputTabs();
                outputViewer.ClearLogRows();

                var objQuery = ScriptEngine.ParseScript(TextEditor.TextContent);

                outputViewer.AddLog("Info", "Syntax check is started...", "Checks only the syntax of script");

                foreach (BaseQueryInfo qi in objQuery)
                {
                    langManager.ParseCode(qi.Query);
                    var lstError = langManager.GetParserErrors();

                    if (lstError.Count == 0)
                    {
                        outputViewer.AddLog("Success", qi.Query, "OK");
                    }
                    else
                    {
                        foreach (ParserResult p in lstError)
                        {
                            outputViewer.AddLog(Cymevio.Database.Provider.EnumNames.FirstName(p.LogType), qi.Query, p.Message, string.Empty, p.Location);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }
    }

    /// <summary>
    /// An editor for .wfl workflow scripts. It has the same command set and handlers as the GraphQL
    /// editor, but uses the Workflow engine type with the SQL query language.
    /// </summary>
    public class WorkflowQueryControlWpf : BaseNetScriptWorkControlWpf
    {
        internal LanguageManager langManager;

        public WorkflowQueryControlWpf()
        {
        }

        public override void BeginEditorInit()
        {
            FileFilter = "Workflow File (*.wfl)|*.wfl";
            FileExtension = ".wfl";

            // The module name and the extension above identify workflow files for this editor.
            ModuleName = "Workflows";

            InitScriptEngine(ScriptEngineType.Workflow, Cymevio.Language.Framework.Language.SqlQueryLang, true);

            var btnExtensions = new Image();
            btnExtensions.Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/Extension16.png", UriKind.Relative));
            AddCommand("btnExtension", "Workflow Extensions", btnExtensions);

            var btnHelp = new Image();
            btnHelp.Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/Help16.png", UriKind.Relative));
            AddCommand("btnSqlHelp", "Help", btnHelp);
        }

        public override void Command_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (btn.Name == "btnSqlCheck")
            {
                btnParseCode_Click(sender, e);
            }
            else if (btn.Name == "btnFormat")
            {
                btnFormat_Click(sender, e);
                return;
            }
            else if (btn.Name == "btnExtension")
            {
                btnExtHelp_Click(sender, e);
            }
            else if (btn.Name == "btnSqlHelp")
            {
                btnSqlHelp_Click(sender, e);
            }
        }
        
        public override void btnSqlHelp_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.w3schools.com/sql");
            }
            catch (Exception)
            {

            }
        }
        
        private void btnExtHelp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Lists the available extensions as HTML in a modeless web dialog. Any exception
                // leaves the button without effect.
                var helpHtml = new ExtensionManager(null, null).GetExtensionsAsHtml();
                var webViewer = new WebVisualizerDialog();
                webViewer.Size = new System.Drawing.Size(850, 700);
                webViewer.VisualizeText(helpHtml, ims);
                webViewer.Show();
            }
            catch (Exception)
            {

            }
        }

        private void btnFormat_Click(object sender, EventArgs e)
        {
            string code = ScriptEngine.FormatScript(TextEditor.TextContent);

            TextEditor.Text = "";
            TextEditor.AppendText(code);
        }

        private void btnParseCode_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (langManager == null)
                {
                    // Built once from the provider field and the engine's extension, then reused
                    // by later checks.
                    langManager = new LanguageManager(provider, ScriptEngine.Extension);
                }

                outputViewer.ClearOutputTabs();
                outputViewer.ClearLogRows();

                var objQuery = ScriptEngine.ParseScript(TextEditor.TextContent);

                outputViewer.AddLog("Info", "Syntax check is started...", "Checks only the syntax of script");

                foreach (BaseQueryInfo qi in objQuery)
                {
                    langManager.ParseCode(qi.Query);
                    var lstError = langManager.GetParserErrors();

                    if (lstError.Count == 0)
                    {
                        outputViewer.AddLog("Success", qi.Query, "OK");
                    }
                    else
                    {
                        foreach (ParserResult p in lstError)
                        {
                            outputViewer.AddLog(Cymevio.Database.Provider.EnumNames.FirstName(p.LogType), qi.Query, p.Message, string.Empty, p.Location);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }
    }    
}
