/*
 * Defines the Tools module's "New" context command, which opens a ToolEditor on a project item. It
 * supplies an empty DbTool when the item has no data yet.
 */
#region Using directives

using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Objects;
using Cymevio.Database.Shared.Win;

#endregion
namespace Cymevio.Database.Main
{
   public class ToolNew : BaseAppCommand
    {
        /// <summary>
        /// parentModule must not be null. FileExtensions and Filter are copied from it here, so the
        /// parent must set them before building this command.
        /// </summary>
        public ToolNew(BaseModule parentModule)
        {
            Name = "ToolNew";
            Title = "New";
            Tooltip = "New Tool";
            SmallIcon = ImageLib.New16;
            ParentModule = parentModule;
            BeginGroup = true;
            DataType = typeof(DbTool);
            UseProjectItem = true;
            DataSourceOption = DataSourceOption.New;
            CommandType = AppCommnadType.Context;
            FileExtension = parentModule.FileExtensions;
            Filter = parentModule.Filter;

        }

        /// <summary>
        /// obj must be a ProjectItem. Existing data is kept, and only a null Data gets a fresh
        /// DbTool, so reopening an item does not reset it.
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            var pi = (obj as ProjectItem);
            if ( pi.Data == null)
            { 
                pi.Data = new DbTool();
            }

            mainService.AddWorkbenchControl<ToolEditor>(pi);
            return true;
        }
    }
}
