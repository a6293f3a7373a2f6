/*
 * Open command for Octave items. It delegates to an OpenRScriptCommand that it builds in Init and
 * also lists as a sub-command. OnClick forwards an item only when that inner command's CanExecute
 * accepts it. OnClick therefore depends on Init having run first.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Scripting.Controls;
using Cymevio.Scripting.Python.Properties;

namespace Cymevio.Scripting.Octave
{
  public class OpenScriptCmd : BaseAppCommand
  {
    /// <summary>
    /// Inner open command. It is null until Init runs.
    /// </summary>
    private OpenRScriptCommand nmrcmd;

    public OpenScriptCmd(BaseModule parentModule)
    {
      this.ParentModule = parentModule;
      this.Name = "PythonScriptNew";
      this.Title = "Open";
      this.Tooltip = "Open Script";
      this.ItemIcon = (System.Drawing.Image) ImageLib.New16;
      this.CommandType = AppCommnadType.OpenItem;
      this.DataSourceOption = DataSourceOption.Optional;
      this.ModuleName = "Octave";
      this.CanAddMore = true;
    }

    public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
    {
      base.Init(iapp, ifs, ips);
      this.nmrcmd = new OpenRScriptCommand(this.ParentModule);
      this.nmrcmd.Init(iapp, this.ifsp, ips);
      this.SubCommands.Add((BaseAppCommand) this.nmrcmd);
    }

    /// <summary>
    /// Items that fail the .m check are ignored. Either way the method returns true, and the inner
    /// command's own return value is discarded.
    /// </summary>
    public override bool OnClick(object sender, object obj)
    {
      if (this.nmrcmd.CanExecute(obj))
        this.nmrcmd.OnClick(sender, obj);
      return true;
    }
  }
}
