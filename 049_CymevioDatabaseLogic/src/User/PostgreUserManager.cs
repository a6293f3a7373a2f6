/*
 * Creates, alters and drops roles with CREATE USER, ALTER USER and DROP USER text. The user name
 * goes through NormalizeSqlName and the password through EscapeLiteral. Boolean options on the
 * PostgreDbUser pick the clauses. Every method catches its errors, shows them and returns false,
 * and each success shows an info dialog.
 */
using System;
using Cymevio.Database.Provider;
using Cymevio.Database.Data.User;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.User {

    public class PostgreUserManager : UserManager {
        readonly DatabaseProvider provider;
        readonly IMessageService msgService;

        public override bool AddUser( DbUser dbUser ) {
            try {
                // A DbUser of another type makes this null, so the IsEncrypted read below throws
                // into the catch.
                PostgreDbUser postgreUser = dbUser as PostgreDbUser;

                string query = string.Format( "CREATE USER {0} WITH ", StringUtil.NormalizeSqlName( dbUser.UserName ) );
                if (postgreUser.IsEncrypted)
                    query += " ENCRYPTED ";
                // Create always writes the password clause, and a null password becomes PASSWORD
                // ''. With encryption and CREATEDB set, the result is "CREATE USER <name> WITH
                // ENCRYPTED  PASSWORD 'pw' CREATEDB ".
                query += string.Format( " PASSWORD '{0}'", EscapeLiteral( postgreUser.UserPassword ) );
                if (postgreUser.AllowCreateDb)
                    query += " CREATEDB ";
                if (postgreUser.AllowCreateUser)
                    query += " CREATEUSER ";

                provider.ExecuteNonQuery( query );
                string message = "User successfully created:" + dbUser.UserName;
                msgService.ShowInfoDialog( message );
                return true;
            } catch ( Exception e ) {
                msgService.ShowErrorDialog( e );
                return false;
            }
        }

        static string EscapeLiteral( string value ) {
            // Only single quotes are doubled, so O'Neil becomes O''Neil. Null stays null.
            return value == null ? null : value.Replace( "'", "''" );
        }

        /// <summary>
        /// Alters the user with the clauses AddUser creates it with; an unchecked CREATEDB becomes
        /// NOCREATEDB.
        /// </summary>
        public override bool EditUser( DbUser dbUser ) {
            try {
                PostgreDbUser postgreUser = dbUser as PostgreDbUser;
                string query = string.Format( "ALTER USER {0} WITH ", StringUtil.NormalizeSqlName( dbUser.UserName ) );
                // An empty password box leaves the password as it is.
                if (!string.IsNullOrEmpty( postgreUser.UserPassword )) {
                    if (postgreUser.IsEncrypted)
                        query += " ENCRYPTED ";
                    query += string.Format( " PASSWORD '{0}'", EscapeLiteral( postgreUser.UserPassword ) );
                }
                // One of the two words is always written, so the statement never ends at WITH.
                // With no password and no options, the result is "ALTER USER <name> WITH
                // NOCREATEDB ".
                query += postgreUser.AllowCreateDb ? " CREATEDB " : " NOCREATEDB ";
                // CREATEUSER was the old spelling of SUPERUSER (gone since PostgreSQL 9.6); the form starts from rolsuper.
                if (postgreUser.AllowCreateUser)
                    query += " SUPERUSER ";

                provider.ExecuteNonQuery( query );
                msgService.ShowInfoDialog( "User successfully updated:" + dbUser.UserName );
                return true;
            } catch ( Exception e ) {
                msgService.ShowErrorDialog( e );
                return false;
            }
        }

        public override bool DeleteUser( DbUser dbUser ) {
            try {
                string sql = "DROP USER " + StringUtil.NormalizeSqlName( dbUser.UserName );
                provider.ExecuteNonQuery( sql );
                string Message = " The user '" + dbUser.UserName + "' successfully deleted.";
                msgService.ShowInfoDialog( Message );
                return true;
            } catch ( Exception ex ) {
                msgService.ShowErrorDialog( ex );
                return false;
            }
        }

        public PostgreUserManager(DatabaseProvider dialect, IMessageService messageService) {
            provider = dialect;
            msgService = messageService;
        }
    }
}
