/*
 * Registers a PSPP scripting module for MEF discovery, with one command for new scripts and one
 * for opening existing .sps items. Init must run before Execute: it builds both commands,
 * initializes them with the same services and makes the open command the ExecuteCommand.
 * ExecuteItem runs a stored script without an editor. It reads the script text from the project
 * service, collects the item's data sets and runs the script synchronously through an interpreter
 * engine that uses PSPPScriptRenderer.
 */
using Cymevio.Base.Controls;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Framework;
using Cymevio.Scripting.Statistics.Engine;
using Cymevio.Scripting.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;

namespace Cymevio.Scripting.PSPP
{
	using Language = Cymevio.Language.Framework.Language;
	[Export(typeof(IModule))]
	public class PSPPModule : BaseModule
	{
		public const string File_Extension = ".sps";
		public const string File_Filter = "PSPP Script (*.sps)|*.sps| All files (*.*)|*.*";
		public const string Module_Name = "PSPP";
		/// <summary>
		/// Set only in Init; Execute calls OnClick on it directly, so calling Execute before Init
		/// throws NullReferenceException.
		/// </summary>
		OpenPSPPScript viewcmd;

		public PSPPModule()
		{
			Name = "PSPPModule";
			Title = Module_Name;
			TitleShort = Module_Name;
			Tooltip = "PSPP Scripting";
			this.ModuleName = Module_Name;
			this.RibbonMenuName = "Statistics";
			this.RibbonBarName = PSPPModule.Module_Name;
			// viewcmd is still null here; ExecuteCommand refers to the open command only after
			// Init reassigns it.
			this.ExecuteCommand = viewcmd;
			this.Priority = 303;

			this.Filter = PSPPModule.File_Filter;
			this.FileExtensions = PSPPModule.File_Extension;

			Priority = 5005;
			ConnectionRequired = false;
			ProjectStorage = true;
			ViewPreview = false;
			ProjectStorage = true;
			DataSourceOption = DataSourceOption.Custom;
			ViewPreview = false;
			BeginGroup = false;
			CanAddMore = false;

			SmallIcon = Business.Statistics.Properties.Resources.pspp16;
			ItemIcon = Business.Statistics.Properties.Resources.pspp16;
			LargeIcon = Business.Statistics.Properties.Resources.PSPP32;
		}

		#region IModule Members

		/// <summary>
		/// The new command is created first and the open command second, each initialized with the
		/// same three services the module received.
		/// </summary>
		public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
		{
			base.Init(iapp, ifsp, ips);
			var cmdNew = new NewPSPPScript(this);
			cmdNew.Init(iapp, ifsp, ips);
			commands.Add(cmdNew);
			viewcmd = new OpenPSPPScript(this);
			viewcmd.ModuleName = this.ModuleName;
			viewcmd.Init(iapp, ifsp, ips);
			Commands.Add(viewcmd);
			ExecuteCommand = viewcmd;
			
		}

		public override void Execute(Business.Data.Base.ProjectItem item)
		{
			BaseAppCommand cmd = viewcmd;
			cmd.OnClick(this, item);
		}

		/// <summary>
		/// paramsDic is used only to collect the input data sets; the returned list always holds
		/// one entry, the run's ResultDataSet.
		/// </summary>
		public override System.Collections.Generic.List<DataSet> ExecuteItem(Business.Data.Base.ProjectItem pitem, Dictionary<string, string> paramsDic)
		{
			string script = ips.GetFileContent(pitem.ModuleName, pitem.Name);
			List<DataSet> ds = DataSetProvider.GetDataSetList(pitem, pitem.DataSource, paramsDic);

			PSPPScriptRenderer renderer = new PSPPScriptRenderer();
			InterpreterScriptEngine isf = new InterpreterScriptEngine("", this.ifsp, renderer);
			Scripting.Engine.Net.ExecuteResultData aip = isf.ExecuteScriptSynch(null, null, ds, script);

			var retDs = new List<DataSet>() { aip.ResultDataSet };
			return retDs;
		}        

