/*
 * Adds a module, exported through MEF as an IModule, that works on tables and views of an open
 * connection and stays off the toolbar and menu bar. Init builds a single DbObjectExecute command,
 * makes it the module's execute command and then hands the connection and services to every
 * command in the list. Clicking that command loads the selected object's data through
 * DbTable.SelectData and shows it in a TableDataView workbench control.
 */
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using static Cymevio.Common.ImageLib;
using Cymevio.Database.Main;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.DataView;
using System.ComponentModel.Composition;

namespace Cymevio.App.Shell
{
    [Export(typeof(IModule))]
    public class DbSchemaInfoModule : BaseDbObjectModule
    {
        public DbSchemaInfoModule()
        {
            Name = "DbInformationSchema";
            ModuleName = "Information Schema";
            Title = "Information Schema";
            Tooltip = "Information Schema";
            AddToToolBar = false;
            AddToMenuBar = false;
            Priority = 4000;
            DbObjectType = DbObjectType.Table | DbObjectType.View;
            ConnectionRequired = true;
            ConnectionRequired = true;
            ViewPreview = false;
        }

        public override void Init(ConnectionData cd, IFrameworkServiceProvider ifsp)
        {
            base.Init(cd, ifsp);
            ItemProvider = this;
            DbObjectExecute vc = new DbObjectExecute();
            vc.CommandType = AppCommnadType.Action;
            vc.ParentModule = this;
            ExecuteCommand = vc;
            Commands.Add(vc);
            // The loop runs after the new command is added, so it gets the connection and services
            // along with any commands already in the list.
            foreach (BaseAppCommand cmd in Commands)
            {
                cmd.Connection = cd;
                cmd.ims = ims;
                cmd.iapp = iapp;
                cmd.mainService = MainService;
                cmd.ips = ips;
            }
        }
    }

    public class DbObjectExecute : BaseAppCommand
    {
        public DbObjectExecute()
        {
            Name = "DbObjectQuery";
            Title = "View";
            Tooltip = "View Info";
            SmallIcon = View16;
        }

        public override bool OnClick(object sender, object obj)
        {
            DbObject dbo = obj as DbObject;
            DataDocument dd = (dbo as DbTable).SelectData(int.MaxValue);
            // The object's name is passed in two adjacent argument positions, and the loaded
            // DataDocument goes in last.
            mainService.AddWorkbenchControl<TableDataView>(this.Connection, this.SmallIcon, dbo.Name, dbo.Name, false, null, dd);
            return true;
        }
    }
}
