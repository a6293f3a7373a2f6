/*
 * Supplies the Indexes sub-object module and its commands for the provider types listed in the
 * constructor. Items are fetched through the base class with the index object type. Init passes
 * the connection and the shared services to each top-level command. Creating an index depends on
 * the provider: MongoDB gets a collection-based form, while other providers get a column-based
 * form filled from the parent table. Editing opens an index definition in a SQL editor, and
 * dropping asks for confirmation before each selected object is dropped.
 */
using System;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Data;
using Cymevio.Common.Framework.Data;
using Cymevio.Database.Core;
using Cymevio.Database.Core.Index;
using Cymevio.Database.Logic.Win.Index;
using Cymevio.Database.Main.Commands;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Mongo.Data;

namespace Cymevio.Database.Main
{
    [System.ComponentModel.Composition.Export(typeof(IModule))]
    public class IndexModule : BaseDbSubObjectModule, IModuleItemProvider
    {
        public IndexModule()
        {
            Name = "dbIndexs";
            ModuleName = "Indexs";
            Title = "Indexs";
            Tooltip = "Indexs";

            AddToToolBar = false;
            AddToMenuBar = false;
            Priority = 4;
            DbObjectType = DbObjectType.Index;
            SupportedProviderTypes.Add(ProviderType.SqlSvr);
            SupportedProviderTypes.Add(ProviderType.Vertica);
            SupportedProviderTypes.Add(ProviderType.Oracle);
            SupportedProviderTypes.Add(ProviderType.DB2);
            SupportedProviderTypes.Add(ProviderType.Informix);
            SupportedProviderTypes.Add(ProviderType.Ingres);
            SupportedProviderTypes.Add(ProviderType.Interbase);
            SupportedProviderTypes.Add(ProviderType.MySql);
            SupportedProviderTypes.Add(ProviderType.TiDb);
            SupportedProviderTypes.Add(ProviderType.Firebird);
            SupportedProviderTypes.Add(ProviderType.NuoDB);
            SupportedProviderTypes.Add(ProviderType.Odbc);
            SupportedProviderTypes.Add(ProviderType.SybaseASA);
            SupportedProviderTypes.Add(ProviderType.Sybase);
            SupportedProviderTypes.Add(ProviderType.EffiProz);
            SupportedProviderTypes.Add(ProviderType.PostgreSQL);

            ConnectionRequired = true;
            ItemIcon =Cymevio.Common.ImageLib.Indexes16;
            SmallIcon =Cymevio.Common.ImageLib.Indexes16;
            LargeIcon =Cymevio.Common.ImageLib.Indexes24;
            ConnectionRequired = true;
            ViewPreview = false;

            // DbIndexNew already stores the module passed to its constructor, and the initializer
            // assigns it again. Drop uses the generic DbItemDrop set up for indexes, not
            // DbIndexDrop.
            Commands.Add(new DbIndexNew(this) { ParentModule = this });
            Commands.Add(new DbItemDrop(this) { DbObjectType = DbObjectType.Index, CommandType = AppCommnadType.Delete });

            Commands.Add(new DbObjectReport { BeginGroup = true, AddContextMenu = true, AddToToolBar = false });
        }

        public override DbObjectCollection<DbObject> GetItems(bool refresh, DbObjectContainer parent, string folder)
        {
            // The folder argument is ignored and the base overload always receives
            // DbObjectType.Index, so the result depends only on refresh and parent.
            return base.GetItems(refresh, parent, DbObjectType.Index);
        }

        public override void Init(ConnectionData cd, Common.Framework.Services.IFrameworkServiceProvider ifsp)
        {
            base.Init(cd, ifsp);
            ItemProvider = this;
            // Same wiring as in the other modules: it runs after base.Init and covers only the
            // entries of Commands.
            foreach (BaseAppCommand cmd in Commands)
            {
                cmd.Connection = cd;
                cmd.ims = ims;
                cmd.iapp = iapp;
                cmd.mainService = MainService;
                cmd.ips = ips;
            }
        }

