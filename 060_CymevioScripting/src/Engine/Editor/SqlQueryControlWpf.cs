/*
 * Builds a WPF SQL editor control with a toolbar of query tools. BeginEditorInit sets the SQL file
 * type and script engine and registers named buttons. Command_Click sends each button to its
 * handler by name. The handlers run EXPLAIN on the selection, format the script, open the query
 * builder, show extensions or help, or check syntax. The syntax check splits the script into
 * statements with the script engine and parses each one through a language manager. Results go to
 * the output viewer as log rows.
 */
using DevComponents.DotNetBar.Controls;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Shared.Win.QueryBuilder.Dialogs;
using Cymevio.Database.Shared.Win.Visualzer;
using Cymevio.Framework;
using Cymevio.Framework.Services;
using Cymevio.Scripting.Extensions;
using Cymevio.Scripting.Framework;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Cymevio.Common.Utility;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cymevio.Scripting.Engine.Editor
{
    public class SqlQueryControlWpf : BaseNetScriptWorkControlWpf 
    {
        /// <summary>
        /// Created lazily on the first syntax check, then reused. Later changes to the provider or
        /// extension are not picked up.
        /// </summary>
        internal LanguageManager langManager ;
        /// <summary>
        /// Passed to QueryBuilderForm to choose the builder kind; subclasses such as the JQL
        /// control set it to "JQL".
        /// </summary>
        public string QueryBuilderType = "SQL";

        public override void BeginEditorInit()
        {
            FileFilter = "SQL (*.sql)|*.sql";
            FileExtension = ".sql";
            ModuleName = "SQL";
            InitScriptEngine(ScriptEngineType.SQL, Cymevio.Language.Framework.Language.Sql, true);

            Image imageExplain = new Image() { Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/ExecutionPlanEstimated16.png", UriKind.Relative)) };
            // Command_Click matches these button names, so a button renamed here is no longer
            // routed to its handler.
            AddCommand("btnSqlExplain", "Explain", imageExplain);

            Image imageCheck = new Image() { Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/SqlCheck16.png", UriKind.Relative)) };
            AddCommand("btnSqlCheck", "Script Check", imageCheck);

            // Relative to the calling assembly, unlike the other icons, which use pack paths into
            // Cymevio.Common.Utility.
            Image imageFormat = new Image() { Source = new BitmapImage(new Uri("../Resources/script_code_red.png", UriKind.Relative)) };
            AddCommand("btnFormat", "Format", imageFormat);

            Image imageQueryBuilder = new Image() { Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/SqlQueryBuilder16.png", UriKind.Relative)) };
            AddCommand("btnQueryBuilder", "Query Builder", imageQueryBuilder);

            // buttons for common tasks
            Image imageExtension = new Image() { Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/Extension16.png", UriKind.Relative)) };
            AddCommand("btnExtension", "Extensions", imageExtension);

            Image imageHelp = new Image() { Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/Help16.png", UriKind.Relative)) };
            AddCommand("btnSqlHelp", "Help", imageHelp);
        }

        /// <summary>
        /// Expects sender to be a Button carrying one of the names registered in BeginEditorInit. A
        /// name with no match does nothing.
        /// </summary>
        public override void Command_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn.Name == "btnSqlCheck")
            {
                btnParseCode_Click(sender, e);
            }
            if (btn.Name == "btnSqlExplain")
            {
                btnExplain_Click(sender, e);
            }
            else if (btn.Name == "btnFormat")
            {
                btnFormat_Click(sender, e);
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
        /// Opens the SQL tutorial site through the shell; any failure to start it is ignored.
        /// </summary>
        public override void btnSqlHelp_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://www.w3schools.com/sql");
            }
            catch (Exception ex)
            { }
        }

        void btnExtHelp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Lists the available extensions as HTML and shows them in a non-modal 850 by 700
                // viewer. Errors anywhere in this are swallowed.
                ExtensionManager extManager = new ExtensionManager(null,null);
                string infoColl = extManager.GetExtensionsAsHtml();
                WebVisualizerDialog wvd = new WebVisualizerDialog() { Size = new System.Drawing.Size(850, 700), };                
                wvd.VisualizeText(infoColl, ims);
                wvd.Show();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Replaces the whole text: it clears the editor, then appends the formatted script.
        /// </summary>
        private void btnFormat_Click(object sender, EventArgs e)
        {
            string codeText = ScriptEngine.FormatScript(TextEditor.TextContent);
            TextEditor.Text = "";
            TextEditor.AppendText(codeText);
        }

        /// <summary>
        /// Inserts the built statement only when the dialog returns OK and the statement is not
        /// empty.
        /// </summary>
        public void btnQeryBuilder_Click(object sender, RoutedEventArgs e)
        {
            using (QueryBuilderForm qb = new QueryBuilderForm(ifsp, DbProvider, QueryBuilderType))
            {
                if (qb.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (qb.SqlStatement.Length > 0)
                        TextEditor.InsertString(qb.SqlStatement);
                }
            }
        }

        void btnExplain_Click(object sender, RoutedEventArgs e)
        {
            outputViewer.ClearOutputTabs();
            // Prefixes the selection, so selecting "SELECT * FROM t" runs "EXPLAIN SELECT * FROM
            // t". Output tabs are cleared first so only the plan shows.
            ExecuteScript("EXPLAIN " + textEditor.SelectedText);
        }

        /// <summary>
        /// Writes a start entry to the log, then an OK row for each clean statement or one row per
        /// parser error with its location. Any exception ends the check and is shown in an error
        /// dialog.
        /// </summary>
        private void btnParseCode_Click(object sender, RoutedEventArgs ex)
        {
            try
            {
                if (langManager == null)
                    langManager = new LanguageManager(provider, ScriptEngine.Extension);

                outputViewer.ClearOutputTabs();
                outputViewer.ClearLogRows();

                List<BaseQueryInfo> qsList = ScriptEngine.ParseScript(TextEditor.TextContent);

                outputViewer.AddLog("Info", "Syntax check is started...", "Checks only the syntax of script");

                foreach (BaseQueryInfo bqInfo in qsList)
                {
                    // ParseCode is called before GetParserErrors, so the error list read next
                    // belongs to this statement.
                    langManager.ParseCode(bqInfo.Query);
                    List<ParserResult> errList = langManager.GetParserErrors();
                    if (errList.Count == 0)//if not exception found
                    {
                        outputViewer.AddLog("Success", bqInfo.Query, "OK");
                    }
                    else
                    {
                        foreach (var item in errList)
                        {
                            outputViewer.AddLog(item.LogType.FirstName(), bqInfo.Query, item.Message, string.Empty, item.Location);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ims.ShowErrorDialog(exc);
            }
        }
    }
}
