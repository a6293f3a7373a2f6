/*
 * Opens an edit dialog for the selected database user and picks the form by provider type.
 * PostgreSQL, MySQL and MongoDB each have their own form, which receives the provider, a user
 * manager from UserManagerFactory and the current database's DbUser collection. Every other
 * provider uses CommonUserManagerForm, which is given the user directly.
 */
using System.Windows.Forms;

using Cymevio.Database.Data.User;
using Cymevio.Database.Data.User.MySQL;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework;
using Cymevio.Database.Provider;
using Cymevio.Database.Search;
using Cymevio.Database.Logic.Win.User;
using Cymevio.Database.Logic.Win.User.MySQL;
using Cymevio.Database.Shared.Win.Search;
using Cymevio.Database.Main.Logic;
using Cymevio.Database.Logic.User;
using Cymevio.Database.Logic.Report;
using Cymevio.Business.Logic.Logic;

namespace Cymevio.Database.Main
{
    public class EditUser : Cymevio.Business.Framework.BaseAppCommand
    {
        public EditUser()
        {
            Name = "EditUser";
            TitleShort = "Edit";
            Title = "Edit User";
            ItemIcon = Cymevio.Common.ImageLib.UserEdit16;
        }
        public override bool OnClick(object sender, object obj)
        {

            var userManager = UserManagerFactory.GetUserManager(Connection.Provider, ims);
            // The DbUser collection is read for every provider, even though the common form does
            // not receive it.
            var dbuDbObjectCollection = Connection.Provider.CurrentDatabase[DbObjectType.DbUser];

            var user = obj as DbUser;
            // A selection that is not a DbUser shows an error and returns false before any form is
            // built.
            if (user == null)
            {
                ims.ShowErrorDialog("Please select an item");
                return false;
            }
            // The PostgreSQL and MongoDB forms are loaded through InitData, and the MySQL form
            // through EditData with the user as MySQLDbUser. Each form is shown modally without an
            // owner and disposed by its using block.
            if (Connection.Provider.ProviderType == Cymevio.Database.Provider.ProviderType.Postgre)
            {
                using (var form = new PostgreUserManagerForm(Connection.Provider, userManager, dbuDbObjectCollection, Mode.Edit, ims))
                {
                    form.InitData(user);
                    form.ShowDialog();
                }

            }
            else if (Connection.Provider.ProviderType == Cymevio.Database.Provider.ProviderType.MySQL)
            {

                using (var form = new MySQLUserManagerForm(Connection.Provider, userManager, dbuDbObjectCollection, null, Mode.New, ims))
                {
                    form.EditData(user as MySQLDbUser);
                    form.ShowDialog();
                }

            }
            else if (Connection.Provider.ProviderType == Cymevio.Database.Provider.ProviderType.MongoDB)
            {
                using (var form = new MongoUserManagerForm(Connection.Provider, userManager, dbuDbObjectCollection, Mode.Edit, ims))
                {
                    form.InitData(user);
                    form.ShowDialog();
                }
            }
            else
            {
                using (var form = new CommonUserManagerForm(Connection.Provider, userManager, user, Mode.Edit, ims))
                {
                    form.ShowDialog();
                }
            }

            // true is returned once the dialog closes, whatever the user did in it.
            return true;
        }

    }
}
