/*
 * Shows the chart for the clicked project item through a new ChartManager built on each click. The
 * module uses this command as its ExecuteCommand.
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
	public class ViewChartCommand : BaseAppCommand
	 {
		public ViewChartCommand()
		 {
			this.Name = "ViewChart";
			this.Title = "View Chart";
			base.TitleShort = "View";
			base.Tooltip = "View Chart";
			this.Icon = Resources.viewdata16;
			ModuleName = "Charts";
		 }

		public override void OnClick(System.Object sender, System.Object obj)
		 {
			Cymevio.Framework.Services.IMainService im = ifsp.GetService<Cymevio.Framework.Services.IMainService>();
			ProjectItem pi = (ProjectItem) obj;
			
			ChartManager QueryMan = new ChartManager(ims);
			// There is no try block here, so errors from the cast or from ViewChart go to the
			// caller rather than to ims.ShowErrorDialog.
			QueryMan.ViewChart(ips , im, pi.DbProvider, pi);
		 }
	 }
}
