using Cymevio.Database.Data.User;

namespace Cymevio.Database.Logic.User
{
    /// <summary>
    /// A PostgreSQL role with the options CREATE USER takes.
    /// </summary>
    public class PostgreDbUser : DbUser
    {
        public bool IsEncrypted { get; set; }

        public bool AllowCreateDb { get; set; }

        public bool AllowCreateUser { get; set; }
    }
}
