/*
 * Defines the Databases module, which is exported as an IModule, and the commands that create
 * databases and export their data. The constructor sets display options and fills Commands. Init
 * must then run with a connection. It passes that connection and the shared services to every
 * top-level command, and it enables New and Drop only when the provider supports creating or
 * deleting databases. Each creation command builds a database manager for the provider and hands
 * it to a setup dialog or to a script editor owned by the main form.
 */
using System.ComponentModel.Composition;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Shared.Win;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Core.Db;
using Cymevio.Database.Logic.Gui.Database;
using Cymevio.Database.Logic.Win.Host;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Query;

namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class DatabasesModule : BaseDbObjectModule, IModuleItemProvider
    {
        /// <summary>
        /// Kept as a field, unlike the other commands, so that Init can enable or disable it once
        /// the provider is known.
        /// </summary>
        private DbNew dbNewCmd;

        public DatabasesModule()
        {
            AddToMenuBar = false;
            IsFree = true;
            Priority = 1;
            DbObjectType = DbObjectType.Database;
            ConnectionRequired = true;
            BeginGroup = false;
            RibbonBarName = "Database";
            Name = "Databases";
            ModuleName = "Databases";
            Tooltip = "Databases";
            Title = "Databases";
            AddToToolBar = true;
            SmallIcon =   ImageLibZip.GetResource("Db", 16);
            LargeIcon =   ImageLibZip.GetResource("Db", 32);
            // Copies SmallIcon, so this line must stay after the assignment above; placed earlier
            // it would copy the value SmallIcon had before.
            ItemIcon = this.SmallIcon;
            ConnectionRequired = true;
            ViewPreview = false;
            dbNewCmd = new DbNew();
            Commands.Add(dbNewCmd);
            // dropCmd is inherited rather than created here; Init enables it by provider
            // capability, in the same way as dbNewCmd.
            Commands.Add(dropCmd);

            var dbbackupnew = new DbBackupNew();
            dbbackupnew.BeginGroup = true;
            Commands.Add(dbbackupnew);
            dbbackupnew.ParentModule = this;

            var _DbBackupRestore = new DbBackupRestore();
            Commands.Add(_DbBackupRestore);
        }

        public override void Init(ConnectionData cd, Common.Framework.Services.IFrameworkServiceProvider ifsp)
        {
            base.Init(cd, ifsp);
            ItemProvider = this;
            // The loop runs after base.Init, so commands get the services as they are after base
            // initialization; it reaches only entries of Commands, not their SubCommands.
            foreach (BaseAppCommand cmd in Commands)
            {
                cmd.Connection = cd;
                cmd.ims = ims;
                cmd.iapp = iapp;
                cmd.mainService = MainService;
                cmd.ips = ips;
            }
            // Example: a provider with SupportsDatabaseCreate false and SupportsDatabaseDelete
            // true leaves New disabled and Drop enabled.
            dbNewCmd.Enabled = cd.DbProvider.SupportsDatabaseCreate;
            dropCmd.Enabled = cd.DbProvider.SupportsDatabaseDelete;
        }

        public override void Execute(Cymevio.Business.Data.Base.ProjectItem item)
        {
        }
    }

    public class DbNew : BaseAppCommand
    {
        public DbNew()
        {
            Name = "DatabaseNew";
            Title = "New";
            Tooltip = "New Database";
            ItemIcon =Cymevio.Common.ImageLib.New16;
            UseProjectItem = false;
            SubCommands.Add(new DatabaseNewWithEditor());
            SubCommands.Add(new DatabaseNewFromTemplate());
        }
    }

    public class DatabaseNewFromTemplate : BaseAppCommand
    {
        public DatabaseNewFromTemplate()
        {
            Name = "DatabaseNewEditor";
            Title = "Create With Editor";
            TitleShort = "Editor";
            Tooltip = "Create With Editor";
            ItemIcon =Cymevio.Common.ImageLib.New16;
            UseProjectItem = false;
        }

        public override bool OnClick(object sender, object obj)
        {
            // A new manager is built on each click from the current provider and ims; the main
            // form is passed in both owner positions.
            var dbmng = DatabaseManagerFactory.CreateDatabaseManager(Connection.DbProvider, ims);
            new DatabaseSetupUIService().GetDatabaseSetupDialog(ifsp, Connection.DbProvider, ims, dbmng, mainService.MainForm, mainService.MainForm);
            return true;
        }
    }

    public class DatabaseNewWithEditor : BaseAppCommand
    {
        public DatabaseNewWithEditor()
        {
            Name = "DatabaseNewWithTemplate";
            Title = "Template";
            TitleShort = "Template";
            Tooltip = "Create With Template";
            ItemIcon =Cymevio.Common.ImageLib.New16;
            UseProjectItem = false;
        }

        public override bool OnClick(object sender, object obj)
        {
            // The stored Database query snippet path is resolved first and passed last, so the
            // editor opens with that file.
            var fname =    mainService.GetSnippetPath(QueryType.Query, "Database");
            var dbmng = DatabaseManagerFactory.CreateDatabaseManager(Connection.DbProvider, ims);
            new DatabaseSetupUIService().GetDatabaseSetupEditor(ifsp, Connection.DbProvider, ims, dbmng, mainService.MainForm, mainService.MainForm, fname);
          
            return true;
        }
    }


    public class DbDataExport : BaseAppCommand
    {
        public DbDataExport()
        {
            Name = "DatabaseExport";
            Title = "Data Export";
            TitleShort = "Export";
            Tooltip = "Data Export";
            ItemIcon =Cymevio.Common.ImageLib.Export16;
            LocalizedCategory = "Data";
        }

        public override bool OnClick(object sender, object obj)
        {
            // Only a DBase selection proceeds; anything else, including null, returns false and
            // shows nothing.
            var d = obj as DBase;
            if (d == null)
                return false;
            DataExportDialog.Show("Data Export", mainService, Connection.DbProvider, ims, true);
            return true;
        }
    }
}
