/*
 * Counts connections per client address, host and program, listing the groups with the most
 * connections first. The inner join counts only sessions that have a connection row.
 */
using Cymevio.Database.Monitoring.Data;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Monitoring.Container.SQLServer
{
    public class SessionsSQLServer: MonitorSubData 
    {
        DataTable result = new DataTable("PerformanceCounters");

        public SessionsSQLServer()        
        {
            result.Columns.Add("Total Time", typeof(double));
            result.Columns.Add("SQLServer", typeof(double));
            result.Columns.Add("Others", typeof(double));
        }

        public override DataTable GetMonitorData(DatabaseProvider provider)
        {
            result.Clear();
            string commandText = @"            
SELECT dec.client_net_address as IP, des.host_name as Host, COUNT(dec.session_id) AS Connections, des.program_name as Program FROM sys.dm_exec_sessions AS des INNER JOIN sys.dm_exec_connections AS dec ON des.session_id = dec.session_id GROUP BY dec.client_net_address, des.program_name, des.host_name ORDER BY Connections desc
   ";                       
            // The returned table uses the query's aliases as column names: IP, Host, Connections
            // and Program.
            return provider.ExecuteQuery(commandText);
        }
    }
}
