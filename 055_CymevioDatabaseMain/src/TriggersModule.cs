/*
 * Adds a triggers node for many providers, with the commands that act on a selected trigger:
 * create, alter, drop, show its definition, report on it and open its source in a SQL query tab.
 * Init with connection data builds the command list. It also gives each command the connection and
 * services, including the execute command and its sub command, which are kept out of Commands.
 * Each OnClick checks for a trigger and opens a dialog or workbench tab through those services.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Cymevio.Business.Framework;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Win.Dialogs;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System.Collections.Generic;
using Cymevio.Common.Framework.Data;

namespace Cymevio.Database.Main
{
	[Export(typeof(IModule))]
	public class TriggersModule : BaseDbObjectModule
	{
		public TriggersModule()
		{
			RibbonBarName = "Database";
			Name = "TriggersModule";
			ModuleName = "Triggers";
			Title = "Triggers";
			Tooltip = "Triggers";
			AddToToolBar = false;
			AddToMenuBar = false;
			Priority = 4;
			DbObjectType = DbObjectType.Trigger;
			SupportedProviderTypes.Add(ProviderType.Oracle);
			SupportedProviderTypes.Add(ProviderType.MariaDB);
			SupportedProviderTypes.Add(ProviderType.SQLServer);
			SupportedProviderTypes.Add(ProviderType.Exasol);
			SupportedProviderTypes.Add(ProviderType.SqLite);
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
			SupportedProviderTypes.Add(ProviderType.PostgreSQL);
            ConnectionRequired = true;

			ItemIcon = ImageLib.Trigger16;
			SmallIcon = ImageLib.Trigger16;
			LargeIcon = ImageLib.Trigger24;
			ConnectionRequired = true;
			ViewPreview = false;
		}

		public override void Init(ConnectionData cd, IFrameworkServiceProvider ifsp)
		{
            base.Init(cd, ifsp);

            // Commands are built here rather than in the constructor, so they are present only
            // once a connection has been set.
            Commands.Add(new DbTriggerNew { CommandType = AppCommnadType.Object });
            Commands.Add(new DbTriggerEdit());
            Commands.Add(dropCmd);
            var exe = new DbTriggerExecute();
            // Double clicking a trigger runs the query command; it is not added to Commands, so it
            // and its sub commands get the connection and services from the loop below.
            ExecuteCommand = exe;
            // ShowDefinitionCmd gets ims at creation; the loop below sets it again along with the
            // other services.
            Commands.Add(new ShowDefinitionCmd { BeginGroup = true, ims = ims });
            Commands.Add(new DbObjectReport { BeginGroup = true, AddContextMenu = true, AddToToolBar = false });

			// Copying into a new list lets the loop reach exe and its sub command without changing
			// Commands; after the entries already in Commands come exe and then
			// DbTriggerQueryWithSQL.
			var all = new List<BaseAppCommand>(Commands) { exe };
			all.AddRange(exe.SubCommands);
			foreach (BaseAppCommand cmd in all)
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
	/// Opens the trigger's ALTER statement in the object editor; a selection that is not a trigger
	/// returns false.
	/// </summary>
	public class DbTriggerEdit : BaseAppCommand
	{
		public DbTriggerEdit()
		{
			Name = "DbTriggerEdit";
			Title = "Edit";
			Tooltip = "Edit Trigger";
			ItemIcon = ImageLib.Edit16;
		}

		public override bool OnClick(object sender, object obj)
		{
			if (!(obj is DbTrigger _tr)) return false;
			// For a trigger named AuditOrders the title is "Alter AuditOrders".
			var title = "Alter " + _tr.Name;
			DbObjectEditorDialog.Show(ifsp, Connection, title, _tr.GetAlterStatement());
			return true;
		}
	}
	/// <summary>
	/// Opens an empty trigger editor; it uses no selection and is kept out of the context menu and
	/// the project.
	/// </summary>
	public class DbTriggerNew : BaseAppCommand
	{
		public DbTriggerNew()
		{
			Name = "DbTriggerNew";
			Title = "New";
			Tooltip = "New Trigger";
			ItemIcon = ImageLib.New16;
			AddContextMenu = false;
			StoreInProject = false;
			UseProjectItem = false;
		}

		public override bool OnClick(object sender, object obj)
		{
			DbObjectEditorDialog.Show(ifsp, Connection, DbObjectType.Trigger);
			return true;
		}
	}

	/// <summary>
	/// Drops the selected triggers after one confirmation for all of them; declining returns true
	/// without dropping anything.
	/// </summary>
	public class DbTriggerDrop : BaseAppCommand
	{
		public DbTriggerDrop()
		{
			Name = "DbTriggerDrop";
			Title = "Drop";
			Tooltip = "Drop Trigger";
			ItemIcon = ImageLib.Delete16;
		}

		public override bool OnClick(object sender, List<object> items)
		{
			if (ims.ShowQuestionDialog(Resources.DeleteItems) == NMessageBoxResult.Yes)
			{
				// Each item is cast to DbObject, so every item must be one; if a Drop throws, the
				// later items are not dropped.
				foreach (DbObject _tr in items)
				{
					_tr.Drop();
				}
			}
			return true;
		}
	}

	/// <summary>
	/// Used as the module's execute command; its single sub command opens the trigger source.
	/// </summary>
	public class DbTriggerExecute : BaseAppCommand
	{
		public DbTriggerExecute()
		{
			Name = "DbTriggerQuery";
			Title = "Query";
			Tooltip = "Query Trigger";
			ItemIcon = ImageLib.ExecuteNew16;
			SubCommands.Add(new DbTriggerQueryWithSQL());
		}

		public class DbTriggerQueryWithSQL : BaseAppCommand
		{
			public DbTriggerQueryWithSQL()
			{
				Name = "DbTriggerQueryWithSQL";
				Title = "Query with SQL Editor";
				Tooltip = "Query with SQL";
				ItemIcon = ImageLib.ExecuteNew16;
			}

			public override bool OnClick(object sender, object obj)
			{
				var _tr = obj as DbTrigger;
				if (_tr == null) return false;

				// The trigger's name and definition become file data, so the SQL query tab opens
				// on the trigger's source.
				var fileData = new Common.Data.FileInfoData(_tr.Name, _tr.Definition);        
				mainService.AddWorkbenchControl<SqlQueryControlWpf>(Connection, SmallIcon, "Trigger", _tr.Name, true, null, fileData);

				return true;
			}
		}
	}

	public class DbTriggerParameters : BaseAppCommand
	{
		public DbTriggerParameters()
		{
			Name = "DbTriggerParameters";
			Title = "Parameters";
			Tooltip = "Parameters";
			ItemIcon = ImageLib.ParametersInfo16;
		}

		public override bool OnClick(object sender, object obj)
		{
			// Returns false for anything other than a trigger; errors inside the try are shown in
			// a dialog rather than thrown.
			if (!(obj is DbTrigger)) return false;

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
