namespace Cymevio.Database.Query.Editor
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using ICSharpCode.AvalonEdit.Document;
    using Cymevio.Common.Framework.Query;
    using Framework.Services;
    using Cymevio.Common.Framework.Services;
    using Logic.Gui.Snippet.Dialogs;
    using Cymevio.Plugins.Editor;
    using Cymevio.Plugins.Model;
    using Cymevio.Database.Shared.Win.Editor;

    /// <summary>
    /// Methods for handling database script queries
    /// </summary>
    public class QueryEditorHelper
    {
        /// <summary>
        /// Apply SQL snippets to the query editor
        /// </summary>
        /// <param name="scriptName">Name of the script.</param>
        /// <param name="editor">The edit box to fill with the snippet</param>
        /// <param name="parent">The MDI parent.</param>
        /// <param name="qtype">The query type.</param>
        /// <param name="editorService">The editor service.</param>
        /// <param name="ext">script extension</param>
        public static void Snippets(Control parent, string scriptName, ScriptEditor editor, QueryType qtype, IEditorService editorService, string ext)
        {
            // An empty result means the dialog was cancelled or the snippet had no text, and the
            // editor is then left untouched.
            string codeText = Snippets(parent, scriptName, qtype, editorService, ext);

            if (codeText != string.Empty)
            {
                editor.AppendText(codeText);
            }
        }

        /// <summary>
        /// Apply SQL snippets to the query editor control
        /// </summary>
        public static string Snippets(Control parent, string scriptName, QueryType qtype, IEditorService editorService, string ext)
        {
            // Starts as "" rather than null, so the Length check below is always safe and the
            // method never returns null.
            string returntext = "";
            bool okSelected = false;

            string path = editorService.GetSnippetPath(qtype, scriptName);

            // The filter takes the extension without its dot: "sql" gives "*.sql", while ".sql"
            // would give "*..sql".
            using (TemplateSelectionDialog dlg = new TemplateSelectionDialog(path, false, "Scripts", "*." + ext))
            {
                if (dlg.ShowDialog(parent) == DialogResult.OK)
                {
                    okSelected = true;

                    // Content supplied by the dialog wins, and the selected file is read from disk
                    // only when the dialog supplies none.
                    if (dlg.TemplateContent == null)
                    {
                        using (StreamReader sr = new StreamReader(dlg.SelectedFilePath))
                        {
                            returntext = sr.ReadToEnd();
                        }
                    }
                    else
                        returntext=dlg.TemplateContent;
                }
            }

            // Returns an empty string both on cancel and when the chosen snippet is empty, so
            // callers cannot tell the two apart.
            if (okSelected && returntext.Length > 0)
                return returntext;

            return string.Empty;
        }

        /// <summary>
        /// Adds SQL code the template directory as a new template
        /// </summary>
        /// <param name="parent">Parent Window</param>
        /// <param name="ims">The Messagebox</param>
        /// <param name="qtype">Type of the query.</param>
        /// <param name="codetext">The SQL Selection</param>
        public static void AddToSnippet(Control parent, string scriptName, IMessageService ims, QueryType qtype, IEditorService editorService, string codetext, string ext)
        {
            var path = editorService.GetSnippetPath(qtype, scriptName);

            // Null or empty selections are refused with an error dialog before any dialog for
            // saving the snippet is opened.
            if(string.IsNullOrEmpty(codetext))
            {
                ims.ShowErrorDialog("Selected code could not be empty.");
                return;
            }

            // The dialog gets the selected code, the snippet folder for this query type and
            // script, and the extension.
            using (TemplateSetupDialog dlg = new TemplateSetupDialog(ims, codetext , path, ext))
            {
                if (dlg.ShowDialog(parent) == DialogResult.OK)
                {
                }
            }
        }
    }
}
