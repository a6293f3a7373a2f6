using System;
using Cymevio.Database.Provider.Data.Database;

namespace Cymevio.Database.Provider.SQLite.Data
{
    /// <summary>
    /// An SQLite table as shown in the property grid and serialized with TableData.
    /// </summary>
    [Serializable]
    public class SQLiteTableData : TableData
    {
        public SQLiteTableData()
        {
        }

        public SQLiteTableData(string tableName, DatabaseProvider provider)
            : base(tableName, provider)
        {
        }
    }
}
