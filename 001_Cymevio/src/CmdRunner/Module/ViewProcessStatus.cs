/*
 * A command that opens the log view (CommandLogWinCtrl) for a running item. CommandRunnerModule
 * uses it as its default command and in its Execute. Init fixes its names, type and icon and turns
 * off UseProjectItem. OnClick hands the item to the workbench.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.CmdRunner.Controls;
namespace Cymevio.CmdRunner.Module
{
    public class ViewProcessStatus : BaseAppCommand
    {

      public override void Init(Common.Framework.Services.IApplicationService iapp, Common.Framework.Services.IFrameworkServiceProvider ifs, IProjectService ips)
        {



            this.Name = "ViewStatus";
            Title = "View";
            TitleShort = "View";
            Tooltip = "View";
            CommandType = AppCommnadType.OpenFileOutofApp;
            FileExtension = CommandListModule.CommandList_Ext;
            ModuleName = "Running";
            DataSourceOption = DataSourceOption.DbObjectDataSource;
            this.SmallIcon = ImageLib.Viewmag16;

            this.LargeIcon = SmallIcon;

            // Set last in Init, after the names and icons.
            UseProjectItem = false;

        }

        public override bool OnClick(object sender, object obj)
        {

            // The cast throws if obj is not a ProjectItem.
            ProjectItem pitem = (ProjectItem)obj;

            mainService.AddWorkbenchControl<CommandLogWinCtrl>(pitem);
            return true;
        }





    }
}
