using System;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Data.User
{
    /// <summary>
    /// A database user as listed under the Users node; engine classes add their own settings and
    /// statements.
    /// </summary>
    public class DbUser : DbObject
    {
        public DbUser()
        {
            DbObjectType = DbObjectType.User;
        }

        public DbUser(string schema, string userName, DatabaseProvider provider) : base(schema, userName, provider)
        {
            DbObjectType = DbObjectType.User;
        }

        public string UserName
        {
            get { return Name; }
            set { Name = value; }
        }

        public string UserPassword { get; set; }

        public virtual string ToNewUserString()
        {
            // Quotes in the password are doubled so it stays one string literal, e.g. it's becomes
            // 'it''s'. A null password is written as ''. The user name is inserted as it stands.
            return string.Format("CREATE USER {0} IDENTIFIED BY '{1}'", UserName, (UserPassword ?? string.Empty).Replace("'", "''"));
        }

        public virtual string ToEditUserString()
        {
            // An empty password box leaves the password as it is.
            if (string.IsNullOrEmpty(UserPassword))
                return "ALTER USER " + UserName;
            // The password is quoted the same way as in ToNewUserString.
            return string.Format("ALTER USER {0} IDENTIFIED BY '{1}'", UserName, UserPassword.Replace("'", "''"));
        }

        public override string GetCreateStatement(bool refresh = false)
        {
            return ToNewUserString();
        }

        public override string GetExecuteStatement()
        {
            throw new NotSupportedException("A user cannot be executed.");
        }

        public override string GetDropStatement()
        {
            return "DROP USER " + UserName;
        }
    }
}
