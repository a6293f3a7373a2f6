/*
 * Supplies a helper that builds a four-slot string array identifying a table name.
 */
namespace Cymevio.Database.Provider {
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Data.SQLite;
    using System.Data.OleDb;
    using Cymevio.Database.Provider.Data.Database;


    public static class ProviderHelper {

        /// <summary>
        /// Only index 2 receives tableName; indexes 0, 1 and 3 stay null.
        /// </summary>
        public static string[] GetTableString(string tableName) {
            string[] arr = new string[4];
            arr[2] = tableName;
            return arr;
        }
    }
}
