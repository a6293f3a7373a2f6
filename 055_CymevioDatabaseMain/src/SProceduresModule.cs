/*
 * Provides the stored procedure node of the database tree and its commands. The constructor lists
 * the providers that show the node. Init with the application services creates the new, edit,
 * drop, execute, definition and report commands, and Init with connection data then hands the
 * connection and services to them. Each OnClick receives the selected procedure, or a list for
 * drop, and opens an editor dialog or a workbench tab through those services. Double clicking runs
 * the first sub command of the execute command, which opens the procedure query editor.
 */
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Cymevio.Business.Framework;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Win.Dialogs;
using Cymevio.Database.Objects;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Objects.Procedure;
using Cymevio.Common.Framework.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Main
{
	[Export(typeof(IModule))]
	public class SProceduresModule : BaseDbObjectModule
	{
		public SProceduresModule()
		{
            AddToMenuBar = false;
            IsFree = true;
			RibbonBarName = "Database";
			Name = "SProceduresModule";
			ModuleName = "Procedures";
			Title = "Stored Procedures";
			Tooltip = "Stored Procedures";
			AddToToolBar = true;
			ProjectStorage = false;
			Priority = 4;
			DbObjectType = DbObjectType.Procedure;
			SupportedProviderTypes.Add(ProviderType.Oracle);
            SupportedProviderTypes.Add(ProviderType.MariaDB);
            SupportedProviderTypes.Add(ProviderType.SQLServer);
            SupportedProviderTypes.Add(ProviderType.Exasol);
            SupportedProviderTypes.Add(ProviderType.SqlAnywhere);
            SupportedProviderTypes.Add(ProviderType.Firebird);
            SupportedProviderTypes.Add(ProviderType.MsAccess);
            SupportedProviderTypes.Add(ProviderType.MySql);
            SupportedProviderTypes.Add(ProviderType.MemSql);
            SupportedProviderTypes.Add(ProviderType.Db2Unix);
            SupportedProviderTypes.Add(ProviderType.Db2);
            SupportedProviderTypes.Add(ProviderType.Db2AS400);
            SupportedProviderTypes.Add(ProviderType.Azure);
            SupportedProviderTypes.Add(ProviderType.Postgres);
            SupportedProviderTypes.Add(ProviderType.Hive2);
			ConnectionRequired = true;
			SmallIcon = (Image)ImageLibZip.GetResource("Procedure", 16);
			LargeIcon = (Image)ImageLibZip.GetResource("Procedure", 32);
			ItemIcon = SmallIcon;
			ConnectionRequired = true;
			ViewPreview = false;
		}

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);
            Commands.Add(new DbProcedureNew { CommandType = AppCommnadType.Object });
            Commands.Add(new DbProcedureEdit());
            // The shared drop command comes from the base module.
            Commands.Add(dropCmd);
            var exe = new DbProcedureExecute { BeginGroup = true };
            Commands.Add(exe);
            // SubCommands[0] is NewDbProcedureExecuteWithEditor because the DbProcedureExecute
            // constructor adds it first; reordering those adds changes what a double click runs.
            ExecuteCommand = exe.SubCommands[0];
            // ShowDefinitionCmd is given ims at creation; the remaining services reach it through
            // the loop in the other Init overload.
            Commands.Add(new ShowDefinitionCmd { BeginGroup = true, ims = ims });
            Commands.Add(new DbObjectReport { BeginGroup = true, AddContextMenu = true, AddToToolBar = false });
        }

		public override void Init(ConnectionData cd, IFrameworkServiceProvider ifsp)
		{
            base.Init(cd, ifsp);
            // Only top-level entries of Commands are visited, so the execute command's sub
            // commands, including ExecuteCommand, are not assigned here; the loop reaches only the
            // commands already present when it runs.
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

	/// <summary>
	/// Opens the procedure's ALTER statement in the object editor dialog.
	/// </summary>
	public class DbProcedureEdit : BaseAppCommand
	{
		public DbProcedureEdit()
		{
			Name = "DbProcedureEdit";
			Title = "Edit";
			Tooltip = "Edit Procedure";
			ItemIcon = ImageLib.Edit16;
		}

		public override bool OnClick(object sender, object obj)
		{
			// Any selection other than a procedure returns false without opening a dialog.
			if (!(obj is DbProcedure tbl)) return false;
			// For a procedure named GetOrders the dialog title is "Alter GetOrders".
			var title = "Alter " + tbl.Name;
			DbObjectEditorDialog.Show(ifsp, Connection, title, tbl.GetAlterStatement());
			return true;
		}
	}
	/// <summary>
	/// Opens an empty procedure editor; it takes no selected object and is kept out of the context
	/// menu and the project.
	/// </summary>
	public class DbProcedureNew : BaseAppCommand
	{
		public DbProcedureNew()
		{
			Name = "DbProcedureNew";
			Title = "New";
			Tooltip = "New Procedure";
			ItemIcon = ImageLib.New16;
			AddContextMenu = false;
			StoreInProject = false;
			UseProjectItem = false;
		}

		public override bool OnClick(object sender, object obj)
		{
			DbObjectEditorDialog.Show(ifsp, Connection, DbObjectType.Procedure);
			return true;
		}
	}

	/// <summary>
	/// Drops the selected procedures after a single confirmation that covers all of them.
	/// </summary>
	public class DbProcedureDrop : BaseAppCommand
	{
		public DbProcedureDrop()
		{
			Name = "DbProcedureDrop";
			Title = "Drop";
			Tooltip = "Drop Procedure";
			ItemIcon = ImageLib.Delete16;
		}

		public override bool OnClick(object sender, List<object> items)
		{
			// Declining leaves every item in place but still returns true.
			if (ims.ShowQuestionDialog(Resources.DeleteItems) == NMessageBoxResult.Yes)
			{
				// The foreach casts each item to DbObject, so every item must be one; if a Drop
				// throws, the later items are not dropped.
				foreach (DbObject _sp in items)
				{
					_sp.Drop();
				}
			}
			return true;
		}
	}

    /// <summary>
    /// Groups the ways of running a procedure as sub commands; the module uses the one at index 0
    /// as its execute command.
    /// </summary>
    public class DbProcedureExecute : BaseAppCommand
	{
        public DbProcedureExecute()
        {
            Name = "DbProcedureQuery";
            Title = "Query";
            Tooltip = "Query(Execute) Procedure";
            ItemIcon = ImageLib.ExecuteNew16;
            SubCommands.Add(new NewDbProcedureExecuteWithEditor { CommandType = AppCommnadType.Object });
            SubCommands.Add(new DbProcedureQueryWithSQL());
        }

        /// <summary>
        /// It overrides no OnClick; it is described only by its data type, control type, module
        /// name and file extension, and it needs no selected item.
        /// </summary>
        public class NewDbProcedureExecuteWithEditor : BaseAppCommand
        {
            public NewDbProcedureExecuteWithEditor()
            {
                Name = "DbProcedureQueryEditor";
                Title = "Procedure Query Editor";
                Tooltip = "Procedure Query Editor";
                ItemIcon = ImageLib.New16;
                RequiresItemSelection = false;
                DataSourceOption = DataSourceOption.New;
                ModuleName = "ProcedureExecuter";
                FileExtension = " .spexec";
                DataType = typeof(SProcedureExecuter);
                ControlType = typeof(SPExecuteControl);
            }
        }

        public class OpenDbProcedureExecuteWithEditor : BaseAppCommand
        {
            public OpenDbProcedureExecuteWithEditor()
            {
                Name = "OpenDbProcedureExecuteWithEditor";
                Title = "Open Executer";
                Tooltip = "Open Proceudre Executer";
                ItemIcon = ImageLib.Viewmag16;
                RequiresItemSelection = false;
                DataSourceOption = DataSourceOption.New;
                ModuleName = "ProcedureExecuter";
                FileExtension = " .spexec";
                DataType = typeof(SProcedureExecuter);
                ControlType = typeof(SPExecuteControl);
            }
        }

		public class DbProcedureQueryWithSQL : BaseAppCommand
		{
			public DbProcedureQueryWithSQL()
			{
				Name = "DbProcedureQueryWithSQL";
				Title = "Query with SQL Editor";
				Tooltip = "Query with SQL";
                ModuleName = "Procedures";
				ItemIcon = ImageLib.ExecuteNew16;
				RequiresItemSelection = true;
			}

			public override bool OnClick(object sender, object obj)
			{
				var sp = obj as DbProcedure;
				// Any selection other than a procedure returns false and opens nothing.
				if (sp == null) return false;

				// Wraps the procedure's name and definition as file data, so the SQL query tab
				// opens with the procedure's source.
				var fileData = new Common.Data.FileInfoData(sp.Name, sp.Definition);
				mainService.AddWorkbenchControl<SqlQueryControlWpf>(Connection, SmallIcon, "SP Query", sp.Name, true, null, fileData);

				return true;
			}
		}
	}

	public class DbProcedureParameters : BaseAppCommand
	{
		public DbProcedureParameters()
		{
			Name = "DbProcedureParameters";
			Title = "Parameters";
			Tooltip = "Parameters";
			ItemIcon = ImageLib.ParametersInfo16;
			RequiresItemSelection = true;
		}

		public override bool OnClick(object sender, object obj)
		{
			// Returns false for anything other than a procedure; for a procedure it returns true,
			// and errors are shown in a dialog rather than thrown.
			if (!(obj is DbProcedure)) return false;

			try
			{
				Cursor.Current = Cursors.WaitCursor;
				Cursor.Current = Cursors.Default;
			}
			catch (Exception exp)
			{
				ims.ShowErrorDialog(exp);
			}
			return true;
		}
	}
}
