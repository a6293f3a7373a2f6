/*
 * Creates an e-mail configuration item by opening a modal PropertiesDialog on the given project
 * item. NewMessageCommands adds it as a subcommand for the Config module.
 */
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Logic.Message.Data;
using Cymevio.Database.Objects;
using Cymevio.Scripting.Engine.Editor;
using System.Windows;

namespace Cymevio.Business.NDataSet
{
    public class NewMailCommand : BaseAppCommand
    {
        public const string File_Filter = "E-Mail Cofig (*.mailconfig)|*.mailconfig| All files (*.*)|*.*";
        public const string File_Extension = ".mailconfig";

        public NewMailCommand(BaseModule parentModule)
            : base(parentModule)
        {
            this.Name = "NewMailCommand"; //REQUIRED
            this.Title = "New E-Mail Config"; //REQUIRED
            base.TitleShort = "New E-Mail"; //REQUIRED
            this.Tooltip = "New E-Mail Config";
            SmallIcon = ImageLib.New16;
            SingleCommand = true;
            DataSourceOption = DataSourceOption.Project;
            // DataType MailConfig, ModuleName "Config", and the .mailconfig extension and filter
            // tie new items to ConfigModule.
            DataType = typeof(MailConfig);
            ModuleName = ConfigModule.Module_Name;
            FileExtension = File_Extension;
            Filter = File_Filter;
            CommandType = AppCommnadType.AddNew;

        }

        public override void Init(IApplicationService iapp,
                                          IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
        }


        public override bool OnClick(object sender, object obj)
        {
            // A null obj is passed on to the dialog as is. OpenMailCommand, by contrast, returns
            // false for it.
            ProjectItem pi = (ProjectItem)obj;

            PropertiesDialog dialog = new PropertiesDialog();
            dialog.Init(this.MainService, ips, ifsp, pi);
            // The dialog's result is not read, and the command returns true however the dialog is
            // closed.
            dialog.ShowDialog();
            return true;
        }


    }
}
