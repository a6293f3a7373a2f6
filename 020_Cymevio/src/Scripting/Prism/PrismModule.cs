/*
 * Provides the Prism scripting module, which keeps .pzc scripts in project storage and runs them
 * with an interpreter engine and a Prism renderer. Init registers a command that creates a script
 * and one that opens it. The open command inherits the create command's editor setup and adds only
 * its own labels and an extension check. Opening a script places a WPF script editor in the
 * workbench, wired to the engine, data sets and syntax highlighting. ExecuteItem runs a stored
 * script without an editor and returns the data set it produces.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;
using ComponentFactory.Krypton.Ribbon;
using ComponentFactory.Krypton.Toolkit;
using WeifenLuo.WinFormsUI.Docking;
using Cymevio.Database.Objects;
using Cymevio.Common;
using Cymevio.Common.Data;
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework;
using Cymevio.Database.Shared;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Shared.Win.Dialogs;
using Cymevio.Common.Utility;
using Cymevio.Common.Framework.Services;
using Cymevio.Scripting.Statistics.Engine;
using Cymevio.Scripting.Controls;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Framework;
using Cymevio.Scripting;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Editor;
using System.ComponentModel.Composition;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Statistics.Properties;
using Cymevio.Scripting.Engine.Net;

namespace Cymevio.Scripting.Prism
{
    using Language = Cymevio.Language.Framework.Language;
    [Export(typeof(IModule))]
    public class PrismModule : BaseModule
    {
        /// <summary>
        /// The module and both commands share these constants, so changing one here changes the
        /// editor settings and the extension check together.
        /// </summary>
        public const string File_Extension = ".pzc";
        public const string File_Filter = "Prism Script (*.pzc)|*.pzc| All files (*.*)|*.*";
        public const string Module_Name = "Prism";
        OpenPrismScript viewcmd;
        public PrismModule()
        {
            Name = "PrismModule";
            Title = Module_Name;
            TitleShort = Module_Name;
            Tooltip = "Prism Scripting";
            ModuleName = Module_Name;
            RibbonMenuName = "Statistics";
            RibbonBarName = Module_Name;
            ExecuteCommand = viewcmd;
            Priority = 303;
            Filter = File_Filter;
            FileExtensions = File_Extension;
            Priority = 5005;
            ConnectionRequired = false;
            ProjectStorage = true;
            ViewPreview = false;
            ProjectStorage = true;
            DataSourceOption = DataSourceOption.Optional;
            ViewPreview = false;
            BeginGroup = false;
            CanAddMore = false;
            SmallIcon = Resources.Prism16;
            ItemIcon = Resources.Prism16;
            LargeIcon = Resources.Prism32;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            // Each command gets its own Init call with the same services before it is added to the
            // command list.
            NewPrismScript newc = new NewPrismScript(this);
            newc.Init(iapp, ifsp, ips);
            base.commands.Add(newc);

            // The open command becomes ExecuteCommand and is the one Execute calls, so Execute
            // depends on Init having run.
            viewcmd = new OpenPrismScript(this);
            viewcmd.ModuleName = ModuleName;
            viewcmd.Init(iapp, ifsp, ips);
            Commands.Add(viewcmd);
            ExecuteCommand = viewcmd;
        }

        public override void Execute(ProjectItem item)
        {
            ((BaseAppCommand)viewcmd).OnClick(this, item);

        }

        /// <summary>
        /// Runs a script without an editor: it reads the item's stored text and gathers the input
        /// data sets for its data source using the caller's parameters. It then executes
        /// synchronously and wraps the single result in a one-element list.
        /// </summary>
        public override List<DataSet> ExecuteItem(ProjectItem pitem, Dictionary<string, string> paramsDic)
        {
            string code =
                   ips.GetFileContent(pitem.ModuleName, pitem.Name);

            List<DataSet> ilist =
                this.DataSetProvider.GetDataSetList(pitem, pitem.DataSource, paramsDic);

            PrismScriptRenderer renderer = new PrismScriptRenderer();
            // An empty path is passed here, whereas the editor command derives one through
            // ScriptingGuiHelper.GetExepath.
            var engine =
                new InterpreterScriptEngine("", ifsp, renderer);
            var result = engine.ExecuteScriptSynch(null, null, ilist, code);

            // ResultDataSet is cast to DataSet, so a result of any other type throws
            // InvalidCastException.
            return new List<DataSet>() { (DataSet)result.ResultDataSet };
        }
    }


    public class NewPrismScript : BaseAppCommand
    {
        public NewPrismScript(BaseModule parentModule) : base(parentModule)
        {
            this.ParentModule = parentModule;
            this.Name = "PrismScriptNew";
            this.Title = "New";
            Tooltip = "New Prism Script";
            ItemIcon = ImageLib.New16;
            CommandType = AppCommnadType.New;
            FileExtension = PrismModule.File_Extension;
            DataSourceOption = DataSourceOption.Optional;
            ModuleName = PrismModule.Module_Name;
            CanAddMore = true;
        }

        public override bool OnClick(object sender, object obj)
        {
            ProjectItem pitem = obj as ProjectItem;

            // When the template helper returns true, the click ends with false and no editor is
            // opened.
            if (TemplateScriptHelper.GetContent(mainService, pitem, this.CommandType, @"Scripts\Prism"))
                return false;


            if (pitem.DbProvider != null)
                _ = pitem.DbProvider.ConnectionData;

            // The workbench creates the editor for the item, and the following assignments give it
            // the Prism file filter, extension and names from the module constants.
            var view =
                mainService.AddWorkbenchControl<BaseNetScriptWorkControlWpf>(pitem);

            view.ModuleName = PrismModule.Module_Name;
            view.FileFilter = PrismModule.File_Filter;
            view.FileExtension = PrismModule.File_Extension;
            view.ScriptName = PrismModule.Module_Name;

            var engine = new InterpreterScriptEngine(ScriptingGuiHelper.GetExepath(ifsp, ims, PrismModule.Module_Name, ""), ifsp, new PrismScriptRenderer());

            view.InitScriptEngine(engine, Language.Prism, true);
            // mainService acts as the data set provider, and the item's data source name selects
            // which source the script reads.
            view.DataSetProvider = mainService;
            view.DataSourceName = pitem.DataSource;

            // Prism code is highlighted using the Python mode definition file.
            ScriptingGuiHelper.InitSyntaxHighlighting(ifsp, view, "Python-Mode.xshd");

            return true;
        }
    }

    /// <summary>
    /// Reuses OnClick from NewPrismScript, so opening an existing file sets up the same editor.
    /// Only the command type, labels, icons, data type and CanExecute differ.
    /// </summary>
    public class OpenPrismScript : NewPrismScript
    {
        public OpenPrismScript(BaseModule parentModule) : base(parentModule)
        {
            this.Name = "OpenPyScript";
            this.Title = "Open Script";
            TitleShort = "Open";
            Tooltip = "Open Prism Script";
            CommandType = AppCommnadType.Open;
            FileExtension = PrismModule.File_Extension;
            ModuleName = PrismModule.Module_Name;
            DataType = typeof(FileInfoData);
            SmallIcon = ImageLib.SqlScriptOpen16;
            LargeIcon = SmallIcon;
        }

        public override bool CanExecute(object obj)
        {
            ProjectItem pitem = (ProjectItem)obj;

            // The extension match ignores case, so "report.PZC" passes and "report.sta" does not.
            // An obj that is not a ProjectItem fails the cast above with InvalidCastException.
            if (pitem.Name.EndsWith(PrismModule.File_Extension, StringComparison.OrdinalIgnoreCase))
                return true;
            else
                return false;
        }
    }

}
