/*
 * Acts as the root Open command for Octave. Init builds one OpenRScriptCommand and registers it as
 * a sub-command, and OnClick hands an item to that command only when its CanExecute accepts the
 * item.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;


namespace Cymevio.Scripting.Octave
{
    /// <summary>
    /// The root open command
    /// </summary>
    public class OpenScriptCmd : BaseAppCommand
    {
        /// <summary>
        /// Created in Init, so calling OnClick before Init has run throws.
        /// </summary>
        OpenRScriptCommand nmrcmd;

        public OpenScriptCmd(BaseModule parentModule)
        {
            this.ParentModule = parentModule;

            this.Name = "PythonScriptNew";
            this.Title = "Open";
            this.Tooltip = "Open Script";
            this.ItemIcon = ImageLib.New16;

            CommandType = AppCommnadType.APP_COMMAND_OPEN;
            this.DataSourceOption = DataSourceOption.OPTIONAL_PROVIDER;
            this.ModuleName = "Octave";
            this.CanAddMore = true;
        }

        public override void Init( IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
            nmrcmd = new OpenRScriptCommand(this.ParentModule);
            nmrcmd.Init(iapp, this.ifsp, ips);
            SubCommands.Add(nmrcmd);
        }

        public override bool OnClick(object sender, object obj)
        {
            if (nmrcmd.CanExecute(obj))
            {
                nmrcmd.OnClick(sender, obj);
            }

            // True is returned whether or not the item was actually opened.
            return true;
        }

    }
}
