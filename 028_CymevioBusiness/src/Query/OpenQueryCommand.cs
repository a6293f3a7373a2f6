/*
 * Opens an existing dataset item in a query editor, choosing the JSON editor for MongoDB providers
 * and the SQL editor for all others. It then gives the editor the module's name, filter and
 * extension.
 */
using Cymevio.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data;
using Cymevio.Common.Data;
using Cymevio.Common;

namespace Cymevio.Business.Query
{
    public class OpenQueryCommand : BaseAppCommand
    {
        public OpenQueryCommand(BaseModule parentModule) : base(parentModule)
        {
            Name = "Open";
            Title = "Open DataSet";
            TitleShort = "Open";
            Tooltip = "Open DataSet";
            this.DataType = typeof(FileInfoData);
            this.Icon = ImageLib.SqlScriptOpen16;
            this.SingleCommand = true;
        }

        /// <summary>
        /// Only forwards to the base; the item-taking overload below does the opening.
        /// </summary>
        public override void OnClick(object sender)
        {
            base.OnClick(sender);
        }

        public override void OnClick(object sender, object obj)
        {
            ProjectItem pi = obj as ProjectItem;
            // A null or non-ProjectItem argument returns without opening anything.
            if (pi == null) return;

            // No Data is assigned here, so the editor receives the item with its existing content.
            Scripting.Engine.Editor.BaseNetScriptWorkControlWpf c;
            if (pi.DbProvider != null && pi.DbProvider.ProviderType == Database.Provider.ProviderType.MongoDB)
            {
                c = mainService.AddWorkbenchControl<Scripting.Engine.Editor.JsonQueryControlWpf>(pi);
            }
            else
            {
                c = mainService.AddWorkbenchControl<Scripting.Engine.Editor.SqlQueryControlWpf>(pi);
            }
            c.ModuleName = ModuleHelper.Module_Name;
            c.FileFilter = ModuleHelper.File_Filter;
            c.FileExtension = ModuleHelper.File_Extension;
        }
    }
}
