/*
 * Opens a Kotlin script editor in the workbench for a project item. If the template helper returns
 * true, OnClick stops and returns false. Otherwise it adds a script work control with the .kts
 * filter, attaches an interpreter engine that uses the configured Kotlin executable and a Kotlin
 * renderer, and connects the main service and the item's data source. It then loads the Java
 * syntax highlighting. OpenKotlinScript reuses this OnClick with only its command type, captions
 * and icons changed.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Shared.Win.Dialogs;
using Cymevio.Scripting.Controls;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Framework;
using Cymevio.Scripting.Python.Engine;

namespace Cymevio.Scripting.Kotlin
{
  using Language = Cymevio.Language.Framework.Language;
  public class NewKotlinScript : BaseAppCommand
  {
    public NewKotlinScript(BaseModule parentModule)
      : base(parentModule)
    {
      this.ParentModule = parentModule;
      this.Name = "NewKotlinScript";
      this.TitleShort = "New";
      this.Title = "New Script";
      this.Tooltip = "New Kotlin Script";
      this.ItemIcon = (System.Drawing.Image) ImageLib.New16;
      this.CommandType = AppCommnadType.OpenView;
      this.FileExtension = ".kts";
      this.DataSourceOption = DataSourceOption.DataOnly;
      this.ModuleName = "Kotlin";
      this.CanAddMore = true;
    }

    public override bool OnClick(object sender, object obj)
    {
      // The cast uses "as", so a non-ProjectItem argument becomes null here instead of throwing.
      ProjectItem projectItem = obj as ProjectItem;
      // When the template helper returns true, no editor is opened and the caller gets false.
      if (TemplateScriptHelper.GetContent(this.mainService, projectItem, this.CommandType, "Scripts\\Kotlin"))
        return false;
      BaseNetScriptWorkControlWpf workControlWpf = this.mainService.AddWorkbenchControl<BaseNetScriptWorkControlWpf>(projectItem);
      workControlWpf.FileFilter = "Kotlin Script (*.kts)|*.kts| All files (*.*)|*.*";
      workControlWpf.FileExtension = ".kts";
      // The executable path is looked up under module name "Kotlin", with "" as the last argument.
      InterpreterScriptEngine engine = new InterpreterScriptEngine(ScriptingGuiHelper.GetExepath(this.ifsp, this.ims, "Kotlin", ""), this.ifsp, (InterpreterScriptRenderer) new KotlinScriptRenderer());
      workControlWpf.InitScriptEngine((IScriptEngine) engine, Language.Kotlin, true);
      workControlWpf.DataSetProvider = this.mainService;
      // The DbObject cast reads the data source name. It throws if the item is not a DbObject, and
      // throws on null.
      workControlWpf.DataSourceName = ((Cymevio.Database.Objects.DbObject) projectItem).DataSource;
      ScriptingGuiHelper.InitSyntaxHighlighting(this.ifsp, workControlWpf, "Java-Mode.xshd");
      return true;
    }
  }
}
