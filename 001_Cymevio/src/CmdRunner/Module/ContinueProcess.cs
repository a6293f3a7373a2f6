/*
 * A command that opens the log view (CommandLogWinCtrl) for a project item. Init sets its names,
 * type and icon and turns off UseProjectItem. OnClick passes the item to the workbench. Its
 * settings match ViewProcessStatus except for the small icon.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.CmdRunner.Controls;
namespace Cymevio.CmdRunner.Module
{
    public class ContinueProcess : BaseAppCommand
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
            this.SmallIcon = ImageLib.Execute16;

            this.LargeIcon = SmallIcon;

            UseProjectItem = false;

        }

        public override bool OnClick(object sender, object obj)
        {

            // The cast throws InvalidCastException if obj is not a ProjectItem; a null obj comes
            // through as null.
            ProjectItem pitem = (ProjectItem)obj;

            // The workbench control receives the project item unchanged.
            mainService.AddWorkbenchControl<CommandLogWinCtrl>(pitem);
            return true;
        }





    }
}
