/*
 * Creates a new item from the demo HTML template and opens it in the web page designer. Apart from
 * title and tooltip it follows NewWebPageCommand step for step, including using WebPageManager
 * rather than WebReportManager for the design flow.
 */
using System;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Web.Reporting;

namespace Cymevio.Business.Web.Module
{
    public class NewWebReportCommand : BaseAppCommand
    {
        public NewWebReportCommand()
        {
            this.Title = "New Web Report";
            this.TitleShort = "New";
            this.Tooltip = "New Report";
            this.ModuleName = WebModule.Module_Name;
            this.CommandType = AppCommnadType.Normal;
            this.SmallIcon = ImageLib.New16;
            this.FileExtension = WebModule.File_Extension;
            this.DataSourceOption = DataSourceOption.Required;
        }
        public override bool OnClick(object sender, object obj)
        {
            ProjectItem citem = (ProjectItem)obj;

            WebPage webPage = new WebPage();
            webPage.Content = WebPageFile.Demo;
            // The designer reads this WebPage from citem.Data; setting it first keeps the cast in
            // DesigWebPage from failing.
            citem.Data = webPage;

            try
            {
                var webPageManager = new Manager.WebPageManager(this.MainService, this.ips, this.ims, ModuleName);
                webPageManager.DesigWebPage(this.ips, this.MainService, citem.DbProvider, citem, false);
            }
            catch (Exception ix)
            {
                this.ims.ShowErrorDialog(ix);
            }
            return true;
        }
    }
}
