/*
 * Exported through MEF as a module. It sets the display metadata and the .mrt file filter. On Init
 * it configures the report engine's GUI style and settings file, then creates the new, edit and
 * view commands. The view command is kept in a field, so it serves both as ExecuteCommand and as
 * the handler that Execute calls directly. Init must run before Execute, because the view command
 * is initialized only there.
 */
using System;
using System.ComponentModel.Composition;
using System.Reflection;

using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Reporting.Logic;
using Cymevio.Common.Framework;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Framework.Data;
using Common = Cymevio.Common;


namespace Cymevio.Business.Reporting.Module
{
    [Export(typeof(IModule))]
    public class ReportModule : BaseModule
    {
        /// <summary>
        /// Created with the module, but initialized only inside Init.
        /// </summary>
        ViewReportCommand viewcmd = new ViewReportCommand();
        string ext = ".mrt";
        string subFileExtensin = "_Preview.png";

        public ReportModule()
        {
            Priority = 104;
            ModuleName = "Reports";
            Name = "Reports";
            Title = "Reports";
            TitleShort = "Reports";
            Tooltip = "Reports";
            Filter = "Report File (*.mrt)|*.mrt";
            ItemIcon = Common.ImageLib.ReportChart16;
            SmallIcon = Common.ImageLib.ReportChart16;
            LargeIcon = Common.ImageLib.ReportChart24;
            HelpFile = "ReportingUserManual.pdf";
            IsFree = false;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            ReportConfig.SetGuiStyle(GuiStyle.ToString());
            // The path falls under local application data, for example …\Cymevio
            // Software\<ProductName>\StiSettings.xml.
            string newPath = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Cymevio Software\\" + iapp.ProductName + "\\" + "StiSettings.xml";
            ReportConfig.InitConfig(newPath);

            NewReportCommand cmd = new NewReportCommand();
            cmd.Init(iapp, ifsp, ips);
            commands.Add(cmd);

            EditReportCommand editcmd = new EditReportCommand();
            editcmd.Init(iapp, ifsp, ips);
            commands.Add(editcmd);

            viewcmd.Init(iapp, ifsp, ips);
            commands.Add(viewcmd);

            ExecuteCommand = viewcmd;
        }

        /// <summary>
        /// Passes the module itself as the sender.
        /// </summary>
        public override void Execute(ProjectItem item)
        {
            viewcmd.OnClick(this, item);
        }
    }

}
