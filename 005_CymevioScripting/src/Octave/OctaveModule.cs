/*
 * Adds Octave scripting as an exported module for .m files, placed under the "Math" ribbon menu.
 * The constructor sets filter, extension and icons. Init registers a new-script parent command and
 * an open command. Execute sends a project item to the open command, which passes it on only if
 * the name ends in .m. ExecuteItem runs a stored script synchronously and returns its result.
 * viewcmd exists only after Init, so Execute must not be called before Init.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.Dialogs;
using Cymevio.Scripting.Controls;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Framework;
using Cymevio.Scripting.Python.Engine;
using Cymevio.Scripting.Python.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Drawing;

namespace Cymevio.Scripting.Octave
{
  [Export(typeof(IModule))]
  public class OctaveModule : BaseModule
  {
    public const string R_File_Extension = ".m";
    public const string R_File_Filter = "Octave Script (*.m)|*.m| All files (*.*)|*.*";
    public const string Module_Name = "Octave";
    /// <summary>
    /// The open command. It is created in Init and used by both Execute and ExecuteCommand.
    /// </summary>
    private OpenScriptCmd viewcmd;

    public OctaveModule()
    {
      Name = "OctaveScripting";
      Title = Module_Name;
      TitleShort = Module_Name;
      Tooltip = "Octave Scripting";
      ModuleName = Module_Name;
      RibbonMenuName = "Math";
      RibbonBarName = Module_Name;
      ExecuteCommand = this.viewcmd;
      Priority = 303;
      Filter = R_File_Filter;
      FileExtensions = R_File_Extension;
      Priority = 5005;
      ConnectionRequired = false;
      ProjectStorage = true;
      ViewPreview = false;
      ProjectStorage = true;
      DataSourceOption = DataSourceOption.DataOnly;
      ViewPreview = false;
      BeginGroup = false;
      CanAddMore = false;
      SmallIcon = (Image)Resources.Octave16;
      ItemIcon = (Image)Resources.Octave16;
      LargeIcon = (Image)Resources.Octave32;
    }

    public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
    {
      // The base initialisation runs first so that the module's services exist before the commands
      // are built.
      base.Init(iapp, ifsp, ips);
      NewScriptCmd newScriptCmd = new NewScriptCmd((BaseModule) this);
      newScriptCmd.Init(iapp, ifsp, ips);
      this.commands.Add((BaseAppCommand) newScriptCmd);
      this.viewcmd = new OpenScriptCmd((BaseModule) this);
      this.viewcmd.ModuleName = this.ModuleName;
      this.viewcmd.Init(iapp, ifsp, ips);
      this.Commands.Add((BaseAppCommand) this.viewcmd);
      // ExecuteCommand is set here, after viewcmd has been constructed, so that it refers to the
      // live open command.
      this.ExecuteCommand = (BaseAppCommand) this.viewcmd;
    }

    /// <summary>
    /// Routes through OpenScriptCmd, which opens an editor only for names ending in .m. The bool
    /// result is discarded.
    /// </summary>
    public override void Execute(ProjectItem item) => this.viewcmd.OnClick((object) this, (object) item);

    public override List<DataSet> ExecuteItem(
      ProjectItem pitem,
      Dictionary<string, string> paramsDic)
    {
      // Reads the script text by module and item name, then collects the item's data sets for
      // paramsDic.
      string content = this.ips.GetFileContent(pitem.ModuleName, pitem.Name);
      List<DataSet> existingDataSets = this.DataSetProvider.GetDataSetList(pitem, pitem.DataSource, paramsDic);
      // Here the engine gets the executable path configured under "Octave", with "" as the last
      // argument, instead of an empty path.
      InterpreterScriptEngine interpreterScriptEngine = new InterpreterScriptEngine(ScriptingGuiHelper.GetExepath(this.ifsp, this.ims, Module_Name, ""), this.ifsp, (InterpreterScriptRenderer) new OctaveScriptRenderer());
      // The script runs synchronously with no database provider and no input data set, and its
      // ResultDataSet is returned as the only list element.
      return new List<DataSet>()
      {
        (DataSet) interpreterScriptEngine.ExecuteScriptSynch((DatabaseProvider) null, (DataSet) null, existingDataSets, content).ResultDataSet
      };
    }
  }
}
