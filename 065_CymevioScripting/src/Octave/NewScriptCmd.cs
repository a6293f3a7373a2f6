/*
 * Provides the top-level New entry for Octave scripts. It carries only menu metadata, and its Init
 * builds one RScriptNew sub-command that does the real work of opening a new script editor. Init
 * calls the base Init before creating the child, then initializes the child and registers it in
 * SubCommands.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Scripting.Controls;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Common;
using Cymevio.Database.Shared.Win.Dialogs;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Framework;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.Python.Engine;

namespace Cymevio.Scripting.Octave
{
    /// <summary>
    /// The root new script command
    /// </summary>
    public class NewScriptCmd : BaseAppCommand
    {
        public NewScriptCmd(BaseModule parentModule)
        {
            ParentModule = parentModule;

            Name = "pythonScriptNew";

            Title = "New";
            Tooltip = "New Octave Script";
            ItemIcon = ImageLib.New16;
            CommandType = AppCommnadType.APP_COMMAND_NEW;
            FileExtension = ".m";
            DataSourceOption = DataSourceOption.OPTIONAL_PROVIDER;
            this.ModuleName = "Octave";
            CanAddMore = true;
        }

        /// <summary>
        /// Initialize the command
        /// </summary>
        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
            // The child gets the same parent module, and its Init is passed this.ifsp, the
            // inherited field, rather than the ifs parameter.
            RScriptNew scriptNewCmd = new RScriptNew(ParentModule);
            scriptNewCmd.Init(iapp, this.ifsp, ips);
            SubCommands.Add(scriptNewCmd);
        }
    }
}
