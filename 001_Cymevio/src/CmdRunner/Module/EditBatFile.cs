/*
 * A command that opens a stored item in the command list editor (CommandListCtrl). Before opening,
 * it copies the item's Name onto the item's data, but only when that data is a
 * ProcessDefinitionContainer. Any other data is left as it is.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Objects;
using Cymevio.CmdRunner.Core.Model;
using Cymevio.CmdRunner.Start.Controls;

namespace Cymevio.CmdRunner.Module
{
    public class EditBatFile : BaseAppCommand
    {
        public EditBatFile()
        {

            this.Name = "EditBatFile";
            Title = "Edit";
            Tooltip = "Edit Bat File";
            this.SmallIcon = ImageLib.Edit16;
            CommandType = AppCommnadType.OpenFileWithinApp;
            FileExtension = CommandListModule.CommandList_Ext;
            DataSourceRequired = DataSourceOption.DbObjectDataSource;
            ModuleName = CommandListModule.Storage_Name;
            CanAddMore = true;
        }



        public override bool OnClick(object sender, object obj)
        {
            ProjectItem item = (ProjectItem)obj;

            // as gives null when Data is null or of another type, and the name copy is then
            // skipped.
            var pdc = item.Data as ProcessDefinitionContainer;

            if (pdc != null)
            {
                pdc.Name = item.Name;
            }

            // The editor receives the ProjectItem itself, not the container.
            mainService.AddWorkbenchControl<CommandListCtrl>(item);

      



           

            return true;
        }


    }
}
