/*
 * Measures Oracle host CPU use by sampling v$osstat twice, one second apart, and turning the
 * growth of each cumulative time counter into a percentage of all CPU time in that interval.
 * GetMonitorData opens the provider's connection and keeps the first reader open while the second
 * sample runs on the same command. It closes the connection in a finally block, even when a read
 * throws. The result is one row in a DataTable that is created once and cleared on every call, so
 * callers always receive the same instance.
 */
using System;
using System.Data;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Monitoring.Logic;
using Cymevio.Database.Logic;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Monitoring.Container.Oracle
{
    public class CPUSessions : MonitorSubData
    {
        /// <summary>
        /// Reused across calls; its six double columns are defined once, in the constructor.
        /// </summary>
        private DataTable result = new DataTable("CPU");
        /// <summary>
        /// Each execution yields one row: the timestamp, the NUM_CPUS value as CPU, and the summed
        /// cumulative counter for each time category. A category absent from v$osstat comes back
        /// NULL.
        /// </summary>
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
        public CPUSessions()
        {
            Title = "CPU Usage";
            Live = true;
            AddSeriesFromColumns = false;
            ChartHelper.AddSerie("Idle Time", this);
            ChartHelper.AddSerie("User Time", this);
            ChartHelper.AddSerie("Sys Time", this);
            ChartHelper.AddSerie("IO Wait Time", this);
            ChartHelper.AddSerie("Nice Time", this);
            // Total Time is a column but has no chart series; the five series match the remaining
            // column names.
            result.Columns.Add("Idle Time", typeof(double));
            result.Columns.Add("Total Time", typeof(double));
            result.Columns.Add("User Time", typeof(double));
            result.Columns.Add("Sys Time", typeof(double));
            result.Columns.Add("IO Wait Time", typeof(double));
            result.Columns.Add("Nice Time", typeof(double));

        }

        public override DataTable GetMonitorData(DatabaseProvider provider)
        {
            result.Clear();
            var cmd = provider.GetDbCommand(CommandText);
            try
            {
                provider.OpenConnection();
                using (var reader = cmd.ExecuteReader())
                {
                    reader.Read();
                    double cpu = Convert.ToDouble(reader["CPU"]);

                    DateTime firstTime = Convert.ToDateTime(reader["DATETIME"]);

                    // The one-second pause lets the counters advance between the two samples.
                    // timeDiff below is the seconds component of the gap between the two database
                    // timestamps.
                    System.Threading.Thread.Sleep(1000);
                    using (var reader2 = cmd.ExecuteReader())
                    {
                        reader2.Read();
                        DateTime secondTime = Convert.ToDateTime(reader2["DATETIME"]);
                        TimeSpan ts = (secondTime - firstTime);
                        double timeDiff = ts.Seconds;
                        // Every delta is divided by the same cpu and timeDiff, so these factors
                        // cancel in the percentages below as long as both are nonzero. For
                        // example, with 4 CPUs and deltas of idle 300, user 80 and sys 20, the
                        // shares come out as 75, 20 and 5 percent whatever timeDiff is.
                        double idle_time = (Convert.ToDouble(reader2["idle_time"]) - Convert.ToDouble(reader["idle_time"])) / cpu / timeDiff;
                        double user_time = (Convert.ToDouble(reader2["user_time"]) - Convert.ToDouble(reader["user_time"])) / cpu / timeDiff;
                        double sys_time = (Convert.ToDouble(reader2["sys_time"]) - Convert.ToDouble(reader["sys_time"])) / cpu / timeDiff;
                        double iowait_time = 0;
                        // Only the second sample is checked for DBNull; a missing IO wait or nice
                        // counter there counts as 0 time.
                        if (reader2["iowait_time"] != DBNull.Value)
                        {
                            iowait_time = (Convert.ToDouble(reader2["iowait_time"]) - Convert.ToDouble(reader["iowait_time"])) / cpu / timeDiff;
                        }
                        double nice_time = 0;
                        if (reader2["nice_time"] != DBNull.Value)
                        {
                            nice_time = (Convert.ToDouble(reader2["nice_time"]) - Convert.ToDouble(reader["nice_time"])) / cpu / timeDiff;
                        }
                        double totaltime = (idle_time + user_time + sys_time + iowait_time + nice_time);
                        double idleTime = idle_time / totaltime * 100;
                        double userTime = user_time / totaltime * 100;
                        double sysTime = sys_time / totaltime * 100;
                        double iowaitTime = iowait_time / totaltime * 100;
                        double niceTime = nice_time / totaltime * 100;
                        // Total Time sums the busy shares and leaves out idle, so in the example
                        // above it is 25 while Idle Time is 75.
                        double totalTime = (userTime + sysTime + iowaitTime + niceTime);

                        DataRow r = result.NewRow();
                        result.Rows.Add(r);
                        r["Total Time"] = totalTime;
                        r["Idle Time"] = idleTime;
                        r["User Time"] = userTime;
                        r["Sys Time"] = sysTime;
                        r["IO Wait Time"] = iowaitTime;
                        r["Nice Time"] = niceTime;
                    }
                }
            }
            finally
            {
                provider.CloseConnection();
            }
            return result;
        }

    }
}
