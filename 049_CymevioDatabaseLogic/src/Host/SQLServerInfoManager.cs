/*
 * Gathers SQL Server information. InitInfo stores the provider, reads the server and network name
 * from sp_helpserver, loads sp_server_info into Variables, and loads sp_who2 'active' into
 * ProcessList. The parameterless methods read the stored provider, so InitInfo must run before any
 * of them is called alone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Host
{
    public class SQLServerInfoManager : HostInfoManager
    {
        public DataTable ProcessList;

        private DatabaseProvider provider;
        public DataTable Settings;
        public DataTable Status;
        public DataTable Variables;
        public Dictionary<string, string> HostInfo = new Dictionary<string, string>();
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
            ProcessList = ExecuteQuery(provider, "exec sp_who2 'active'");
        }

        public void GetVariables()
        {
            Variables = ExecuteQuery(provider, "exec sp_server_info");
        }

        public void GetHostInfo()
        {
            // Any failure is swallowed, including an empty result where Rows[0] throws, and name
            // and networkName then keep their previous values.
            try
            {
                var table = provider.ExecuteQuery("exec sp_helpserver");
                DataRow row = table.Rows[0];
                name = row["name"].ToString();
                networkName = row["network_name"].ToString();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Needs name and setting columns; a duplicate name makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        public Dictionary<string, string> GetHostInfo(DataTable data)
        {
            var info = new Dictionary<string, string>();

            foreach (DataRow row in data.Rows)
            {
                var key = row["name"].ToString();
                var val = row["setting"].ToString();
                info.Add(key, val);
            }

            return info;
        }
    }
}
