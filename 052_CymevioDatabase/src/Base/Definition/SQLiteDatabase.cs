using System;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Base.Definition
{
    /// <summary>
    /// An SQLite database file with its file times.
    /// </summary>
    [Serializable]
    public class SQLiteDatabase : DBase
    {
        public SQLiteDatabase(DatabaseProvider provider, string dbName) : base(dbName, provider)
        {
        }

        public string CreationTime { get; set; } = string.Empty;

        public string UpdateTime { get; set; } = string.Empty;
    }
}
