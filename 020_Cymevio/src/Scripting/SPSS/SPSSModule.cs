/*
 * Provides an MEF-exported SPSS scripting module, with one command to create scripts and one to
 * open .sps items. Construction only sets display and storage metadata. Init builds the two
 * commands, shares the module's services with them and points ExecuteCommand at the open command.
 * Execute opens an item through that command. ExecuteItem runs a stored script with no editor: it
 * takes the text from the project service and the data sets from the item's data source, then runs
 * synchronously through an interpreter engine with SPSSScriptRenderer.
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

namespace Cymevio.Scripting.SPSS
{
	using Language = Cymevio.Language.Framework.Language;
	[Export(typeof(IModule))]
	public class SPSSModule : BaseModule
	{
        #region Fields (4) 

		public const string File_Extension = ".sps";
		public const string File_Filter = "SPSS Script (*.sps)|*.sps| All files (*.*)|*.*";
		public const string Module_Name = "SPSS";
		/// <summary>
		/// Assigned in Init; Execute uses it without a null check, so Init has to come first.
		/// </summary>
		OpenSPSSScript viewcmd;

        #endregion Fields 

        #region Constructors (1) 

        public SPSSModule()
        {
            Name = "SPSSModule";
            Title = Module_Name;
            TitleShort = Module_Name;
            Tooltip = "SPSS Scripting";
            this.ModuleName = Module_Name;
            this.RibbonMenuName = "Statistics";
            this.RibbonBarName = SPSSModule.Module_Name;
            // viewcmd has not been created at this point, so this assignment stores null; Init
            // sets the real value.
            this.ExecuteCommand = viewcmd;
            this.Priority = 303;

            this.Filter = SPSSModule.File_Filter;
            this.FileExtensions = SPSSModule.File_Extension;

            Priority = 5005;
            ConnectionRequired = false;
            ProjectStorage = true;
            ViewPreview = false;
            ProjectStorage = true;
            DataSourceOption = DataSourceOption.Custom;
            ViewPreview = false;
            BeginGroup = false;
            CanAddMore = false;

            SmallIcon = Business.Statistics.Properties.Resources.SPSS16;
            ItemIcon = Business.Statistics.Properties.Resources.SPSS16;
            LargeIcon = Business.Statistics.Properties.Resources.SPSS32;
        }

        #endregion Constructors 

        #region Methods (3) 

        // Public Methods (3) 

		public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
		{
			base.Init(iapp, ifsp, ips);
			var cmdNew = new NewSPSSScript(this);
			cmdNew.Init(iapp, ifsp, ips);
			commands.Add(cmdNew);
			viewcmd = new OpenSPSSScript(this);
			viewcmd.ModuleName = this.ModuleName;
			viewcmd.Init(iapp, ifsp, ips);
			Commands.Add(viewcmd);
			ExecuteCommand = viewcmd;
			
		}

		/// <summary>
		/// Every Execute call opens the item through the OnClick that the open command inherits
		/// from NewSPSSScript; its boolean result is discarded.
		/// </summary>
		public override void Execute(Business.Data.Base.ProjectItem item)
		{
			BaseAppCommand cmd = viewcmd;
			cmd.OnClick(this, item);
		}

		/// <summary>
		/// paramsDic only shapes the input data sets. The returned list always has exactly one
		/// element, the run's ResultDataSet, however many input data sets were passed.
		/// </summary>
		public override System.Collections.Generic.List<DataSet> ExecuteItem(Business.Data.Base.ProjectItem pitem, Dictionary<string, string> paramsDic)
		{
			string script = ips.GetFileContent(pitem.ModuleName, pitem.Name);
			List<DataSet> ds = DataSetProvider.GetDataSetList(pitem, pitem.DataSource, paramsDic);

			SPSSScriptRenderer renderer = new SPSSScriptRenderer();
			InterpreterScriptEngine isf = new InterpreterScriptEngine("", this.ifsp, renderer);
			Scripting.Engine.Net.ExecuteResultData aip = isf.ExecuteScriptSynch(null, null, ds, script);

			var retDs = new List<DataSet>() { aip.ResultDataSet };
			return retDs;
		}        

		#endregion Methods 
	}

	/// <summary>
	/// Command that opens a WPF script editor wired to an SPSS interpreter engine and the item's
	/// data source; OpenSPSSScript inherits this behaviour.
	/// </summary>
	public class NewSPSSScript : BaseAppCommand
	{
        #region Constructors (1) 

        public NewSPSSScript(BaseModule parentModule)
            : base(parentModule)
        {
            this.ParentModule = parentModule;

            this.Name = "SPSSScriptNew";
            this.Title = "New";
            this.Tooltip = "New SPSS Script";
            this.ItemIcon = Common.ImageLib.New16;
            CommandType = AppCommnadType.New;
            FileExtension = SPSSModule.File_Extension;
            DataSourceOption = DataSourceOption.Custom;
            ModuleName = "SPSS";
            this.CanAddMore = true;
        }

        #endregion Constructors 

        #region Methods (1) 

        // Public Methods (1) 

		public override bool OnClick(object sender, object obj)
		{
			// obj is expected to be a ProjectItem. Any other object becomes null here and fails at
			// item.DbProvider if the template lookup returns false.
			var item = obj as Business.Data.Base.ProjectItem;
			//try to find template content
			if (Cymevio.Database.Shared.Win.Dialogs.TemplateScriptHelper.GetContent(this.mainService, item, this.CommandType, @"Scripts\SPSS"))
				return false;

			var provider = item.DbProvider;
			if (provider != null)
			{
				var connData = provider.ConnectionData;
			}
			// Reached only when no template content ended the click; the editor's file filter,
			// extension and script name are taken from the SPSS module constants.
			var sw = mainService.AddWorkbenchControl<BaseNetScriptWorkControlWpf>(item);
			sw.ModuleName = SPSSModule.Module_Name;
			sw.FileFilter = SPSSModule.File_Filter;
			sw.FileExtension = SPSSModule.File_Extension;
			sw.ScriptName = SPSSModule.Module_Name;

			// Each click builds its own engine and SPSSScriptRenderer, so renderer state such as
			// the temporary output path is not shared between editors.
			var path = ScriptingGuiHelper.GetExepath(ifsp, ims, "SPSS", "");
			InterpreterScriptEngine ise = new InterpreterScriptEngine(path, ifsp, new SPSSScriptRenderer());
			sw.InitScriptEngine(ise, Language.SPSS, true);

			sw.DataSetProvider = this.mainService;
			sw.DataSourceName = item.DataSource;
			ScriptingGuiHelper.InitSyntaxHighlighting(this.ifsp, sw, "Python-Mode.xshd");
			return true;
		}

        #endregion Methods 
    }

	/// <summary>
	/// Open command with the same editor setup as NewSPSSScript. Because the inherited OnClick
	/// passes this.CommandType, the template lookup sees Open rather than New, and CanExecute
	/// limits the command to .sps names.
	/// </summary>
	public class OpenSPSSScript : NewSPSSScript
	{
        #region Constructors (1) 

        public OpenSPSSScript(BaseModule parentModule)
            : base(parentModule)
        {

            this.Name = "OpenPyScript";
            this.Title = "Open Script";
            this.TitleShort = "Open";
            this.Tooltip = "Open SPSS Script";
            CommandType = AppCommnadType.Open;
            this.FileExtension = SPSSModule.File_Extension;
            this.ModuleName = "SPSS";
            this.DataType = typeof(Cymevio.Common.Data.FileInfoData);
            SmallIcon = Common.ImageLib.SqlScriptOpen16;
            LargeIcon = SmallIcon;
        }

        #endregion Constructors 

        #region Methods (1) 

        // Public Methods (1) 


		public override bool CanExecute(object obj)
		{
			// This is a cast, not 'as', so a non-ProjectItem throws InvalidCastException. The
			// suffix test ignores case: "Survey.SPS" is accepted and "survey.sps.txt" is not.
			Business.Data.Base.ProjectItem pit = (Business.Data.Base.ProjectItem)obj;
			if (pit.Name.EndsWith(SPSSModule.File_Extension, StringComparison.OrdinalIgnoreCase))
				return true;

			return false;
		}

        #endregion Methods 
    }
}
