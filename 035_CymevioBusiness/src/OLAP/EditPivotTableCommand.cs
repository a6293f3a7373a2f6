/*
 * Opens an existing cross-table item for editing. Items whose path ends in ".pitable" are
 * deserialized into a PivotTableDefinition and shown in the WPF designer, bound to the item's
 * default data set, and the designer's save event writes the definition back as XML. Any other
 * item is loaded as a web page and handed to the web page manager's designer, and errors on that
 * path are shown in a dialog.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Framework.Data;
using Cymevio.Table.Core;
using Cymevio.Table.Core.CrossTable.Data;
using Cymevio.Table.Core.Controls;
using Cymevio.Table.Core.Data;
using Cymevio.Web.Reporting;
using System;
using System.Data;
using Cymevio.Business.Web.Manager;
using Cymevio.Common.Serialization;
using Cymevio.Database.Objects;

namespace Cymevio.Business.OLAP
{
    public class EditPivotTableCommand : BaseAppCommand
    {
        public EditPivotTableCommand(BaseModule parentModule)
            : base(parentModule)
        {
            Name = "Edit";
            TitleShort = "Edit";
            Title = "Edit";
            Tooltip = "Edit Cross Table";
            ModuleName = "OLAP";

            CommandType = AppCommnadType.EditItem;

            ItemIcon = ImageLib.Edit16;
            ItemIcon = ImageLib.Edit16;
        }

        public override bool OnClick(object sender, object obj)
        {
            PivotTableDefinition crossTableData;
            var pitem = obj as ProjectItem;
            // The data set is fetched for both paths, but only the .pitable path uses it.
            DataSet ds = MainService.GetDefaultDataSet(pitem.DataSource);

            // This suffix check is case-sensitive, unlike the module's GetDataType, so
            // "Sales.PITABLE" takes the web page path.
            if (pitem.FilePath.EndsWith(".pitable"))
            {
                crossTableData = (PivotTableDefinition)pitem.Deserialize(typeof(PivotTableDefinition));
                var des = MainService.AddWorkbenchControl<CrossTableDesignerWpf>(pitem);

                // The handler serializes the same instance that BindData receives, so a save
                // stores the designer's edits only if the designer changes that object.
                des.SavingCrossTable += (oobj, e) =>
                {
                    var ms = SerializationUtility.SerializeXml(crossTableData);
                    ips.SaveFile(ModuleName, pitem.Name, ms);
                };
                des.BindData(crossTableData, ds);
                des.Render();
            }
            else
            {
                try
                {
                    var page = new WebPage();

                    page.Load(pitem.DataAsStream);
                    // The loaded page replaces pitem.Data before the designer opens, because the
                    // designer works from the item.
                    pitem.Data = page;
                    WebPageManager manager = new WebPageManager(MainService, ips, ims, ModuleName);

                    manager.DesigWebPage(ips, MainService, pitem.DbProvider, pitem, false);
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
            }
            // Returns true on both paths, including after an error dialog.
            return true;
        }
    }
}
