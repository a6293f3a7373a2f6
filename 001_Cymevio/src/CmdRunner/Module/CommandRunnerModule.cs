/*
 * Defines the "Running Lists" module, which uses CommandStatusWinCtrl as its control and sets
 * ProjectStorage to false. It acts as its own item provider and shares the command list extension.
 * Init adds two commands. The first is a view command, which is both ExecuteCommand and the one
 * Execute calls. The second is an Executeproclist retitled "Continue".
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.CmdRunner.Controls;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;

using Cymevio.CommandRunner.Start;

namespace Cymevio.CmdRunner.Module
{
    public class CommandRunnerModule : BaseModule, IModuleItemProvider
    {

        public  CommandRunnerModule()
        {
           
            this.Name = "RunnungLists";
            this.Title = "Running Lists";
            this.Tooltip = "Running Lists";
            this.TitleShort = "Running";
            ModuleName = "Running Lists";
            FileExtensions = CommandListModule.CommandList_Ext;
            // The class implements IModuleItemProvider, so the module serves as its own provider.
            ItemProvider = this;
            Priority = 501;
            ConnectionRequired = false;
            this.AddToToolBar = true;
            IsFree = true;
            this.BeginGroup = true;
            this.CanAddMore = false;

            this.SmallIcon =ImageLib.ExecuteArrow16;
            this.ItemIcon = ImageLib.ExecuteArrow16;

          
            // LargeIcon comes from the Start Images class, while the small icons come from
            // ImageLib.
            this.LargeIcon = Images.ExecuteArrow32;

            ControlType = typeof(CommandStatusWinCtrl);
            ProjectStorage = false;
        }


        ViewProcessStatus viewcmd;
        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp,ifsp, ips);


            // Kept in a field because Execute and ExecuteCommand both use this instance.
            viewcmd = new ViewProcessStatus();
           

                viewcmd.ParentModule = this;

            viewcmd.ModuleName = ModuleName;
            viewcmd.Init(iapp, ifsp, ips);

            Commands.Add(viewcmd);



            // Only a local: Execute never reaches this command, so it runs only when picked from
            // the command list. Title is set after Init, so any title Init assigns is replaced by
            // "Continue".
            var viewcmd1 = new Executeproclist();

            viewcmd1.ParentModule = this;

            viewcmd1.ModuleName = ModuleName;
            viewcmd1.Init(iapp, ifsp, ips);
            viewcmd1.Title = "Continue";

            Commands.Add(viewcmd1);
            ExecuteCommand = viewcmd;


        
        }

        public override void Execute(ProjectItem item)
        {
            viewcmd.OnClick(this, item);
        }





    }
}
