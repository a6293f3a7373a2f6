/*
 * Serves as ResourceModule's default command for resource items. Its item handler only checks the
 * argument and opens no view.
 */
using Cymevio.Common.Framework.Services;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Base;
using Cymevio.Common;
using Cymevio.Common.Gui;
using Cymevio.Common.Data;
using Cymevio.Business.NDataSet.Properties;

namespace Cymevio.Business.NDataSet
{
    public class OpenResourceCommand : BaseAppCommand
    {

        public OpenResourceCommand(BaseModule parentModule)
            : base(parentModule)
        {
            this.Name = "Open"; //REQUIRED 
            this.Title = "Open Resource"; //REQUIRED
            base.TitleShort = "Open"; //REQUIRED
            this.Tooltip = "Open Resource";
            // DataType is FileInfoData, as in OpenDataSetCommand.
            this.DataType = typeof(FileInfoData);

            SmallIcon = Resources.Resources16;
            SingleCommand = true;


          }

        public override bool OnClick(object sender)
        {
            base.OnClick(sender);
            return true;
        }

        public override bool OnClick(object sender, object obj)
        {
            // A null obj gives false and any other ProjectItem gives true. An object of another
            // type throws from the cast.
            ProjectItem pi = (ProjectItem)obj;
            if (pi == null) return false;

            return true;
        }

    }
}
