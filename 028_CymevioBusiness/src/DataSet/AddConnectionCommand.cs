/*
 * Adds a data connection for an existing project item. The item's name goes through
 * NewDataPageCommand.AddProjectDataConnection, and the resulting ConnectionData is registered via
 * ips.AddConnection, so this command and a new data page name their connections the same way.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Objects;
using Cymevio.Scripting.Engine.Editor;

namespace Cymevio.Business.DataSet {
    public class AddConnectionCommand : BaseAppCommand
    {
        public AddConnectionCommand(BaseModule parentModule)
            : base(parentModule)
        {
            this.Name = "Connect"; //Required
            this.Title = "Add to Connections"; //Required
            base.TitleShort = "Add to Connections";
            this.Tooltip = "Add to Connections";

            this.CommandType = AppCommnadType.AddBusinessProvider;
            SmallIcon = ImageLib.Connect16;
            SingleCommand = true;
        }

        public override bool OnClick(object sender)
        {
            base.OnClick(sender, null);
            return true;
        }

        public override bool OnClick(object sender, object obj)
        {

            // A null obj casts to null and ends with false. An object of another type throws
            // InvalidCastException from the cast, and nothing here catches it.
            ProjectItem pi = (ProjectItem)obj;
            if (pi == null) return false;

            var cd = NewDataPageCommand.AddProjectDataConnection(pi.Name);

            ips.AddConnection(cd); //Required


            return true;
        }




    }

}
