/*
 * Lists database functions for SQL providers and wires up the commands that create, edit, drop,
 * execute, show the definition of and report on them. Every command is rebuilt in the
 * connection-level Init, and at the end of that Init each one receives the connection and the
 * module's services. The edit command opens one function's alter statement in the editor dialog,
 * the new command opens an empty editor, and the drop command drops each selected object after
 * asking for confirmation.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Cymevio.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Objects;
using Cymevio.Database.Logic.Win.Dialogs;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class FunctionsModule : BaseDbObjectModule
    {
        public FunctionsModule()
        {
            AddToMenuBar = false;
            IsFree = true;
            RibbonBarName = "Database";
            Name = "FunctionsModule";
            ModuleName = "Functions";
            Title = "Functions";
            Tooltip = "Functions";
            AddToToolBar = true;
            Priority = 4;
            DbObjectType = DbObjectType.Function;
            SupportedProviderTypes.Add(ProviderType.SqlServer);
            SupportedProviderTypes.Add(ProviderType.Firebird);
            SupportedProviderTypes.Add(ProviderType.MySql);
            SupportedProviderTypes.Add(ProviderType.PostgreSql);
            SupportedProviderTypes.Add(ProviderType.Teradata);
            SupportedProviderTypes.Add(ProviderType.Oracle);
            SupportedProviderTypes.Add(ProviderType.OleDb);
            SupportedProviderTypes.Add(ProviderType.AnsiSql);

            ConnectionRequired = true;
            SmallIcon = ImageLibZip.GetResource("Function", 16);
            LargeIcon = ImageLibZip.GetResource("Function", 32);
            ItemIcon = SmallIcon;
            ConnectionRequired = true;
            ViewPreview = false;
        }

        /// <summary>
        /// Commands are rebuilt every time this runs, so calling it again for a second connection
        /// replaces the previous commands.
        /// </summary>
        public override void Init(ConnectionData cd, IFrameworkServiceProvider ifsp)
        {
            // Because the list is cleared before base.Init runs, any command the base adds during
            // its own Init is kept, while the commands from an earlier call are dropped.
            Commands.Clear();
            base.Init(cd, ifsp);
            Commands.Add(new DbFunctionNew
            {
                ParentModule = this,
                CommandType = AppCommnadType.MultiCommand
            });
            Commands.Add(new DbFunctionEdit { ParentModule = this });
            Commands.Add(dropCmd);
            var exe = new DbFunctionExecute
            {
                BeginGroup = true
            };
            Commands.Add(exe);
            // The first subcommand of the execute command becomes ExecuteCommand, so
            // DbFunctionExecute must provide at least one subcommand.
            ExecuteCommand = exe.SubCommands[0];
            Commands.Add(new ShowDefinitionCmd
            {
              BeginGroup  = true,
              ims = ims
            });
            Commands.Add(new DbObjectReport
            {
                BeginGroup = true,
                AddContextMenu = true,
                AddToToolBar = false,
            });
            // Runs last so that every command added above, dropCmd included, gets the connection
            // and the services.
            foreach (var cmd in Commands)
            {
                cmd.Connection = cd;
                cmd.ims = ims;
                cmd.iapp = iapp;
                cmd.mainService = MainService;
                cmd.ips = ips;
            }
        }
    }

    public class DbFunctionEdit : BaseAppCommand
    {
        public DbFunctionEdit()
        {
            Name = "DbFunctionEdit";
            Title = "Edit";
            Tooltip = "Edit Function";
            ItemIcon = ImageLib.Edit16;
        }

        /// <summary>
        /// Returns false without opening anything when obj is not a DbFunction. For a function
        /// named Total, the dialog title is "Alter Total" and the editor is preloaded with that
        /// function's alter statement.
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            DbFunction f = obj as DbFunction;
            if (f == null) return false;
            string title = "Alter " + f.Name;
            DbObjectEditorDialog.Show(ifsp, Connection, title, f.GetAlterStatement());
            return true;
        }
    }

    public class DbFunctionNew : BaseAppCommand
    {
        public DbFunctionNew()
        {
            Name = "DbFunctionNew";
            Title = "New";
            Tooltip = "New Function";
            ItemIcon = ImageLib.New16;

            AddContextMenu = false;
            StoreInProject = false;
            UseProjectItem = false;
        }

        /// <summary>
        /// Ignores obj and opens an empty editor for a new function.
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            DbObjectEditorDialog.Show(ifsp, Connection, DbObjectType.Function);
            return true;
        }
    }

    public class DbFunctionDrop : BaseAppCommand
    {
        public DbFunctionDrop()
        {
            Name = "DbFunctionDrop";
            Title = "Drop";
            Tooltip = "Drop Function";
            ItemIcon = ImageLib.Delete16;
        }

        /// <summary>
        /// Each item is cast straight to DbObject, so an item of another type throws
        /// InvalidCastException. There is no per-item handling, so a failing Drop stops the items
        /// after it. Returns true whether or not the user confirmed.
        /// </summary>
        public override bool OnClick(object sender, List<object> items)
        {
            if (ims.ShowQuestionDialog(Resources.DeleteItems) == NMessageBoxResult.Yes)
                foreach (object obj in items)
                {
                    DbObject f = (DbObject) obj;
                    f.Drop();
                }
            return true;
        }
    }
}
