/*
 * Defines the Tables module for database connections and the table commands it offers. The
 * constructor sets metadata and excluded providers, Init(iapp, ifsp, ips) creates and adds the
 * commands and makes table viewing the default action, and Init(cd, ifsp) then enables or disables
 * the kept commands by what the connection's provider supports. DbTableNew and DbTableEdit carry
 * sub-commands that open a table setup form or an SQL editor dialog. ShowDefinitionCmd shows a
 * create script, and DbTableDrop drops the selected objects after one confirmation.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Win;
using Cymevio.Database.Logic.Win.Dialogs;
using Cymevio.Database.Logic.Win.UI;
using Cymevio.Framework.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Engine.Editor;

namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class TableModule : BaseDbObjectModule
    {
        /// <summary>
        /// References to commands whose availability depends on the provider, kept so Init(cd,
        /// ifsp) can switch them on or off.
        /// </summary>
        private DbTableIndexes indexCmd;
        private DbTableTriggers triggerCmd;

        private DbTableNew newTableCmd;
        private DbTableEdit editTableCmd;
        private DbTableDataEditorCmd dataEditCmd;
        private DbTableDataImport dataImportCmd;
        private DbTableCopy tableCopyCmd;
        private CodeFactoryCmd codeFactoryCmd;

        public TableModule()
        {
            AddToMenuBar = false;
            IsFree = true;
            Priority = 2;
            DbObjectType = DbObjectType.TABLE;
            // Provider types listed here are excluded from this module.
            UnSupportedProviderTypes.Add(ProviderType.MONGODB);
            UnSupportedProviderTypes.Add(ProviderType.CASSANDRA);
            UnSupportedProviderTypes.Add(ProviderType.ELASTIC);
            UnSupportedProviderTypes.Add(ProviderType.REDIS);
            ConnectionRequired = true;
            ProjectStorage = false;

            RibbonBarName = "Database";
            Name = "TableModule";
            ModuleName = "Tables";
            Tooltip = "Tables";
            Title = "Tables";
            AddToToolBar = true;

            SmallIcon = ImageLibZip.GetResource("Table", 16);
            LargeIcon = ImageLibZip.GetResource("Table", 32);
            ItemIcon = SmallIcon;

            ConnectionRequired = true;
            ViewPreview = false;

        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);
            // Commands are added in this sequence, and those created with BeginGroup = true start
            // a new group.
            newTableCmd = new DbTableNew();
            Commands.Add(newTableCmd);

            editTableCmd = new DbTableEdit();
            Commands.Add(editTableCmd);

            tableCopyCmd = new DbTableCopy() { AddToToolBar = false, BeginGroup = false };
            Commands.Add(tableCopyCmd);

            // dropCmd is added here but is not created in this method. Its Enabled state follows
            // SupportNewTable in Init(cd, ifsp).
            Commands.Add(dropCmd);
            Commands.Add(new GenerateSqlCmd() { BeginGroup = true });


            var viewCmd = new DbTableViewCmd() { BeginGroup = true };
            Commands.Add(viewCmd);

            // ShowDefinitionCmd and DbTableColumnsCmd receive ims at creation, whereas the other
            // commands here are created without it.
            Commands.Add(new ShowDefinitionCmd() { BeginGroup = true, ims = ims });

            dataEditCmd = new DbTableDataEditorCmd();
            Commands.Add(dataEditCmd);

            Commands.Add(new DbTableTruncate() { BeginGroup = true, AddToToolBar = false });


            Commands.Add(new DbTableColumnsCmd() { BeginGroup = true, ims = ims });
            indexCmd = new DbTableIndexes();
            Commands.Add(indexCmd);
            triggerCmd = new DbTableTriggers() { AddToToolBar = false };
            Commands.Add(triggerCmd);

            Commands.Add(new NewDbDiagramCmd());
            Commands.Add(new DbTableDataExport() { BeginGroup = true });

            dataImportCmd = new DbTableDataImport("SQL") { BeginGroup = true };
            Commands.Add(dataImportCmd);
            Commands.Add(new DbObjectReport() { BeginGroup = true, AddContextMenu = true, AddToToolBar = false });
            Commands.Add(new DbTableSearch() { BeginGroup = true, AddContextMenu = false });

            Commands.Add(new SqlQueryBuilder() { BeginGroup = true, AddContextMenu = false });

            Commands.Add(new CodeFactoryCmd() { BeginGroup = true, AddContextMenu = false });


            // The view command instance already in Commands is also made the module's
            // ExecuteCommand.
            ExecuteCommand = viewCmd;
        }



        /// <summary>
        /// Must run after Init(iapp, ifsp, ips), since the command fields it sets are created there
        /// and are null before it. cd and cd.DbProvider must not be null.
        /// </summary>
        public override void Init(Provider.ConnectionData cd, IFrameworkServiceProvider ifsp)
        {
            base.Init(cd, ifsp);
            // Each command follows one provider capability. Drop and copy follow SupportNewTable
            // like table creation, data import follows SupportDataEdit like the data editor, and
            // indexes and triggers have their own flags.
            editTableCmd.Enabled = cd.DbProvider.SupportEditTable;
            newTableCmd.Enabled = cd.DbProvider.SupportNewTable;
            dropCmd.Enabled = cd.DbProvider.SupportNewTable;
            tableCopyCmd.Enabled = cd.DbProvider.SupportNewTable;


            indexCmd.Enabled = cd.DbProvider.SupportIndexes;
            triggerCmd.Enabled = cd.DbProvider.SupportTriggers;
            dataEditCmd.Enabled = cd.DbProvider.SupportDataEdit;
            dataImportCmd.Enabled = cd.DbProvider.SupportDataEdit;
        }
    }
    public class DbTableNew : BaseAppCommand
    {
        public DbTableNew()
        {
            Name = "DbTableNew";
            Title = "New";
            Tooltip = "New Table";
            ItemIcon = ImageLib.New16;

            // The sub-commands receive this command's ParentModule value as it stands while the
            // constructor runs.
            SubCommands.Add(new DbTableNewWithEditor(this.ParentModule));
            SubCommands.Add(new DbTableNewFromTemplate(this.ParentModule));


            AddContextMenu = false;
        }


        public class DbTableNewFromTemplate : BaseAppCommand
        {
            public DbTableNewFromTemplate(BaseModule parentModule)
            {
                Name = "DbTableNewFromTemplate";
                Title = "From Template";
                TitleShort = "From Template";
                Tooltip = "Table From Template";
                ItemIcon = ImageLib.NewFromTemplate16;
                ParentModule = parentModule;

            }

            /// <summary>
            /// The single-argument click forwards to OnClick(sender, null) and ignores its result.
            /// </summary>
            public override bool OnClick(object sender)
            {
                OnClick(sender, null);

                return true;
            }


            public override bool OnClick(object sender, object obj)
            {
                // Opens the object editor dialog for a new table on the command's current
                // connection, and always returns true.
                DbObjectEditorDialog.Show(ifsp, Connection, DbObjectType.TABLE);
                return true;
            }


        }

        public class DbTableNewWithEditor : BaseAppCommand
        {
            public DbTableNewWithEditor(BaseModule parentModule)
            {
                Name = "DbTableNewWithEditor";
                Title = "Use Table Editor";
                TitleShort = "Editor";
                Tooltip = "Use Table Editor";
                ItemIcon = ImageLib.TableStructEdit16;
                UseProjectItem = false;
                ParentModule = parentModule;
                StoreInProject = false;
                UseProjectItem = false;
            }
            public override bool OnClick(object sender, object obj)
            {
                // The setup form gets the current connection's provider, is shown modally over the
                // main form and is disposed once the dialog closes. Connection must be set before
                // the click.
                using (var s = new TableSetupForm(Resources.TableNew, ims, Connection.DbProvider))
                {
                    s.ShowDialog(this.mainService.MainForm);
                }
                return true;
            }
        }


    }
    public class ShowDefinitionCmd : BaseAppCommand
    {

        public ShowDefinitionCmd()
        {
            Name = "ShowDefinition";
            Title = "Definition";
            TitleShort = "Definition";
            Tooltip = "Definition";
            ItemIcon = ImageLib.SqlScript16;
            StoreInProject = false;
            UseProjectItem = false;
        }
        public override bool OnClick(object sender, object obj)
        {
            // Objects that are not a DbObject yield false. Otherwise the script from
            // GetCreateStatement(false) is shown in the editor dialog under the object's qualified
            // name.
            DbObject dbo = obj as DbObject;
            if (dbo == null)
            {
                return false;
            }
            string script = dbo.GetCreateStatement(false);
            DbObjectEditorDialog.Show(ifsp, Connection, dbo.QualifiedName, script);
            return true;
        }
    }
    public class DbTableEdit : BaseAppCommand
    {
        public DbTableEdit()
        {
            Name = "DbTableEdit";
            Title = "Alter Table";
            TitleShort = "Alter";
            Tooltip = "Alter (Edit) Table";
            ItemIcon = ImageLib.Edit16;

            SubCommands.Add(new DbTableEditWithSql());

        }


        public class DbTableEditWithSql : BaseAppCommand
        {
            public DbTableEditWithSql()
            {
                Name = "DbTableNewFromTemplate";
                Title = "Edit With SQL Editor";
                TitleShort = "SQL Editor";
                Tooltip = "SQL Editor";
                ItemIcon = ImageLib.SqlScript16;
                StoreInProject = false;
                UseProjectItem = false;

            }


            public override bool OnClick(object sender, object obj)
            {
                DbTable table = obj as DbTable;
                if (table == null)
                {
                    return false;
                }


                // A non-table obj returns false before any loading. Otherwise the table is loaded
                // first, and the alter script is then taken from it.
                table.LoadDbTable(false);
                var script = table.GetAlterStatement();

                string title = "Alter " + table.Name;

                DbObjectEditorDialog.Show(ifsp, Connection, title, script);

                return true;
            }
        }

        public class DbTableEditWithEditor : BaseAppCommand
        {
            public DbTableEditWithEditor()
            {
                Name = "DbTableNewWithEditor";
                Title = "Edit with Editor";
                Tooltip = "Table Editor";
                ItemIcon = ImageLib.TableStructEdit16;

            }
            public override bool OnClick(object sender, object obj)
            {

                DbTable dbt = obj as DbTable;
                try
                {
                    // Any exception from loading the table, filling the form or showing it is
                    // shown in an error dialog, including one caused by an obj that is not a
                    // DbTable. The method returns true either way.
                    using (var s = new TableSetupForm(Resources.TableEdit, ims, Connection.DbProvider))
                    {
                        dbt.LoadDbTable(false);
                        s.EditTable(dbt);
                        s.ShowDialog(this.mainService.MainForm);
                    }
                }
                catch (System.Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
                return true;

            }

        }

    }

    public class DbTableDrop : BaseAppCommand
    {
        public DbTableDrop()
        {
            Name = "DbTableDrop";
            Title = "Drop";
            Tooltip = "Drop Table";
            ItemIcon = ImageLib.Delete16;
        }

        public override bool OnClick(object sender, List<object> items)
        {
            // One confirmation covers the whole selection. On Yes every item is dropped in list
            // order, on any other answer nothing is dropped, and true is returned in both cases.
            if (ims.ShowQuestionDialog(Resources.DeleteItems) == NMessageBoxResult.Yes)
            {
                foreach (object item in items)
                {
                    // Each item is cast to DbObject, so tables and other object types are dropped
                    // through the same Drop call.
                    DbObject dbView = item as DbObject;
                    dbView.Drop();
                }
            }


            return true;
        }
    }




}
