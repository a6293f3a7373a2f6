/*
 * Adds Julia scripting as an exported module. The constructor sets the module's ribbon placement,
 * file filter, extension and icons. Init creates three commands (new script, open script,
 * interpreter path selection) and registers them. Opening a project item goes through Execute to
 * the open command's OnClick, which shows an editor. ExecuteItem runs a stored script without any
 * UI and returns its result. Init must run before Execute, because viewcmd is only created in Init
 * and a call made earlier would dereference null.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Controls;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Python.Engine;
using Cymevio.Scripting.Python.Properties;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;

namespace Cymevio.Scripting.Julia
{
  [Export(typeof(IModule))]
  public class JuliaModule : BaseModule
  {
    public const string File_Extension = ".jl";
    public const string File_Filter = "Julia Script (*.jl)|*.jl| All files (*.*)|*.*";
    public const string Module_Name = "Julia";
    /// <summary>
    /// The open command. It is created in Init and is the target of both Execute and
    /// ExecuteCommand.
    /// </summary>
    private OpenJuliaScript viewcmd;

    public JuliaModule()
    {
      this.IsFree = true;
      this.Name = "JuliaScripting";
      this.Title = "Julia";
      this.TitleShort = "Julia";
      this.Tooltip = "Julia Scripting";
      this.ModuleName = "Julia";
      this.RibbonMenuName = "Scripting";
      this.RibbonBarName = "Julia";
      this.ExecuteCommand = (BaseAppCommand) this.viewcmd;
      this.Priority = 303;
      this.Filter = "Julia Script (*.jl)|*.jl| All files (*.*)|*.*";
      this.FileExtensions = ".jl";
      this.Priority = 5005;
      this.ConnectionRequired = false;
      this.ProjectStorage = true;
      this.ViewPreview = false;
      this.ProjectStorage = true;
      this.DataSourceOption = DataSourceOption.DataOnly;
      this.ViewPreview = false;
      this.BeginGroup = false;
      this.CanAddMore = false;
      this.SmallIcon = (System.Drawing.Image) Resources.Julia16;
      this.ItemIcon = (System.Drawing.Image) Resources.Julia16;
      this.LargeIcon = (System.Drawing.Image) Resources.Julia32;
    }

    public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
    {
      // The base initialisation runs first so that the module's services are in place before any
      // command is built from them.
      base.Init(iapp, ifsp, ips);
      NewJuliaScript newJuliaScript = new NewJuliaScript((BaseModule) this);
      newJuliaScript.Init(iapp, ifsp, ips);
      this.commands.Add((BaseAppCommand) newJuliaScript);
      // The open command gets this module's ModuleName before its own Init runs.
      this.viewcmd = new OpenJuliaScript((BaseModule) this);
      this.viewcmd.ModuleName = this.ModuleName;
      this.viewcmd.Init(iapp, ifsp, ips);
      this.Commands.Add((BaseAppCommand) this.viewcmd);
      // ExecuteCommand is set here, after viewcmd has been constructed, so that it refers to the
      // live open command.
      this.ExecuteCommand = (BaseAppCommand) this.viewcmd;
      // Path-selection command for the interpreter executable. It carries the module name "Julia",
      // which is the same name NewJuliaScript passes to ScriptingGuiHelper.GetExepath.
      ExePathSelectionCmd pathSelectionCmd = new ExePathSelectionCmd((BaseModule) this);
      pathSelectionCmd.ModuleName = this.ModuleName;
      pathSelectionCmd.Init(iapp, ifsp, ips);
      this.Commands.Add((BaseAppCommand) pathSelectionCmd);
    }

    /// <summary>
    /// Opens the item in the same editor as the open command. The bool returned by OnClick is
    /// discarded.
    /// </summary>
    public override void Execute(ProjectItem item) => this.viewcmd.OnClick((object) this, (object) item);

    public override List<DataSet> ExecuteItem(
      ProjectItem pitem,
      Dictionary<string, string> paramsDic)
    {
      // Reads the stored script text by module and item name, then collects the data sets that the
      // item's data source yields for paramsDic. It then runs the script synchronously with an
      // empty executable path, no database provider and no input data set, and wraps the single
      // ResultDataSet in a one-element list.
      string content = this.ips.GetFileContent(pitem.ModuleName, pitem.Name);
      List<DataSet> existingDataSets = this.DataSetProvider.GetDataSetList(pitem, pitem.DataSource, paramsDic);
      return new List<DataSet>()
      {
        (DataSet) new InterpreterScriptEngine("", this.ifsp, (InterpreterScriptRenderer) new JuliaScriptRenderer()).ExecuteScriptSynch((DatabaseProvider) null, (DataSet) null, existingDataSets, content).ResultDataSet
      };
    }
  }
}
