/*
 * Loads server parameters and process rows into public tables. InitInfo has to run first, because
 * it stores the provider that GetProcessList reuses. It fills Settings from v$parameter and then
 * refreshes ProcessList from v$process. GetHostInfo works on its own and turns any table it is
 * given into a dictionary.
 */
using Cymevio.Database.Provider;
using System.Collections.Generic;
using System.Data;

namespace Cymevio.Database.Logic.Host {
    public class DB2InfoManager : HostInfoManager {
        public Dictionary<string, string> HostInfo = new Dictionary<string, string>();
        public DataTable ProcessList;
        DatabaseProvider provider;
        public DataTable Settings;

        public void InitInfo( DatabaseProvider provider ) {
            this.provider = provider;
            string sql = "select NAME AS PNAME, NUM, TYPE,VALUE,DISPLAY_VALUE,ISDEFAULT,"
                         + "ISSES_MODIFIABLE,ISSYS_MODIFIABLE,ISMODIFIED,ISADJUSTED,  DESCRIPTION,"
                         + "UPDATE_COMMENT from v$parameter";
            Settings = ExecuteQuery( provider, sql );
            GetProcessList();
        }

        public void GetProcessList() {
            string sql = "select * from v$process";
            ProcessList = ExecuteQuery( provider, sql );
        }

        /// <summary>
        /// Reads the name and setting columns of each row. A table with no rows gives an empty
        /// dictionary, and a repeated name makes Add throw.
        /// </summary>
        public Dictionary<string, string> GetHostInfo( DataTable data ) {
            Dictionary<string, string> info = new Dictionary<string, string>();
            foreach ( DataRow dr in data.Rows ) {
                string key = dr[ "name" ].ToString();
                string value = dr[ "setting" ].ToString();
                info.Add( key, value );
            }
            return info;
        }
    }
}
