/*
 * Opens an F# script in a workbench editor. If TemplateScriptHelper.GetContent returns true,
 * OnClick stops there. Otherwise it creates a WPF script control, resolves the fsi.exe path
 * configured for the module, wires an interpreter engine with the F# renderer, and sets the data
 * source and syntax highlighting. OpenFSharpScript reuses that OnClick but relabels itself as the
 * Open command in Init and only accepts items named with the .fsx extension.
 */
using System;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Objects;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Shared.Win.Dialogs;
using Cymevio.Common.Framework.Services;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Business.Data.Base;
using Cymevio.Scripting.Controls;
using Cymevio.Database.Provider;
using Cymevio.Scripting.FSharp.Engine;
using Cymevio.Scripting.Framework;
using Cymevio.Business.Data;
using Cymevio.Scripting.Engine.Net;


namespace Cymevio.Scripting.NFSharp {
  using Language = Cymevio.Language.Framework.Language;
  public class NewFSharpScript : BaseAppCommand {

    #region Register
    private string demo = @"let x = 10
let mutable Result = Double.NaN
Result <- Math.Sqrt(5.0)
let helloworld =  ""Hello World -> Merhaba Dünya"" 
MessageBox.Show(helloworld)
";

    public NewFSharpScript(BaseModule parentModule) : base(parentModule) {
      Name = "FSharpScriptNew";
      Title = "New";
      TitleShort = "New";
      Tooltip = "New F# Script";
      SmallIcon = ImageLib.New16;
      CommandType = AppCommnadType.New;
      FileExtension = ".fsx";
      DataSourceOption = DataSourceOption.Script;
      ModuleName = FSharpModule.Module_Name_Long;
      CanAddMore = true;

    }
    #endregion    

    public override bool OnClick(object sender, object obj) {
      var pitem = obj as ProjectItem;

      // When the template helper returns true, OnClick returns false and no editor control is
      // created.
      if (TemplateScriptHelper.GetContent(mainService, pitem, CommandType, @"Scripts\FSharp")) {
        return false;
      }

      var connData = (pitem.DbProvider != null) ? pitem.DbProvider.ConnectionData : null;

      var sc = mainService.AddWorkbenchControl<BaseNetScriptWorkControlWpf>(pitem);
      sc.FileFilter = FSharpModule.File_Filter;
      sc.FileExtension = FSharpModule.File_Extension;

      var binName = "fsi.exe";
      // Looks up the interpreter path saved under this module's name, which ExePathSelectionCmd in
      // FSharpModule is keyed to.
      var exePath = ScriptingGuiHelper.GetExepath(ifsp, ims, FSharpModule.Module_Name_Long, binName);

      FSharpScriptRenderer renderer = new FSharpScriptRenderer();
      InterpreterScriptEngine engine = new InterpreterScriptEngine(exePath, ifsp, renderer);

      // The engine must be attached before the data provider and data source are set below.
      sc.InitScriptEngine(engine, Language.FSharp, true);
   
      sc.DataSetProvider = mainService;

      sc.DataSourceName = pitem.DataSource;

      // Highlighting rules come from the FSharp-Mode.xshd definition file.
      ScriptingGuiHelper.InitSyntaxHighlighting(ifsp, sc, @"FSharp-Mode.xshd");

      return true;
    }

  }



  public class OpenFSharpScript : NewFSharpScript {
    public OpenFSharpScript(BaseModule parentModule) : base(parentModule) {
    }
    /// <summary>
    /// These assignments run after base.Init, so they override the New-command values set by the
    /// inherited constructor and anything base.Init sets.
    /// </summary>
    public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips) {
      base.Init(iapp, ifs, ips);
      Name = "OpenFSharpScript";
      Title = "Open";
      TitleShort = "Open";
      Tooltip = "Open F# Script";
      CommandType = AppCommnadType.Open;
      FileExtension = ".fsx";
      ModuleName = FSharpModule.Module_Name_Long;
      this.DataType = typeof(Common.Data.FileInfoData);
      // Opening a script file does not need a database connection.
      base.ConnectionRequired = false;
      SmallIcon = ImageLib.SqlScriptOpen16;
      LargeIcon = SmallIcon;
    }

    public override bool CanExecute(object obj) {
      // The cast throws for a non-ProjectItem argument. The suffix check ignores case, so
      // "Report.FSX" qualifies and "Report.fs" does not.
      if (((ProjectItem)obj).Name.EndsWith(FSharpModule.File_Extension, StringComparison.OrdinalIgnoreCase)) {
        return true;
      }
      return false;

    }
  }
}
