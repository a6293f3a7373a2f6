/*
 * Defines the Edit command for PowerView items as a Design-type subclass of the New PowerView
 * command. Its OnClick is inherited, so editing opens the PowerView designer and saves .pview
 * files exactly as creating does.
 */
using Cymevio.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Framework.Data;
using Cymevio.Table.Core;

namespace Cymevio.Business.OLAP
{
    public class EditPowerViewCommand : NewPowerView
    {
        public EditPowerViewCommand(BaseModule parentModule)
            : base(parentModule)
        {
            this.Name = "Edit";
            this.TitleShort = "Edit";
            this.Title = this.TitleShort;
            this.ModuleName = "PowerViews";
            base.Tooltip = "Edit PowerView";
            base.FileExtension = ".pview";
            this.DataType = typeof(PowerView);
            base.CommandType = AppCommnadType.Design;
            this.ItemIcon = Cymevio.Common.ImageLib.Edit16;
            this.ItemIcon = ImageLib.Edit16;        
           
        }

    }
}
