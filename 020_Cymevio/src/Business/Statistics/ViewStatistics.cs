/*
 * Defines the read-only View command for statistics items. OnClick loads the item's StatisticsData
 * and the default data set of its data source, then binds both to a StatisticsViewer in the
 * workbench. Unlike the New and Edit commands, it attaches no save handler.
 */
using Cymevio.Common.Framework;
using Cymevio.Table.Core;
using Cymevio.Statistics.Data;
using Cymevio.Common.Serialization;
using Cymevio.Business.Framework;
namespace Cymevio.Business.Statistics
{
    public class ViewStatistics : BaseAppCommand
    {
        public ViewStatistics(BaseModule parentModule)
            : base(parentModule)
        {
            Name = "btnView";
            TitleShort = "View";
            Title = "View";
            Tooltip = "View Statistics";
            ModuleName = "Statistics";
            DataType = typeof(StatisticsData);
            CommandType = AppCommnadType.View;
            ItemIcon = Common.ImageLib.Viewmag16;

            SmallIcon = Common.ImageLib.Viewmag16;
            FileExtension = ".sta";
        }                

        public override bool OnClick(object sender, object item)
		{
			var pitem = item as Business.Data.Base.ProjectItem;
			// This is an explicit cast, so an item whose Data is not StatisticsData throws
			// InvalidCastException here.
			var stsData = (Cymevio.Statistics.Data.StatisticsData)pitem.Data;
			var ds = ((IDataSetProvider)this.mainService).GetDefaultDataSet(pitem.DataSource, null);            
			StatisticsViewer vtsData = mainService.AddWorkbenchControl<StatisticsViewer>(pitem);            
            vtsData.BindData(stsData,ds);
			return true;
		}
    }
}
