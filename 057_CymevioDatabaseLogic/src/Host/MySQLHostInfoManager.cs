/*
 * Reads MySQL host state through SHOW statements. GetHostInfo fills Variables, Status and
 * ProcessList, then builds HostInfo from Variables, so Variables must already be loaded at that
 * point. GetStatus also derives the server start time from the Uptime counter. KillProcess ends a
 * connection by its numeric id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Host
{
    public class MySQLHostInfoManager : HostInfoManager
    {
        DatabaseProvider dialectProvider;

        /// <summary>
        /// Global Variables
        /// </summary>
        public DataTable Variables;

        /// <summary>
        /// Status
        /// </summary>
        public DataTable Status;

        /// <summary>
        /// Process List
        /// </summary>
        public DataTable ProcessList;

        public Dictionary<string, string> HostInfo;


        /// <summary>
        /// These stay "" and DateTime.MinValue until GetStatus finds an Uptime row with a non-empty
        /// value.
        /// </summary>
        public string UptimeSince = "";
        public DateTime UptimeSinceDT = DateTime.MinValue;
        public MySQLHostInfoManager(DatabaseProvider dialectProvider)
        {
            this.dialectProvider = dialectProvider;
        }

        /// <summary>
        /// Only an id that parses as a long reaches the KILL statement. For example, "42" sends
        /// KILL 42, while "abc" returns without contacting the server.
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
            HostInfo = GetHostInfo(Variables);
        }
        /// <summary>
        /// Executing 'SHOW VARIABLES'
        /// </summary>
        /// <returns></returns>
        public DataTable GetVariables()
        {
            return dialectProvider.ExecuteSelect("SHOW VARIABLES");
        }
        /// <summary>
        /// Executing 'SHOW status'
        /// </summary>
        /// <returns></returns>
        public DataTable GetStatus()
        {
            DataTable dt = dialectProvider.ExecuteSelect("SHOW STATUS");
            int rowsCount = dt.Rows.Count;
            string seconds = "";
            // Scans rows from last to first and stops at the first row whose trimmed Variable_Name
            // equals Uptime, ignoring case. The value is read by position from the second column.
            for (int i = rowsCount; i > 0; i--)
            {
                DataRow row = dt.Rows[i - 1];
                string name = row["Variable_Name"].ToString().TrimEnd();

                if (name.Equals("Uptime", StringComparison.OrdinalIgnoreCase))
                {
                    seconds = row[1].ToString();

                    break;
                }
            }
            if (seconds.Length > 0)
            {
                // StringUtil turns the seconds string into a DateTime. The result is kept both as
                // current-culture text and as a DateTime value.
                DateTime dtUp = Cymevio.Common.Util.StringUtil.GetDateTimeFromSecond(seconds);

                UptimeSince = dtUp.ToString();

                UptimeSinceDT = dtUp;
            }

            // The full status table is returned whether or not an Uptime row was found.
            return dt;
        }
        /// <summary>
        /// Return process list 
        /// </summary>
        /// <returns></returns>
        public DataTable GetProcessList()
        {
            return dialectProvider.ExecuteSelect("SHOW FULL PROCESSLIST");
        }

        /// <summary>
        /// Expects the Variable_Name and Value columns of SHOW VARIABLES, and trims trailing spaces
        /// from both. A repeated name throws ArgumentException from Dictionary.Add.
        /// </summary>
        public Dictionary<string, string> GetHostInfo(DataTable data)
        {
            Dictionary<string, string> local = new Dictionary<string, string>();
            foreach (DataRow item in data.Rows)
            {
                string key = item["Variable_Name"].ToString().TrimEnd();
                string val = item["Value"].ToString().TrimEnd();
                local.Add(key, val);
            }
            return local;
        }

    }
}
