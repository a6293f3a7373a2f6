/*
 * Adds Kotlin scripting as an exported module for .kts files. The constructor sets ribbon, filter
 * and icon settings. Init builds and registers new-script, open-script and interpreter-path
 * commands, in that order. Execute sends a project item to the open command's editor setup.
 * ExecuteItem runs a stored script synchronously and returns its result. viewcmd exists only after
 * Init, so Execute must not be called before Init.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Controls;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Framework;
using Cymevio.Scripting.Python.Engine;
using Cymevio.Scripting.Python.Properties;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;

namespace Cymevio.Scripting.Kotlin
{
  [Export(typeof(IModule))]
  public class KotlinModule : BaseModule
  {
    public const string File_Extension = ".kts";
    public const string File_Filter = "Kotlin Script (*.kts)|*.kts| All files (*.*)|*.*";
    public const string Module_Name = "Kotlin";
    /// <summary>
    /// The open command. It is created in Init and used by both Execute and ExecuteCommand.
    /// </summary>
    private OpenKotlinScript viewcmd;

    public KotlinModule()
    {
      this.IsFree = true;
      this.Name = "KotlinModule";
      this.Title = "Kotlin";
      this.TitleShort = "Kotlin";
      this.Tooltip = "Kotlin Scripting";
      this.ModuleName = "Kotlin";
      this.RibbonMenuName = "Scripting";
      this.RibbonBarName = "Kotlin";
      this.ExecuteCommand = (BaseAppCommand) this.viewcmd;
      this.Priority = 303;
      this.Filter = "Kotlin Script (*.kts)|*.kts| All files (*.*)|*.*";
      this.FileExtensions = ".kts";
      this.Priority = 5005;
      this.ConnectionRequired = false;
      this.ProjectStorage = true;
      this.ViewPreview = false;
      this.ProjectStorage = true;
      this.DataSourceOption = DataSourceOption.DataOnly;
      this.ViewPreview = false;
      this.BeginGroup = false;
      this.CanAddMore = false;
      this.SmallIcon = (System.Drawing.Image) Resources.Kotlin16;
      this.ItemIcon = (System.Drawing.Image) Resources.Kotlin16;
      this.LargeIcon = (System.Drawing.Image) Resources.Kotlin32;
    }

    public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
    {
      // The base initialisation runs first so that the module's services exist before any command
      // is built.
      base.Init(iapp, ifsp, ips);
      NewKotlinScript newKotlinScript = new NewKotlinScript((BaseModule) this);
      newKotlinScript.Init(iapp, ifsp, ips);
      this.commands.Add((BaseAppCommand) newKotlinScript);
      this.viewcmd = new OpenKotlinScript((BaseModule) this);
      this.viewcmd.ModuleName = this.ModuleName;
      this.viewcmd.Init(iapp, ifsp, ips);
      this.Commands.Add((BaseAppCommand) this.viewcmd);
      // ExecuteCommand is set here, after viewcmd has been constructed, so that it refers to the
      // live open command.
      this.ExecuteCommand = (BaseAppCommand) this.viewcmd;
      // Path-selection command for the Kotlin interpreter. It carries module name "Kotlin", which
      // is the same name NewKotlinScript passes to ScriptingGuiHelper.GetExepath.
      ExePathSelectionCmd pathSelectionCmd = new ExePathSelectionCmd((BaseModule) this);
      pathSelectionCmd.ModuleName = this.ModuleName;
      pathSelectionCmd.Init(iapp, ifsp, ips);
      this.Commands.Add((BaseAppCommand) pathSelectionCmd);
    }

    /// <summary>
    /// Opens the item in the open command's editor. The bool returned by OnClick is discarded.
    /// </summary>
    public override void Execute(ProjectItem item) => this.viewcmd.OnClick((object) this, (object) item);

    public override List<DataSet> ExecuteItem(
      ProjectItem pitem,
      Dictionary<string, string> paramsDic)
    {
      // Reads the script text by module and item name, then collects the item's data sets for
      // paramsDic. It runs the script through an engine with an empty executable path and no
      // database provider, passing the collected data sets and then paramsDic itself. Only
      // ResultDataSet is kept, wrapped as the single element of the returned list.
      string content = this.ips.GetFileContent(pitem.ModuleName, pitem.Name);
      List<DataSet> existingDataSets = this.DataSetProvider.GetDataSetList(pitem, pitem.DataSource, paramsDic);
      return new List<DataSet>()
      {
        (DataSet) new InterpreterScriptEngine("", this.ifsp, (InterpreterScriptRenderer) new KotlinScriptRenderer()).ExecuteScriptSynch((DatabaseProvider) null, existingDataSets, paramsDic, content).ResultDataSet
      };
    }
  }
}
