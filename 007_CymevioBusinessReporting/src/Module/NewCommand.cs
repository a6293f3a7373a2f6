/*
 * Defines the module's report commands: a New command that holds a New Report subcommand, plus
 * Edit and View. New Report and Edit fetch DataSets from the item's data source and open the
 * report designer; they differ in the flag passed to DesignReport. View sends items whose name
 * ends in '.html' to the web report manager. It renders every other item with ReportManager and
 * places the result in a workbench viewer control. Errors are shown in an error dialog, and each
 * click handler returns true.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Stimulsoft.Report;

using Cymevio.Common;
using Cymevio.Common.Framework.Services;

using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Web.Manager;

using Cymevio.Business.Reporting.Logic;
using Cymevio.Business.Reporting.Controls;

namespace Cymevio.Business.Reporting.Module
{
    public class NewCommand : BaseAppCommand
    { 
        public NewCommand()
        {
            this.Name = "New";
            this.Title = "New Report";
            this.TitleShort = "New";
            this.Tooltip = "New Report"; 
            this.ModuleName = ModuleHelper.ModuleName;
            this.CommandType = AppCommnadType.ITEM;
            this.DataSourceOption = DataSourceOption.Hidden;
        } 

        /// <summary>
        /// The New Report subcommand is created and initialised only here, so SubCommands stays
        /// empty until Init is called.
        /// </summary>
        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
            NewReportCommand newReport = new NewReportCommand();
            newReport.Init(iapp, ifsp, ips);
            newReport.ModuleName = ModuleHelper.ModuleName;
            this.SubCommands.Add(newReport);
        }
    }

    //--------------------------------------------------------------------------------------
    public class NewReportCommand : BaseAppCommand
    { 
        public NewReportCommand()
        {
            this.Name = "NewReport";
            this.Title = "New Report";
            this.TitleShort = "New";
            this.Tooltip = "New Report";
            this.ModuleName = ModuleHelper.ModuleName;
            this.FileExtension = ".mrt"; 
            this.CommandType = AppCommnadType.ITEM;
            this.ItemIcon = ImageLib.New16;
            this.DataSourceOption = DataSourceOption.Mandatory;
        }

        /// <summary>
        /// Reads always return ITEM, whatever value is assigned.
        /// </summary>
        public override AppCommnadType CommandType
        {
            get
            {
                return AppCommnadType.ITEM;
            }
        }

        public override bool OnClick(object sender, object obj)
        {
            // The cast is outside the try block, so a non-ProjectItem argument throws to the
            // caller instead of showing an error dialog.
            ProjectItem item = (ProjectItem) obj;

            try
            {
                ReportDesignerManager desigMgr = new ReportDesignerManager(ifsp, ips, ims); 

                // prepare designer dataset by extracting data from the data connection
                List<DataSet> dsList = mainService.GetDataSetList(item, item.DataSource, null);

                desigMgr.DesignReport(item, item.DbProvider, dsList, false, null);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            return true;
        }

    }

    //--------------------------------------------------------------------------------------
    public class EditReportCommand : BaseAppCommand
    {
        public EditReportCommand()
        {
            this.Name = "Edit";
            this.Title = "Edit Report";
            this.TitleShort = "Edit";
            this.Tooltip = "Edit Report";
            this.ModuleName = ModuleHelper.ModuleName;
            this.FileExtension = ".mrt"; 
            this.CommandType = AppCommnadType.FOLDER;
            this.ItemIcon = ImageLib.Edit16;
            this.ItemIcon = ImageLib.Edit16;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
        }

        public override bool OnClick(object sender, object obj)
        {
            // As in NewReportCommand, a wrong argument type throws before the try block.
            ProjectItem item = (ProjectItem) obj;

            try
            {
                ReportDesignerManager desigMgr = new ReportDesignerManager(ifsp, ips, ims); 

                // prepare designer dataset by extracting data from the data connection
                List<DataSet> dsList = mainService.GetDataSetList(item, item.DataSource, null);

                // Passes true where New Report passes false.
                desigMgr.DesignReport(item, item.DbProvider, dsList, true, null);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            return true;
        } 
    }

    //--------------------------------------------------------------------------------------

    public class ViewReportCommand : BaseAppCommand
    {
        public ViewReportCommand()
        {
            this.Name = "View";
            this.Title = "View Report";
            this.TitleShort = "View";
            this.Tooltip = "View Report";
            this.ModuleName = ModuleHelper.ModuleName;
            this.CommandType = AppCommnadType.VIEW;
            this.ItemIcon = ImageLib.Viewmag16;
        }

        public override bool OnClick(object sender, object obj)
        {
            // A null list makes ReportManager fetch the data from the item's data source.
            return OnClick(sender, obj, null);
        }

        public override bool OnClick(object sender, object obj, List<DataSet> dsList)
        {
            try
            {
                ProjectItem item = (ProjectItem) obj;
                // The check is case-sensitive, so names ending in '.HTML' take the report path.
                if (item.Name.EndsWith(".html"))
                {
                    WebReportManager manager = new WebReportManager(MainService , ips , ims, ModuleName); 
                    manager.ViewWebReport(ips, MainService, item.DbProvider, item); 
                }
                else
                { 
                    ReportManager manager = new ReportManager(ips, ims); 
                    StiReport report = manager.ViewReport(MainService , ips, item.DbProvider, item, dsList, false);
                    // ViewReport returns null after showing its own error, so the viewer control
                    // is added only for a rendered report.
                    if (report != null)
                    {
                        ReportViewerControlWpf c = MainService.AddWorkbenchControl<ReportViewerControlWpf>(item);
                        c.View(report);
                    }
                } 
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            return true;
        }
    } 
}
