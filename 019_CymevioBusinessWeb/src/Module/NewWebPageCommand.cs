/*
 * Creates a new web page item from the demo template and opens it in the designer. OnClick seeds
 * ProjectItem.Data with a WebPage whose content is WebPageFile.Demo, then calls
 * WebPageManager.DesigWebPage in non-edit mode; the page reaches storage only when the designer
 * raises its save event.
 */
using System;
using System.Data;

using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Web.Manager;
using Cymevio.Common;
using Cymevio.Web.Reporting;

namespace Cymevio.Business.Web.Module
{
    public class NewWebPageCommand : BaseAppCommand
    {
        public NewWebPageCommand()
        {
            this.Title = "New Item";
            this.TitleShort = "New";
            this.Tooltip = "New Single Web Page";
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
            // Data must hold a WebPage before DesigWebPage casts it.
            citem.Data = webPage;

            try
            {
                var webPageManager = new WebPageManager(this.MainService, this.ips, this.ims, ModuleName);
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
