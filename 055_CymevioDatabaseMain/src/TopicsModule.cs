/*
 * Adds a topics node for connections of the CymevioMongo provider, with commands to create, drop
 * and view topics. The commands are created in the constructor. The view command serves both as
 * the execute command and as the target of Execute. Viewing loads a bounded sample of a topic's
 * records through DbTopic.SelectData and shows it in a table data view tab.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Common;
using System.ComponentModel.Composition;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic;
using Cymevio.Database.Logic.Report;
using Cymevio.Database.Logic.Win.Dialogs;
using Cymevio.Database.Objects;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Main
{
	/// <summary>
	/// MEF exported module for topics; only the CymevioMongo provider is supported.
	/// </summary>
	[Export(typeof(IModule))]
	public class TopicsModule : BaseDbObjectModule
	{
        /// <summary>
        /// Kept as a field so Execute can call the view command directly with a project item.
        /// </summary>
        readonly DbTopicView viewcmd;

		public TopicsModule()
		{
            IsFree = true;
			RibbonBarName = "Database";
			Name = "Topics";
			ModuleName = "TopicsModule";
			AddToMenuBar = false;
			Tooltip = "Topics";
			Title = "Topics";
			ProjectStorage = false;
			Priority = 3;
			DbObjectType = DbObjectType.Topic;
			ConnectionRequired = true;
			SupportedProviderTypes.Add(ProviderType.CymevioMongo);
			AddToToolBar = true;
			SmallIcon = (Image)ImageLibZip.GetResource("View", 16);
			LargeIcon = (Image)ImageLibZip.GetResource("View", 32);
			ItemIcon = SmallIcon;
			ConnectionRequired = true;
			ViewPreview = false;
			// Commands are added at construction time, so they exist before any Init call.
			Commands.Add(new DbTopicNew());
			Commands.Add(dropCmd);
			viewcmd = new DbTopicView { BeginGroup = true };
			ExecuteCommand = viewcmd;
			Commands.Add(ExecuteCommand);
		}

		public override void Init(ConnectionData cd, IFrameworkServiceProvider ifsp)
		{
			base.Init(cd, ifsp);
			// After the base setup for a connection, the module becomes its own item provider.
			ItemProvider = this;
		}

        /// <summary>
        /// Opening a project item passes it to the data view, which reads the topic it names.
        /// </summary>
        public override void Execute(ProjectItem item)
        {
            viewcmd.OnClick(this, item);
        }
    }

	public class DbTopicNew : BaseAppCommand
	{
		public DbTopicNew()
		{
			Name = "DbTopicNew";
			Title = "New Topic";
			TitleShort = "New";
			ItemIcon = ImageLib.New16;
			AddContextMenu = false;
			CommandType = AppCommnadType.Object;
			StoreInProject = false;
			UseProjectItem = false;
		}

		public override bool OnClick(object sender, object obj)
		{
			// The provider supplies the template text that fills the topic editor before it opens.
			var create = Connection.DbProvider.GetCreateObjectString(DbObjectType.Topic);
			DbObjectEditorDialog.Show(ifsp, Connection, DbObjectType.Topic, "Topic", create);
			return true;
		}
	}

	public class DbTopicDrop : BaseAppCommand
	{
		public DbTopicDrop()
		{
			Name = "DbTopicDrop";
			TitleShort = "Drop";
			Title = "Drop Topic";
			SmallIcon = ImageLib.Delete16;
			RequiresItemSelection = true;
		}

		public override bool OnClick(object sender, List<object> items)
		{
			// One confirmation covers all selected topics; declining drops nothing and still
			// returns true.
			if (ims.ShowQuestionDialog(Resources.DeleteItems) == NMessageBoxResult.Yes)
			{
				// The foreach casts each item to DbObject, so every item must be one.
				foreach (DbObject _tp in items)
				{
					_tp.Drop();
				}
			}
			return true;
		}
	}

	public class DbTopicView : BaseAppCommand
	{
		public DbTopicView()
		{
			Name = "DbTopicView";
			Title = "Data View";
			TitleShort = "View";
			Tooltip = "Topic Data View";
			SmallIcon = ImageLib.TableView16;
			RequiresItemSelection = true;
			LocalizedCategory = "Data";
		}

		public override bool OnClick(object sender, object obj)
		{
			var dbTopic = obj as DbTopic ?? new DbTopic(((DbObject)obj).Schema, ((DbObject)obj).Name, Connection.DbProvider);
		    // Loads at most 500 records for the data view; a selection that is not a DbTopic (a
		    // project item) names a topic of this connection.
		    var dd = dbTopic.SelectData(500);
			// The loaded records open in a table data view tab for this connection, named after
			// the topic.
			mainService.AddWorkbenchControl<TableDataView>(Connection, SmallIcon, dbTopic.Name, dbTopic.Name, true, null, dd);
			return true;
		}
	}
}
