/*
 * Groups the "New" entries of the Config module. Init attaches a NewMailCommand as the one
 * subcommand, built with the same parent module and services.
 */
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common;

namespace Cymevio.Business.NDataSet
{
    public class NewMessageCommands : BaseAppCommand
    {
        public NewMessageCommands(BaseModule parentModule)
            : base(parentModule)
        {
            this.Name = "NewMessageCommands"; //REQUIRED
            this.Title = "New Message"; //REQUIRED
            base.TitleShort = "New"; //REQUIRED
            this.Tooltip = "New Message";
            ParentModule = parentModule;

            SmallIcon = ImageLib.New16;
            // No FileExtension or DataType is set here; NewMailCommand carries those.
            SingleCommand = false;
            ModuleName = ConfigModule.Module_Name;
           
            CommandType = AppCommnadType.AddNew;
        }


        public override void Init(IApplicationService iapp,
                                          IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);


            //Append new mail commands
            NewMailCommand ncmd_e_mail = new NewMailCommand(ParentModule);
            // The subcommand is initialised before it is added, matching the order the modules use
            // for their own commands.
            ncmd_e_mail.Init(iapp, ifsp, ips);

            SubCommands.Add(ncmd_e_mail);
        }
    }
}
