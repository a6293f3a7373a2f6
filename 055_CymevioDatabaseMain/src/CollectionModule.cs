/*
 * Exposes database collections as a module for MongoDB and SurrealDB connections. The constructor
 * fixes the module's look and supported providers. Init(ConnectionData, ...) builds the command
 * list for the connection, adding a block of MongoDB-only commands, and creates the tree view
 * command that serves both as ExecuteCommand and as the target of Execute. GetItems reads the
 * collection objects from the current database of the connection's provider.
 */
using System.Windows.Forms;
using System.ComponentModel.Composition;

using Cymevio.Common;
using Cymevio.Database.Objects;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Shared.Win;

using Cymevio.Database.Provider.Mongo.Data;
using Cymevio.Database.Shared.Mongo;
using Cymevio.Database.Logic.Win.GridFS;
using Cymevio.Database.Provider;
using Cymevio.Database.Logic.Win;
using Cymevio.Database.Main.Commands;

namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class CollectionModule : BaseDbObjectModule
    {
        /// <summary>
        /// Stays null until the connection Init runs, so Execute relies on that Init having been
        /// called first.
        /// </summary>
        private DbCollectionTreeView viewcmd = null;

        public CollectionModule()
        {
            AddToMenuBar = false;
            IsFree = true;

            Priority = 2;

            SupportedProviderTypes.Add(ProviderType.MongoDB);
            SupportedProviderTypes.Add(ProviderType.SurrealDB);

            DbObjectType = DbObjectType.Collection;
            ConnectionRequired = true;
            ProjectStorage = false;

            RibbonBarName = "Database";

            Name = "Collections";
            ModuleName = "Collections";
            Title = "Collections";
            Tooltip = "Collections";
            AddToToolBar = true;
            Priority = 2;

            SmallIcon = ImageLibZip.GetResource("Tree", 16);
            LargeIcon = ImageLibZip.GetResource("Tree", 32);
            ItemIcon = this.SmallIcon;

            ConnectionRequired = true;
            ViewPreview = false;

        }
        /// <summary>
        /// Casts Connection to DbObject to reach its Provider, then indexes the current database by
        /// the Collection object type.
        /// </summary>
        public DbObjectCollection<DbObject> GetItems()
        {
            return ((DbObject)Connection).Provider.CurrentDatabase[DbObjectType.Collection];
        }
        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);
        }
        /// <summary>
        /// Commands are added in display order, and BeginGroup = true starts a new group. Every
        /// provider gets drop, tree view, table view, export, import and report; only MongoDB also
        /// gets new, indexes, drop all indexes, query, map-reduce and GridFS.
        /// </summary>
        public override void Init(ConnectionData cd, IFrameworkServiceProvider ifsp)
        {
            ItemProvider = this;

            if (cd.DbProvider.ProviderType == ProviderType.MongoDB)
            {
                this.Commands.Add(new DbCollectionNew() { ParentModule = this });
            }
            this.Commands.Add(dropCmd);
            viewcmd = new DbCollectionTreeView() { ParentModule = this, BeginGroup = true };
            this.Commands.Add(viewcmd);

            this.Commands.Add(new DbTableViewCmd());

            if (cd.DbProvider.ProviderType == ProviderType.MongoDB)
            {
                this.Commands.Add(new DbCollectionIndexes() { BeginGroup = true, AddContextMenu = true });
                this.Commands.Add(new DbCollectionDropAllIndexes() { BeginGroup = false, AddContextMenu = true, AddToToolBar = false });

                this.Commands.Add(new MongoDbQuery() { BeginGroup = true, AddContextMenu = false });
                this.Commands.Add(new MapReduceCmd() { BeginGroup = false, AddContextMenu = false });


                this.Commands.Add(new GridFSCommand() { BeginGroup = false, AddContextMenu = false });
            }

            DbTableDataExport exportCommand = new DbTableDataExport() { BeginGroup = true };
            this.Commands.Add(exportCommand);
            this.Commands.Add(new DbTableDataImport("JQL") { ParentModule = this });


            this.Commands.Add(new DbObjectReport() { BeginGroup = false, AddContextMenu = true, AddToToolBar = false });



            // The command list and ExecuteCommand are complete before base.Init is called as the
            // last step.
            this.ExecuteCommand = viewcmd as BaseAppCommand;

            base.Init(cd, ifsp);
        }
        /// <summary>
        /// Opening an item routes to the tree view command's OnClick, with the project item as its
        /// argument.
        /// </summary>
        public override void Execute(ProjectItem item)
        {
            ((BaseAppCommand)viewcmd).OnClick(this, item);
        }


    }

}
