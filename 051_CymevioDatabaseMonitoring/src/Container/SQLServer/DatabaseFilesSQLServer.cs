/*
 * Samples per-file I/O on the SQL Server instance over one second and returns the result as a
 * table with a short warning added. GetMonitorData sends one batch that takes a snapshot, waits,
 * takes a second snapshot and returns the differences. It then writes a message into a leading
 * Info column on the busiest row. WriteDataReader turns an IDataReader into bracketed JSON-style
 * text and runs separately from that query path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Monitoring.Container.SQLServer
{
    public class DatabaseFilesSQLServer : MonitorSubData
    {
        DataTable result = new DataTable("CPU");

        public DatabaseFilesSQLServer()
        {
            this.Title = "Database Files";
            this.Visualize = VisualizeStyle.Table;


        }

        public override DataTable GetMonitorData(DatabaseProvider provider)
        {
            result.Clear();
            // The batch copies the cumulative counters into #baseline, waits one second, reads
            // them again and joins the two sets on database name and physical file name. Every
            // numeric column is therefore a delta over about that second. #baseline is dropped at
            // the end of the same batch.
            string commandText = @"
SELECT DB_NAME(mf.database_id) AS databaseName , 
    mf.physical_name , 
    divfs.num_of_reads , 
    divfs.num_of_bytes_read , 
    divfs.io_stall_read_ms , 
    divfs.num_of_writes , 
    divfs.num_of_bytes_written , 
    divfs.io_stall_write_ms , 
    divfs.io_stall , 
    size_on_disk_bytes , 
    GETDATE() AS baselineDate 
INTO #baseline 
FROM sys.dm_io_virtual_file_stats(NULL, NULL) AS divfs 
    JOIN sys.master_files AS mf ON mf.database_id = divfs.database_id 
          AND mf.file_id = divfs.file_id

waitfor delay '00:00:01'

;WITH currentLine 
     AS ( SELECT DB_NAME(mf.database_id) AS databaseName ,
           mf.physical_name , 
           num_of_reads , 
           num_of_bytes_read , 
           io_stall_read_ms , 
           num_of_writes , 
           num_of_bytes_written , 
           io_stall_write_ms , 
           io_stall , 
           size_on_disk_bytes , 
           GETDATE() AS currentlineDate 
     FROM sys.dm_io_virtual_file_stats(NULL, NULL) AS divfs 
           JOIN sys.master_files AS mf 
              ON mf.database_id = divfs.database_id 
                 AND mf.file_id = divfs.file_id 
     ) 
  SELECT currentLine.databaseName as DB, 
     LEFT(currentLine.physical_name, 1) AS drive ,  
	 reverse(left(reverse(currentLine.physical_name),
                    charindex('\',reverse(currentLine.physical_name),
                              1) - 1)) as [file], 
     --gets the time diference in milliseconds since 
     -- the baseline was taken 
     --DATEDIFF(millisecond,baseLineDate,currentLineDate) AS elapsed_ms,
       cast(round((ROUND((currentLine.num_of_bytes_read - #baseline.num_of_bytes_read + 0.0)/1048576, 2) / ((currentLine.io_stall_read_ms - #baseline.io_stall_read_ms + 0.0)/1000.0+0.0000001)),2) as decimal(8,2)) as [Read MB/s],
       cast(round((ROUND((currentLine.num_of_bytes_written - #baseline.num_of_bytes_written + 0.0)/1048576, 2) / ((currentLine.io_stall_write_ms - #baseline.io_stall_write_ms + 0.0)/1000.0+0.0000001)),2) as decimal(8,2)) as [Write MB/s],
       currentLine.io_stall - #baseline.io_stall AS io_ms ,
       currentLine.io_stall_read_ms - #baseline.io_stall_read_ms 
                                       AS read_ms ,
       currentLine.io_stall_write_ms - #baseline.io_stall_write_ms 
                                       AS write_ms ,
       currentLine.num_of_reads - #baseline.num_of_reads 
                                       AS reads ,
       currentLine.num_of_bytes_read - #baseline.num_of_bytes_read 
                                       AS bytes_read , 
       currentLine.num_of_writes - #baseline.num_of_writes 
                                       AS writes , 
       currentLine.num_of_bytes_written - #baseline.num_of_bytes_written 
                                       AS bytes_written 
  FROM currentLine 
     INNER JOIN #baseline 
        ON #baseLine.databaseName = currentLine.databaseName 
     AND #baseLine.physical_name = currentLine.physical_name 
  --WHERE #baseline.databaseName = 'DatabaseName'
  order by io_ms desc, DB
drop table #baseline
                    ";

            // Read MB/s divides the megabytes moved by the seconds of read stall, not by wall
            // time. The 0.0000001 added to the divisor keeps it above zero. For example,
            // 52,428,800 bytes with a 250 ms stall gives 50 MB / 0.25 s = 200.00. Drive is the
            // first character of the path, and file is the text after its last backslash.
            DataTable dt = provider.ExecuteQuery(commandText);
            // Inserted at ordinal 0, so Info is the first column shown.
            dt.Columns.Add("Info", typeof(string)).SetOrdinal(0);
            string strInfo = "";
            // Rows are ordered by io_ms descending, so row 0 is the file with the largest stall in
            // the sampled second.
            double cpu_utilized = double.Parse(dt.Rows[0]["io_ms"].ToString());
            // For example, io_ms 4200 gives "High IO delay:4200". At 3000 or below, Info is an
            // empty string.
            if (cpu_utilized > 3000)
            {
                strInfo += "High IO delay:" + cpu_utilized.ToString();
            }

            // Only the first row gets a value; Info stays DBNull in every other row.
            dt.Rows[0]["Info"] = strInfo;

            return dt;
        }

        /// <summary>
        /// Reads the reader to its end and writes each row as an object of name/value pairs inside
        /// a "data" array, wrapped in "({" and "})". A null reader, or one with no fields, produces
        /// just the text null.
        /// </summary>
        private static void WriteDataReader(StringBuilder sb, IDataReader reader)
        {
            if (reader == null || reader.FieldCount == 0)
            {
                sb.Append("null");
                return;
            }

            int row_count = 0;
            sb.Append("({\"data\":[");
            sb.Append(Environment.NewLine);
            while (reader.Read())
            {
                sb.Append("{");
                for (int index = 0; index < reader.FieldCount; index++)
                {
                    sb.Append("\"" + reader.GetName(index) + "\":");
                    object val = reader[index];

                    if (val == null || Convert.IsDBNull(val))
                    {
                        sb.Append("null");
                    }
                    else
                    {
                        double n;
                        // Values that parse as invariant-culture numbers are written bare. Any
                        // other value's text is written as is, between quotes.
                        if (double.TryParse(Convert.ToString(val), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out n))
                        {
                            // Numeric
                            sb.Append(Convert.ToString(val));
                        }
                        else
                        {
                            // Others
                            sb.Append("\"" + Convert.ToString(val) + "\"");
                        }

                    }

                    sb.Append(",");
                    sb.Append(Environment.NewLine);

                }
                // Each field ends with a comma followed by a newline, so the last comma sits just
                // before the newline. With "\r\n", that is Length - 3. Removing it leaves the
                // row's last field without a trailing comma.
                if (reader.FieldCount > 0 && sb[sb.Length - 1 - Environment.NewLine.Length] == ',')
                {
                    sb.Remove(sb.Length - 1 - Environment.NewLine.Length, 1);

                }
                sb.Append("},");
                sb.Append(Environment.NewLine);
                row_count++;
            }

            // Applies the same trim at row level. With no rows, row_count is 0 and the array is
            // just "[", a newline and "]".
            if (row_count > 0 && sb[sb.Length - 1 - Environment.NewLine.Length] == ',')
            {
                sb.Remove(sb.Length - 1 - Environment.NewLine.Length, 1);
            }

            sb.Append("]})");
        }
    }
}
