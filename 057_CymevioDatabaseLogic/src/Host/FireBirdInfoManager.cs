/*
 * Collects Firebird server information for display. InitInfo runs one query against the
 * MON$ATTACHMENTS monitoring table and stores the result in ProcessList. Settings, Status and
 * HostInfo are not filled anywhere in this class, so they hold whatever a caller assigns and are
 * null otherwise. GetHostInfo is a separate helper that turns a table of name/setting rows into a
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Host
{
    public class FireBirdInfoManager : HostInfoManager
    {
        public FireBirdInfoManager()
        {
        }

        /// <summary>
        /// Backing fields for the three table properties; each starts null.
        /// </summary>
        DataTable settings;
        DataTable status;
        DataTable processList;

        public DataTable Settings
        {
            get { return settings; }
            set { settings = value; }
        }
        public DataTable Status
        {
            get { return status; }
            set { status = value; }
        }
        public DataTable ProcessList
        {
            get { return processList; }
            set { processList = value; }
        }

        public Dictionary<string, string> HostInfo;

        /// <summary>
        /// Initialize info use provider
        /// </summary>
        /// <param name="provider"></param>
        public void InitInfo(DatabaseProvider provider)
        {
            // process list
            ProcessList = GetProcessList(provider);
        }

        /// <summary>
        /// Return process list 
        /// </summary>
        /// <returns></returns>
        public DataTable GetProcessList(DatabaseProvider provider)
        {
            // Starts as an empty table so that, if the query throws, the caller gets an empty
            // table instead of null.
            DataTable dt = new DataTable();
            try
            {
                // Each MON$ column is aliased without its prefix, so the result has columns such
                // as SERVER_PID and ATTACHMENT_ID, with one row per attachment.
                string cmd = "select  MON$SERVER_PID AS SERVER_PID,  MON$ATTACHMENT_ID AS ATTACHMENT_ID,  MON$REMOTE_ADDRESS AS REMOTE_ADDRESS,  MON$TIMESTAMP AS DATETIME,  MON$REMOTE_PROCESS AS REMOTE_PROCESS,  MON$STATE AS STATE,  MON$ATTACHMENT_NAME AS ATTACHMENT_NAME,  MON$USER AS USER_NAME,  MON$REMOTE_PROTOCOL AS REMOTE_PROTOCOL,  MON$STAT_ID AS STAT_ID from MON$ATTACHMENTS ";
                dt = provider.ExecuteSelect(cmd);
            }
            catch (Exception ex)
            {
            }
            return dt;
        }

        /// <summary>
        /// Requires columns named name and setting: a row (name "page_size", setting "8192")
        /// becomes the entry page_size = 8192. A repeated name makes Dictionary.Add throw
        /// ArgumentException, and a missing column makes the row indexer throw.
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
