/*
 * Exports a module that lists database views for a connection and wires commands to create, edit,
 * drop, browse, describe, export, import, report on, search and query them. The constructor limits
 * the module to a listed set of provider types. The application-level Init builds the command list
 * and makes DbViewView the default ExecuteCommand, and the connection-level Init makes the module
 * its own item provider. The command classes use Connection, mainService, ims and ifsp without
 * setting them, so these must be assigned before any OnClick runs.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Data;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Utility;
using Cymevio.Database.Logic.Sql;
using Cymevio.Database.Logic.Win.Dialogs;
using Cymevio.Database.Main;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Framework.Data;
using Cymevio.Scripting.Engine.Editor;

using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;

namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class ViewModule : BaseDbObjectModule
    {
        public ViewModule()
        {
            AddToMenuBar = false;
            IsFree = true;
            RibbonBarName = "Database";
            Name = "Views";
            ModuleName = "ViewModule";
            Tooltip = "Views";
            Title = "Views";
            ProjectStorage = false;
            Priority = 3;
            DbObjectType = DbObjectType.View;
            ConnectionRequired = true;
            
            SupportedProviderTypes.Add(ProviderType.Access);
            SupportedProviderTypes.Add(ProviderType.ElasticsearchSql);
            SupportedProviderTypes.Add(ProviderType.SqlCe);
            SupportedProviderTypes.Add(ProviderType.SqlServer);
            SupportedProviderTypes.Add(ProviderType.Oledb);
            SupportedProviderTypes.Add(ProviderType.Oracle);
            SupportedProviderTypes.Add(ProviderType.ODBC);
            SupportedProviderTypes.Add(ProviderType.PostgreSQL);
            SupportedProviderTypes.Add(ProviderType.DB2);
            SupportedProviderTypes.Add(ProviderType.DBF);
            SupportedProviderTypes.Add(ProviderType.MySql);
            SupportedProviderTypes.Add(ProviderType.VistaDB);
            SupportedProviderTypes.Add(ProviderType.Excel2007);
            SupportedProviderTypes.Add(ProviderType.Excel2010);
            SupportedProviderTypes.Add(ProviderType.Excel2013);
            SupportedProviderTypes.Add(ProviderType.Excel2016);
            SupportedProviderTypes.Add(ProviderType.Informix);
            SupportedProviderTypes.Add(ProviderType.Firebird);
            SupportedProviderTypes.Add(ProviderType.SQLite);
            SupportedProviderTypes.Add(ProviderType.Excel2003);

            SupportedProviderTypes.Add(ProviderType.MariaDB);
            SupportedProviderTypes.Add(ProviderType.Snowflake);
            SupportedProviderTypes.Add(ProviderType.Teradata);

            AddToToolBar = true;
            SmallIcon = (Image)ImageLibZip.GetResource("View", 16);
            LargeIcon = (Image)ImageLibZip.GetResource("View", 32);
            ItemIcon = SmallIcon;
            DbObjectType = DbObjectType.View;
            ConnectionRequired = true;
            ViewPreview = false;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            // base.Init runs first, so the inherited dropCmd is added after the base module has
            // set up its state.
            base.Init(iapp, ifsp, ips);
            // The order of the Add calls sets the order of the commands in the list.
            Commands.Add(new DbViewNew());
            Commands.Add(new DbViewEdit());
            Commands.Add(dropCmd);
            // DbViewView becomes the default action and is also added to the visible command list.
            BaseAppCommand EXECUTE_COMMAND = new DbViewView() { BeginGroup = true };
            ExecuteCommand = EXECUTE_COMMAND;
            Commands.Add(ExecuteCommand);
            // ShowDefinitionCmd receives ims explicitly when it is constructed.
            Commands.Add(new ShowDefinitionCmd() { BeginGroup = true, ims = ims });
            Commands.Add(new DbTableColumnsCmd() { BeginGroup = true });
            Commands.Add(new DbTableDataExport() { BeginGroup = true });
            Commands.Add(new DbTableDataImport("SQL"));
            // The report command appears in the context menu but not on the toolbar.
            Commands.Add(new DbObjectReport() { BeginGroup = true, AddContextMenu = true, AddToToolBar=false});
            // Search and the query builder are left out of the context menu.
            Commands.Add(new DbTableSearch() { BeginGroup = true, AddContextMenu = false });
            Commands.Add(new SqlQueryBuilder() { BeginGroup = true, AddContextMenu = false });

        }

        public override void Init(ConnectionData cd, IFrameworkServiceProvider ifsp)
        {
            base.Init(cd, ifsp);
            // The module answers its own item requests once a connection is set.
            ItemProvider = this;

        }
    }

    /// <summary>
    /// Opens an SQL editor that contains an ALTER statement for the selected view.
    /// </summary>
    public class DbViewEdit : BaseAppCommand
    {
        public DbViewEdit()
        {
            Name = "ViewEdit";
            Title = "Edit View";
            this.TitleShort = "Edit";
            this.SmallIcon = (Image)ImageLib.Edit16;
            RequiresItemSelection = true;
        }


        public override bool OnClick(object sender, object obj)
        {
            // When obj is not a DbView, view is null and is passed on to the SQL factory.
            DbView view = obj as DbView;
            // The ALTER text is produced by a factory for this connection's provider, so its
            // dialect follows the provider.
            string sql = SqlCreatorFactory.GetViewAlterSql(this.Connection.DbProvider, view);
            // The SQL is wrapped as unnamed file data so that the editor opens it as its initial
            // content.
            FileInfoData dd = new FileInfoData("", sql);
            // The editor tab is named after the view.
            mainService.AddWorkbenchControl<SqlQueryControlWpf>(Connection, null, "SQL", view.Name, false, null, dd);
            return true;
        }


    }


    /// <summary>
    /// Opens the object editor dialog to create a new view. Because StoreInProject and
    /// UseProjectItem are false, the result is not tied to a project item.
    /// </summary>
    public class DbViewNew : BaseAppCommand
    {
        public DbViewNew()
        {
            Name = "DbViewNew";
            Title = "New View";
            this.TitleShort = "New";
            this.ItemIcon = (Image)ImageLib.New16;
            AddContextMenu = false;
            CommandType = AppCommnadType.New;
            StoreInProject = false;
            UseProjectItem = false;

        }


        public override bool OnClick(object sender, object obj)
        {

            // The selected object is ignored; only the services, the connection and the View
            // object type are passed to the dialog.
            DbObjectEditorDialog.Show(ifsp, this.Connection, DbObjectType.View);
            return true;
        }


    }

    /// <summary>
    /// Drops every selected database object after a single confirmation.
    /// </summary>
    public class DbViewDrop : BaseAppCommand
    {
        public DbViewDrop()
        {
            Name = "DbViewDrop";
            TitleShort = "Drop";
            Title = "Drop View";
            SmallIcon = (Image)ImageLib.Delete16;
            RequiresItemSelection = true;
        }
        public override bool OnClick(object sender, List<object> items)
        {
            // Answering anything but Yes leaves all items untouched, and the method still returns
            // true.
            if (ims.ShowQuestionDialog(Resources.DeleteItems) == NMessageBoxResult.Yes)
            {
                // Each item is cast to DbObject and dropped in turn. If a cast or a drop throws
                // partway, earlier items stay dropped and the remaining items are not processed.
                foreach (object n in items)
                {
                    ((DbObject)n).Drop();
                }
            }
            return true;

        }

    }

    /// <summary>
    /// Opens the data of the selected view in a table data tab.
    /// </summary>
    public class DbViewView : BaseAppCommand
    {
        public DbViewView()
        {
            Name = "DbViewView";
            Title = "Data View";

            this.TitleShort = "View";
            this.Tooltip = "Table Data View";
            this.SmallIcon = (Image)ImageLib.TableView16;
            RequiresItemSelection = true;
            LocalizedCategory = "Data";

        }
        public override bool OnClick(object sender, object obj)
        {
            DbView dtable = obj as DbView;

            // The data is fetched once, before the tab opens, with a fixed argument of 500 passed
            // to SelectData.
            DataDocument ds = dtable.SelectData(500);
            // The view's name is used for both the tab's name and its title.
            mainService.AddWorkbenchControl<TableDataView>(Connection, this.SmallIcon, dtable.Name, dtable.Name, true, null, ds);
            return true;
        }
    }
}
