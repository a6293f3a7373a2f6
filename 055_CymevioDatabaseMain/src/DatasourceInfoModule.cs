/*
 * Opens a server information panel for the active connection as a workbench tab, choosing the
 * panel by provider type. OnClick takes the connection and main services from the sender.
 * ShowHostInfo then picks a control that matches the provider and fills it, and the result is
 * docked. When there is no connection or provider, nothing is docked and false is returned.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Win.Host;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Shared.Win.Host;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class DatasourceInfoModule : BaseModule
    {
        public DatasourceInfoModule()
        {
            RibbonBarName = "Database";
            RibbonMenuName = "Home";
            Priority = 100;
            CustomControl = true;
            Name = "DatasourceInfoModule";
            Title = "Datasource Info";
            this.Tooltip = "Datasource Info";
            ModuleName = "Datasource";
            ItemIcon =Cymevio.Common.ImageLib.DbServer16;
            SmallIcon =Cymevio.Common.ImageLib.DbServer16;
            LargeIcon =Cymevio.Common.ImageLib.DbServer24;
            IsFree = true;
        }

        public override bool OnClick(object sender, object obj)
        {
            // sender must be the framework service provider; both services are resolved from it on
            // every click rather than cached.
            var sprovider = sender as IFrameworkServiceProvider;
            var _connService = sprovider.GetService<IConnectionService>();
            var ms = sprovider.GetService<IMainService>();

            var ui = ShowHostInfo(_connService.ActiveConnection, ms);
            // Null means there was no active connection or no provider, so no tab is added.
            if (ui == null)
                return false;

            // The control is passed together with the active connection and its name, so the
            // docked panel stays tied to the connection it describes.
            ms.AddWorkbenchControl(ui
                  , _connService.ActiveConnection, SmallIcon, "Datasource", _connService.ActiveConnection.ConnectionName, false, null, null);
            return true;
        }

        public BaseHostInfoControl ShowHostInfo(ConnectionData cd, IMainService mainService)
        {
            // This check comes before the wait cursor is set, so an early return leaves the cursor
            // unchanged.
            if (cd == null || cd.DbProvider == null)
            return null;
            // The finally block restores the default cursor even when a control constructor or
            // PopulateData throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                BaseHostInfoControl ui = null;
                switch (cd.DbProvider.ProviderType)
                {
                    case ProviderType.MySql:
                        ui = new MySQLServerInfoControl();
                        break;
                    case ProviderType.PostgreSQL:
                        ui = new PostgreInfoControl();
                        break;
                    case ProviderType.SQLite:
                        ui = new SQLiteHostInfoForm();
                        break;
                    case ProviderType.Odbc:
                        ui = new OdbcHostInfoForm();
                        break;
                    // The four Sybase-family types share the generic control. For example,
                    // SQLAnywhere falls through to CommonHostInfoControl, which is also what the
                    // default branch uses for any provider not listed.
                    case ProviderType.SybaseASA:
                    case ProviderType.SQLAnywhere:
                    case ProviderType.Sybase:
                    case ProviderType.SybaseASE:
                        ui = new CommonHostInfoControl();
                        break;
                    case ProviderType.Firebird:
                        ui = new FireBirdServerInfoForm();
                        break;
                    case ProviderType.Oracle:
                        ui = new OracleHostInfoControl();
                        break;
                    case ProviderType.SqlSvr:
                        ui = new SqlServerHostInfoForm();
                        break;
                    case ProviderType.MongoDB:
                        ui = new MongoHostInfoForm();
                        break;
                    case ProviderType.Ingres:
                        ui = new IngresHostInfoControl();
                        break;
                    case ProviderType.DB2:
                        ui = new DB2HostInfoForm();
                        break;
                    case ProviderType.Informix:
                        ui = new InformixHostInfoControl();
                        break;
                    case ProviderType.EffiProz:
                        ui = new EffiProzHostInfoForm();
                        break;
                    case ProviderType.NuoDB:
                        ui = new NuoDbHostInfoForm();
                        break;
                    default:
                        ui = new CommonHostInfoControl();
                        break;
                }
                // Every branch assigns a control, so ui is never null here; PopulateData fills it
                // from the provider before it is returned.
                ui.PopulateData(cd.DbProvider, mainService);
                return ui;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
