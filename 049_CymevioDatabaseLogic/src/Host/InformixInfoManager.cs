/*
 * Loads v$parameter into Settings and v$process into ProcessList through the provider. Each query
 * sits in its own try with an empty catch. A failing query therefore leaves its table as it was,
 * which is null if it was never loaded, and the next query still runs. GetProcessList uses the
 * provider that InitInfo stores, so InitInfo must come first.
 */
using Cymevio.Database.Provider;
using System;
using System.Collections.Generic;
using System.Data;

namespace Cymevio.Database.Logic.Host {
    public class InformixInfoManager : HostInfoManager {
        public Dictionary<string, string> HostInfo;
        public DataTable ProcessList;
        DatabaseProvider provider;
        public DataTable Settings;

        public void InitInfo( DatabaseProvider provider ) {
            this.provider = provider;
            try {
                Settings = provider.ExecuteQuery( "select NAME AS PNAME, NUM, TYPE,VALUE,DISPLAY_VALUE,ISDEFAULT,"
                                                  + "ISSES_MODIFIABLE,ISSYS_MODIFIABLE,ISMODIFIED,ISADJUSTED,  DESCRIPTION,"
                                                  + "UPDATE_COMMENT from v$parameter" );
            } catch ( Exception ) {
            }
            try {
                ProcessList = provider.ExecuteQuery( "select * from v$process" );
            } catch ( Exception ) {
            }
        }

        public void GetProcessList() {
            try {
                ProcessList = provider.ExecuteQuery( "select * from v$process" );
            } catch ( Exception ) {
            }
        }

        /// <summary>
        /// Keys come from the name column and values from the setting column. A duplicate name
        /// makes Add throw.
        /// </summary>
        public Dictionary<string, string> GetHostInfo( DataTable data ) {
            Dictionary<string, string> info = new Dictionary<string, string>();
            foreach ( DataRow dr in data.Rows ) {
                string key = dr[ "name" ].ToString();
                string value = dr[ "setting" ].ToString();
                info.Add( key, value );
            }
            return info;
        }
    }
}
