/*
 * Defines the View command for PowerView items. It reads the item's data, loads the default data
 * set of its data source, and opens a WPF PowerView control bound to both.
 */
using Cymevio.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Data;
using Cymevio.Framework.Data;
using Cymevio.Table.Core;
using Cymevio.Table.Core.Cross;
using Cymevio.Table.Core.CrossTable;
using Cymevio.Table.Core.Statistics;
using System.Data;

namespace Cymevio.Business.OLAP
{
    public class ViewPowerView : BaseAppCommand
    {
        public ViewPowerView(BaseModule parentModule)
            : base(parentModule)
        {
            this.Name = "btnView";

            this.TitleShort = "View";
            this.Title = this.TitleShort;
            base.Tooltip = "View PowerView";
            this.ModuleName = "PowerViews";
            base.FileExtension = ".pview";
            this.DataType = typeof(PowerView);
            base.CommandType = AppCommnadType.View;
            this.ItemIcon = ImageLib.Viewmag16;
            base.FileExtension = ".pview";
        }

        public override void OnClick(object sender, object item)
        {           
            var pitem = item as Business.Data.Base.ProjectItem;

            // BindData receives whatever this as-cast yields: the item's data when it is a
            // PivotTableDefinition, and null otherwise.
            var powerview = pitem.Data as PivotTableDefinition;



            var cds = this.mainService.GetDefaultDataSet(pitem.DataSource, null);

            var powerviewUI = this.mainService.AddWorkbenchControl<PowerViewControlWpf>(pitem);          
            powerviewUI.BindData(powerview, cds);
        }       

    }
}
