/*
 * Defines the Edit command for statistics items. It inherits OnClick from NewStatistics, so
 * editing opens the same designer with the same XML save handler. Only the command metadata set in
 * the constructor differs: the name, the title, the Edit command type and the icons.
 */
using Cymevio.Common.Framework;
using Cymevio.Common.IO;
using Cymevio.Business.Framework;
using Cymevio.Table.Core;
using Cymevio.Statistics.Data;
using Cymevio.Common.Serialization;

namespace Cymevio.Business.Statistics
{
    public class EditStatistics: NewStatistics
    {        
        public EditStatistics(BaseModule parentModule)
            : base(parentModule)
        {
            Name = "cmdEdit";
            TitleShort = "Edit";
            Title = "Edit";
            ModuleName = "Statistics";
            Tooltip = "Edit Statistics";
            FileExtension = ".sta";
            DataType = typeof(StatisticsData);
            CommandType = AppCommnadType.Edit;
            ItemIcon = Common.ImageLib.Edit16;
            SmallIcon = Common.ImageLib.Edit16;

            ItemIcon = Properties.Resources.Statistics16;
        }      
    }
}
