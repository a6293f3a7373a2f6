/*
 * Exposes .dot scripts to the host as an exported IModule and runs them through the interpreter
 * engine with GraphVizScriptRenderer. The constructor sets labels, icons, the file filter and
 * project-item flags. Init creates the New, Open and executable-path commands and makes Open the
 * ExecuteCommand. Opening an item goes through Open's OnClick, which builds an editor wired to an
 * engine. ExecuteItem runs a stored item without an editor: it reads the file text, collects the
 * input data sets, runs the script synchronously and returns the single result.
 */
using System;
using System.Collections.Generic;
using System.Data;  

using System.ComponentModel.Composition;

using Cymevio.Common;
using static Cymevio.Common.ImageLib;

using Cymevio.Common.Framework.Services;

using Cymevio.Database.Objects;
using Cymevio.Database.Shared.Win.Dialogs;
using Cymevio.Database.Provider;
using Cymevio.Database.Data;

using Cymevio.Common.Data;
using Cymevio.Business.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Controls;
using Cymevio.Scripting.Python.Engine;

using Cymevio.Scripting.Python.Properties;
using Cymevio.Scripting.Framework;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.GraphViz.Engine;

namespace Cymevio.Scripting.GraphViz
{
  using Language = Cymevio.Language.Framework.Language;
  [Export(typeof(IModule))]
  public class GraphVizModule : BaseModule
  {
    public const string File_Extension = ".dot";
    /// <summary>
    /// Dialog filter of label and pattern pairs separated by '|': the concatenation gives "GraphViz
    /// Script (*.dot)|*.dot| All files (*.*)|*.*".
    /// </summary>
    public const string File_Filter = "GraphViz Script (*.dot)|*.dot" + "| All files (*.*)|*.*";

    public const string Module_Name = "GraphViz";

    OpenPyScript viewcmd = null;

    public GraphVizModule() : base()
    {
      IsFree = true;
      #region Sub Modul Description
      Name = "GraphVizScripting";
      Title = Module_Name;
      TitleShort = Module_Name;
      Tooltip = "GraphViz Scripting";
      ModuleName = Module_Name;
      RibbonMenuName = "Scripting";
      RibbonBarName = Module_Name;

      // viewcmd is still null while the constructor runs, so this stores null; Init assigns the
      // real command later.
      ExecuteCommand = viewcmd;
      Priority = 303;
      #endregion

      #region ProjectItem
      Filter = File_Filter;
      FileExtensions = File_Extension;
      // Replaces the 303 set above, so 5005 is the value the module keeps.
      Priority = 5005;
      ConnectionRequired = false;
      ProjectStorage = true;
      ViewPreview = false;
      ProjectStorage = true;// Local Project resources

      DataSourceOption = DataSourceOption.OptionalNone;

      ViewPreview = false;
      BeginGroup = false;
      CanAddMore = false;
      #endregion

      SmallIcon = Resources.Graphviz16;
      ItemIcon = Resources.Graphviz16;
      LargeIcon = Resources.Graphviz32;

    }

    public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
    {
      base.Init(iapp, ifsp, ips);

      NewPyScript nnewcmd = new NewPyScript(this);
      nnewcmd.Init(iapp, ifsp, ips);
      commands.Add(nnewcmd);

      viewcmd = new OpenPyScript(this);
      viewcmd.ModuleName = ModuleName;
      viewcmd.Init(iapp, ifsp, ips);
      Commands.Add(viewcmd);

      // Must come after viewcmd is created; it replaces the null stored by the constructor.
      ExecuteCommand = viewcmd;

      ExePathSelectionCmd exepath = new ExePathSelectionCmd(this);
      exepath.ModuleName = ModuleName;
      exepath.Init(iapp, ifsp, ips);
      Commands.Add(exepath);

    }

    /// <summary>
    /// Depends on Init having run, because viewcmd is null until then.
    /// </summary>
    public override void Execute(ProjectItem item)
    {
      ((BaseAppCommand)viewcmd).OnClick(this, item);
    }

