/*
 * Registers F# scripting as an MEF-exported host module. The constructor sets display, ribbon and
 * file-filter metadata. Init creates the New, Open and interpreter-path commands and makes Open
 * the execute command. ExecuteItem runs a stored script without the editor through fsi.exe and
 * returns its result data set. Execute forwards to the Open command, so it needs Init to have run.
 */
using System.ComponentModel.Composition;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using System.Data;
using System.Collections.Generic;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Controls;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Business.Data.Base;
using Cymevio.Scripting.FSharp.Engine;
using Cymevio.Scripting.Engine.Net;

namespace Cymevio.Scripting.NFSharp {
  /// <summary>
  /// Exported as IModule so MEF composition can discover this module.
  /// </summary>
  [Export(typeof(IModule))]
  public class FSharpModule : BaseModule {

    public const string Module_Name = "F#";
    public const string Module_Name_Long = "FSharp";
    public const string File_Extension = ".fsx";
    public const string File_Filter = "F# Script (*.fsx)|*.fsx| All files (*.*)|*.*";

    public FSharpModule() {
      IsFree = true;
      Name = "FSharpModule";
      Title = Module_Name;
      TitleShort = Module_Name;
      Tooltip = Module_Name;
      ModuleName = Module_Name_Long;
      RibbonMenuName = "Scripting";
      RibbonBarName = FSharpModule.Module_Name_Long;
      ShowOnlyIcon = true;
      // viewcmd is still null during construction; Init assigns ExecuteCommand again once the
      // command exists.
      ExecuteCommand = viewcmd;
      Priority = 305;
      Filter = FSharpModule.File_Filter;
      FileExtensions = FSharpModule.File_Extension;
      DataSourceOption = DataSourceOption.Script;
      ViewPreview = false;
      ProjectStorage = true;
      ViewPreview = false;
      BeginGroup = false;
      CanAddMore = false;

      this.SmallIcon = Properties.Resources.fsharp16;
      this.ItemIcon = Properties.Resources.fsharp16;
      this.LargeIcon = Properties.Resources.fsharp32;
    }

    #region Register
    OpenFSharpScript viewcmd;
    public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips) {
      base.Init(iapp, ifsp, ips);

      var cmd = new NewFSharpScript(this);
      cmd.ParentModule = this;
      cmd.Init(iapp, ifsp, ips);
      Commands.Add(cmd);

      viewcmd = new OpenFSharpScript(this);
      viewcmd.ParentModule = this;
      viewcmd.Init(iapp, ifsp, ips);
      Commands.Add(viewcmd);
      // Replaces the null ExecuteCommand captured by the constructor.
      this.ExecuteCommand = viewcmd;

      // Keyed by this module's ModuleName, so the selected interpreter path belongs to F#.
      var ecmd = new ExePathSelectionCmd(this);
      ecmd.ModuleName = this.ModuleName;
      ecmd.Init(iapp, ifsp, ips);
      Commands.Add(ecmd);
    }
    #endregion    

    /// <summary>
    /// Reads the script from the project service and builds data sets for the item's data source
    /// with the given parameters. It runs the script synchronously and wraps the single result data
    /// set in a list.
    /// </summary>
    public override List<DataSet> ExecuteItem(ProjectItem pitem, Dictionary<string, string> paramsDic) {
      string script = string.Empty;
      script = ips.GetFileContent(pitem.ModuleName, pitem.Name);

      string[] itemTables = null;

      var dsl = base.DataSetProvider.GetDataSetList(pitem, pitem.DataSource, paramsDic);

      FSharpScriptRenderer renderer = new FSharpScriptRenderer();

      // Uses the bare name fsi.exe, unlike the editor command, which resolves a configured path
      // through ScriptingGuiHelper.
      InterpreterScriptEngine engine = new InterpreterScriptEngine(@"fsi.exe", ifsp, renderer);
      var result = engine.ExecuteScriptSynch(null, dsl, paramsDic, script, itemTables);


      return new List<DataSet> { result.ResultDataSet };

    }

    public override void Execute(ProjectItem item) {

      viewcmd.OnClick(this, item);

    }
  }
}
