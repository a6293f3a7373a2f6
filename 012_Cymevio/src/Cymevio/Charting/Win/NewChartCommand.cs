/*
 * Starts the chart designer for a new chart on the clicked project item, with the ".mschart"
 * extension and the Auto data source option. Each click builds a new ChartManager and shows any
 * error through the error dialog.
 */
using System;
using System.Windows.Forms;

using Cymevio.Common;
using Cymevio.Business.Logic.Chart;
using Cymevio.Business.Data.Chart;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;


using DevComponents.DotNetBar;
using Cymevio.Common;
namespace Cymevio.Charting.Win
{
	public class NewChartCommand : BaseAppCommand
	 {
		private string chartExt = ".mschart";

		public NewChartCommand()
		 {
			this.Title = "New Chart";
			base.TitleShort = "New";
			base.Tooltip = "New Chart";
			ModuleName = "Charts";
			CommandType = Cymevio.Business.Framework.AppCommnadType.Common;
			this.Icon = Cymevio.Common.ImageLib.New16 ;
			base.FileExtension = ".mschart";
			this.DataSourceRequired = DataSourceOption.Auto;
		 }

		public override void OnClick(System.Object sender, System.Object obj)
		 {
			Cymevio.Framework.Services.IMainService im = ifsp.GetService<Cymevio.Framework.Services.IMainService>();
			ProjectItem pi = (ProjectItem) obj;

			try
			 {
				string tableName = "";

				// With no source tables the name stays empty; otherwise only the first table is
				// used, so an item whose tables are [Orders, Items] opens on Orders.
				if (pi.SourceTables.Count > 0)
				 {
					tableName = pi.SourceTables[0].Name;
				 }
				

				// The wait cursor covers the designer call, and the next line puts the default
				// cursor back when that call returns.
				Cursor.Current = Cursors.WaitCursor;
				ChartManager cm = new ChartManager(ims);
				cm.DesignChart(ips ,im , pi.DbProvider, pi, tableName, false);
				Cursor.Current = Cursors.Default;
			 }
			catch (System.Exception err)
			 {
				ims.ShowErrorDialog(err);
			 }

		 }
	 }
}
