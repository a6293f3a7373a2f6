/*
 * Registers a MathNet module with the host through a MEF export and sets its menu placement, icons
 * and .cs file handling in the constructor. Init then creates a New command and an Open command
 * and adds both to Commands. It keeps the Open command as ExecuteCommand. Execute passes a project
 * item straight to that command's OnClick, so Init must run before Execute.
 */
using Cymevio.Business.Framework;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;

using System.ComponentModel.Composition;

namespace Cymevio.Scripting.NMathNet
{
    [Export(typeof(IModule))]
    public class MathNetModule : BaseModule
    {
        public MathNetModule()
        {
            ModuleName = Module_Name;
            Name = Module_Name;
            this.Title = Module_Name;
            TitleShort = Module_Name;
            Tooltip = Module_Name;
            Priority = 301;
            RibbonMenuName = "Math";
            RibbonBarName = Module_Name;
            SmallIcon = Properties.Resources.MathNetLogo_16;
            LargeIcon = Properties.Resources.MathNetLogo_32;
            ItemIcon = Properties.Resources.MathNetLogo_16;

            // The filter string alternates a description and a pattern, separated by bars, as
            // Windows file dialogs expect: C# files first, then all files.
            Filter = filter;
            FileExtensions = ".cs";

            ProjectStorage = true;
            DataSourceOption = DataSourceOption.File;
            ViewPreview = false;
        }
        public const string Module_Name = "MathNet";

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            var newcmd = new NewMathScriptCommand(this);
            newcmd.Init(iapp, ifsp, ips);
            Commands.Add(newcmd);


            viewcmd = new ExecuteMathCommand(this);
            viewcmd.Init(iapp, ifsp, ips);
            Commands.Add(viewcmd);

            ExecuteCommand = viewcmd;
        }
        /// <summary>
        /// Assigned only in Init and used by Execute, so it stays null until Init has run.
        /// </summary>
        private ExecuteMathCommand viewcmd;

        public override void Execute(Business.Data.Base.ProjectItem item)
        {
            viewcmd.OnClick(this, item);
        }
        private readonly string filter = "C# File (*.cs)|*.cs| All files (*.*)|*.*";
    }
}
