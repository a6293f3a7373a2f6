/*
 * Parent entry for creating Octave scripts. The constructor holds only captions and settings. Init
 * builds an RScriptNew command, initialises it and adds it as a sub-command. That sub-command's
 * OnClick is what opens the editor, since this class shows no OnClick of its own.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Shared.Win.Dialogs;
using Cymevio.Scripting.Controls;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Framework;
using Cymevio.Scripting.Python.Engine;
using System.Data;
using System.Drawing;

namespace Cymevio.Scripting.Octave
{
  public class NewScriptCmd : BaseAppCommand
  {
    public NewScriptCmd(BaseModule parentModule)
    {
      this.ParentModule = parentModule;
      this.Name = "pythonScriptNew";
      this.Title = "New";
      this.Tooltip = "New Octave Script";
      this.ItemIcon = (Image) ImageLib.New16;
      this.CommandType = AppCommnadType.OpenView;
      this.FileExtension = ".m";
      this.DataSourceOption = DataSourceOption.Optional;
      this.ModuleName = "Octave";
      this.CanAddMore = true;
    }

    public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
    {
      base.Init(iapp, ifs, ips);
      // The sub-command is created from ParentModule, so the constructor must have set
      // ParentModule before Init runs. It receives the ifsp field, not the ifs parameter.
      RScriptNew rscriptNew = new RScriptNew(this.ParentModule);
      rscriptNew.Init(iapp, this.ifsp, ips);
      this.SubCommands.Add((BaseAppCommand) rscriptNew);
    }
  }
}
