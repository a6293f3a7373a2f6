/*
 * GetHostInfo adds empty Host and Version entries. A second call throws, because both keys already
 * exist.
 */
using System.Collections.Generic;

namespace Cymevio.Database.Logic.Host {
    public class OdbcInfoManager {
        public Dictionary<string, string> HostInfo = new Dictionary<string, string>();
        public void GetHostInfo() {
            HostInfo.Add("Host", "");
            HostInfo.Add("Version", "");
        }
    }
}
