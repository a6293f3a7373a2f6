/*
 * Registers through MEF a column node for the database tree that lists a table's columns and
 * offers commands to create or drop them. GetItems hands listing to the base lookup, filtered to
 * columns. The constructor wires a New command with two subcommands, one opening a column setup
 * dialog and one opening the script-based object editor, plus a Drop command. The editor
 * subcommand reads the owning table from ParentModule.Tag and appends the confirmed column to it.
 */
using System.ComponentModel.Composition;
using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Database.Logic.Win.Table;
using Cymevio.Database.Logic.Win.Dialogs;
using Cymevio.Database.Core.Database.Table;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Main.Commands
{
    [Export(typeof(IModule))]
    public class ColumnsModule : BaseDbSubObjectModule, IModuleItemProvider
    {
        public ColumnsModule()
        {
            Name = "Columns";
            ModuleName = "Columns";
            Tooltip = "Columns";
            AddToToolBar = false;
            AddToMenuBar = false;
            Priority = 0;
            ProjectStorage = false;

            this.ItemIcon = (global::System.Drawing.Image)(Cymevio.Common.ImageLib.Column16);
            this.SmallIcon = (global::System.Drawing.Image)(Cymevio.Common.ImageLib.Column16);
            this.LargeIcon = (global::System.Drawing.Image)(Cymevio.Common.ImageLib.Column16);
            // Priority is assigned twice, and this later value, 20, is the one that stays.
            Priority = 20;

            DbObjectType = DbObjectType.Column;
            ConnectionRequired = true;
            ViewPreview = false;

            CanAddMore = true;
            ExpandOnDoubleClick = false;
            // The module acts as its own item provider, so item lookups for this node come back to
            // GetItems.
            ItemProvider = this;

            Commands.Add(new DbColumnNew(this) { ParentModule = this, DbObjectType = DbObjectType.Column, CommandType = AppCommnadType.Create });
            Commands.Add(new DbItemDrop(this) { DbObjectType = DbObjectType.Column, CommandType = AppCommnadType.Delete });

        }

        /// <summary>
        /// The folder argument is unused; refresh and parent are passed on, and the object type is
        /// fixed to Column.
        /// </summary>
        public override DbObjectCollection<DbObject> GetItems(bool refresh, DbObjectContainer parent, string folder)
        {
            return GetItems(refresh, parent, DbObjectType.Column);

        }

        public class DbColumnNew : BaseAppCommand
        {
            public DbColumnNew(BaseModule parentModule)
            {
                Name = "DbColumnNew";
                Title = "New";
                Tooltip = "New";
                base.ItemIcon = Cymevio.Common.ImageLib.New16;
                this.AddContextMenu = false;
                this.StoreInProject = false;
                this.UseProjectItem = false;
                ParentModule = parentModule;

                this.SubCommands.Add(new DbColumnNewWithEditor(ParentModule) { DbObjectType = DbObjectType.Column, CommandType = AppCommnadType.Create });
                this.SubCommands.Add(new DbItemNew(ParentModule) { Title = "New Column with Script", DbObjectType = DbObjectType.Column, CommandType = AppCommnadType.Create });

            }



            public class DbColumnNewWithEditor : BaseAppCommand
            {
                public DbColumnNewWithEditor(BaseModule parentModule)
                {
                    Name = "DbIndexNewWithEditor";
                    Title = "New Column with Editor";
                    Tooltip = "New Column with Editor";
                    base.ItemIcon = Cymevio.Common.ImageLib.New16;
                    this.AddContextMenu = false;
                    this.StoreInProject = false;
                    this.UseProjectItem = false;
                    ParentModule = parentModule;


                }

                public override bool OnClick(object sender, object obj)
                {

                    // Expects the parent module's Tag to hold the DbTable being edited.
                    var tab = ParentModule.Tag as DbTable;

                    var col = new DbColumn(tab);
                    // The default name counts the existing columns, so a table with 3 columns
                    // proposes Name3.
                    col.Name = "Name" + tab.Columns.Count;
                    col.ColumnTypeName = "VARCHAR(30)";
                    col.AllowDBNull = true;


                    TableManager tableManager = new TableManager(Connection.Provider, ims);

                    using (var dialog = new ColumnSetupDialog(Connection.Provider, ims, tableManager))
                    {
                        dialog.Init(tab, col, false);

                        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // Adds the dialog's colData rather than col, so whatever the dialog
                            // produced is what reaches the table; on Cancel the table is left
                            // unchanged.
                            tab.Columns.Add(dialog.colData);

                        }
                    }

                    // Returns true whether the dialog was confirmed or cancelled.
                    return true;
                }
            }
        }
    }
}
