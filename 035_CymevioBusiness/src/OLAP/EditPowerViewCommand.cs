/*
 * Reuses NewPowerView's click behavior, which opens the designer bound to the item's PowerView and
 * default data set and saves it on request, but registers it as the edit command for .pview items.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Table.Core.Controls;
using Cymevio.Table.Core.Data;

namespace Cymevio.Business.OLAP
{
    public class EditPowerViewCommand : NewPowerView
    {
        public EditPowerViewCommand(BaseModule parentModule)
            : base(parentModule)
        {
            Name = "Edit";
            TitleShort = "Edit";
            Title = "Edit";
            ModuleName = "PowerViews";
            Tooltip = "Edit PowerView";
            FileExtension = ".pview";
            DataType = typeof(PowerView);
            CommandType = AppCommnadType.EditItem;

            ItemIcon = ImageLib.Edit16;
            ItemIcon = ImageLib.Edit16;
        }
    }
}
