/*
 * Reopens an existing web page item in the designer. OnClick parses the item's stored stream into
 * a fresh WebPage, stores it in ProjectItem.Data and hands the item to a new WebPageManager in
 * edit mode, whose DesigWebPage expects Data to hold a WebPage.
 */
using System;

using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Web.Manager;
using Cymevio.Common.Framework.Services;
using Cymevio.Framework;
using Cymevio.Framework.Data;
using Cymevio.Framework.Services;
using Cymevio.Web.Reporting;

namespace Cymevio.Business.Web.Module
{
    public class EditWebPageCommand : BaseAppCommand
    {
        private WebPageManager chartManager;

        public EditWebPageCommand()
        {
            this.Name = "EditContent";
            this.Title = "Edit Page";
            this.TitleShort = "Edit";
            this.Tooltip = "Edit Web Item";
            this.SmallIcon = Resources.edit16;
            this.ModuleName = WebModule.Module_Name;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);

            // ModuleName, set to the web module name in the constructor, also serves as the
            // storage name for saves.
            chartManager = new WebPageManager(this.MainService, ips, this.ims, ModuleName);
        }
        public override bool OnClick(object sender, object obj)
        {
            var mainService = ifsp.GetService<IMainService>();
            ProjectItem citem = (ProjectItem)obj;
           
            try
            {
                WebPage webPage = new WebPage();
                // Loading must come before DesigWebPage, which casts citem.Data to WebPage.
                webPage.Load(citem.DataAsStream);
                citem.Data = webPage;

                var webPageManager = new WebPageManager(this.MainService, this.ips, this.ims, ModuleName);
                webPageManager.DesigWebPage(this.ips, this.MainService, citem.DbProvider, citem, true);
            }
            catch (Exception ex)
            {
                this.ims.ShowErrorDialog(ex);
            }
            // Returns true even when an error dialog was shown.
            return true;
        }
    }
}
