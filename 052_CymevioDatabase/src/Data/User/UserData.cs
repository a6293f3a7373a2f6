using System.Collections.Generic;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Data.User
{
    /// <summary>
    /// The account settings the user dialogs edit.
    /// </summary>
    public class UserData
    {
        public string UserName { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
    }

    namespace MySQL
    {
        /// <summary>
        /// A MySQL account: its host, its privileges per database (or all of them), its server
        /// privileges and its resource limits (0 = none).
        /// </summary>
        public class MySQLDbUser : DbUser
        {
            public MySQLDbUser()
            {
            }

            public MySQLDbUser(string userName, Cymevio.Database.Provider.DatabaseProvider provider) : base(string.Empty, userName, provider)
            {
            }

            public string Host { get; set; } = "%";
            public bool AllPrivileges { get; set; }
            public Dictionary<string, List<string>> Priviliges { get; set; } = new Dictionary<string, List<string>>();
            public List<string> ServerPriviliges { get; set; } = new List<string>();
            public int MaxQuestion { get; set; }
            public int MaxUpdate { get; set; }
            public int MaxConnection { get; set; }
            public int MaxUserConnection { get; set; }
        }
    }
}
