/*
 * Groups two live SQL Server I/O views under one monitor, adding the read counter first and the
 * write counter second. Each sub-item class sets its own query and a SUM aggregation keyed on the
 * dbname column, over the NumberOfReads or NumberOfWrites value column.
 */
using Cymevio.Database.Monitoring.Data;

namespace Cymevio.Database.Monitoring.Container.SQLServer
{
    public class MonitorGroupIO: MonitorData
    {
        public MonitorGroupIO()
            : base()
        {
            base.Name = "Read&Write Monitor";
            this.Title = "Total Read&Write";
            this.Items.Add(new ReadsSQLServer());
            this.Items.Add(new WritesSQLServer());
        }
    }

    public class WritesSQLServer : MonitorSubData
    {
        public WritesSQLServer()
            : base()
        {
            this.Title = "Number Of Writes";
            this.Live = true;
            this.AggregateResult = true;
            this.Function = "SUM";
            this.ColumnName = "dbname";
            this.ValueColumnName = "NumberOfWrites";
            // sys.dm_io_virtual_file_stats(NULL, NULL) returns every file of every database, so
            // grouping by name adds up the data and log file counts of each database. The counts
            // are cumulative since the database came online, not per interval.
            this.DataQuery = @"SELECT name AS 'dbname', 
            SUM(num_of_writes) AS 'NumberOfWrites' 
            FROM sys.dm_io_virtual_file_stats(NULL, NULL) I 
            INNER JOIN sys.databases D 
            ON I.database_id = d.database_id 
            GROUP BY name ORDER BY 'NumberOfWrites' DESC ";

        }
    }

    public class ReadsSQLServer : MonitorSubData
    {
        public ReadsSQLServer()
            : base()
        {
            this.Title = "Number Of Reads";
            this.Live = true;
            this.AggregateResult = true;
            this.Function = "SUM";
            this.ColumnName = "dbname";
            this.ValueColumnName = "NumberOfReads";
            // Same shape as the writes query, but summing num_of_reads per database name.
            this.DataQuery = @" SELECT name AS 'dbname',  " +
                                    @" SUM(num_of_reads) AS 'NumberOfReads' " +
                                    @" FROM sys.dm_io_virtual_file_stats(NULL, NULL) I   " +
                                    @" INNER JOIN sys.databases D         " +
                                    @" ON I.database_id = d.database_id " +
                                    @" GROUP BY name ORDER BY 'NumberOfReads' DESC ";

        }
    }
}
