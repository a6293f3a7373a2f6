/*
 * Defines the Edit command for cross tables as a Design-type subclass of the New cross table
 * command. It inherits OnClick unchanged, so editing opens the same designer and saves the same
 * way as creating. Only the captions, tooltip, icon and command type differ.
 */
using Cymevio.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Framework.Data;
using Cymevio.Table.Core;
using Cymevio.Table.Core.Cross;

namespace Cymevio.Business.OLAP
{
    public class EditPivotTableCommand : NewCorssTableCommand
    {
        public EditPivotTableCommand(BaseModule parentModule)
            : base(parentModule)
        {
            this.Name = "Edit";
            this.TitleShort = "Edit";
            this.Title = this.TitleShort;
            base.Tooltip = "Edit Cross Table";
            this.ModuleName = "OLAP";
            base.FileExtension = ".pitable";
            this.DataType = typeof(PivotTableDefinition);
            base.CommandType = AppCommnadType.Design;
            this.ItemIcon = Cymevio.Common.ImageLib.Edit16;
            this.ItemIcon = ImageLib.Edit16;

           
        }

    }
}
