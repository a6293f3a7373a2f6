/*
 * Opens an Octave script editor in the workbench for a project item. If the template helper
 * returns true, OnClick stops and returns false. Otherwise it adds a script work control with the
 * .m filter and attaches an interpreter engine that uses the configured Octave executable and an
 * Octave renderer. It then connects the main service and the item's data source and loads the
 * Python syntax highlighting. OpenRScriptCommand inherits this OnClick.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Objects;
using Cymevio.Database.Shared.Win.Dialogs;
using Cymevio.Scripting.Controls;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Framework;
using Cymevio.Scripting.Python.Engine;

namespace Cymevio.Scripting.Octave
{
  using Language = Cymevio.Language.Framework.Language;
  public class RScriptNew : BaseAppCommand
  {
    public RScriptNew(BaseModule parentModule)
      : base(parentModule)
    {
      this.ParentModule = parentModule;
      this.Name = "RScriptNew";
      this.Title = "Octave Script";
      this.Tooltip = "New Octave Script";
      this.ItemIcon = (System.Drawing.Image) ImageLib.New16;
      this.CommandType = AppCommnadType.OpenView;
      this.FileExtension = ".m";
      this.DataSourceOption = DataSourceOption.DataOnly;
      this.ModuleName = "Octave";
      this.CanAddMore = true;
    }

    public override bool OnClick(object sender, object obj)
    {
      // The cast uses "as", so a non-ProjectItem argument becomes null here instead of throwing.
      ProjectItem projectItem = obj as ProjectItem;
      // When the template helper returns true, no editor is opened and the caller gets false.
      if (TemplateScriptHelper.GetContent(this.mainService, projectItem, this.CommandType, "Scripts\\Octave"))
        return false;
      BaseNetScriptWorkControlWpf workControlWpf = this.mainService.AddWorkbenchControl<BaseNetScriptWorkControlWpf>(projectItem);
      workControlWpf.FileFilter = "Octave Script (*.m)|*.m| All files (*.*)|*.*";
      workControlWpf.FileExtension = ".m";
      // The executable path is looked up under module name "Octave", with "" as the last argument.
      InterpreterScriptEngine engine = new InterpreterScriptEngine(ScriptingGuiHelper.GetExepath(this.ifsp, this.ims, "Octave", ""), this.ifsp, (InterpreterScriptRenderer) new OctaveScriptRenderer());
      workControlWpf.InitScriptEngine((IScriptEngine) engine, Language.Python, true);
      workControlWpf.DataSetProvider = this.mainService;
      // The DbObject cast reads the data source name. It throws if the item is not a DbObject, and
      // throws on null.
      workControlWpf.DataSourceName = ((DbObject) projectItem).DataSource;
      ScriptingGuiHelper.InitSyntaxHighlighting(this.ifsp, workControlWpf, "Python-Mode.xshd");
      return true;
    }
  }
}
