/*
 * Loads instance parameters into Settings and user sessions into ProcessList, both through
 * ExecuteCommand with the provider that InitInfo stores. InitInfo must run before GetProcessList,
 * and GetProcessList can then be called again to refresh. GetHostInfo is separate and maps a
 * table's name and setting columns to a dictionary.
 */
using Cymevio.Database.Provider;
using System.Collections.Generic;
using System.Data;

namespace Cymevio.Database.Logic.Host {
    public class OracleInfoManager : HostInfoManager {
        public Dictionary<string, string> HostInfo = new Dictionary<string, string>();
        DatabaseProvider provider;
        public DataTable ProcessList;
        public DataTable Settings;

        public void InitInfo( DatabaseProvider provider ) {
            this.provider = provider;

            string cmdText = "select NAME AS PNAME, NUM, TYPE,VALUE,DISPLAY_VALUE,ISDEFAULT,"
                             + "ISSES_MODIFIABLE,ISSYS_MODIFIABLE,ISMODIFIED,ISADJUSTED,  DESCRIPTION,"
                             + "UPDATE_COMMENT from v$parameter";
            Settings = ExecuteCommand( provider, cmdText );
            GetProcessList();
        }

        public void GetProcessList() {
            // The (+) markers make v$sql the optional side of an outer join. A user session with
            // no current statement still appears, with a null sql_text. A match needs both sql_id
            // and the child number. Sessions of any type other than USER are left out.
            string cmdText = "SELECT sess.process, sess.status, sess.username, sess.schemaname as schemaname, "
                             + "sql.sql_text FROM v$session sess, v$sql sql "
                             + " WHERE sql.sql_id(+) = sess.sql_id "
                             + " AND sql.child_number(+) = sess.sql_child_number "
                             + " AND sess.type = 'USER' ";

            ProcessList = ExecuteCommand( provider, cmdText );
        }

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
