/*
 * A command that creates a new command list. It registers as a BatchItem command for the command
 * list storage with ProcessDefinitionContainer as its data type. When clicked, it opens the
 * command list editor on the given project item.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.CmdRunner.Core.Model;
using Cymevio.CmdRunner.Start.Controls;

namespace Cymevio.CmdRunner.Module
{



    public class Newproclist : BaseAppCommand
    {
        public Newproclist()
        {

            this.Name = "NewProcess";
            Title = "New";
            Tooltip = "New Command List";
            this.SmallIcon = ImageLib.New16;
            // Unlike the edit command, this one is a BatchItem command and sets DataSourceOption
            // rather than DataSourceRequired.
            CommandType = AppCommnadType.BatchItem;
            FileExtension = CommandListModule.CommandList_Ext;
            DataSourceOption = DataSourceOption.DbObjectDataSource;
            ModuleName = CommandListModule.Storage_Name;
            CanAddMore = true;
            DataType = typeof(ProcessDefinitionContainer);

          
        }




        public override bool OnClick(object sender, object obj)
        {
            // The cast throws if obj is not a ProjectItem; the editor gets the item as given.
            ProjectItem pitem = (ProjectItem)obj;

            mainService.AddWorkbenchControl<CommandListCtrl>(pitem);

            return true;
        }


    }



}
