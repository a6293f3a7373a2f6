/*
 * Opens an existing chart project item in the chart designer. Init builds one ChartManager that
 * every click reuses, and OnClick passes the clicked item, its provider and the main service to
 * DesignChart with an empty table name.
 */
using System;


using Cymevio.Common;
using Cymevio.Business.Logic.Chart;
using Cymevio.Business.Data.Chart;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;

using DevComponents.DotNetBar;
using Cymevio.Common;
namespace Cymevio.Charting.Win
{
	public class EditChartCommand : BaseAppCommand
	{
		private ChartManager chartManager;

		public EditChartCommand()
		 {
			this.Name = "EditChart";
			this.Title = "Edit Chart";
			base.TitleShort = "Edit";
			base.Tooltip = "Edit Chart";
			this.Icon = Resources.edit16;
			ModuleName = "Charts";
		 }

		public override void Init(Cymevio.Framework.Services.IApplicationService iapp, Cymevio.Framework.Services.IFrameworkServiceProvider ifs, Cymevio.Business.Framework.IProjectService ips)
		 {
			base.Init(iapp, ifs, ips);
			// This runs after base.Init, so the manager gets ims as base.Init leaves it.
			chartManager = new ChartManager(ims);
		 }

		public override void OnClick(System.Object sender, System.Object obj)
		 {
			Cymevio.Framework.Services.IMainService im = ifsp.GetService<Cymevio.Framework.Services.IMainService>();
			// The cast is outside the try block, so an object that is not a ProjectItem throws
			// instead of reaching the error dialog.
			ProjectItem pi = (ProjectItem) obj;
			try
			 {
				string tableName = "";
					// The last argument is true here, while the new-chart command passes false.
					chartManager.DesignChart(ips , im, pi.DbProvider, pi, tableName, true);
			 }
			catch (System.Exception err)
			 {
				ims.ShowErrorDialog(err);
			 }

		 }
	}
}
