/*
 * Loads Oracle parameters from v$parameter and processes from v$process into public tables.
 * InitInfo stores the provider that GetProcessList reuses, so InitInfo must be called first. A
 * failed query is swallowed and leaves its table as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Cymevio.Database.Provider;
namespace Cymevio.Database.Logic.Host
{
    public class OracleInfoManager : HostInfoManager
    {
        /// <summary>
        /// Null until InitInfo runs; a GetProcessList call before then fails inside its try block
        /// and changes nothing.
        /// </summary>
        DatabaseProvider provider;

        public DataTable Settings;
        public DataTable ProcessList;
        public Dictionary<string, string> HostInfo ;


        public OracleInfoManager()
        {
        }

        public void InitInfo(DatabaseProvider provider)
        {
            this.provider = provider;
            // settings
            try
            {
                // NAME comes back under the alias PNAME, next to the other parameter columns.
                Settings = provider.ExecuteSelect("select NAME AS PNAME, NUM, TYPE,VALUE,DISPLAY_VALUE,ISDEFAULT,ISSES_MODIFIABLE,ISSYS_MODIFIABLE,ISMODIFIED,ISADJUSTED,  DESCRIPTION,UPDATE_COMMENT from v$parameter");
            }
            catch (Exception ex)
            {
            }
            // process list
            try
            {
                ProcessList = provider.ExecuteSelect("select * from v$process");
              
            }
            catch (Exception ex)
            {
            }
        }

        public void GetProcessList()
        {
            try
            {
                ProcessList = provider.ExecuteSelect("select * from v$process");
            }
            catch (Exception ex)
            {
            }
        }
       

        /// <summary>
        /// Reads the name and setting columns of each row; duplicate names make Dictionary.Add
        /// throw.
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
