/*
 * Models a SQL Server user and builds the CREATE USER and ALTER USER statements from UserName and
 * UserPassword. The name is bracket-quoted and the password has its single quotes doubled before
 * either is formatted into the statement text.
 */
using Cymevio.Database.Data.User;
using System.ComponentModel;
using System.Text;

namespace Cymevio.Database.Provider.SQLServer
{
    public class SqlDbUser : DbUser
    {
        private string _FirstName = string.Empty;
        private string _GroupName = string.Empty;
        private string _LastName = string.Empty;
        private string _MiddleName = string.Empty;
        private string _RoleName = string.Empty;

        public SqlDbUser()
        { }

        /// <summary>
        /// Takes first and last names, user name, password and group name from the source, and sets
        /// Group from the source's GroupName.
        /// </summary>
        public SqlDbUser(SqlDbUser fbud)
        {
            FirstName = fbud.FirstName;
            LastName = fbud.LastName;
            UserName = fbud.UserName;
            UserPassword = fbud.UserPassword;
            Group = fbud.GroupName;
            GroupName = fbud.GroupName;
        }

        [Category("Common")]
        public string FirstName
        { get => _FirstName;
            set => _FirstName = value;  }

        public int GroupID
        { get; set; }

        [Category("Common")]
        public string GroupName
        { get => _GroupName;
            set => _GroupName = value; }

        [Category("Common")]
        public string LastName
        { get => _LastName;
            set => _LastName = value;  }

        [Category("Common")]
        public string MiddleName
        { get => _MiddleName;
            set => _MiddleName = value;}

        public override string ToNewUserString()
        {
            var str = new StringBuilder();
            // Both values go through escaping first, so a name with ']' or a password with a quote
            // cannot close its delimiter early.
            str.AppendFormat("CREATE USER {0} WITH PASSWORD ='{1}' ", QuoteName(UserName), EscapeLiteral(UserPassword));
            return str.ToString();
        }

        public override string ToEditUserString()
        {
            var str = new StringBuilder();
            str.AppendFormat("ALTER USER {0} WITH PASSWORD ='{1}' ", QuoteName(UserName), EscapeLiteral(UserPassword));
            return str.ToString();
        }

        /// <summary>
        /// A null or empty name comes back unchanged. For example, a]b becomes [a]]b].
        /// </summary>
        private static string QuoteName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;
            if (IsBracketQuoted(name))
                return name;
            return "[" + name.Replace("]", "]]") + "]";
        }

        private static bool IsBracketQuoted(string name)
        {
            if (name.Length < 2 || !name.StartsWith("[") || !name.EndsWith("]"))
                return false;
            var inner = name.Substring(1, name.Length - 2);
            // Removing escaped "]]" pairs leaves no ']' in a well-formed name. For example,
            // "[a]]b]" passes, while "[a]b]" fails and is wrapped again as "[[a]]b]]]".
            return inner.Replace("]]", string.Empty).IndexOf(']') < 0;
        }

        private static string EscapeLiteral(string value)
        {
            // Null stays null. For example, O'Neil becomes O''Neil.
            return value?.Replace("'", "''");
        }
    }
}
