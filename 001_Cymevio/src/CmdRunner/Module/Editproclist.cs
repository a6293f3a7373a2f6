/*
 * A command that opens a command list item in the editor (CommandListCtrl). It declares
 * ProcessDefinitionContainer as its DataType. When the item's data is such a container, OnClick
 * first copies the item's Name onto it; otherwise the data is left untouched.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Objects;
using Cymevio.CmdRunner.Core.Model;
using Cymevio.CmdRunner.Start.Controls;

namespace Cymevio.CmdRunner.Module
{
    public class Editproclist : BaseAppCommand
    {
        public Editproclist()
        {

            this.Name = "EditProcess";
            Title = "Edit";
            Tooltip = "Edit";
            this.SmallIcon = ImageLib.Edit16;
            CommandType = AppCommnadType.OpenFileWithinApp;
            FileExtension = CommandListModule.CommandList_Ext;
            DataSourceRequired = DataSourceOption.DbObjectDataSource;
            ModuleName = CommandListModule.Storage_Name;
            CanAddMore = true;
            // The same type that OnClick checks for below.
            DataType = typeof(ProcessDefinitionContainer);
        }



        public override bool OnClick(object sender, object obj)
        {
            ProjectItem item = (ProjectItem)obj;

            // Null Data or data of another type gives null here, and the name copy is skipped.
            var pdc = item.Data as ProcessDefinitionContainer;
            
            if (pdc != null)
            {
                pdc.Name = item.Name;
            }

            // The editor receives the ProjectItem, so it reads the renamed container through
            // item.Data.
            mainService.AddWorkbenchControl<CommandListCtrl>(item);

            return true;
        }


    }
}
