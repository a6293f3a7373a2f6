/*
 * Creates an HTML cross-table item. It builds pivot-table HTML from the item's default data set,
 * stores it in a new WebPage that becomes the item's Data, and opens the web page designer on the
 * item. Any exception from creating or running the designer is shown in an error dialog, not
 * passed to the caller.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Web.Manager;
using Cymevio.Common;
using Cymevio.Database.Objects;
using Cymevio.Framework.Data;
using Cymevio.Table.Core.CrossTable.Data;
using Cymevio.Web.Reporting;
using System;
using System.Data;

namespace Cymevio.Business.OLAP
{
    public class NewWebCorssTableCommand : BaseAppCommand
    {
        public NewWebCorssTableCommand(BaseModule parentModule)
            : base(parentModule)
        {
            Name = "btnWebNewPivot";
            Title = "New Web Pivot";
            Tooltip = "New Web Cross Table";
            ModuleName = "OLAP";

            // Unlike the .pitable command, no DataType is set, because the item's Data is a
            // WebPage assigned in OnClick.
            FileExtension = ".html";
            CommandType = AppCommnadType.NewItem;
            ItemIcon = ImageLib.New16;
            ItemIcon = ImageLib.New16;
            DataSourceOption = DataSourceOption.Default;
        }

        public override bool OnClick(object sender, object obj)
        {
            ProjectItem pitem = obj as ProjectItem;
            DataSet ds = mainService.GetDefaultDataSet(pitem.DataSource);
            ifsp.GetService<Cymevio.Framework.Services.IMainService>();
            WebPage page = new WebPage();

            // The page content is generated from the data set once, when the item is created;
            // later changes to the data set do not update it.
            page.Content = WebPivotTableDefinition.GetPivotHtml(ds);

            // The page is stored on the item before the designer opens, because the designer
            // receives only the item.
            pitem.Data = page;
            try
            {
                WebPageManager manager = new WebPageManager(MainService, ips, ims, ModuleName);
                manager.DesigWebPage(ips, MainService, pitem.DbProvider, pitem, false);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }

            // Returns true even when the designer failed and an error dialog was shown.
            return true;
        }
    }
}
