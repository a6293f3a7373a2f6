/*
 * Gathers connection rows for a host view. InitInfo stores the provider first, because
 * GetProcessList reads it. It then calls the parameterless GetHostInfo, which does nothing, then
 * GetVariables, which sets a fresh empty Variables table, and finally GetProcessList, which loads
 * system.LOCALCONNECTIONS into ProcessList. Settings and Status are never set here.
 */
using Cymevio.Database.Provider;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Cymevio.Database.Logic.Host
{
    public class NuoDbInfoManager : HostInfoManager
    {
        public Dictionary<string, string> HostInfo = new Dictionary<string, string>();
        public DataTable ProcessList;
        DatabaseProvider provider;
        public DataTable Settings;
        public DataTable Status;
        public DataTable Variables;
        public string name = string.Empty;
        public string networkName = string.Empty;

        public void InitInfo(DatabaseProvider provider)
        {
            this.provider = provider;
            GetHostInfo();
            GetVariables();
            GetProcessList();
        }

        public void GetProcessList()
        {
            string sql = "select * from system.LOCALCONNECTIONS";
            ProcessList = ExecuteQuery(provider, sql);
        }

        public void GetVariables()
        {
            
            Variables = new DataTable("Variables");
        }

        public void GetHostInfo()
        {

        }

        /// <summary>
        /// This overload maps each row's name to its setting. An empty table gives an empty
        /// dictionary, and a repeated name makes Add throw.
        /// </summary>
        public Dictionary<string, string> GetHostInfo(DataTable data)
        {
            Dictionary<string, string> info = new Dictionary<string, string>();
            foreach (DataRow dr in data.Rows)
            {
                string key = dr["name"].ToString();
                string value = dr["setting"].ToString();
                info.Add(key, value);
            }
            return info;
        }
    }
}
