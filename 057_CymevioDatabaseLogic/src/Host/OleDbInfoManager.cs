/*
 * Holds OLE DB host info. GetHostInfo adds empty Host and Version entries, and calling it twice
 * throws on the duplicate keys.
 */
using System;
using System.Collections.Generic;

namespace Cymevio.Database.Logic.Host
{
    public class OleDbInfoManager
    {
        public Dictionary<string, string> HostInfo = new Dictionary<string, string>();

        public OleDbInfoManager()
        {
          
        }

        public void GetHostInfo()
        {
            HostInfo.Add("Host", "");
            HostInfo.Add("Version", "");
        }
    }
}
