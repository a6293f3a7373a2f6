/*
 * Loads server parameters and the process list through a DatabaseProvider into public tables.
 * InitInfo must run first, because it stores the provider that GetProcessList later reuses. Every
 * query here sits in its own try block; a failure is swallowed and leaves the target table at its
 * previous value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Host
{
    public class InformixInfoManager : HostInfoManager
    {
        /// <summary>
        /// Set by InitInfo. Before that it is null, so a GetProcessList call fails inside its try
        /// block and ProcessList is left unchanged.
        /// </summary>
        DatabaseProvider provider;

        public DataTable Settings;
        public DataTable ProcessList;
        public Dictionary<string, string> HostInfo ;


        public InformixInfoManager()
        {
        }

        public void InitInfo(DatabaseProvider provider)
        {
            this.provider = provider;
            // settings
            try
            {
                // NAME is returned under the alias PNAME; the other columns keep their own names.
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
        /// Needs name and setting columns in each row; a duplicate name throws ArgumentException
        /// from Dictionary.Add.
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
