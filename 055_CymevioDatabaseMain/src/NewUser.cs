/*
 * Creates a database user by opening a provider-specific form in New mode. PostgreSQL, MySQL and
 * MongoDB forms get the provider, a user manager from UserManagerFactory and the current DbUser
 * collection. Every other provider first creates a blank DbUser and passes it to
 * CommonUserManagerForm.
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
    public class NewUser : Cymevio.Business.Framework.BaseAppCommand
    {
        public NewUser()
        {
            Name = "NewUser";
            Title = "New User";

            TitleShort = "New";
            CommandType = Cymevio.Business.Framework.AppCommnadType.Activity;

            ItemIcon = Cymevio.Common.ImageLib.UserAdd16;
            // The command is not tied to a project item, and OnClick never reads obj.
            StoreInProject = false;
            UseProjectItem = false;
        }
        public override bool OnClick(object sender, object obj)
        {
            var userManager = UserManagerFactory.GetUserManager(Connection.Provider, ims);
            var dbuDbObjectCollection = Connection.Provider.CurrentDatabase[DbObjectType.DbUser];

            // Each branch shows its form modally without an owner and disposes it through using.
            // The method returns true however the dialog ends.
            if (Connection.Provider.ProviderType == Cymevio.Database.Provider.ProviderType.Postgre)
            {
                using (var form = new PostgreUserManagerForm(Connection.Provider, userManager, dbuDbObjectCollection, Mode.New, ims))
                {
                    form.ShowDialog();
                }
            }
            else if (Connection.Provider.ProviderType == Cymevio.Database.Provider.ProviderType.MySQL)
            {
                using (var form = new MySQLUserManagerForm(Connection.Provider, userManager, dbuDbObjectCollection, null, Mode.New, ims))
                {
                    form.ShowDialog();
                }
            }
            else if (Connection.Provider.ProviderType == Cymevio.Database.Provider.ProviderType.MongoDB)
            {
                using (var form = new MongoUserManagerForm(Connection.Provider, userManager, dbuDbObjectCollection, Mode.New, ims))
                {
                    form.ShowDialog();
                }
            }
            else
            {
                // The placeholder user is created through the provider with the name "New User",
                // and the form then edits it in New mode.
                var user = Connection.Provider.CreateDbObject("New User", DbObjectType.DbUser) as DbUser;
                using (var form = new CommonUserManagerForm(Connection.Provider, userManager, user, Mode.New, ims))
                {
                    form.ShowDialog();
                }
            }
            return true;
        }

    }
}
