/*
 * Shows the provider's DbUser report for the selected user through mainService.ShowReport.
 */
using System.Windows.Forms;

using Cymevio.Database.Data.User;
using Cymevio.Database.Data.User.MySQL;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework;
using Cymevio.Database.Provider;
using Cymevio.Database.Search;
using Cymevio.Database.Logic.Win.User;
using Cymevio.Database.Shared.Win.Search;
using Cymevio.Database.Main.Logic;
using Cymevio.Database.Logic.User;
using Cymevio.Database.Logic.Report;

namespace Cymevio.Database.Main
{
    public class ReportUser : Cymevio.Business.Framework.BaseAppCommand
    {
        public ReportUser()
        {
            Name = "ReportUser";
            TitleShort = "Report";
            Title = "Report User";
            ItemIcon = Cymevio.Common.ImageLib.Report16;
            AddToToolBar = false;
        }
        public override bool OnClick(object sender, object obj)
        {

            var user = obj as DbUser;
            // The report is looked up by provider type and the DbUser object type, before the
            // selection is checked.
            var reportData = DatabaseReportFactory.GetReport(Connection.DbProvider.ProviderType, DbObjectType.DbUser);
            // A selection that is not a DbUser shows an error and returns false.
            if (user == null)
            {
                ims.ShowErrorDialog("Please select an item");
                return false;
            }
            // The user's name serves as both key and caption, and the user and connection go along
            // with the report data.
            mainService.ShowReport(reportData, user, user.Name, user.Name, Connection);
            return true;
        }

    }
}
