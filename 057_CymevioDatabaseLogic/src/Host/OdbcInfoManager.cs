/*
 * Holds ODBC host info. GetHostInfo adds empty Host and Version entries, and a second call throws
 * because those keys already exist.
 */
using System;
using System.Collections.Generic;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Host
{
    public class OdbcInfoManager
    {
        public Dictionary<string, string> HostInfo = new Dictionary<string, string>();

        public OdbcInfoManager()
        {
          
        }

        public void GetHostInfo()
        {
            HostInfo.Add("Host", "");
            HostInfo.Add("Version", "");
        }
    }
}
