/*
 * Defines the Tools module's "Open" command. It accepts either a project item holding a DbTool or
 * a bare DbTool, then works out the tool and its connection. It opens the tool's own control type
 * when one is set and falls back to the ToolEditor otherwise.
 */
#region Using directives

using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Objects;
using Cymevio.Database.Shared.Win;
using Cymevio.Framework.Data;

#endregion

namespace Cymevio.Database.Main
{
   public class ToolOpen : BaseAppCommand
    {
       public ToolOpen(BaseModule parentModule)
        {
            Name = "DbToolExecute";
            Title = "Open";
            Tooltip = "Open Tool";
            ParentModule = parentModule;
            FileExtension = parentModule.FileExtensions;
            Filter = parentModule.Filter;
            SmallIcon = ImageLib.SqlScriptOpen16;
            BeginGroup = true;
            DataType = typeof(DbTool);
            CommandType = AppCommnadType.Main;

        }
       /// <summary>
       /// For a ProjectItem, the tool comes from its Data, and the connection comes from the item
       /// cast to DbObject. That cast throws unless the item is also a DbObject. For a bare DbTool,
       /// the command's own Connection is used.
       /// </summary>
       public override bool OnClick(object sender, object obj)
       {
            if (obj == null)
                return false;
            var pi = obj as ProjectItem;
            var dbTool = pi != null ? ((pi as BaseProjectItem).Data as DbTool) : obj as DbTool;
            var cd = pi != null ? ((DbObject)pi).Provider.ConnectionData : Connection;
            // A non-null obj that yields no DbTool, such as a project item whose Data is something
            // else, reports an error and returns false.
            if (dbTool == null)
            {
                ims.ShowErrorDialog("Could not find the tool data");
                return false;
            }
            // For example, the "Maintenance" tool built in ToolsModule with ControlType
            // SQLiteControl opens that control, titled with the tool name and the Tool16 icon.
            if (dbTool.ControlType != null)
                mainService.AddWorkbenchControl(dbTool.ControlType, cd, ImageLib.Tool16, dbTool.Name, dbTool.Name, true, pi, null);
            else
            mainService.AddWorkbenchControl<ToolEditor>(pi);
            return true;
        }
    }
}
