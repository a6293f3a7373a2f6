/*
 * Collects Firebird server information. InitInfo fills ProcessList from the MON$ATTACHMENTS
 * monitoring table, one row per attachment, through the base class's ExecuteQuery. That call turns
 * a query failure into an error table instead of throwing.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Host
{
    public class FireBirdInfoManager : HostInfoManager
    {
        /// <summary>
        /// InitInfo does not fill HostInfo, Settings or Status.
        /// </summary>
        public Dictionary<string, string> HostInfo;

        public DataTable Settings { get; set; }

        public DataTable Status { get; set; }

        public DataTable ProcessList { get; set; }

        public void InitInfo(DatabaseProvider provider)
        {
            ProcessList = GetProcessList(provider);
        }

        public DataTable GetProcessList(DatabaseProvider provider)
        {
            // Aliases drop the MON$ prefix so the result columns have plain names.
            var sql = @"select 
  MON$SERVER_PID AS SERVER_PID,
  MON$ATTACHMENT_ID AS ATTACHMENT_ID,
  MON$REMOTE_ADDRESS AS REMOTE_ADDRESS,
  MON$TIMESTAMP AS DATETIME,
  MON$REMOTE_PROCESS AS REMOTE_PROCESS,
  MON$STATE AS STATE,
  MON$ATTACHMENT_NAME AS ATTACHMENT_NAME,
  MON$USER AS USER_NAME,
  MON$REMOTE_PROTOCOL AS REMOTE_PROTOCOL,
  MON$STAT_ID AS STAT_ID
from MON$ATTACHMENTS ";
            return ExecuteQuery(provider, sql);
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
