/*
 * Edits a PostgreSQL role on the shared user form, with three extra boxes for an encrypted
 * password, creating databases and creating users. InitData shows the flags of the role being
 * edited, and UpdateUser copies the boxes back into the PostgreDbUser before saving.
 */
using System.Windows.Forms;
using Cymevio.Business.Logic.Logic;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Data.User;
using Cymevio.Database.Logic.User;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.User
{
    /// <summary>
    /// PostgreSQL user (role): password, encrypted, may create databases, may create users.
    /// </summary>
    public class PostgreUserManagerForm : UserManagerForm
    {
        private readonly CheckBox encryptedCheck;
        private readonly CheckBox createDbCheck;
        private readonly CheckBox createUserCheck;

        public PostgreUserManagerForm(DatabaseProvider provider, UserManager userManager, DbObjectCollection<DbObject> users, Mode mode, IMessageService ims)
            : base(provider, userManager, mode, ims)
        {
            encryptedCheck = AddOption("Encrypted password");
            createDbCheck = AddOption("Can create databases");
            createUserCheck = AddOption("Can create users");
        }

        protected override DbUser NewUser()
        {
            return new PostgreDbUser { DbProvider = provider };
        }

        public override void InitData(DbUser user)
        {
            // A role as listed (a plain DbUser over its pg_roles row) brings its current flags.
            var role = user.Properties?.Data;
            // For a plain DbUser, rolcreatedb sets AllowCreateDb and rolsuper sets
            // AllowCreateUser, each true only when the row holds a boolean true. Without a row
            // both are false, and IsEncrypted is left as the new object has it.
            var pgUser = user as PostgreDbUser ?? new PostgreDbUser { DbProvider = provider, UserName = user.UserName,
                AllowCreateDb = role != null && true.Equals(role["rolcreatedb"]), AllowCreateUser = role != null && true.Equals(role["rolsuper"]) };
            base.InitData(pgUser);
            encryptedCheck.Checked = pgUser.IsEncrypted;
            createDbCheck.Checked = pgUser.AllowCreateDb;
            createUserCheck.Checked = pgUser.AllowCreateUser;
        }

        protected override void UpdateUser()
        {
            base.UpdateUser();
            // The cast holds because User comes either from NewUser or from this InitData, and
            // both give a PostgreDbUser.
            var pgUser = (PostgreDbUser)User;
            pgUser.IsEncrypted = encryptedCheck.Checked;
            pgUser.AllowCreateDb = createDbCheck.Checked;
            pgUser.AllowCreateUser = createUserCheck.Checked;
        }
    }
}
