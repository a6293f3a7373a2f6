/*
 * Provides static helpers for code snippets in script editors. One helper inserts a chosen
 * template into an editor, and another saves selected code as a new template. Templates live under
 * the workspace's Templates folder. The subfolder is taken from the database provider's class name
 * and the script name, or falls back to a common folder.
 */
namespace Cymevio.Scripting.Engine.Editor
{
    using Cymevio.Common.Framework;
    using Cymevio.Common.Framework.Services;
    using Cymevio.Database.Objects;
    using Cymevio.Database.Provider;
    using Cymevio.Database.Shared.Win;
    using Cymevio.Database.Shared.Win.Editor;
    using Cymevio.Database.Logic.Gui.Snippet.Dialogs;
    using Cymevio.Framework.Services;
    using System.Windows.Forms;
    using System.IO;

	public class QueryEditorHelper
    {
        #region Extension
        /// <summary>
        /// Appends the chosen template text to the editor; nothing is added on cancel or when the
        /// template is empty.
        /// </summary>
        public static void Snippets(Control parent, IMainService mainService, DatabaseProvider provider, string scriptName, ScriptEditor editor, IEditorService editorService,string ext)
        {            
            string codeText = Snippets(parent, mainService, provider, scriptName, editorService,ext);
            if (codeText != string.Empty)
                editor.AppendText(codeText);            
        }

        /// <summary>
        /// Returns the template text on OK. It uses the dialog's in-memory content if there is any,
        /// otherwise it reads the whole selected file. It returns an empty string on cancel or
        /// empty content.
        /// </summary>
        public static string Snippets(Control parent, IMainService mainService, DatabaseProvider provider, string scriptName,IEditorService editorService,string ext)
        {            
            string codeText=string.Empty;
            bool isResult = false;

            string templatePath = GetTemplatePath(mainService.WorkSpace, provider, scriptName);          
            // The file pattern is "*." plus ext, so ext is passed without a dot: "sql" gives
            // "*.sql".
            using (TemplateSelectionDialog dialog = new TemplateSelectionDialog(mainService.SharedPath, templatePath, false, "Scripts", "*." + ext))
            {
                if (dialog.ShowDialog(parent) == DialogResult.OK)
                {
                    isResult = true;
                    if (dialog.TemplateContent != null)
                        codeText = dialog.TemplateContent;
                    else
                    {
                        using (StreamReader sr = new StreamReader(dialog.SelectedFilePath))
                        {
                            codeText = sr.ReadToEnd();
                        }
                    }
                }
            }

            if (isResult)
            {
                if (codeText.Length > 0)
                    return codeText;
            }
            return string.Empty;
        }

        /// <summary>
        /// Opens the template setup dialog for the given code, after an empty-code check that shows
        /// an error and returns.
        /// </summary>
        public static void AddToSnippet(Control parent, IMainService mainService, DatabaseProvider provider, string scriptName, IMessageService ims, IEditorService editorService, string codetext,string ext)
        {
            string templatePath = GetTemplatePath(mainService.WorkSpace, provider, scriptName);            
            if(string.IsNullOrEmpty(codetext))
            {
                ims.ShowErrorDialog("Selected code could not be empty.");
                return;
            }

            using (TemplateSetupDialog dialog = new TemplateSetupDialog(ims, codetext, templatePath,ext))
            {
                dialog.ShowDialog(parent);
            }
        }     

        private static string GetTemplatePath(string workSpace, DatabaseProvider provider, string scriptName)
        {
            string subFolder = GetSubFolderPath(provider, scriptName);
            // With no provider and scriptName "SQL", a workspace of C:\W gives C:\W\Templates\SQL.
            return workSpace + @"\Templates\" + subFolder;
        }

        private static string GetSubFolderPath(DatabaseProvider provider, string scriptName)
        {
            string subFolder = "Common";

            if (provider != null)
            {                
                // Replace removes every "Provider" in the full type name. For example,
                // "Cymevio.Database.Provider.Sql.PgSqlDbProvider" becomes
                // "Cymevio.Database..Sql.PgSqlDb". The text after the last dot, "PgSqlDb", then
                // gets a backslash and scriptName appended.
                string provName = provider.ToString().Replace("Provider", string.Empty); //with classname space eg Cymevio.Database.Provider.Sql.PgSqlDbProvider
                subFolder = provName.Substring(provName.LastIndexOf('.') + 1) + @"\" + scriptName;
            }
            else if (scriptName != string.Empty)
            {
                subFolder = scriptName;
            }

            return subFolder;
        }
        #endregion Snippets
    }
}
