/*
 * Registers a dashboard module for MEF export and wires its New, Edit and View commands to project
 * items. The constructor sets the display metadata and points ExecuteCommand at the single
 * ViewDBoardCommand instance. Init later hands the services to that instance and adds it to the
 * module's commands, after the New and Edit commands; Execute forwards to the same instance. Items
 * whose names end in .dboard are shown in a WPF workbench control or designed through
 * DashboardManager. Any other item is passed to the web page view or edit commands, each tagged
 * with the Dashboards module name.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Dashboard.Controls;
using Cymevio.Dashboard.Core.Data;
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows;

namespace Cymevio.Business.Dashboards
{
    [Export(typeof(IModule))]
    public class DashboardModule : BaseModule
    {

        /// <summary>
        /// Both extensions sit in one pipe-separated string; NewCommand repeats the same literal
        /// rather than referring to this constant.
        /// </summary>
        public const string File_Extension = ".dboard|.html";
        public const string Module_Name = "Dashboards";

        public DashboardModule() : base()
        {
            IsFree = true;
            RibbonBarName = "Visualization";
            Name = Module_Name;
            ModuleName = Module_Name;
            Title = Module_Name;
            TitleShort = Module_Name;
            this.Title = Module_Name;
            this.TitleShort = Module_Name;
            this.Tooltip = Module_Name;
            this.ViewPreview = true;
            this.Priority = 101;
            this.Filter = File_Filter;
            this.ItemIcon = Cymevio.Dashboard.Main.Images.Dashboard16;
            this.LargeIcon = Cymevio.Dashboard.Main.Images.Dashboard32;
            this.SmallIcon = Cymevio.Dashboard.Main.Images.Dashboard16;
            // Field initializers run before this body, so viewcmd already exists here, but it gets
            // its services only in Init.
            ExecuteCommand = viewcmd;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            var c = new NewCommand();
            c.Init(iapp, ifsp, ips);
            commands.Add(c);

            var d = new EditDBoardCommand();
            d.Init(iapp, ifsp, ips);
            commands.Add(d);

            viewcmd.Init(iapp, ifsp, ips);
            commands.Add(viewcmd);
        }

        /// <summary>
        /// One shared instance serves as ExecuteCommand, as a listed command and as the target of
        /// Execute.
        /// </summary>
        private readonly ViewDBoardCommand viewcmd = new ViewDBoardCommand();
        public const string File_Filter = "Dashboard File (*.dboard)|*.dboard | WebPage Dashboard (*.html)|*.html";

        /// <summary>
        /// Suffix appended to a dashboard's name to name its preview image, e.g. "Sales.dboard"
        /// gives "Sales.dboard_Preview.png".
        /// </summary>
        public const string subFileExtensin = "_Preview.png";

        /// <summary>
        /// The module itself is passed as the sender.
        /// </summary>
        public override void Execute(ProjectItem item)
        {
            viewcmd.OnClick(this, item);
        }
    }

    public class NewCommand : BaseAppCommand
    {
        public NewCommand() : base()
        {
            Name = "New";
            this.Title = "New Dashboard";
            TitleShort = "New";
            Tooltip = "New Dashboard";
            ModuleName = "Dashboards";
            DataType = typeof(NDashboard);
            CommandType = AppCommnadType.New;
            FileExtension = ".dboard|.html";
            DataSourceOption = DataSourceOption.Seperator;
        }

        /// <summary>
        /// The two sub-commands are built after base.Init so that the inherited services they are
        /// initialized with are already in place.
        /// </summary>
        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
            NewNetDashboard newnetdashboard = new NewNetDashboard();
            newnetdashboard.Title = "New Dashboard";
            newnetdashboard.Init(iapp, ifsp, ips);
            SubCommands.Add(newnetdashboard);

            // The web page command is relabelled, and its ModuleName is set to Dashboards instead
            // of its own.
            var c = new Business.Web.Module.NewWebPageCommand();
            c.Title = "New Web Dashboard";
            c.TitleShort = "New Web Dashboard";
            c.ModuleName = "Dashboards";
            c.Init(iapp, ifsp, ips);
            SubCommands.Add(c);
        }
    }

    public class NewNetDashboard : BaseAppCommand
    {
        public NewNetDashboard() : base()
        {
            Name = "New";
            this.Title = "New Dashboard";
            TitleShort = "New Dashboard";
            Tooltip = "New Dashboard";
            ModuleName = "Dashboards";
            DataType = typeof(NDashboard);
            CommandType = AppCommnadType.New;
            SmallIcon = ImageLib.New16;
            FileExtension = ".dboard";
            DataSourceOption = DataSourceOption.Seperator;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
        }

        public override bool OnClick(object sender, object obj)
        {
            // The cast happens outside the try, so an argument that is not a ProjectItem throws to
            // the caller instead of reaching the error dialog.
            var item = (ProjectItem)obj;
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                var dbc = new Logic.Dashboard.DashboardManager(this.MainService, ips, ims);

                // Any failure in the manager, including a stream that fails to parse, lands in the
                // catch below.
                dbc.DesignDashboard(ips, ifsp, item, true);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            // Returns true whether or not an error was shown.
            return true;
        }
    }

    #region view dboard

    public class ViewDBoardCommand : BaseAppCommand
    {
        public ViewDBoardCommand() : base()
        {
            Name = "View";
            this.Title = "View Dashboard";
            TitleShort = "View";
            Tooltip = "View Dashboard";
            ModuleName = "Dashboards";
            CommandType = AppCommnadType.View;
            SmallIcon = ImageLib.Viewmag16;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);
        }
        public override bool OnClick(object sender, object obj)
        {
            var item = (ProjectItem)obj;
            // EndsWith here is case-sensitive, so an item named "X.DBOARD" takes the web page
            // branch.
            if (item.Name.EndsWith(".dboard"))
            {
                this.mainService.AddWorkbenchControl<DashboardControlWpf>(null, item.Image,
                item.Name, item.Name, true, item, null);
            }
            else
            {
                // A new web view command is built and initialized with this command's services on
                // every click.
                var command = new Business.Web.Module.ViewWebPageCommand();
                command.ModuleName = "Dashboards";
                command.Init(iapp, ifsp, ips);
                command.OnClick(sender, obj);
            }
            return true;
        }
    }

    #endregion view dboard

    public class EditDBoardCommand : BaseAppCommand
    {
        public EditDBoardCommand() : base()
        {
            Name = "Edit";
            this.Title = "Edit Dashboard";
            TitleShort = "Edit";
            Tooltip = "Edit Dashboard";
            ModuleName = "Dashboards";
            CommandType = AppCommnadType.Edit;
            SmallIcon = ImageLib.Edit16;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
        }

        public override bool OnClick(object sender, object obj)
        {
            var item = (ProjectItem)obj;
            try
            {
                // Uses the same extension test as the View command: .dboard goes to the designer
                // and everything else goes to the web page editor.
                if (item.Name.EndsWith(".dboard"))
                {
                    var dbc = new Logic.Dashboard.DashboardManager(this.MainService, ips, ims);

                    dbc.DesignDashboard(ips, ifsp, item, true);
                }
                else
                {
                    var command = new Business.Web.Module.EditWebPageCommand();
                    command.ModuleName = "Dashboards";
                    command.Init(iapp, ifsp, ips);
                    command.OnClick(sender, obj);
                }
            }
            catch (Exception ex)
            {
                // Errors from either branch are shown in a dialog, and the method still returns
                // true.
                ims.ShowErrorDialog(ex);
            }
            return true;
        }
    }
}
