/*
 * Shows a .pview item in a read-only WPF PowerView control, binding the item's PowerView, its
 * default data set, its file path and the project service. Unlike the designer commands, it
 * registers no save handler, so nothing done in this control is written back.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Data;
using Cymevio.Database.Objects;
using Cymevio.Framework.Data;
using Cymevio.Table.Core.Controls;
using Cymevio.Table.Core.CrossTable;
using Cymevio.Table.Core.Data;
using System.Data;

namespace Cymevio.Business.OLAP
{
    public class ViewPowerView : BaseAppCommand
    {
        public ViewPowerView(BaseModule parentModule)
            : base(parentModule)
        {
            Name = "btnView";
            TitleShort = "View";
            Title = "View";
            Tooltip = "View PowerView";
            ModuleName = "PowerViews";
            FileExtension = ".pview";
            DataType = typeof(PowerView);
            CommandType = AppCommnadType.View;

            ItemIcon = ImageLib.Viewmag16;
            FileExtension = ".pview";
        }

        public override bool OnClick(object sender, object obj)
        {
            ProjectItem pitem = obj as ProjectItem;
            // The 'as' cast gives the viewer null, not an exception, when Data is not a PowerView,
            // unlike the designer's direct cast.
            PowerView powerView = pitem.Data as PowerView;

            // There is no null check here, so a missing data source reaches the viewer as a null
            // DataSet.
            DataSet ds = mainService.GetDefaultDataSet(pitem.DataSource);
            var viewer = mainService.AddWorkbenchControl<PowerViewControlWpf>(pitem);

            viewer.BindData(powerView, ds, pitem.FilePath, ips);
            viewer.Render();
            return true;
        }
    }
}
