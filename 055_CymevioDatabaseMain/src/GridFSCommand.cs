/*
 * Opens a GridFS manager workbench control for the connection, under the fixed key and caption
 * "GridFS", passing the selected object as its data.
 */
using System.Windows.Forms;

using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Win.GridFS;

namespace Cymevio.Database.Main
{
    public class GridFSCommand : BaseAppCommand
    {
        public GridFSCommand()
        {
            Name = "GridFsCmd";
            Title = "GridFS";
            Tooltip = "GridFS";
            ItemIcon = Common.ImageLib.GridFS16;
        }

        public override bool OnClick(object sender, object obj)
        {
            mainService.AddWorkbenchControl<GFSManagerControl>(Connection, Common.ImageLib.GridFS16, "GridFS", "GridFS", false, null, obj);
            return true;
        }
    }
}
