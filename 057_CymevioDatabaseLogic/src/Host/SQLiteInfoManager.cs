using System;
using System.Collections.Generic;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Host
{
    public class SQLiteInfoManager
    {
        public Dictionary<string, string> HostInfo = new Dictionary<string, string>();

        public SQLiteInfoManager()
        {
        }

        public void GetHostInfo(DatabaseProvider provider)
        {
            try
            {
                provider.ForceOpenConnection();

                // Entries are added in this order. If one query throws, the remaining keys are
                // skipped but the earlier ones stay. Calling GetHostInfo again throws on the
                // duplicate Version key and adds nothing new.
                AddDataRow(provider , "Version" , "SELECT sqlite_version()" , "SQLite version.");

               
              
                // text encoding
                AddDataRow(provider , "TextEncoding" , "PRAGMA encoding", "The text encoding used by the main database.");

                // Page count
                AddDataRow(provider , "MaxPageCount" , "PRAGMA max_page_count" , "Maximum number of pages in the database.");

                 // Page size
                AddDataRow(provider , "PageSize" , "PRAGMA page_size" , "Page size of the database.");

                // Journal size
                AddDataRow(provider , "JournalSizeLimit" , "PRAGMA journal_size_limit" , "Journal size limit.");

                // Cache size
                AddDataRow(provider , "CacheSize" , "PRAGMA cache_size" , "Maximum number of database disk pages that SQLite will hold in memory at once per open database file.");


            }
            catch (Exception ex)
            {
            }
            finally
            {
                provider.ForceCloseConnection();
            }
        }

        /// <summary>
        /// Stores the scalar result as text under the key pro. A null result makes ToString throw,
        /// and GetHostInfo catches that.
        /// </summary>
        private void AddDataRow(DatabaseProvider provider , string pro , string sqlCmd , string desc)
        {
            object val = provider.ExecuteScaler(sqlCmd);
            HostInfo.Add(pro, val.ToString());

        }
    }
}
