/*
 * Shows CPU use per Oracle session by turning the rows of a stored query into a single row with
 * one column per session.
 */
using System.Data;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Monitoring.Logic;
using Cymevio.Database.Logic;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Monitoring.Container.Oracle
{
    public class OracleIndividualCPUSessions : MonitorSubData
    {
        private string CommandText = @"
SELECT systimestamp as DATETIME,
(SELECT value
  FROM v$osstat
  WHERE stat_name = 'NUM_CPUS') CPU,
          sum(decode(stat_name,'IDLE_TIME', value, NULL)) as idle_time,
           sum(decode(stat_name,'USER_TIME', value, NULL)) as user_time,
           sum(decode(stat_name,'SYS_TIME', value, NULL)) as sys_time,
           sum(decode(stat_name,'IOWAIT_TIME', value, NULL)) as iowait_time,
           sum(decode(stat_name,'NICE_TIME', value, NULL)) as nice_time           
    FROM v$osstat
    WHERE stat_name in ('IDLE_TIME','USER_TIME','SYS_TIME','IOWAIT_TIME','NICE_TIME')
    GROUP BY systimestamp";
        public OracleIndividualCPUSessions()
        {
            Title = "Oracle Individual CPU Sessions";
            Live = true;
            AddSeriesFromColumns = true;
        }
        /// <summary>
        /// Each Session value becomes a column name and that session's parsed CPU value becomes its
        /// cell. For example, rows (A, 12.5) and (B, 3) give columns A and B in one row. With no
        /// sessions, the table still holds one row but has no columns.
        /// </summary>
        public override DataTable GetMonitorData(DatabaseProvider provider)
        {
            string queryCommand = ResHelper.GetResource("Oracle_Session_CPU_Usage");
            DataTable sessionCPUTable = provider.ExecuteQuery(queryCommand);
            DataTable result = new DataTable("Session_CPU_Usage");
            DataRow dataRow = result.NewRow();
            result.Rows.Add(dataRow);
            foreach (DataRow row in sessionCPUTable.Rows)
            {
                string session = row["Session"].ToString();
                // A repeated Session value makes Columns.Add throw DuplicateNameException, and CPU
                // text that is not numeric makes double.Parse throw.
                result.Columns.Add(session);
                dataRow[session] = double.Parse(row["CPU"].ToString());
            }
            return result;
        }
    }
}
