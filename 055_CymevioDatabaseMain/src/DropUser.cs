/*
 * Deletes a selected database user through the provider-specific user manager after a confirmation
 * question.
 */
using System.Windows.Forms;

using Cymevio.Database.Data.User;
using Cymevio.Database.Data.User.MySQL;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Data;
using Cymevio.Database.Provider;
using Cymevio.Database.Search;
using Cymevio.Database.Logic.Win.User;
using Cymevio.Database.Shared.Win.Search;
using Cymevio.Database.Main.Logic;
using Cymevio.Database.Logic.User;
using Cymevio.Database.Logic.Report;

namespace Cymevio.Database.Main
{
    public class DropUser : Cymevio.Business.Framework.BaseAppCommand
    {
        public DropUser()
        {
            Name = "DropUser";
            TitleShort = "Drop";
            Title = "Drop User";
            ItemIcon = Cymevio.Common.ImageLib.UserDrop16;
        }
        public override bool OnClick(object sender, object obj)
        {
            // The manager is obtained from the factory before the selection is checked.
            var userManager = UserManagerFactory.GetUserManager(Connection.Provider, ims);
            var user = obj as DbUser;

            // A selection that is not a DbUser shows an error and returns false.
            if (user == null)
            {
                ims.ShowErrorDialog("Please select an item");
                return false;
            }
            // DeleteUser runs only on a Yes answer. Declining still returns true.
            if (ims.ShowQuestionDialog("Do you really want to delete user?") == NMessageBoxResult.Yes)
            {
                userManager.DeleteUser(user);
            }
            return true;
        }

    }
}
