/*
 * Gathers PostgreSQL server information. InitInfo loads pg_settings, with name, setting,
 * description, limits and context, into Settings, and pg_stat_activity into ProcessList, through
 * the base ExecuteQuery, so failures yield error tables.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;
using Cymevio.Common.IO;
namespace Cymevio.Database.Logic.Host
{
    public class PostgreSQLInfoManager : HostInfoManager
    {
        public DataTable Settings;
        public DataTable ProcessList;

        public DataTable Status;

        public Dictionary<string, string> HostInfo = new Dictionary<string, string>();

        public void InitInfo(DatabaseProvider provider)
        {
            Settings = ExecuteQuery(provider, "select name, setting, short_desc,min_val,max_val, context from pg_settings");
            ProcessList = ExecuteQuery(provider, "select * from pg_stat_activity");
        }

        /// <summary>
        /// Turns a table with name and setting columns, such as Settings, into a dictionary; a
        /// duplicate name throws ArgumentException.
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
