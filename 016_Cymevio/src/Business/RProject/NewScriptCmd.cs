/*
 * Two container commands for the RSta module. NewScriptCmd holds an RScriptNew sub-command and
 * OpenScriptCmd holds an OpenRScriptCommand. Each one builds its child in Init, after base.Init,
 * and adds it to SubCommands. OpenScriptCmd also passes its own click on to that child, so Init
 * has to run before OnClick.
 */
using Cymevio.Common;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;


using Cymevio.Common.Data;
using Cymevio.Business.Framework;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Framework;
using Cymevio.Base.Controls;
using Cymevio.Scripting.Engine;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Logic.Gui;

namespace Cymevio.Business.RProject
{
    public class NewScriptCmd : BaseAppCommand
    {


        public NewScriptCmd(BaseModule parentModule)
        {
            this.ParentModule = parentModule;
            this.Name = "CSharpScriptNew";
            this.Title = "New";
            this.Tooltip = "New Script";
            this.ItemIcon = ImageLib.New16;
            this.CommandType = AppCommnadType.New;
            this.FileExtension = ".cs";
            this.DataSourceOption = DataSourceOption.MustDataSource;
            this.ModuleName = "RSta";
            this.CanAddMore = true;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
            var rCmd = new RScriptNew(this.ParentModule);
            // The child is initialised with the same application and project services as this
            // command, but it gets this command's ifsp field rather than the ifs argument.
            rCmd.Init(iapp, this.ifsp, ips);
            SubCommands.Add(rCmd);
        }
    }

    public class OpenScriptCmd : BaseAppCommand
    {
        /// <summary>
        /// This field is assigned only in Init, and OnClick dereferences it, so a click that comes
        /// before Init throws a NullReferenceException.
        /// </summary>
        OpenRScriptCommand nmrcmd;

        public OpenScriptCmd(BaseModule parentModule)
        {
            this.ParentModule = parentModule;
            this.Name = "CSharpScriptNew";
            this.Title = "Open";
            this.Tooltip = "Open Script";
            this.ItemIcon = ImageLib.New16;
            this.CommandType = AppCommnadType.Open;
            this.DataSourceOption = DataSourceOption.MustDataSource;
            this.ModuleName = "RSta";
            this.CanAddMore = true;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
            nmrcmd = new OpenRScriptCommand(this.ParentModule);

            nmrcmd.Init(iapp, this.ifsp, ips);
            SubCommands.Add(nmrcmd);
        }

        public override bool OnClick(object sender, object obj)
        {
            // The child's return value is ignored, so this click reports true even when the
            // child's OnClick returns false.
            nmrcmd.OnClick(sender, obj);
            return true;
        }
    }
}
