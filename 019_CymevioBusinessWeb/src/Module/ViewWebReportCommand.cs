/*
 * Execute-type command that renders a web report item with its data, shows it, then shows its PDF
 * conversion, through WebReportManager.ViewWebReport.
 */
using System;

using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Web.Manager;

namespace Cymevio.Business.Web.Module
{
    public class ViewWebReportCommand : BaseAppCommand
    {
        public ViewWebReportCommand()
        {
            this.Name = "ViewWeb Element";
            this.Title = "View Web Report";
            this.TitleShort = "View";
            this.Tooltip = "View Web Report";
            this.SmallIcon = Resources.WebPageView16;
            this.ModuleName = WebModule.Module_Name;
            this.CommandType = AppCommnadType.Execute;
        }
        public override bool OnClick(object sender, object obj)
        {
            ProjectItem citem = (ProjectItem)obj;
            // Items not ending in .html are ignored and still report success.
            if (citem.Name.EndsWith(WebModule.File_Extension))
            {
                var webReportManager = new Manager.WebReportManager(this.MainService, this.ips, this.ims, ModuleName);
                webReportManager.ViewWebReport(this.ips, this.MainService, citem.DbProvider, citem);
            }
           
            return true;
        }
    }
}
