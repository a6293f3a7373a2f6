/*
 * Gathers MySQL server information through the provider passed to the constructor. GetHostInfo
 * loads SHOW VARIABLES, SHOW STATUS and SHOW FULL PROCESSLIST into public fields, then builds
 * HostInfo from the variables. GetStatus also sets the uptime fields. These methods call the
 * provider directly, so query failures propagate instead of becoming error tables as the base
 * ExecuteQuery does.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cymevio.Common.Util;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Host
{
    public class MySQLHostInfoManager : HostInfoManager
    {
        private readonly DatabaseProvider dialectProvider;

        public string UptimeSince = "";
        public DateTime UptimeSinceDT = DateTime.MinValue;
        public Dictionary<string, string> HostInfo;
        public DataTable ProcessList;
        public DataTable Status;
        public DataTable Variables;

        public MySQLHostInfoManager(DatabaseProvider dialectProvider)
        {
            this.dialectProvider = dialectProvider;
        }

        /// <summary>
        /// Only an id that parses as a long reaches the KILL statement: "12" sends KILL 12, while
        /// "12; x" returns with no command sent.
        /// </summary>
        public void KillProcess(string id)
        {
            long processId;
            if (!long.TryParse(id, out processId))
                return;
            dialectProvider.ExecuteCommand("KILL " + processId);
        }

        public void GetHostInfo()
        {
            Variables = GetVariables();
            Status = GetStatus();
            ProcessList = GetProcessList();
            // Runs last because it reads the Variables table loaded above.
            HostInfo = GetHostInfo(Variables);
        }

        public DataTable GetVariables()
        {
            return dialectProvider.ExecuteQuery("SHOW VARIABLES");
        }

        public DataTable GetStatus()
        {
            var table = dialectProvider.ExecuteQuery("SHOW STATUS");
            var rowCount = table.Rows.Count;
            var value = "";
            // Scans from the last row backwards and stops at the first row named Uptime, compared
            // ignoring case. It takes the second column as the value.
            for (var i = rowCount; i > 0; i--)
            {
                var row = table.Rows[i - 1];
                var name = row["Variable_Name"].ToString().TrimEnd();
                if (name.Equals("Uptime", StringComparison.OrdinalIgnoreCase))
                {
                    value = row[1].ToString();
                    break;
                }
            }

            // When no Uptime row exists, the uptime fields keep their previous values.
            if (value.Length > 0)
            {
                var date = StringUtil.GetDateTimeFromSecond(value);
                UptimeSince = date.ToString();
                UptimeSinceDT = date;
            }

            return table;
        }

        public DataTable GetProcessList()
        {
            return dialectProvider.ExecuteQuery("SHOW FULL PROCESSLIST");
        }

        /// <summary>
        /// Keys and values are trimmed at the end; a duplicate variable name makes Dictionary.Add
        /// throw ArgumentException.
        /// </summary>
        public Dictionary<string, string> GetHostInfo(DataTable data)
        {
            var info = new Dictionary<string, string>();

            foreach (DataRow row in data.Rows)
            {
                var key = row["Variable_Name"].ToString().TrimEnd();
                var val = row["Value"].ToString().TrimEnd();
                info.Add(key, val);
            }

            return info;
        }
    }
}
