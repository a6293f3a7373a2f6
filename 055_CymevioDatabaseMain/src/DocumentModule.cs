/*
 * Lists the document collections of the current database for document-store providers and
 * registers the commands that browse, view, export, import and report on them. GetItems returns
 * the first non-empty list among document collections, Neo4J objects and documents.
 * Neo4JNodeModule inherits this whole setup.
 */
using System.ComponentModel.Composition;
using Cymevio.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class DocumentModule : BaseDbObjectModule
    {
        public DocumentModule()
        {
            AddToMenuBar = false;
            IsFree = true;
            Priority = 2;

            //Provider types
            SupportedProviderTypes.Add(ProviderType.CouchDB);
            SupportedProviderTypes.Add(ProviderType.RavenDB);
            SupportedProviderTypes.Add(ProviderType.DynamoDB);

            DbObjectType = DbObjectType.DocumentCollection;
            ConnectionRequired = true;
            ProjectStorage = false;

            RibbonBarName = "Database";
            Name = "Documents";
            ModuleName = "Documents";
            Title = "Documents";
            Tooltip = "Documents";

            AddToToolBar = true;
            Priority = 2;

            SmallIcon = ImageLibZip.GetResource("Tree", 16);
            LargeIcon = ImageLibZip.GetResource("Tree", 32);
            ItemIcon = SmallIcon;
            ConnectionRequired = true;
            ViewPreview = false;
        }

        /// <summary>
        /// Falls back in a fixed order: DocumentCollection, then Neo4J, then Document, and returns
        /// a new empty collection when all three are empty. For example, a database with no
        /// collections but some Neo4J objects returns the Neo4J list.
        /// </summary>
        public DbObjectCollection<DbObject> GetItems()
        {
            var objs = Connection.DbProvider.CurrentDatabase[DbObjectType.DocumentCollection];
            if (objs.Count > 0) return objs;
            objs = Connection.DbProvider.CurrentDatabase[DbObjectType.Neo4J];
            if (objs.Count > 0) return objs;
            objs = Connection.DbProvider.CurrentDatabase[DbObjectType.Document];
            if (objs.Count > 0) return objs;
            return new DbObjectCollection<DbObject>();
        }

        /// <summary>
        /// The tree-view command is also the ExecuteCommand; dropCmd is supplied by the base
        /// module.
        /// </summary>
        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);
            ItemProvider = this;
            Commands.Add(dropCmd);
            var tvew = new DbCollectionTreeView();
            tvew.ParentModule = this;
            tvew.BeginGroup = true;
            ExecuteCommand = tvew;
            Commands.Add(tvew);
            Commands.Add(new DbTableViewCmd());

            var dexport = new DbTableDataExport();
            dexport.BeginGroup = true;
            Commands.Add(dexport);
            // Unlike the view and export commands, the import command is built with "JQL" and
            // linked to this module.
            Commands.Add(new DbTableDataImport("JQL") { ParentModule = this });
            Commands.Add(new DbObjectReport
            {
                BeginGroup = false,
                AddContextMenu = true,
                AddToToolBar = false,
            });
        }
    }
}
