/*
 * Has the shape of a host manager but runs no queries. InitInfo stores the provider and sets
 * Settings to an empty table named Settings. GetProcessList does nothing, so ProcessList stays
 * null. GetHostInfo ignores its table and returns an empty dictionary.
 */
using Cymevio.Database.Provider;
using System.Collections.Generic;
using System.Data;

namespace Cymevio.Database.Logic.Host {
    public class IngresHostManager : HostInfoManager {
        public Dictionary<string, string> HostInfo;
        public DataTable ProcessList;
        DatabaseProvider provider;
        public DataTable Settings;

        public void InitInfo( DatabaseProvider provider ) {
            this.provider = provider;
            Settings = new DataTable( "Settings" );
            GetProcessList();
        }

        public void GetProcessList() {
        }

        public Dictionary<string, string> GetHostInfo( DataTable data ) {
            return new Dictionary<string, string>();
        }
    }
}