        public override void Execute(Cymevio.Business.Data.Base.ProjectItem item)
        {
        }
    }

    public class DbIndexEdit : BaseAppCommand
    {
        public DbIndexEdit()
        {
            Name = "DbIndexEdit";
            Title = "Edit";
            Tooltip = "Edit Index";
            ItemIcon =Cymevio.Common.ImageLib.Edit16;
        }

        public override bool OnClick(object sender, object obj)
        {
            var drp = obj as DbIndex;
            if (drp == null)
                return false;

            // The index name is the tab key, and the definition is loaded with an empty file name,
            // so the editor shows the current definition under that key.
            string tabKey = drp.Name;
            var fileInfo = new FileInfoData("", drp.Definition);
            mainService.AddWorkbenchControl<Cymevio.Scripting.Engine.Editor.SqlQueryControlWpf>(Connection, null, "SQL", tabKey, false, null, fileInfo);

            return true;
        }
    }

    public class DbIndexNew : BaseAppCommand
    {
        public DbIndexNew(BaseModule parentModule)
        {
            Name = "DbIndexNew";
            Title = "New";
            Tooltip = "New Index";
            ItemIcon =Cymevio.Common.ImageLib.New16;
            AddContextMenu = false;
            StoreInProject = false;
            UseProjectItem = false;
            ParentModule = parentModule;

            // ParentModule was assigned just above, so both subcommands receive the actual module;
            // building them earlier would pass the property's previous value.
            SubCommands.Add(new DbItemNew(ParentModule) { DbObjectType = DbObjectType.Index, CommandType = AppCommnadType.Tool });
            SubCommands.Add(new DbIndexNewWithEditor(ParentModule) { DbObjectType = DbObjectType.Index, CommandType = AppCommnadType.Tool });
        }

        public class DbIndexNewWithEditor : BaseAppCommand
        {
            public DbIndexNewWithEditor(BaseModule parentModule)
            {
                Name = "DbIndexNewWithEditor";
                Title = "Editor";
                Tooltip = "New Index with Editor";
                ItemIcon =Cymevio.Common.ImageLib.New16;
                AddContextMenu = false;
                StoreInProject = false;
                UseProjectItem = false;
                ParentModule = parentModule;
            }

            public override bool OnClick(object sender, object obj)
            {
                // ParentModule.Data is read as a DbTable for relational providers and, in the
                // MongoDB branch, as a DbCollection.
                var d = ParentModule.Data as DbTable;

                DbObject dbParent = ParentModule.Data;
                if (!(Connection.DbProvider is MongoProvider))
                {
                    var indexManager = new IndexManager(ims);

                    using (var frm = new IndexSetupForm(Connection.DbProvider, indexManager))
                    {
                        // The table is loaded before its Columns are copied into the form; the
                        // using block disposes the form once the modal dialog closes.
                        d.LoadDbTable(false);
                        frm.PopulateColumns(d.Name, d.Columns);
                        frm.ShowDialog();
                    }
                }
                else
                {
                    var parent = dbParent as DbCollection;
                    using (var frm = new MongoIndexSetupForm((Connection.DbProvider as MongoProvider), parent, ims))
                    {
                        frm.ShowDialog();
                    }
                }
                return true;
            }
        }
    }

    public class DbIndexDrop : BaseAppCommand
    {
        public DbIndexDrop()
        {
            Name = "DbIndexDrop";
            Title = "Drop";
            Tooltip = "Drop Index";
            ItemIcon =Cymevio.Common.ImageLib.Delete16;
        }

        public override bool OnClick(object sender, System.Collections.Generic.List<object> items)
        {
            // Items are dropped only after a Yes answer, and true is returned either way. foreach
            // casts each element to DbObject, so a list holding another type throws
            // InvalidCastException.
            if (ims.ShowQuestionDialog(Resources.DeleteItems) == NMessageBoxResult.Yes)
            {
                foreach (DbObject drp in items)
                    drp.Drop();
            }
            return true;
        }
    }
}
