/*
 * The default user manager. It runs the statements that the DbUser builds for itself, plus a plain
 * DROP USER for deletion, and reports through the message service. EditUser and DeleteUser catch
 * errors, show them and return false. AddUser has no catch, so its exceptions reach the caller.
 * DeleteUser shows nothing on success.
 */
namespace Cymevio.Database.Logic.User {
    using System;
    using Provider;
    using Common.Framework.Services;

    public class CommonUserManager : UserManager {
        private readonly DatabaseProvider provider;
        private readonly IMessageService messageService;

        public override bool AddUser( Data.User.DbUser dbUser ) {
            //Create User
            provider.ExecuteNonQuery( dbUser.ToNewUserString() );
            // This runs only after the statement succeeds, so the current database's user list
            // gains the user only once the user exists.
            provider.CurrentDatabase[ Objects.DbObjectType.User ].Add( dbUser );
            const string message = "User successfully created";
            messageService.ShowInfoDialog( message );
            return true;
        }

        public override bool EditUser( Data.User.DbUser DbUser ) {
            try {
                provider.ExecuteNonQuery( DbUser.ToEditUserString() );
                const string message = "User successfully updated.";
                messageService.ShowInfoDialog( message );
                return true;
            }
            catch ( Exception e ) {
                messageService.ShowErrorDialog( e );
                return false;
            }
        }

        public override bool DeleteUser( Data.User.DbUser DbUser ) {
            try {
                string sql = "DROP USER " + Common.Util.StringUtil.NormalizeSqlName( DbUser.UserName );
                provider.ExecuteNonQuery( sql );
                return true;
            }
            catch ( Exception e ) {
                messageService.ShowErrorDialog( e );
                return false;
            }
        }

        /// <summary>
        /// The dialect parameter is the provider that every statement runs on.
        /// </summary>
        public CommonUserManager( DatabaseProvider dialect, IMessageService messageService ) {
            provider = dialect;
            this.messageService = messageService;
        }
    }
}
