/*
 * Lists database monitors for the active connection and opens one in a workbench. MonitorModule
 * acts as its own item provider: GetItems asks a DatabaseMonitor for the container that matches
 * the provider type and returns its entries with the module icon. Choosing an entry runs
 * ViewMonitor, which is also the module's execute command. ViewMonitor looks the monitor up again
 * by name before opening it.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Monitoring.Controls;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Main
{
	[Export(typeof(IModule))]
	public class MonitorModule : BaseModule, IModuleItemProvider
	{
		readonly DatabaseMonitor dbMonitor = new DatabaseMonitor();
		/// <summary>
		/// Replaced on every GetItems call, so it only holds the monitors of the provider listed
		/// last.
		/// </summary>
		MonitorDataContainer mdc = new MonitorDataContainer();
		readonly ViewMonitor viewCmd = new ViewMonitor();

		public MonitorModule()
		{
			Name = "MonitorModule";
			RibbonBarName = "Monitoring";
			RibbonMenuName = "Admin";
			Priority = 515;
			ExecuteCommand = viewCmd;
			Title = "Monitors";
			Tooltip = "Database Monitoring";
			ModuleName = "Monitors";
			SmallIcon = (Image)ImageLibZip.GetResource("DbMonitor", 16);
			LargeIcon = (Image)ImageLibZip.GetResource("DbMonitor", 32);
			ItemIcon = SmallIcon;
			ConnectionRequired = true;
			ViewPreview = false;
			AddToToolBar = true;
			SupportedProviderTypes.Add(ProviderType.MySql);
			SupportedProviderTypes.Add(ProviderType.PostgreSQL);
            SupportedProviderTypes.Add(ProviderType.SQLServer);
			SupportedProviderTypes.Add(ProviderType.Db2Unix);
			SupportedProviderTypes.Add(ProviderType.Oracle);
			SupportedProviderTypes.Add(ProviderType.MariaDB);
			SupportedProviderTypes.Add(ProviderType.WebApi);
		}

		public override DbObjectCollection<DbObject> GetItems(bool refresh, DbObjectContainer parent, string folder)
		{
			// Monitors are set up again on each call; the refresh, parent and folder arguments are
			// not used.
			dbMonitor.InitMonitors();
			mdc = dbMonitor.GetMonitorContainer(ips.ActiveConnection.DbProvider.ProviderType);

			var result = new DbObjectCollection<DbObject>();
			foreach (var md in mdc.Items)
			{
				md.Image = ItemIcon;
				result.Add(md);
			}
			return result;
		}

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
		{
		    // The module supplies its own list, so GetItems above provides the entries shown under
		    // it.
		    ItemProvider = this;
            base.Init(iapp, ifsp, ips);

            // This is the same instance the constructor set as the execute command, so it gets the
            // services here before it joins the command list.
            viewCmd.Init(iapp, ifsp, ips);
            Commands.Add(viewCmd);
		}
	}

	public class ViewMonitor : BaseAppCommand
	{
		readonly DatabaseMonitor dbMonitor = new DatabaseMonitor();

		public ViewMonitor()
		{
			Name = "MonitorView";
			Title = "View Monitor";
			TitleShort = "View";
			Tooltip = "View Monitor";
			CommandType = AppCommnadType.Data;
			DataType = typeof (MonitorWorkbench);
			ItemIcon = ImageLib.Viewmag16;
		}

		public override bool OnClick(object sender, object obj)
		{
			var mData = obj as MonitorData;

            dbMonitor.InitMonitors();
		    MonitorDataContainer md = dbMonitor.GetMonitorContainer(ips.ActiveConnection.Provider.ProviderType);

            foreach (MonitorData m in md.Items)
            {
                // The workbench opens only when a monitor with the selected name exists for this
                // provider; a name missing from the container opens nothing, and true is returned
                // either way.
                if (m.Name == mData.Name)
                {
                    mainService.AddWorkbenchControl<MonitorWorkbench>(ips.ActiveConnection, mData.Image, mData.Name, mData.Name, false, null, obj);
                    break;
                }
            }
		    return true;
		}
	}
}
