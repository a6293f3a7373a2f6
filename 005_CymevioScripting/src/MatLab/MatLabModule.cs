/*
 * Exposes .m scripts to the host as an exported IModule under the "Math" ribbon menu and runs them
 * with MatLabScriptRenderer. The constructor only fills in descriptive and project-item settings.
 * Init adds the New, Open and executable-path commands and makes Open the ExecuteCommand. The Open
 * command inherits the New command's OnClick, which creates an editor and binds it to an
 * interpreter engine. ExecuteItem runs a stored item synchronously and returns its result data
 * set.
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

namespace Cymevio.Scripting.MatLab
{
  using Language = Cymevio.Language.Framework.Language;
  [Export(typeof(IModule))]
  public class MatLabModule : BaseModule
  {
    public const string File_Extension = ".m";
    /// <summary>
    /// Yields "MatLab Script (*.m)|*.m| All files (*.*)|*.*": one pair for .m files and one for
    /// every file.
    /// </summary>
    public const string File_Filter = "MatLab Script (*.m)|*.m" + "| All files (*.*)|*.*";

    public const string Module_Name = "MatLab";

    OpenMatLabScript viewcmd = null;

    public MatLabModule() : base()
    {
      IsFree = true;
      #region Sub Modul Description
      Name = "MatLabScripting";
      Title = Module_Name;
      TitleShort = Module_Name;
      Tooltip = "MatLab Scripting";
      ModuleName = Module_Name;
      RibbonMenuName = "Math";
      RibbonBarName = Module_Name;

      // Stores null, since viewcmd is only created in Init.
      ExecuteCommand = viewcmd;
      Priority = 303;
      #endregion

      #region ProjectItem
      Filter = File_Filter;
      FileExtensions = File_Extension;
      // Replaces the 303 assigned above, so the module ends with 5005.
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

      SmallIcon = Resources.MatLab16;
      ItemIcon = Resources.MatLab16;
      LargeIcon = Resources.MatLab32;

    }

    public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
    {
      base.Init(iapp, ifsp, ips);

      NewMatLabScript nnewcmd = new NewMatLabScript(this);
      nnewcmd.Init(iapp, ifsp, ips);
      commands.Add(nnewcmd);

      viewcmd = new OpenMatLabScript(this);
      viewcmd.ModuleName = ModuleName;
      viewcmd.Init(iapp, ifsp, ips);
      Commands.Add(viewcmd);

      // Set only after viewcmd exists, replacing the null from the constructor.
      ExecuteCommand = viewcmd;

      ExePathSelectionCmd exepath = new ExePathSelectionCmd(this);
      exepath.ModuleName = ModuleName;
      exepath.Init(iapp, ifsp, ips);
      Commands.Add(exepath);

    }

    /// <summary>
    /// viewcmd is null until Init has run, so Init must come first.
    /// </summary>
    public override void Execute(ProjectItem item)
    {
      ((BaseAppCommand)viewcmd).OnClick(this, item);
    }

    public override List<DataSet> ExecuteItem(ProjectItem pitem, Dictionary<string, string> paramsDic)
    {
      // The script text is read from project storage by the item's module name and file name.
      string script = ips.GetFileContent(pitem.ModuleName, pitem.Name);

      List<DataSet> dsl = DataSetProvider.GetDataSetList(pitem, pitem.DataSource, paramsDic);

      MatLabScriptRenderer scriptRenderer = new MatLabScriptRenderer();
      InterpreterScriptEngine pse = new InterpreterScriptEngine("", ifsp, scriptRenderer);
      // paramsDic is used only to pick the input data sets; it is not passed to the engine, which
      // receives null, null, the data sets and the script.
      ExecuteResultData erd = pse.ExecuteScriptSynch(null, null, dsl, script);

      // The single ResultDataSet is returned inside a one-element list.
      List<DataSet> dss = new List<DataSet>() { erd.ResultDataSet };
      return dss;
    }

  }


  public class NewMatLabScript : BaseAppCommand
  {
    public NewMatLabScript(BaseModule parentModule) : base(parentModule)
    {
      ParentModule = parentModule;

      Name = "MatLabNew";
      Title = "New Script";
      TitleShort = "New";
      Tooltip = "New MatLab Script";

      ItemIcon = ImageLib.New16;
      CommandType = AppCommnadType.File_New;
      FileExtension = MatLabModule.File_Extension;
      DataSourceOption = DataSourceOption.OptionalNone;

      ModuleName = MatLabModule.Module_Name;
      CanAddMore = true;
    }
    public override bool OnClick(object sender, object obj)
    {
      // Requires a non-null ProjectItem, because its members are read below.
      ProjectItem item = obj as ProjectItem;

      // Template mod (True if handled)
      if (TemplateScriptHelper.GetContent(mainService, item, CommandType, @"Scripts" + @"\" + MatLabModule.Module_Name))
      {
        // When a template under Scripts\MatLab handles the request, no editor is created and false
        // is returned.
        return false;
      }

      ConnectionData cd = (item.DbProvider == null) ? null : item.DbProvider.ConnectionData;

      BaseNetScriptWorkControlWpf wc = mainService.AddWorkbenchControl<BaseNetScriptWorkControlWpf>(item);
      wc.FileFilter = MatLabModule.File_Filter;
      wc.FileExtension = MatLabModule.File_Extension;

      string folderpath = "";  
      // The executable path is resolved from the settings under the module name "MatLab", with an
      // empty folder path.
      string defpath = ScriptingGuiHelper.GetExepath(ifsp, ims, MatLabModule.Module_Name, folderpath);

      MatLabScriptRenderer mScriptRenderer = new MatLabScriptRenderer();
      InterpreterScriptEngine pse = new InterpreterScriptEngine(defpath, ifsp, mScriptRenderer);
      // A renderer and engine are created for each editor, and the control is initialised with the
      // Python language.
      wc.InitScriptEngine(pse, Language.Python, true);

      wc.DataSetProvider = this.mainService;
      wc.DataSourceName = item.DataSource;
      // Highlighting uses the Python mode definition file.
      ScriptingGuiHelper.InitSyntaxHighlighting(ifsp, wc, "Python-Mode.xshd");

      return true;
    }
  }


  public class OpenMatLabScript : NewMatLabScript
  {
    /// <summary>
    /// Reuses the New command's OnClick for opening; it changes only the labels, command type,
    /// icons and DataType.
    /// </summary>
    public OpenMatLabScript(BaseModule parentModule) : base(parentModule)
    {
      Name = "OpenMatLabScript";
      Title = "Open Script";
      TitleShort = "Open";
      Tooltip = "Open MatLab Script";
      CommandType = AppCommnadType.Open;
      FileExtension = MatLabModule.File_Extension;
      ModuleName = MatLabModule.Module_Name;

      DataType = typeof(FileInfoData);

      SmallIcon = ImageLib.SqlScriptOpen16;
      LargeIcon = SmallIcon;
    }
    public override bool CanExecute(object obj)
    {
      ProjectItem item = obj as ProjectItem;

      // Matches the extension without regard to case, so "calc.M" qualifies.
      if (item.Name.EndsWith(MatLabModule.File_Extension, StringComparison.OrdinalIgnoreCase))
      {
        return true;
      }

      return false;
    }

  }
}
