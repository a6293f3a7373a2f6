/*
 * Creates, alters and drops server accounts by building SQL text. AddUser and EditUser both go
 * through SaveUser. Names pass through NormalizeSqlName, while host and password pass through
 * EscapeLiteral. Per-database privileges and hourly limits come from the MySQLDbUser. Every
 * failure is shown as an error dialog and returns false.
 */
using Cymevio.Database.Provider;
using Cymevio.Database.Data.User.MySQL;
using Cymevio.Database.Data.User;
using System.Text;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Util;
using System;

namespace Cymevio.Database.Logic.User {

    public class MySQLUserManager : UserManager {
        private readonly DatabaseProvider dialect;
        private readonly IMessageService messageService;

        public override bool AddUser( DbUser DbUser ) {
            return SaveUser( DbUser, false );
        }

        /// <summary>
        /// Runs CREATE USER (ALTER USER when editing, where an empty password box leaves the password
        /// as it is), one GRANT per database, an optional server-wide GRANT, then FLUSH
        /// PRIVILEGES. A failure partway leaves the earlier statements applied.
        /// </summary>
        bool SaveUser( DbUser DbUser, bool edit ) {
            try {
                // A DbUser of another type gives null here, so the next line throws and control
                // goes to the catch.
                MySQLDbUser mUser = DbUser as MySQLDbUser;

                // With host % and password pw, creating gives CREATE USER '<name>'@'%' IDENTIFIED
                // BY 'pw'. A null password on create becomes IDENTIFIED BY '', because
                // EscapeLiteral keeps null and string.Format prints null as empty text.
                string sql1 = string.Format( "{2} USER '{0}'@'{1}'", StringUtil.NormalizeSqlName( mUser.UserName ), EscapeLiteral( mUser.Host ), edit ? "ALTER" : "CREATE" );
                if ( !edit || !string.IsNullOrEmpty( mUser.UserPassword ) )
                    sql1 += string.Format( " IDENTIFIED BY '{0}'", EscapeLiteral( mUser.UserPassword ) );
                dialect.ExecuteNonQuery( sql1 );

                string userName = StringUtil.NormalizeSqlName( mUser.UserName );
                // Each key is a database name whose list holds privilege words. With AllPrivileges
                // set, every key gets ALL PRIVILEGES even when its list is empty.
                foreach ( string table in mUser.Priviliges.Keys ) {
                    StringBuilder sb = new StringBuilder();
                    sb.Append( "GRANT " );
                    if ( !mUser.AllPrivileges ) {
                        System.Collections.Generic.List<string> trpPriv = mUser.Priviliges[table];
                        if ( trpPriv.Count == 0 ) continue; // Ignore this table. No specified previlige                  
                        foreach ( string trp in trpPriv ) {
                            sb.Append( trp + "," );
                        }
                        // Drops the comma after the last privilege, so SELECT and INSERT give
                        // "SELECT,INSERT".
                        sb.Remove( sb.Length - 1, 1 );
                    } else {
                        sb.Append( "ALL PRIVILEGES" );
                    }
                    // The database key is inserted unescaped. The .* part grants on all of that
                    // database's tables.
                    sb.Append( string.Format( " ON {0}.* TO '{1}'@'{2}'", table, userName, EscapeLiteral( mUser.Host ) ) );
                   
                    // Limits attach only to the per-database grants. The server-wide grant below
                    // gets none.
                    GetResourceLimits( sb, mUser );
                    dialect.ExecuteNonQuery( sb.ToString() );
                }

                // The count check stops the comma removal from cutting into "GRANT " when the list
                // is empty.
                if ( mUser.ServerPriviliges.Count > 0 ) {
                    StringBuilder sb = new StringBuilder();
                    sb.Append( "GRANT " );
                    foreach ( string trp in mUser.ServerPriviliges ) {
                        sb.Append( trp + "," );
                    }
                    sb.Remove( sb.Length - 1, 1 );
                    sb.Append( string.Format( " ON *.* TO '{0}'@'{1}'", userName, EscapeLiteral( mUser.Host ) ) );
                    dialect.ExecuteNonQuery( sb.ToString() );
                }
                // This line is skipped if any earlier statement threw.
                dialect.ExecuteNonQuery( "FLUSH PRIVILEGES" );

                string message = edit ? "User successfully updated." : "User successfully created";
                messageService.ShowInfoDialog( message );
                return true;
            } catch ( Exception e ) {
                messageService.ShowErrorDialog( e );
                return false;
            }
        }

        /// <summary>
        /// Doubles backslashes, which the server treats as escapes in string literals, and doubles
        /// single quotes: a'b\c becomes a''b\\c. Null stays null.
        /// </summary>
        static string EscapeLiteral( string value ) {
            return value == null ? null : value.Replace( "\\", "\\\\" ).Replace( "'", "''" );
        }

        /// <summary>
        /// Builds a WITH clause from the non-zero limits, in a fixed order. MaxQuestion 100 and
        /// MaxUserConnection 5 give " WITH  MAX_QUERIES_PER_HOUR 100 MAX_USER_CONNECTIONS 5;". When
        /// all four are zero nothing is appended, so zero means no limit is written.
        /// </summary>
        void GetResourceLimits(StringBuilder sb, MySQLDbUser ud)
        {
            string limitStr = string.Empty;
            if (ud.MaxQuestion != 0)
            {
                limitStr = limitStr + " MAX_QUERIES_PER_HOUR " + ud.MaxQuestion.ToString();
            }
            if (ud.MaxUpdate != 0)
            {
                limitStr = limitStr + " MAX_UPDATES_PER_HOUR " + ud.MaxUpdate.ToString();
            }
            if (ud.MaxConnection != 0)
            {
                limitStr = limitStr + " MAX_CONNECTIONS_PER_HOUR " + ud.MaxConnection.ToString();
            }
            if (ud.MaxUserConnection != 0)
            {
                limitStr = limitStr + " MAX_USER_CONNECTIONS " + ud.MaxUserConnection.ToString();
            }
            if (limitStr != string.Empty)
            {
                limitStr = " WITH " + limitStr + ";";
                sb.Append(limitStr);
            }
        }

        public override bool EditUser( DbUser DbUser ) {
            return SaveUser( DbUser, true );
        }

        /// <summary>
        /// DROP USER, with the host part when the user carries one. A successful drop shows no dialog.
        /// </summary>
        public override bool DeleteUser( DbUser DbUser ) {
            try {
                MySQLDbUser mUser = DbUser as MySQLDbUser;
                // An empty host still takes the host form and gives '<name>'@''.
                string sql = ( mUser != null && mUser.Host != null )
                    ? string.Format( "DROP USER '{0}'@'{1}'", StringUtil.NormalizeSqlName( mUser.UserName ), EscapeLiteral( mUser.Host ) )
                    : "DROP USER " + StringUtil.NormalizeSqlName( DbUser.UserName );
                dialect.ExecuteNonQuery( sql );
                return true;
            }
            catch ( Exception e ) {
                messageService.ShowErrorDialog( e );
                return false;
            }
        }

        public MySQLUserManager( DatabaseProvider dialect, IMessageService messageService ) {
            this.dialect = dialect;
            this.messageService = messageService;
        }
    }
}
