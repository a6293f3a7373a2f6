/*
 * Edits an existing e-mail configuration item by opening the same modal PropertiesDialog that
 * NewMailCommand uses. ConfigModule installs it as its default command.
 */
using Cymevio.Common.Framework.Services;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Base;
using Cymevio.Database.Objects;
using Cymevio.Common.Gui;
using Cymevio.Common;
using Cymevio.Scripting.Engine.Editor;
using Cymevio.Scripting.Engine;
using Cymevio.Business.Logic.Message.Data;
using Cymevio.Common.Data;
using System.Windows;

namespace Cymevio.Business.NDataSet
{
    public class OpenMailCommand : BaseAppCommand
    {

        public OpenMailCommand(BaseModule parentModule)
            : base(parentModule)
        {
            this.Name = "Edit"; //REQUIRED 
            this.Title = "Edit"; //REQUIRED
            base.TitleShort = "Edit"; //REQUIRED
            this.Tooltip = "Edit EMail Settings";
            // DataType MailConfig matches ConfigModule. The Name "Edit" differs from the "Open"
            // used by the other open commands.
            this.DataType = typeof(MailConfig);
            SmallIcon = ImageLib.Edit16;
            SingleCommand = true;


          }

        public override bool OnClick(object sender)
        {
            base.OnClick(sender);
            return true;
        }

        public override bool OnClick(object sender, object obj)
        {
            ProjectItem pi = (ProjectItem)obj;
            // Returns false for a null item without showing anything. Otherwise it returns true
            // once the dialog closes, whatever the dialog's result.
            if (pi == null) return false;

            PropertiesDialog dialog = new PropertiesDialog();
            dialog.Init(this.MainService, ips, ifsp, pi);
            dialog.ShowDialog();
            return true;
        }

    }
}
