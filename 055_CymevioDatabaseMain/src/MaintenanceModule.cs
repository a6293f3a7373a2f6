/*
 * Adds an admin module for database maintenance, not marked free and exported through MEF, that
 * supports MySQL, PostgreSQL and SQLite connections. OnClick takes the main service from the
 * sender, used as a service provider, and opens maintenance for the project's active connection
 * rather than the clicked object. ShowHostInfo picks the provider's own maintenance control, keys
 * it as the connection name plus \Maintenance, and shows a wait cursor meanwhile; a provider
 * outside the three cases opens nothing.
 */
using Cymevio.Business.Framework;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using static Cymevio.Common.ImageLib;
using Cymevio.Database.Main.Controls.Maintenance;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Logic;
using Cymevio.Database.Shared.Win;
using Cymevio.Framework.Services;
using System.ComponentModel.Composition;
using System.Windows.Forms;

namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class MaintenanceModule : BaseModule, IModuleItemProvider
    {
        public MaintenanceModule()
        {
            Name = "BackupModule";
            RibbonBarName = "Maintenance";
            RibbonMenuName = "Admin";
            IsFree = false;
            Title = "Maintenance";
            ModuleName = "Maintenance";
            Tooltip = "Database Maintenance";
            Priority = 505;
            DbObjectType = DbObjectType.Connection;
            ConnectionRequired = true;
            AddToToolBar = true;
            ItemIcon = TableRepair16;
            SmallIcon = TableRepair16;
            LargeIcon = Repair16;
            ConnectionRequired = true;
            ViewPreview = false;
            CustomControl = true;
            // These three types match the three cases handled in ShowHostInfo.
            SupportedProviderTypes.Add(ProviderType.MySql);
            SupportedProviderTypes.Add(ProviderType.PostgreSql);
            SupportedProviderTypes.Add(ProviderType.SQLite);
        }

        public override bool OnClick(object sender, object obj)
        {
            IFrameworkServiceProvider ifsp = sender as IFrameworkServiceProvider;
            IConnectionService ics = ifsp.GetService<IConnectionService>();
            IMainService mainService = ifsp.GetService<IMainService>();
            ShowHostInfo(ips.ActiveConnection, mainService);
            return true;
        }

        public void ShowHostInfo(ConnectionData cd, IMainService mainService)
        {
            // With no connection or no provider there is nothing to pick a control for, so it
            // returns before the cursor changes.
            if (cd == null || cd.DbProvider == null) return;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // A connection named Local gives the id Local\Maintenance, so each connection has
                // its own maintenance control id.
                string dControlId = cd.ConnectionName + "\\Maintenance";

                switch (cd.DbProvider.ProviderType)
                {
                    case ProviderType.MySql:
                        // When called from OnClick, cd is ips.ActiveConnection, so the control
                        // gets the same connection the switch tested.
                        mainService.AddWorkbenchControl<Database.Main.Controls.Maintenance.MySqlControl>(ips.ActiveConnection,
                            Repair16, cd.DbProvider.ProviderType.FirstName(), dControlId, true, null, null);
                        break;

                    case ProviderType.PostgreSql:
                        mainService.AddWorkbenchControl<PostgreControl>(ips.ActiveConnection,
                            Repair16, cd.DbProvider.ProviderType.FirstName(), dControlId, true, null, null);
                        break;

                    case ProviderType.SQLite:
                        mainService.AddWorkbenchControl<SQLiteControl>(ips.ActiveConnection,
                            Repair16, cd.DbProvider.ProviderType.FirstName(), dControlId, true, null, null);
                        break;
                }
            }
            finally
            {
                // Runs even if adding the control throws, so the wait cursor never stays on.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
