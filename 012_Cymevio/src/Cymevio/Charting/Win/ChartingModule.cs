/*
 * Declares the "Charts" module that the host finds through MEF as an IModule, gives it names, a
 * priority and icons, and builds its three chart commands. Init must run before the commands
 * exist: it calls the base Init first, then initialises the New, Edit and View commands with the
 * same services and adds them to Commands. The View command is also set as the module's
 * ExecuteCommand.
 */
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.ComponentModel.Composition;

using Cymevio.Business.Forms;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Logic.Common;
using Cymevio.Business.Logic.Chart;
using Cymevio.Business.Framework;

using DevComponents.DotNetBar;
using Cymevio.Common;

namespace Cymevio.Charting.Win
{
	[Export(typeof(Cymevio.Business.Framework.IModule))]
	public class ChartingModule : Cymevio.Business.Framework.BaseModule
	 {
		private string chartExt = ".mschart";
		private Cymevio.Business.Logic.DataSetManager dataSetManager = new Cymevio.Business.Logic.DataSetManager();
		private string filter = "Chart File (*.mschart)|*.mschart";
		private string subFileExtensin = "_Preview.png";
		public ChartingModule()
		 {
			base.IsFree = true;
			this.Name = "Charts";
			this.Title = "Charts";
			base.TitleShort = "Charts";
			base.Priority = 103;
			ModuleName = "Charts";
		 }

		public override Image SmallIcon
		 {
			get
			 {
				return Resources.Chart;
			 }
		 }

		public override Image LargeIcon
		 {
			get
			 {
				return Resources.Charts24;
			 }
		 }

		/// <summary>
		/// The filter is a literal here, so changing the filter field does not change what this
		/// property returns.
		/// </summary>
		public override string Filter
		 {
			get
			 {
				string Filter1 = "Chart File (*.mschart)|*.mschart";
				return Filter1;
			 }
		 }

		public override Image ItemIcon
		 {
			get
			 {
				return Resources.Chart;
			 }
		 }

		/// <summary>
		/// Each command gets the same three services passed to this module, and each is initialised
		/// before it is added.
		/// </summary>
		public override void Init(Cymevio.Framework.Services.IApplicationService iapp, Cymevio.Framework.Services.IFrameworkServiceProvider ifsp, Cymevio.Business.Framework.IProjectService ips)
		 {
			base.Init(iapp, ifsp, ips);

			NewChartCommand f = new NewChartCommand();
			f.Init(iapp, ifsp, ips);

			Commands.Add(f);
			EditChartCommand e = new EditChartCommand();
				e.Init(iapp, ifsp, ips);
			Commands.Add(e);
			ViewChartCommand d = new ViewChartCommand();
				d.Init(iapp, ifsp, ips);
			// Viewing is the module's ExecuteCommand, while New and Edit are only in the command
			// list.
			this.ExecuteCommand = d;
			Commands.Add(d);
		 }
	 }
}