		#endregion
	}

	/// <summary>
	/// Command that opens a WPF script editor bound to a PSPP interpreter engine and the item's
	/// data source; OpenPSPPScript reuses this OnClick.
	/// </summary>
	public class NewPSPPScript : BaseAppCommand
	{
		public NewPSPPScript(BaseModule parentModule)
			: base(parentModule)
		{
			this.ParentModule = parentModule;

			this.Name = "PSPPScriptNew";
			this.Title = "New";
			this.Tooltip = "New PSPP Script";
			this.ItemIcon = Common.ImageLib.New16;
			CommandType = AppCommnadType.New;
			FileExtension = PSPPModule.File_Extension;
			DataSourceOption = DataSourceOption.Custom;
			ModuleName = "PSPP";
			this.CanAddMore = true;
		}

		public override bool OnClick(object sender, object obj)
		{
			// obj must be a ProjectItem; a null from the 'as' cast is passed to the template
			// lookup and dereferenced at item.DbProvider.
			var item = obj as Business.Data.Base.ProjectItem;
			//try to find template content
			if (Cymevio.Database.Shared.Win.Dialogs.TemplateScriptHelper.GetContent(this.mainService, item, this.CommandType, @"Scripts\PSPP"))
				return false;

			// Reached only when the template lookup returned false; a true result ends the click
			// with false and opens no editor.
			var provider = item.DbProvider;
			if (provider != null)
			{
				var connData = provider.ConnectionData;
			}
			var sw = mainService.AddWorkbenchControl<BaseNetScriptWorkControlWpf>(item);
			sw.ModuleName = PSPPModule.Module_Name;
			sw.FileFilter = PSPPModule.File_Filter;
			sw.FileExtension = PSPPModule.File_Extension;
			sw.ScriptName = PSPPModule.Module_Name;

			var path = ScriptingGuiHelper.GetExepath(ifsp, ims, "PSPP", "");
			// A fresh PSPPScriptRenderer per click keeps its temporary output path and item
			// counter separate from other editors.
			InterpreterScriptEngine ise = new InterpreterScriptEngine(path, ifsp, new PSPPScriptRenderer());
			sw.InitScriptEngine(ise, Language.SPSS, true);

			sw.DataSetProvider = this.mainService;
			sw.DataSourceName = item.DataSource;
			ScriptingGuiHelper.InitSyntaxHighlighting(this.ifsp, sw, "Python-Mode.xshd");
			return true;
		}
	}

	/// <summary>
	/// Open variant: it inherits the editor setup from NewPSPPScript, and because that OnClick
	/// passes this.CommandType, the template lookup receives Open here instead of New.
	/// </summary>
	public class OpenPSPPScript : NewPSPPScript
	{
		public OpenPSPPScript(BaseModule parentModule)
			: base(parentModule)
		{

			this.Name = "OpenPSPPScript";
			this.Title = "Open Script";
			this.TitleShort = "Open";
			this.Tooltip = "Open PSPP Script";
			CommandType = AppCommnadType.Open;
			this.FileExtension = PSPPModule.File_Extension;
			this.ModuleName = "PSPP";
			this.DataType = typeof(Cymevio.Common.Data.FileInfoData);
			SmallIcon = Common.ImageLib.SqlScriptOpen16;
			LargeIcon = SmallIcon;
		}

		/// <summary>
		/// Accepts only items whose name ends in .sps, ignoring case, so "Model.SPS" passes and
		/// "model.sps.bak" does not; obj must be a ProjectItem or the cast throws.
		/// </summary>
		public override bool CanExecute(object obj)
		{
			Business.Data.Base.ProjectItem pit = (Business.Data.Base.ProjectItem)obj;
			if (pit.Name.EndsWith(PSPPModule.File_Extension, StringComparison.OrdinalIgnoreCase))
				return true;

			return false;
		}
	}
}
