/*
 * Lets the user pick a template file in a modal TemplateSelectionDialog and returns its text, and
 * lists the files in a template folder. Both static methods open the dialog over the given parent
 * and dispose of it on exit. They return the dialog's TemplateContent only when it closes with OK,
 * and an empty string otherwise. ShowTemplateManager also reports a cancel flag.
 */
using System;
using System.Windows.Forms;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Gui.Snippet.Dialogs;
using Cymevio.Database.Provider;
using Cymevio.Database.Core.Database;

namespace Cymevio.Database.Logic.Gui.Snippet
{
    public class TemplateManager
    {
        public TemplateManager()
        {
        }

        /// <summary>
        /// Matches every file directly in the folder with the "*.*" pattern and does not search
        /// subfolders; a missing folder makes GetFiles throw.
        /// </summary>
        public String[] FindSnippets(string snippetFolder, string ext)
        {
            String[] returnStruc = System.IO.Directory.GetFiles (snippetFolder, "*.*", System.IO.SearchOption.TopDirectoryOnly);

            return returnStruc;
        }

        public static string ShowSnippetManager(IFrameworkServiceProvider ifsp, DatabaseProvider provider, IMessageService ims, BaseDbObjectManager manager, Control parent, string templateFolder, string ext, DbObjectType objectType)
        {
            using (TemplateSelectionDialog dlg = new TemplateSelectionDialog(templateFolder, ext))
            {
                if (dlg.ShowDialog(parent) == DialogResult.OK)
                {
                    string path = dlg.SelectedFilePath;
                    string name = dlg.TemplateName;
                    string contents = dlg.TemplateContent;
                    return contents;
                }
            }

            return "";
        }

        public static string ShowTemplateManager(Control parent, string templateFolder, string ext, out bool cancel)
        {
            // Out parameters must be assigned on every return path, so this is set first. It
            // becomes true only when the dialog closes with a result other than OK, which lets
            // callers tell a cancel from a template whose content is empty.
            cancel = false;

            using (TemplateSelectionDialog dlg = new TemplateSelectionDialog(templateFolder, ext))
            {
                if (dlg.ShowDialog(parent) == DialogResult.OK)
                {
                    string path = dlg.SelectedFilePath;
                    string name = dlg.TemplateName;
                    string contents = dlg.TemplateContent;
                    return contents;
                }
                cancel = true;
            }

            return "";
        }
    }
}
