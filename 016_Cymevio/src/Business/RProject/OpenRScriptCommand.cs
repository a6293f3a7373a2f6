/*
 * Open command for R scripts that inherits RScriptNew's OnClick, so opening an item runs the same
 * template, editor and interpreter setup as creating one. Only the labels, icon, .r extension,
 * data type and Open command type differ. CanExecute limits the command to project items whose
 * name ends in .r, in any case.
 */
using System;

using Cymevio.Common;
using Cymevio.Common.Framework;


using Cymevio.Common.Data;
using Cymevio.Business.Framework;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Framework;
using Cymevio.Base.Controls;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Controls;
using Cymevio.Business.Data.Base;



namespace Cymevio.Business.RProject
{
    public class OpenRScriptCommand : RScriptNew
    {
        public OpenRScriptCommand(BaseModule parentModule)
            : base(parentModule)
        {
            Name = "Open";
            Title = "Open";
            TitleShort = "Open";
            Tooltip = "Open R Script";
            CommandType = AppCommnadType.Open;
            FileExtension = ".r";
            ModuleName = "RSta";
            DataType = typeof(FileInfoData);
            SmallIcon = ImageLib.SqlScriptOpen16;
            LargeIcon = SmallIcon;
        }

        public override bool CanExecute(object obj)
        {
            // This is a direct cast, so it throws when obj is not a ProjectItem, unlike the
            // as-cast used in OnClick.
            ProjectItem item = (ProjectItem)obj;
            if (item.Name.EndsWith(".r", StringComparison.OrdinalIgnoreCase)
                || item.Name.EndsWith(".r", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }
    }
}
