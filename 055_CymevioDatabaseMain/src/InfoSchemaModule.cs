/*
 * Lists a database's information schema as a module for a fixed set of provider types, and adds a
 * command that shows any schema item as a table. Init must run before Execute. Init creates the
 * view command, makes it the module's execute command, and gives every command the connection and
 * the shared services. GetItems always returns the InformationSchema collection of the provider's
 * current database and ignores its refresh, parent and folder arguments. DbSchemaItemView fetches
 * the schema rows for an item and opens them in a table data view. Any exception is shown in an
 * error dialog.
 */
using System.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System.ComponentModel.Composition;
using Cymevio.Common.Framework;


namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class InfoSchemaModule : BaseDbObjectModule
    {
        public InfoSchemaModule()
        {
            RibbonBarName = "Database";
            Name = "InfoSchemaModule";
            ModuleName = "InfoSchema";
            Title = "Info Schema";
            Tooltip = "Information Schema";
            AddToToolBar = true;
            ViewPreview = false;
            AddToToolBar = false;
            AddToMenuBar = false;

            ItemIcon = ImageLib.Info16;
            SmallIcon = ImageLib.Info16;
            LargeIcon = ImageLib.Info16;
            Priority = 110;

            DbObjectType = DbObjectType.InformationSchema;
            ConnectionRequired = true;
            SupportedProviderTypes.Add(ProviderType.MySql);
            SupportedProviderTypes.Add(ProviderType.Npgsql);
            SupportedProviderTypes.Add(ProviderType.SqlServer);
            SupportedProviderTypes.Add(ProviderType.OleDb);
            SupportedProviderTypes.Add(ProviderType.OracleDirectX);
            SupportedProviderTypes.Add(ProviderType.SqliteMono);

        }

        /// <summary>
        /// Set only in Init. Execute depends on this field being assigned before it runs.
        /// </summary>
        private DbSchemaItemView viewcmd;

        public override void Execute(ProjectItem item)
        {
            viewcmd.OnClick(this, item);
        }

        public override void Init(ConnectionData cd, Cymevio.Common.Framework.Services.IFrameworkServiceProvider ifsp)
        {
            base.Init(cd, ifsp);
            // The module is its own item provider, so GetItems below supplies what the module
            // lists.
            this.ItemProvider = this;

            viewcmd = new DbSchemaItemView() { BeginGroup = true };
            Commands.Add(viewcmd);
            this.ExecuteCommand = viewcmd;

            // The wiring runs after the view command is added, so that command also gets the
            // connection and the services.
            foreach (var appCommand in Commands)
            {
                appCommand.Connection = cd;
                appCommand.ims = ims;
                appCommand.iapp = iapp;
                appCommand.mainService = MainService;
                appCommand.ips = ips;
            }
        }

        public override DbObjectCollection<DbObject> GetItems(bool refresh, DbObjectContainer parent,string folder)
        {
            return Connection.Provider.CurrentDatabase[DbObjectType.InformationSchema];
        }


    }

    public class DbSchemaItemView : BaseAppCommand
    {
        public DbSchemaItemView()
        {
            Name = "DbTableView";
            Title = "View Data";
            TitleShort = "View";
            Tooltip = "View Data as Table";
            ItemIcon = ImageLib.TableView16;
        }

        public override bool OnClick(object sender, object obj)
        {
            if (obj == null)
                return false;

            try
            {
                var dbo = obj as DbTable;
                // The document carries both the fetched schema rows and the item they came from,
                // and the data view is then opened on that document.
                var table = dbo.DbProvider.GetSchema(dbo);
                var doc = new DataDocument();
                doc.DataTable = table;
                doc.table = dbo;
                mainService.AddWorkbenchControl<Shared.Win.DataView.TableDataView>(Connection, SmallIcon, dbo.Name,
                    dbo.Name, false, null, doc);
            }
            catch (System.Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }

            return true;
        }
    }
}
