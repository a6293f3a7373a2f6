using System;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Provider.MySQL
{
    /// <summary>
    /// A MySQL database with its size and number of tables.
    /// </summary>
    [Serializable]
    public class MySQLDatabase : DBase
    {
        public MySQLDatabase(string dbName, DatabaseProvider provider) : base(dbName, provider)
        {
        }

        public int TableCount { get; set; }
    }
}
