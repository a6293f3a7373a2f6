/*
 * Loads PostgreSQL settings from pg_settings and sessions from pg_stat_activity. InitInfo has no
 * try block, so a failed query propagates to the caller. If the settings query fails, ProcessList
 * is not loaded either. Status is not assigned in this class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Cymevio.Database.Provider;


namespace Cymevio.Database.Logic.Host
{
    public class PostgreSQLInfoManager : HostInfoManager
    {
        public DataTable Settings;
        public DataTable Status;
        public DataTable ProcessList;
        public Dictionary<string, string> HostInfo ;
        public PostgreSQLInfoManager()
        {
        }

        public void InitInfo(DatabaseProvider provider)
        {
            Settings = provider.ExecuteSelect("select name, setting, short_desc,min_val,max_val, context from pg_settings");
            ProcessList = provider.ExecuteSelect("select * from pg_stat_activity");
        }

        /// <summary>
        /// Fits the columns of the Settings table: a row with name max_connections and setting 100
        /// becomes the entry max_connections = 100.
        /// </summary>
        public Dictionary<string, string> GetHostInfo(DataTable data)
        {
            Dictionary<string, string> local = new Dictionary<string, string>();
            foreach (DataRow item in data.Rows)
            {
                string key = item["name"].ToString();
                string val = item["setting"].ToString();
                local.Add(key, val);
            }
            return local;
        }
    }
}
