/*
 * Exports a reports module that lists the reports for the current connection and opens them
 * through a single ReportView command. The connection-level Init creates that command and copies
 * the connection and the module's services onto every command, which ReportView's OnClick needs.
 * GetItems reads Connection.DbProvider, so it depends on a connection having been set.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Report;
using Cymevio.Database.Main;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System;
using System.ComponentModel.Composition;
using System.Drawing;

namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class ReportModule : BaseModule, IModuleItemProvider
    {
        ReportView repView;

        public ReportModule()
        {
            this.Name = "ReportModule";
            IsFree = true;
            RibbonBarName = "Database";
            RibbonMenuName = ModuleHelper.HomeRibbonMenuName;
            ModuleName = "Reports";
            Title = "Reports";
            Tooltip = "Reports";
            Priority = 1001;
            BeginGroup = false;
            AddToToolBar = true;
            SmallIcon = (Image)ImageLibZip.GetResource("Report", 16);
            LargeIcon = (Image)ImageLibZip.GetResource("Report", 32);
            ItemIcon = SmallIcon;
            ConnectionRequired = true;
            ViewPreview = false;

        }


        public override DbObjectCollection<DbObject> GetItems(bool refresh, DbObjectContainer parent, string folder)
        {
            // The report list comes from the factory for this connection's provider. A null
            // Connection throws NullReferenceException here.
            DbObjectCollection<DbObject> items = DatabaseReportFactory.GetReports(this.Connection.DbProvider);
            return items;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);
            ConnectionRequired = true;



        }

        public override void Init(ConnectionData cd, IFrameworkServiceProvider ifsp)
        {
            // ItemProvider is assigned only here, after base.Init(cd, ifsp) has run.
            base.Init(cd, ifsp); ItemProvider = this;
            repView = new ReportView();
            ExecuteCommand = repView;

            this.Commands.Add(repView);

            // This loop runs after repView is added, so the view command also receives the
            // connection and the services ims, iapp, mainService and ips.
            foreach (BaseAppCommand command in Commands)
            {
                command.Connection = cd;
                command.ims = this.ims;
                command.iapp = this.iapp;
                command.mainService = this.MainService;
                command.ips = this.ips;
            }

        }

    }





    public class ReportView : BaseAppCommand
    {
        public ReportView()
        {
            Name = "ReportView";
            Title = "View Report";
            this.TitleShort = "View";
            Tooltip = "View Report";

            this.CommandType = AppCommnadType.View;
            this.ItemIcon = (Image)ImageLib.Viewmag16;

        }



        public override bool OnClick(object sender, object obj)
        {

            try
            {
                // When obj is not a ReportData, data is null and the next line throws. The catch
                // below reports that in an error dialog.
                ReportData data = obj as ReportData;


                // The report's data set is loaded from the connection's provider before the report
                // is shown, and null is passed as the second argument.
                data.ReportDataSet = data.GetReportDataSet(Connection.DbProvider, null);
                mainService.ShowReport(data, null, data.Name, data.ReportTitle, Connection);
            }
            catch (Exception e)
            {
                ims.ShowErrorDialog(e);
            }
            // True is returned even when an error dialog was shown.
            return true;

        }



    }
}
