/*
 * Command that opens a StatisticsData item, stored as a .sta file, in a StatisticsViewer work
 * control; the statistics module runs it to view an item.
 */
using Cymevio.Business.Framework;
using Cymevio.Business.Framework.Data;
using Cymevio.Common;


namespace Cymevio.Business.Statistics
{
    public class ViewStatistics : BaseAppCommand
    {
        public ViewStatistics()
        {
            Name = "btnView";
            TitleShort = "View";
            Title = "View";
            Tooltip = "View Statistics";
            ModuleName = "Statistics";
            DataType = typeof(StatisticsData);
            ControlType = typeof(StatisticsViewer);
            CommandType = AppCommnadType.Work;
            Icon = ImageLib.Viewmag16;
            SmallIcon = ImageLib.Viewmag16;
            FileExtension = ".sta";

        }

    }
}
