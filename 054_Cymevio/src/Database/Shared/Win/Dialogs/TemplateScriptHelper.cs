/*
 * For a New command, fills the project item's data from a template chosen in a dialog over the
 * shared path and subfolder, returning whether the user cancelled.
 */
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Logic.Gui.Snippet.Dialogs;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Shared.Win.Dialogs
{
    public class TemplateScriptHelper
    {
        public static bool GetContent(IMainService mainService, ProjectItem item, AppCommnadType CommandType, string subFolder)
        {
            bool cancelled = false;
            // Other commands leave the item untouched and return false.
            if (CommandType == AppCommnadType.New)
            {
                item.Data = TemplateSelectionDialog.Show(mainService, mainService.SharedPath, subFolder, out cancelled);
            }

            return cancelled;
        }
    }
}
