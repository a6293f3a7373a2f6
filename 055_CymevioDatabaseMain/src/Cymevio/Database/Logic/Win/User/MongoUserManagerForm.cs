/*
 * Edits a MongoDB user on the shared user form, adding no options of its own; new users are
 * MongoDbUser objects bound to the provider.
 */
using Cymevio.Business.Logic.Logic;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Data.User;
using Cymevio.Database.Logic.User;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.User
{
    /// <summary>
    /// MongoDB user of the current database: name and password.
    /// </summary>
    public class MongoUserManagerForm : UserManagerForm
    {
        public MongoUserManagerForm(DatabaseProvider provider, UserManager userManager, DbObjectCollection<DbObject> users, Mode mode, IMessageService ims)
            : base(provider, userManager, mode, ims)
        {
        }

        protected override DbUser NewUser()
        {
            return new MongoDbUser { DbProvider = provider };
        }

        public override void InitData(DbUser user)
        {
            // A user that is not already a MongoDbUser is replaced by a new one carrying only its
            // name, so the saved User is a MongoDbUser either way.
            base.InitData(user as MongoDbUser ?? new MongoDbUser { DbProvider = provider, UserName = user.UserName });
        }
    }
}
