/*
 * Opens an existing Octave script. It reuses the editor-opening OnClick of RScriptNew and changes
 * only the command metadata to that of an open command. It accepts an item only when the item's
 * name ends in .m.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Shared.Win.Dialogs;
using Cymevio.Scripting.Framework;
using System;


namespace Cymevio.Scripting.Octave
{
    /// <summary>
    /// Open script document command
    /// </summary>
    public class OpenRScriptCommand : RScriptNew
    {
        public OpenRScriptCommand(BaseModule parentModule)
            : base(parentModule)
        {
            this.Name = "Open";
            this.Title = "Open Script";
            this.TitleShort = "Open Script";
            this.Tooltip = "Open Octave Script";

            CommandType = AppCommnadType.APP_COMMAND_OPEN;
            FileExtension = ".m";
            this.ModuleName = "Octave";
            DataType = typeof(FileInfoData);
            SmallIcon = ImageLib.SqlScriptOpen16;
            LargeIcon = SmallIcon;
        }

        public override bool CanExecute(object obj)
        {
            // The direct cast throws for anything that is not a ProjectItem, and a null item fails
            // at pitem.Name.
            ProjectItem pitem = (ProjectItem)obj;

            // The check is case-insensitive, so "fit.M" passes while "fit.txt" does not.
            if (pitem.Name.EndsWith(".m", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }


            return false;
        }

    }
}
