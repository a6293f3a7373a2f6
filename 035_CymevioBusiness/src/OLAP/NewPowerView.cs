/*
 * Opens the WPF PowerView designer for the selected item, binding its PowerView, its default data
 * set, its file path and the project service. The designer's save event serializes that PowerView
 * to XML and saves it under the PowerViews module name. EditPowerViewCommand inherits this
 * behavior, so a change here affects both new and edit.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Serialization;
using Cymevio.Database.Data;
using Cymevio.Framework.Data;
using Cymevio.Table.Core.Data;
using Cymevio.Table.Core.Controls;
using System.Data;

namespace Cymevio.Business.OLAP
{
    public class NewPowerView : BaseAppCommand
    {
        public NewPowerView(BaseModule parentModule)
            : base(parentModule)
        {
            Name = "New";
            TitleShort = "New";
            Title = "New";
            Tooltip = "New PowerView";
            ModuleName = "PowerViews";
            FileExtension = ".pview";
            DataType = typeof(PowerView);
            CommandType = AppCommnadType.NewItem;

            ItemIcon = ImageLib.New16;
            ItemIcon = ImageLib.New16;
            DataSourceOption = DataSourceOption.Script;
        }

        public override bool OnClick(object sender, object obj)
        {
            ProjectItem pitem = obj as ProjectItem;
            // A direct cast: an item whose Data is not a PowerView throws here before any designer
            // opens.
            PowerView powerView = (PowerView)pitem.Data;
            DataSet ds = mainService.GetDefaultDataSet(pitem.DataSource);
            var designer = mainService.AddWorkbenchControl<PowerViewDesignerWpf>(pitem);

            designer.BindData(powerView, ds, pitem.FilePath, ips);
            designer.Render();
            // The handler serializes the same PowerView passed to the designer, so saved content
            // holds the designer's changes to that object.
            designer.SavingPowerView += (eobj, e) =>
            {
                var ms = SerializationUtility.SerializeXml(powerView);
                ips.SaveFile(ModuleName, pitem.Name, ms);
            };
            return true;
        }
    }
}
