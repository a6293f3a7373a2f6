/*
 * Opens a Julia script editor in the workbench for a project item. OnClick first offers the item
 * to the template helper and stops if the helper reports true. Otherwise it adds a script work
 * control and sets the control's .jl filter and extension. It then builds an interpreter engine
 * from the configured Julia executable and a Julia renderer. Finally it connects the control to
 * the main service as data-set provider and to the item's data source. OpenJuliaScript reuses this
 * OnClick and changes only the command type, captions and icons.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Shared.Win.Dialogs;
using Cymevio.Scripting.Controls;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Framework;
using Cymevio.Scripting.Python.Engine;

namespace Cymevio.Scripting.Julia
{
  using Language = Cymevio.Language.Framework.Language;
  public class NewJuliaScript : BaseAppCommand
  {
    public NewJuliaScript(BaseModule parentModule)
      : base(parentModule)
    {
      this.ParentModule = parentModule;
      this.Name = "NewJuliaScript";
      this.Title = "New Script";
      this.TitleShort = "New";
      this.Tooltip = "New Julia Script";
      this.ItemIcon = (System.Drawing.Image) ImageLib.New16;
      this.CommandType = AppCommnadType.OpenView;
      this.FileExtension = ".jl";
      this.DataSourceOption = DataSourceOption.DataOnly;
      this.ModuleName = "Julia";
      this.CanAddMore = true;
    }

    public override bool OnClick(object sender, object obj)
    {
      // The cast uses "as", so a non-ProjectItem argument becomes null instead of throwing at this
      // point.
      ProjectItem projectItem = obj as ProjectItem;
      // When the template helper returns true, no editor is opened and the caller gets false.
      if (TemplateScriptHelper.GetContent(this.mainService, projectItem, this.CommandType, "Scripts\\Julia"))
        return false;
      BaseNetScriptWorkControlWpf workControlWpf = this.mainService.AddWorkbenchControl<BaseNetScriptWorkControlWpf>(projectItem);
      workControlWpf.FileFilter = "Julia Script (*.jl)|*.jl| All files (*.*)|*.*";
      workControlWpf.FileExtension = ".jl";
      // The executable path is looked up under module name "Julia", with "" as the last argument.
      string exepath = ScriptingGuiHelper.GetExepath(this.ifsp, this.ims, "Julia", "");
      InterpreterScriptEngine engine = new InterpreterScriptEngine(exepath, this.ifsp, (InterpreterScriptRenderer) new JuliaScriptRenderer());
      // The engine is attached with Language.Python, and the Python syntax definition is loaded
      // below.
      workControlWpf.InitScriptEngine((IScriptEngine) engine, Language.Python, true);
      workControlWpf.DataSetProvider = this.mainService;
      // The item is cast to DbObject to read its data source name. This throws if the item is not
      // a DbObject, and throws on null.
      workControlWpf.DataSourceName = ((DbObject) projectItem).DataSource;
      ScriptingGuiHelper.InitSyntaxHighlighting(this.ifsp, workControlWpf, "Python-Mode.xshd");
      return true;
    }
  }
}