    public override List<DataSet> ExecuteItem(ProjectItem pitem, Dictionary<string, string> paramsDic)
    {
      string script = ips.GetFileContent(pitem.ModuleName, pitem.Name);

      List<DataSet> dsl = DataSetProvider.GetDataSetList(pitem, pitem.DataSource, paramsDic);

      GraphVizScriptRenderer scriptRenderer = new GraphVizScriptRenderer();
      // A new renderer and engine are built on each call, and the engine is given an empty
      // executable path.
      InterpreterScriptEngine pse = new InterpreterScriptEngine("", ifsp, scriptRenderer);
      ExecuteResultData erd = pse.ExecuteScriptSynch(null, dsl, paramsDic, script);

      // Only the engine's one ResultDataSet is returned, wrapped in a list to fit the return type.
      List<DataSet> dss = new List<DataSet>() { erd.ResultDataSet };
      return dss;
    }

  }
 
  public class NewPyScript : BaseAppCommand
  {
    public NewPyScript(BaseModule parentModule) : base(parentModule)
    {
      ParentModule = parentModule;

      Name = "NewPyScript";
      Title = "New Script";
      TitleShort = "New";
      Tooltip = "New GraphViz Script";

      ItemIcon = ImageLib.New16;
      CommandType = AppCommnadType.File_New;
      FileExtension = GraphVizModule.File_Extension;
      DataSourceOption = DataSourceOption.OptionalNone;

      ModuleName = GraphVizModule.Module_Name;
      CanAddMore = true;
    }
    public override bool OnClick(object sender, object obj)
    {
      // obj must be a non-null ProjectItem, because item is dereferenced below.
      ProjectItem item = obj as ProjectItem;

      // Template mod (True if handled)
      if (TemplateScriptHelper.GetContent(mainService, item, CommandType, @"Scripts" + @"\" + GraphVizModule.Module_Name))
      {
        // A template supplied the content, so no editor is opened and false is returned; the
        // template folder here is Scripts\GraphViz.
        return false;
      }

      ConnectionData cd = (item.DbProvider == null) ? null : item.DbProvider.ConnectionData;

      BaseNetScriptWorkControlWpf wc = mainService.AddWorkbenchControl<BaseNetScriptWorkControlWpf>(item);
      wc.FileFilter = GraphVizModule.File_Filter;
      wc.FileExtension = GraphVizModule.File_Extension;

      string folderpath = "";
      // Resolves the executable for the module name "GraphViz", passing an empty folder path.
      string defpath = ScriptingGuiHelper.GetExepath(ifsp, ims, GraphVizModule.Module_Name, folderpath);

      GraphVizScriptRenderer pScriptRenderer = new GraphVizScriptRenderer();
      InterpreterScriptEngine pse = new InterpreterScriptEngine(defpath, ifsp, pScriptRenderer);
      // Each opened editor gets its own renderer and engine, and the editor is set to the Python
      // language.
      wc.InitScriptEngine(pse, Language.Python, true);

      // The main service supplies the editor's data sets, looked up by the item's data source
      // name.
      wc.DataSetProvider = this.mainService;
      wc.DataSourceName = item.DataSource;
      ScriptingGuiHelper.InitSyntaxHighlighting(ifsp, wc, "Python-Mode.xshd");

      return true;
    }
  }

  public class OpenPyScript : NewPyScript
  {
    /// <summary>
    /// Inherits OnClick, so opening a file builds the same editor as New; only the labels, command
    /// type, icons and DataType differ.
    /// </summary>
    public OpenPyScript(BaseModule parentModule) : base(parentModule)
    {
      Name = "OpenPyScript";
      Title = "Open Script";
      TitleShort = "Open";
      Tooltip = "Open GraphViz Script";
      CommandType = AppCommnadType.Open;
      FileExtension = GraphVizModule.File_Extension;
      ModuleName = GraphVizModule.Module_Name;

      DataType = typeof(FileInfoData);

      SmallIcon = ImageLib.SqlScriptOpen16;
      LargeIcon = SmallIcon;
    }
    public override bool CanExecute(object obj)
    {
      ProjectItem item = obj as ProjectItem;

      // Case-insensitive suffix test: "Flow.DOT" passes and "flow.dot.bak" does not.
      if (item.Name.EndsWith(GraphVizModule.File_Extension, StringComparison.OrdinalIgnoreCase))
      {
        return true;
      }

      return false;
    }
  }
}
