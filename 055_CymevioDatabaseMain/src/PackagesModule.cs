/*
 * Supplies the Packages module for Oracle, DB2 and Informix, with commands to create, alter, drop,
 * report on and query packages. Init passes the connection and shared services to each command in
 * Commands, and Execute hands the project item to a query command held separately. New and Edit
 * both use DbObjectEditorDialog: New opens it blank for the package type, and Edit fills it with
 * the package's alter statement. Querying opens a SQL tab that holds the package definition.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Data;
using Cymevio.Database.Logic.Win.Dialogs;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Engine.Editor;

namespace Cymevio.Database.Main
{
    [System.ComponentModel.Composition.Export(typeof(IModule))]
    public class PackagesModule : BaseDbObjectModule
    {
        /// <summary>
        /// Used only by Execute; it is not part of Commands.
        /// </summary>
        private readonly DbPackageExecute viewcmd;

        public PackagesModule()
        {
            AddToMenuBar = false;
            Name = "PackagesModule";
            ModuleName = "Packages";
            Title = "Packages";
            Tooltip = "Packages";
            AddToToolBar = false;
            AddToMenuBar = false;
            Priority = 4;
            DbObjectType = DbObjectType.Package;
            SupportedProviderTypes.Add(ProviderType.Oracle);
            SupportedProviderTypes.Add(ProviderType.DB2);
            SupportedProviderTypes.Add(ProviderType.Informix);

            ConnectionRequired = true;
            ItemIcon =Cymevio.Common.ImageLib.Package16;
            SmallIcon =Cymevio.Common.ImageLib.Package16;
            LargeIcon =Cymevio.Common.ImageLib.Package16;
            ConnectionRequired = true;
            ViewPreview = false;
            viewcmd = new DbPackageExecute();
            // Commands is filled in this order: New, Edit, the inherited dropCmd, and then a
            // report marked BeginGroup.
            Commands.Add(new DbPackageNew { CommandType = AppCommnadType.Tool });
            Commands.Add(new DbPackageEdit());
            Commands.Add(dropCmd);

            Commands.Add(new DbObjectReport { BeginGroup = true, AddContextMenu = true, AddToToolBar = false });
        }

        public DbObjectCollection<DbObject> GetItems()
        {
            // Reads packages directly from the provider's current database by object type, with no
            // refresh or parent filter. It is a new public method, not an override.
            return Connection.DbProvider.CurrentDatabase[DbObjectType.Package];
        }

        public override void Init(ConnectionData cd, Common.Framework.Services.IFrameworkServiceProvider ifsp)
        {
            base.Init(cd, ifsp);
            foreach (BaseAppCommand cmd in Commands)
            {
                cmd.Connection = cd;
                cmd.ims = ims;
                cmd.iapp = iapp;
                cmd.mainService = MainService;
                cmd.ips = ips;
            }
        }

        /// <summary>
        /// Forwards to viewcmd, which is created in the constructor.
        /// </summary>
        public override void Execute(Cymevio.Business.Data.Base.ProjectItem item)
        {
            viewcmd.OnClick(this, item);
        }
    }

    public class DbPackageEdit : BaseAppCommand
    {
        public DbPackageEdit()
        {
            Name = "DbPackageEdit";
            Title = "Edit";
            Tooltip = "Edit Package";
            ItemIcon =Cymevio.Common.ImageLib.Edit16;
        }

        public override bool OnClick(object sender, object obj)
        {
            var drp = obj as DbPackage;
            if (drp == null)
                return false;
            // Example: a package named PAYROLL gives the title "Alter PAYROLL", and the dialog
            // text comes from GetAlterStatement.
            var dialogName = "Alter " + drp.Name;

            DbObjectEditorDialog.Show(ifsp, Connection, dialogName, drp.GetAlterStatement());

            return true;
        }
    }

    public class DbPackageNew : BaseAppCommand
    {
        public DbPackageNew()
        {
            Name = "DbPackageNew";
            Title = "New";
            Tooltip = "New Package";
            ItemIcon =Cymevio.Common.ImageLib.New16;
            AddContextMenu = false;
            StoreInProject = false;
            UseProjectItem = false;
        }

        public override bool OnClick(object sender, object obj)
        {
            // Opens the editor by object type only, with no existing object to alter.
            DbObjectEditorDialog.Show(ifsp, Connection, DbObjectType.Package);

            return true;
        }
    }

    public class DbPackageDrop : BaseAppCommand
    {
        public DbPackageDrop()
        {
            Name = "DbPackageDrop";
            Title = "Drop";
            Tooltip = "Drop Package";
            ItemIcon =Cymevio.Common.ImageLib.Delete16;
        }

        public override bool OnClick(object sender, System.Collections.Generic.List<object> items)
        {
            // Same rule as the index drop: items are dropped only on Yes, true is returned either
            // way, and each element must be a DbObject.
            if (ims.ShowQuestionDialog(Resources.DeleteItems) == NMessageBoxResult.Yes)
            {
                foreach (DbObject drp in items)
                    drp.Drop();
            }

            return true;
        }
    }


    public class DbPackageExecute : BaseAppCommand
    {
        public DbPackageExecute()
        {
            Name = "DbPackageQuery";
            Title = "Query";
            Tooltip = "Query(Execute) Package";
            ItemIcon =Cymevio.Common.ImageLib.ExecuteNew16;

            // Only the SQL-editor variant is registered as a subcommand.
            SubCommands.Add(new DbPackageQueryWithSQL());
        }

        public class DbPackageQueryWithSQL : BaseAppCommand
        {
            public DbPackageQueryWithSQL()
            {
                Name = "DbPackageQueryWithSQL";
                Title = "Query with SQL Editor";
                Tooltip = "Query with SQL";
                ItemIcon =Cymevio.Common.ImageLib.ExecuteNew16;
                RequiresItemSelection = true;
            }

            public override bool OnClick(object sender, object obj)
            {
                // A non-package selection returns false. Otherwise the package's Definition goes
                // into a new SQL tab whose file data carries the package name, and both titles are
                // fixed to "Package Query".
                var dbObj = obj as DbPackage;
                if (dbObj == null)
                    return false;
                var query = dbObj.Definition;
                mainService.AddWorkbenchControl<SqlQueryControlWpf>(Connection, SmallIcon, "Package Query", "Package Query", true, null, new Common.Data.FileInfoData(dbObj.Name, query));

                return true;
            }
        }
    }
}
