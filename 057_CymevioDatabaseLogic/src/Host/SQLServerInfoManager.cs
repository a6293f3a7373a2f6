/*
 * Collects SQL Server details with system stored procedures. InitInfo stores the provider first,
 * because GetHostInfo, GetVariables and GetProcessList all read that field. It then reads the
 * server name, the sp_server_info attributes and the active sessions from sp_who2. Each step
 * swallows its own failure, so one failing procedure does not stop the others.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Host
{
    public class SQLServerInfoManager : HostInfoManager
    {
        DatabaseProvider provider;

        public DataTable Settings;
        public DataTable Status;
        public DataTable ProcessList;
        public DataTable Variables;

        public Dictionary<string, string> HostInfo;
        /// <summary>
        /// These remain empty strings when sp_helpserver fails or returns no rows.
        /// </summary>
        public string name = string.Empty;
        public string networkName = string.Empty;

        public SQLServerInfoManager()
        {
        }

        

        public void InitInfo(DatabaseProvider provider)
        {
            this.provider = provider;
            GetHostInfo();
            GetVariables();
            GetProcessList();
        }

        public void GetProcessList()
        {
            try
            {
                ProcessList = provider.ExecuteSelect("exec sp_who2 'active'");
            }
            catch (Exception ex)
            {
            }
        }

        public void GetVariables()
        {
            try
            {
                Variables = provider.ExecuteSelect("exec sp_server_info");
            }
            catch (Exception ex)
            {
            }
        }

        public void GetHostInfo()
        {
            try
            {
                DataTable dt = provider.ExecuteSelect("exec sp_helpserver");
                // Only the first row is read. An empty result throws here, the exception is
                // caught, and name and networkName keep their values.
                DataRow row = dt.Rows[0];
                name = row["name"].ToString();
                networkName = row["network_name"].ToString();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Needs name and setting columns in every row; a repeated name throws ArgumentException.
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
