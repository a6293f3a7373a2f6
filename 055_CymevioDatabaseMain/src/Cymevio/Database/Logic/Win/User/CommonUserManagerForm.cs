using Cymevio.Business.Logic.Logic;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Data.User;
using Cymevio.Database.Logic.User;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.User
{
    /// <summary>
    /// User of any other engine: name and password, created with the user's CREATE USER statement.
    /// </summary>
    public class CommonUserManagerForm : UserManagerForm
    {
        public CommonUserManagerForm(DatabaseProvider provider, UserManager userManager, DbUser user, Mode mode, IMessageService ims)
            : base(provider, userManager, mode, ims)
        {
            if (user != null)
                InitData(user);
            if (mode == Mode.New)
                nameText.Text = string.Empty;
        }

        protected override DbUser NewUser()
        {
            return new DbUser(string.Empty, UserName, provider);
        }
    }
}
