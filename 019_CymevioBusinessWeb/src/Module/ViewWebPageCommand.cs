/*
 * Execute-type command that shows a web page item rendered with its data in a workbench viewer,
 * through WebPageManager.ViewWebPage.
 */
using System;

using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Web.Manager;

namespace Cymevio.Business.Web.Module
{
    public class ViewWebPageCommand : BaseAppCommand
    {
        public ViewWebPageCommand()
        {
            this.Name = "ViewWeb Element";
            this.Title = "View Web Page";
            this.TitleShort = "View";
            this.Tooltip = "View Web Page";
            this.SmallIcon = Resources.WebPageView16;
            this.ModuleName = WebModule.Module_Name;
            this.CommandType = AppCommnadType.Execute;
        }

        public override bool OnClick(object sender, object obj)
        {
            // A null selection throws to the caller instead of reaching the error dialog.
            if (obj == null)
            {
                throw new ArgumentException("Please select an item to view");
            }

            ProjectItem citem = (ProjectItem)obj;
            // Items whose name lacks the .html suffix are skipped, yet the command still returns
            // true.
            if (citem.Name.EndsWith(WebModule.File_Extension))
            {
                var webPageManager = new WebPageManager(this.MainService, this.ips, this.ims, ModuleName);
                // No parameters are passed, so the page binds and renders with a null dictionary.
                webPageManager.ViewWebPage(this.ips, this.MainService, citem.DbProvider, citem, null);
            }

            return true;
        }
    }
}
