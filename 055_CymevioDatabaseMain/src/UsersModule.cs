/*
 * Registers, as an exported IModule, a free module that lists database users for six provider
 * types. Init calls the base initialization first. It then adds the new, edit, drop and report
 * commands and gives every command in Commands the connection and the shared services.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System.ComponentModel.Composition;
using Cymevio.Common.Framework;


namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class UsersModule : BaseDbObjectModule
    {
        public UsersModule()
        {
            AddToMenuBar = false;
            Name = "UsersModule";
            ModuleName = "Users";
            RibbonBarName = "Database";
            RibbonMenuName = "Admin";
            IsFree = true;
            Title = "Users";
            Tooltip = "Users";
            AddToToolBar = true;
            SmallIcon = ImageLibZip.GetResource("DbUser", 16);
            LargeIcon = ImageLibZip.GetResource("DbUser", 32);
            ItemIcon = SmallIcon;
            Priority = 6;
            DbObjectType = DbObjectType.User;
            ConnectionRequired = true;
            ViewPreview = false;
            SupportedProviderTypes.Add(ProviderType.MySql);
            SupportedProviderTypes.Add(ProviderType.Npgsql);
            SupportedProviderTypes.Add(ProviderType.SqlServer);
            SupportedProviderTypes.Add(ProviderType.Sybase);
            SupportedProviderTypes.Add(ProviderType.OleDb);
            SupportedProviderTypes.Add(ProviderType.OracleDirectX);
        }

        public override void Init(ConnectionData cd, Cymevio.Common.Framework.Services.IFrameworkServiceProvider ifsp)
        {
            base.Init(cd, ifsp);

            // NewUser is marked as the new-item command. dropCmd is not declared here and comes
            // from the base module.
            Commands.Add(new NewUser { CommandType = AppCommnadType.IsNew });
            Commands.Add(new EditUser { ParentModule = this });
            Commands.Add(dropCmd);
            Commands.Add(new ReportUser { ParentModule = this, BeginGroup = true });

            // The loop runs over all of Commands, so it also reaches any command that the base
            // Init added.
            foreach (var appCommand in Commands)
            {
                appCommand.Connection = cd;
                appCommand.ims = ims;
                appCommand.iapp = iapp;
                appCommand.mainService = MainService;
                appCommand.ips = ips;
            }
        }
    }
}
